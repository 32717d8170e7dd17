/*
 * Finds printers two ways: the first USB printer name reported by the native hprtio_api library,
 * and the names of all printers installed in Windows through System.Drawing.Printing.
 * TryGetFirstUsbPrinterName first checks that the DLL file sits in the program's base directory,
 * then fills a 64 KB buffer through GetUsbDescList and reads it as UTF-8 up to the first zero
 * byte. It keeps the text before the first '|' and, within that, before the first ','.
 * GetPrinterName wraps it, returning an empty string on any failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace PublicTool.HeplerClass
{
    public class PrintDriverHelp
    {
        /// <summary>
        /// The native call is given this whole length; text that runs to the end without a zero
        /// byte is still read in full.
        /// </summary>
        public const int UsbDescriptorBufferSize = 65536;

        private const string HprtIoApiDllName = "hprtio_api.dll";

        /// <summary>
        /// 枚举所有USB设备
        /// </summary>
        /// <param name="buf">设备名集合(逗号隔开)以"|"┋隔开，最后以空字符串结尾。
        /// 设备名例子：PID_0008&VID_0483#7&4e351fa&0&9
        /// </param>
        /// <param name="buflen">缓存区大小</param>
        /// <returns>返回集合类型与其他函数定义返回集合类型</returns>
        [DllImport("hprtio_api", CallingConvention = CallingConvention.StdCall)]
        private static extern int GetUsbDescList(byte[] buf, int buflen);

        /// <summary>
        /// 打印数据
        /// </summary>
        /// <param name="buf">数据内容</param>
        /// <param name="buflen">数据大小</param>
        /// <returns>
        /// 当<see cref="buflen"/>与缓存区字节buf的头4位长度相等，返回实际写入的字节数(不包含表示长度为4位)，
        /// 当<see cref="buflen"/>与缓存区字节buf的头4位不相等，返回-1。
        /// </returns>
        [DllImport("hprtio_api", CallingConvention = CallingConvention.StdCall)]
        public static extern int WriteData(byte[] buf, int buflen);

        public static string GetPrinterName()
        {
            string printerName;
            return TryGetFirstUsbPrinterName(out printerName) ? printerName : string.Empty;
        }

        public static bool TryGetFirstUsbPrinterName(out string printerName)
        {
            printerName = string.Empty;

            // Only a copy in the program's base directory counts here, even if the loader could
            // find the library elsewhere.
            if (!IsHprtIoApiAvailable())
                return false;

            try
            {
                byte[] buffer = new byte[UsbDescriptorBufferSize];
                int returnCode = GetUsbDescList(buffer, buffer.Length);
                if (returnCode < 0)
                    return false;

                // The list ends at the first zero byte; a zero in the first position gives index
                // 0, and the check below returns false.
                int emptyStringEndIndex = Array.IndexOf(buffer, (byte)0);
                if (emptyStringEndIndex < 0)
                    emptyStringEndIndex = buffer.Length;

                if (emptyStringEndIndex <= 0)
                    return false;

                string rawPrinterList = Encoding.UTF8.GetString(buffer, 0, emptyStringEndIndex)
                    .Trim('\0', ' ', '\r', '\n', '\t');

                if (string.IsNullOrWhiteSpace(rawPrinterList))
                    return false;

                // Example: "A ,x|B,y" keeps "A ,x", then the first comma field "A ", trimmed to
                // "A".
                string firstPrinter = rawPrinterList
                    .Split('|')
                    .FirstOrDefault();

                if (string.IsNullOrWhiteSpace(firstPrinter))
                    return false;

                string[] printerFields = firstPrinter.Split(',');
                if (printerFields.Length == 0)
                    return false;

                printerName = printerFields[0].Trim();
                return !string.IsNullOrWhiteSpace(printerName);
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            catch (BadImageFormatException)
            {
                return false;
            }
            catch (Exception)
            {
                // Any other failure also yields false, so a caller cannot tell an absent device
                // from an error.
                return false;
            }
        }

        public static bool IsHprtIoApiAvailable()
        {
            try
            {
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                return File.Exists(Path.Combine(baseDirectory, HprtIoApiDllName));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获取本地计算机的所有打印机
        /// </summary>
        /// <returns></returns>
        public static List<string> GetLocalPrinters()
        {
            var printers = new List<string>();  // 用于存储打印机名称的列表  

            // 遍历所有安装的打印机，并将它们的名称添加到列表中  
            foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                printers.Add(printer);
            }

            // 返回包含打印机名称的列表  
            return printers;
        }
    }
}
