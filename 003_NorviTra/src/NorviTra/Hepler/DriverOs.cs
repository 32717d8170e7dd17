/*
 * Builds ZPL label and RFID command bytes and sends them to a printer, either by Windows RAW
 * spooling through WindowsAPI.WriteDataToPrinter or over a direct USB IOPort that needs Io1.dll
 * beside the exe. The static RfidTransport picks the route, and every instance shares it.
 * SendRfidPrintSequence drives the main path: it formats an RS setup job and a PW config job,
 * writes all three buffers to a debug file, then sends setup, config and print job in that order,
 * falling back to RAW if the USB session throws. The class also turns bitmaps into ZPL ^GFA
 * graphic fields, resolves printer DPI through PrinterDpiHelper, and stores PrinterSettings as
 * Base64, with a binder that limits which types can be deserialized.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Management;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Tools;
using PrinterManager;

namespace NorviTra.Hepler
{
    partial class DriverOs
    {
        /// <summary>RFID / ZPL 写打印机的链路。</summary>
        public static RfidZplTransport RfidTransport { get; set; }


        public DriverOs() { }

        /// <summary>标签机实际分辨率。</summary>
        public static int ResolveLabelPrinterDpi(string printerName, int fallbackDpi = 203)
        {
            // Delegates entirely to PrinterDpiHelper and passes fallbackDpi through unchanged.
            return PrinterDpiHelper.ResolveLabelPrinterDpi(printerName, fallbackDpi);
        }

        /// <summary>设计分辨率到打印机分辨率的缩放比例。</summary>
        public static double ComputeRfidDesignScale(int printerDpi, decimal designNote)
        {
            return PrinterDpiHelper.ComputeDesignToPrinterScale(printerDpi, designNote);
        }

        public static bool GetPrinterDpi(string printerName, out int dpiX, out int dpiY, int fallbackDpi = 203)
        {
            // The helper returns a single value, so both axes get the same DPI.
            int d = ResolveLabelPrinterDpi(printerName, fallbackDpi);
            dpiX = dpiY = d;
            // The result only reports whether a printer name was given. It does not say whether
            // the DPI came from the printer or from the fallback.
            return !string.IsNullOrWhiteSpace(printerName);
        }

        public static int GetPrinterDpi(string printerName, int fallbackDpi = 203)
        {
            return ResolveLabelPrinterDpi(printerName, fallbackDpi);
        }

        public bool SendBuff(byte[] buff, string PrinterName)
        {
            // Null or empty buffers are refused before any spooler call.
            if (buff == null || buff.Length == 0) return false;
            try
            {
                int retw = WindowsAPI.WriteDataToPrinter(PrinterName, buff, buff.Length);
                SimpleLog.Log("WriteDataToPrinter ret=" + retw + ", bytes=" + buff.Length + ", printer=" + PrinterName);
                // Any non-negative return from the spooler write counts as success. Unlike
                // SendZplBytes, this path does not check the printer name first.
                return retw >= 0;
            }
            catch (Exception err)
            {
                // Exceptions are shown to the user and logged, and false is returned, so callers
                // never see the exception.
                MessageBox.Show(err.Message);
                SimpleLog.Log(err.Message);
                return false;
            }
        }

        /// <summary>Windows 假脱机 RAW 或 HPRT Io1.dll，由 <see cref="RfidTransport" /> 决定。</summary>
        public bool SendRawBuff(byte[] buff, string printerName)
        {
            // Despite its name, this goes through SendZplBytes, so the route follows RfidTransport
            // and may be USB rather than RAW.
            return SendZplBytes(buff, printerName);
        }

        public void SendRawBuffJob(byte[] buff, string printerName)
        {
            if (buff == null || buff.Length == 0) return;
            // The success flag is discarded, so job sends only report failures through logs and
            // message boxes.
            SendZplBytes(buff, printerName);
        }

        private bool SendZplBytes(byte[] buff, string printerName)
        {
            if (buff == null || buff.Length == 0) return false;
            // A blank name is rejected before either route is chosen, even though the USB route
            // never uses the name.
            if (string.IsNullOrWhiteSpace(printerName))
            {
                SimpleLog.Log("RFID ZPL 发送前打印机名为空，请先保存打印机名");
                MessageBox.Show("请先手动填写并保存打印机名，再执行 RFID ZPL 写入。", "RFID", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            try
            {
                if (RfidTransport == RfidZplTransport.HprtIoUsb)
                {
                    // On the USB route, a false result (missing DLL or port not open) is returned
                    // without a message box. Only the log records the missing-DLL case.
                    return SendViaHprtIoUsbOnce(buff);
                }

                int ret = WindowsAPI.WriteDataToPrinter(printerName, buff, buff.Length);
                SimpleLog.Log("WriteDataToPrinter ret=" + ret + ", bytes=" + buff.Length + ", printer=" + printerName);
                // A negative spooler result is treated as failure, and the message asks the user
                // to check that the name matches the installed printer exactly.
                if (ret < 0)
                {
                    string msg = "未能将 ZPL 发送到打印机「" + printerName + "」，请核对 Windows 已安装的打印机名称（字母、大小写、空格须与系统中完全一致）。";
                    SimpleLog.Log(msg);
                    MessageBox.Show(msg, "RFID 打印", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions from either route are caught here, logged with the current route and
                // shown, so callers only get false.
                SimpleLog.Log("ZPL 发送异常（链路 " + RfidTransport + "）：" + ex.Message);
                MessageBox.Show(ex.Message, "RFID 打印", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private static bool IsHprtIoNativeDllAvailable()
        {
            try
            {
                // Only checks that the file exists in the exe's base directory. Any exception
                // while building or checking the path counts as unavailable.
                return File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Io1.dll"));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Opens a new port with DefaultUsbOpenName for each call and writes the whole buffer at
        /// once. It returns false instead of throwing when the DLL is missing or the port does not
        /// open, unlike the Session and Job variants.
        /// </summary>
        private static bool SendViaHprtIoUsbOnce(byte[] buff)
        {
            if (!IsHprtIoNativeDllAvailable())
            {
                SimpleLog.Log("RFID 直连 USB 发送已跳过：当前 exe 目录无 Io1.dll。");
                return false;
            }
            using (IOPort port = new IOPort(DefaultUsbOpenName))
            {
                port.OpenPort();
                if (!port.IsOpen) return false;
                port.WriteData(buff, buff.Length);
                port.ClosePort();
                SimpleLog.Log("HPRT Io1 USB 发送字节数=" + buff.Length);
                return true;
            }
        }

        /// <summary>
        /// Keeps one port open across all parts, so the setup pieces go over a single connection.
        /// Null or empty parts are skipped, but the logged fragment number still follows the list
        /// index.
        /// </summary>
        private static void SendViaHprtIoUsbSession(IList<byte[]> parts)
        {
            if (!IsHprtIoNativeDllAvailable())
                throw new IOException("缺少 Io1.dll，无法使用直连 USB。");
            using (IOPort port = new IOPort(DefaultUsbOpenName))
            {
                port.OpenPort();
                // Throwing here, rather than returning false, is what lets SendRfidPrintSequence's
                // catch switch to the RAW fallback.
                if (!port.IsOpen) throw new IOException("直连 USB 打开端口失败。");
                for (int i = 0; i < parts.Count; i++)
                {
                    if (parts[i] == null || parts[i].Length == 0) continue;
                    port.WriteData(parts[i], parts[i].Length);
                    SimpleLog.Log("HPRT Io1 USB 会话片段 " + (i + 1) + " 字节=" + parts[i].Length);
                }
                port.ClosePort();
            }
        }

        private static void SendViaHprtIoUsbJob(byte[] buff)
        {
            // An empty job returns silently before the DLL check, so it never throws.
            if (buff == null || buff.Length == 0) return;
            if (!IsHprtIoNativeDllAvailable())
                throw new IOException("缺少 Io1.dll，无法使用直连 USB。");
            using (IOPort port = new IOPort(DefaultUsbOpenName))
            {
                port.OpenPort();
                if (!port.IsOpen) throw new IOException("直连 USB 打开端口失败。");
                port.WriteData(buff, buff.Length);
                port.ClosePort();
                SimpleLog.Log("HPRT Io1 USB 发送 ZPL 作业字节数=" + buff.Length);
            }
        }

        private static void WriteRfidZplDebugFile(byte[] setupRs, byte[] setupConfig, byte[] printJob)
        {
            try
            {
                // Files go into one folder per day under LabelEvents in the exe directory. The
                // millisecond timestamp in the file name keeps calls in the same second apart.
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LabelEvents", DateTime.Now.ToString("yyyy-MM-dd"));
                Directory.CreateDirectory(dir);
                string path = Path.Combine(dir, string.Format("RfidZpl_{0:yyyyMMdd_HHmmss_fff}.txt", DateTime.Now));
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("---- setupRs (^XA^RS8...^XZ) ----");
                // Null buffers are written as empty sections. Bytes are decoded as ASCII for
                // display, and the text file itself is saved as UTF-8.
                sb.AppendLine(Encoding.ASCII.GetString(setupRs ?? new byte[0]));
                sb.AppendLine("---- setupConfig (^XA^PW...^XZ) ----");
                sb.AppendLine(Encoding.ASCII.GetString(setupConfig ?? new byte[0]));
                sb.AppendLine("---- printJob (^XA^XFE:TAG-2.ZPL^FS...^XZ) ----");
                sb.AppendLine(Encoding.ASCII.GetString(printJob ?? new byte[0]));
                File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
                SimpleLog.Log("RFID ZPL 调试文件已写入: " + path);
            }
            catch (Exception ex)
            {
                // Failures are only logged, so a debug-file problem never stops the print
                // sequence.
                SimpleLog.Log("RFID ZPL 调试文件写入失败: " + ex.Message);
            }
        }

        public byte[] ZPLCommand1(string t, string p, string v, string n, string e, string a, string c, string s, int rr)
        {
            string ZPL1_str = RFIDStrings.StrZplCommand1;

            // The nine arguments fill placeholders {0} to {8} of the template in order. Null
            // arguments format as empty text.
            ZPL1_str = string.Format(ZPL1_str, t, p, v, n, e, a, c, s, rr);

            // ASCII encoding turns any non-ASCII character in the arguments into '?', so field
            // values must stay ASCII.
            byte[] ZPL1_1 = Encoding.ASCII.GetBytes(ZPL1_str);
            return ZPL1_1;
        }
        public byte[] ZPLCommand2(int PW)
        {
            string ZPL2_str = RFIDStrings.StrZplCommand2;
            // The width fills the template's single placeholder.
            ZPL2_str = string.Format(ZPL2_str, PW);
            byte[] ZPL2_1 = Encoding.ASCII.GetBytes(ZPL2_str);
            return ZPL2_1;
        }

        /// <summary>独立作业：<c>XA + PW</c>，与 <see cref="ZPLCommand1"/>（含 RS）分片发送。</summary>
        public byte[] ZPLCommand2Config(int printWidth)
        {
            string tpl = RFIDStrings.StrZplCommand2Config;
            return Encoding.ASCII.GetBytes(string.Format(tpl, printWidth));
        }

        /// <summary>
        /// <para>RFID 写入发送顺序：</para>
        /// <para>① RS 预热（<see cref="ZPLCommand1"/>）</para>
        /// <para>② 纯 PW（^XA^PWxxx^XZ）</para>
        /// <para>③ 打印作业</para>
        /// <para>直连 USB 失败时回退 Windows RAW。</para>
        /// </summary>
        public void SendRfidPrintSequence(int printWidth, int retry, byte[] printJob, string printerName, int labelCount)
        {
            // A label count of 0 or below is raised to 1. For example, labelCount -3 sends n =
            // "1".
            int copies = Math.Max(1, labelCount);
            // Only n, e, s and rr get values here. The other placeholders format as empty because
            // their arguments are null.
            byte[] setupRs = ZPLCommand1(null, null, null, copies.ToString(), RfidErrorHandlingNone, null, null, RFIDStrings.ZplFnRfidOff, retry);
            byte[] setupConfig = ZPLCommand2Config(printWidth);
            // Written before anything is sent, so the file exists even if every send fails.
            WriteRfidZplDebugFile(setupRs, setupConfig, printJob);

            SimpleLog.Log("RFID ZPL 发送链路: " + RfidTransport + "，打印机: " + printerName);
            var jobLen = printJob != null ? printJob.Length : 0;
            SimpleLog.Log("RFID ZPL 作业长度: " + jobLen + " 字节");

            if (RfidTransport == RfidZplTransport.HprtIoUsb)
            {
                try
                {
                    // Setup RS and PW go over one USB connection. The print job then opens a
                    // second connection of its own.
                    SendViaHprtIoUsbSession(new[] { setupRs, setupConfig });
                    SendViaHprtIoUsbJob(printJob);
                }
                catch (Exception ex)
                {
                    SimpleLog.Log("HPRT Io1 USB 会话失败：" + ex.Message + "，回退 Windows RAW");
                    // The fallback sends all three buffers again over RAW, whether or not some of
                    // them had already gone out over USB.
                    var prevRoute = RfidTransport;
                    // The route must be switched because SendRawBuff goes through SendZplBytes,
                    // which would otherwise pick USB again. SendZplBytes catches its own
                    // exceptions, so the restore below is always reached.
                    RfidTransport = RfidZplTransport.WinSpoolRaw;
                    SendRawBuff(setupRs, printerName);
                    SendRawBuff(setupConfig, printerName);
                    SendRawBuffJob(printJob, printerName);
                    RfidTransport = prevRoute;
                }
                return;
            }

            // Each RAW send is independent and its result is ignored, so a failed setup does not
            // stop the config or the job from being sent.
            SendRawBuff(setupRs, printerName);
            SendRawBuff(setupConfig, printerName);
            SendRawBuffJob(printJob, printerName);
        }

        /// <summary>与 <see cref="SendRfidPrintSequence" /> 的 <c>printJob</c> 同写法，仅发作业、不发初始化。</summary>
        public void SendRfidPrintJobOnly(byte[] printJob, string printerName)
        {
            // Empty jobs are ignored without logging.
            if (printJob == null || printJob.Length == 0) return;
            SimpleLog.Log("RFID 配置预览：仅发送作业 ZPL，链路=" + RfidTransport + "，字节=" + printJob.Length);
            if (RfidTransport == RfidZplTransport.HprtIoUsb)
            {
                // Exceptions from the USB job send are not caught here and reach the caller. This
                // path has no RAW fallback.
                SendViaHprtIoUsbJob(printJob);
                return;
            }
            SendRawBuffJob(printJob, printerName);
        }

        /// <summary>发送 RFID 会话中断 ZPL，发送失败只记日志。</summary>
        public void SendRfidSessionAbort(string printerName)
        {
            byte[] buff = Encoding.ASCII.GetBytes(RFIDStrings.StrZplAbort);
            SimpleLog.Log("RFID ZPL 会话中断（放在 RFW,E 前）：" + RfidTransport + " → " + printerName);
            try
            {
                // The USB send returns false rather than throwing on a missing DLL. The catch
                // covers exceptions from the port itself, since SendRawBuff handles its own.
                if (RfidTransport == RfidZplTransport.HprtIoUsb)
                    SendViaHprtIoUsbOnce(buff);
                else
                    SendRawBuff(buff, printerName);
            }
            catch (Exception ex)
            {
                SimpleLog.Log("RFID ZPL 会话中断发送失败: " + ex.Message);
            }
        }

        public byte[] ZPLCommandPrintStart()
        {
            return Encoding.ASCII.GetBytes(RFIDStrings.StrZplPrintStart);
        }

        public static byte[] ConcatBuffers(IList<byte[]> parts)
        {
            // A null or empty list gives a zero-length array rather than null.
            if (parts == null || parts.Count == 0)
                return new byte[0];
            int total = 0;
            // Example: parts {3 bytes, null, 2 bytes} give total 5. The copy loop then writes at
            // offsets 0 and 3, skipping the null.
            for (int i = 0; i < parts.Count; i++) total += parts[i]?.Length ?? 0;
            byte[] r = new byte[total];
            int o = 0;
            for (int i = 0; i < parts.Count; i++)
            {
                if (parts[i] == null || parts[i].Length == 0) continue;
                parts[i].CopyTo(r, o);
                o += parts[i].Length;
            }
            return r;
        }
        public byte[] ZPLCommand3(Bitmap bitmap, int leftMargin, int upperMargin)
        {
            // Example: width 203 gives (203+7)/8 = 26 bytes per row, and height 100 gives dataLen
            // 2600.
            int bitmapWidthBytes = (bitmap.Width + 7) / 8; // 每行字节数
            int dataLen = bitmapWidthBytes * bitmap.Height;
            byte[] byteimg = ConvertBitmapTo1Bpp(bitmap, bitmap.Width, bitmap.Height, bitmapWidthBytes);

            // BitConverter writes two uppercase hex characters per byte, so the ASCII data is 2 ×
            // dataLen characters. ^GFA takes the total byte count, the field byte count (both
            // dataLen here) and the bytes per row.
            string str_img = BitConverter.ToString(byteimg).Replace("-", "");
            string grfData = string.Format("^GFA,{0},{1},{2},{3}",
                dataLen,
                dataLen,
                bitmapWidthBytes,
                str_img);

            // Wraps the graphic in a complete label with normal orientation. ^FO places its
            // top-left corner at the margins, in printer dots.
            string str_zpl3 = string.Format("^XA^PON^FO{0},{1}{2}^FS^XZ", leftMargin, upperMargin, grfData);
            byte[] ZPL3_1 = Encoding.ASCII.GetBytes(str_zpl3);
            return ZPL3_1;
        }
        /// <summary>
        /// 将 Bitmap 转为 1bpp 每行 ceil(width/8) 字节；最后一字节不足 8 位时用 0 补齐。
        /// </summary>
        private static byte[] ConvertBitmapTo1Bpp(Bitmap bitmap, int width, int height, int bytesPerRow)
        {
            // The array starts zeroed, so unused bits in each row's last byte stay 0 (white).
            byte[] output = new byte[bytesPerRow * height];

            int[] gray = new int[width * height];
            // Locking as 24bpp converts any source format to 3 bytes per pixel, stored in blue,
            // green, red order.
            BitmapData bmpData = bitmap.LockBits(
                new Rectangle(0, 0, width, height),
                ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            try
            {
                int stride = bmpData.Stride;
                int bufferSize = stride * height;
                byte[] rowBuffer = new byte[bufferSize];
                System.Runtime.InteropServices.Marshal.Copy(bmpData.Scan0, rowBuffer, 0, bufferSize);
                int idx = 0;
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        // Rows are padded to the stride. When fewer than 4 bytes remain in the
                        // current row, idx jumps to the next row start. Example: width 5 gives 15
                        // bytes of pixels and stride 16. After the fifth pixel idx is 15, 16 - 15
                        // = 1 ≤ 3, so idx moves to 16.
                        if (width * 3 != stride && stride - idx % stride <= 3)
                            idx = (idx / stride + 1) * stride;
                        int b = rowBuffer[idx++];
                        int g = rowBuffer[idx++];
                        int r = rowBuffer[idx++];
                        // The weights sum to about 1, so gray stays within 0 to 255.
                        gray[y * width + x] = (int)(0.29891 * r + 0.58661 * g + 0.11448 * b);
                    }
                }
                for (int i = 0; i < gray.Length; i++)
                    gray[i] = gray[i] >= 128 ? 255 : 0;

                for (int y = 0; y < height; y++)
                {
                    int inRow = y * width;
                    int out8 = y * bytesPerRow;
                    byte acc = 0;
                    int bit = 7;
                    for (int x = 0; x < width; x++)
                    {
                        // Bit 7 holds the leftmost pixel of each group of 8, and black sets the
                        // bit to 1.
                        if (gray[inRow + x] == 0)
                            acc |= (byte)(1 << bit);
                        bit--;
                        // A byte is flushed after 8 pixels or at the row's last pixel. Example:
                        // width 10 puts pixels 0–7 in the first byte and pixels 8–9 in bits 7 and
                        // 6 of the second.
                        if (bit < 0 || x == width - 1)
                        {
                            output[out8++] = acc;
                            acc = 0;
                            bit = 7;
                        }
                    }
                }
            }
            finally
            {
                bitmap.UnlockBits(bmpData);
            }

            return output;
        }
        /// <summary>
        /// Reads each pixel with GetPixel and uses a plain average of R, G and B, not the weighted
        /// gray of ConvertBitmapTo1Bpp, so pixels near the threshold can come out differently.
        /// </summary>
        private static byte[] ConvertTo1Bpp(Bitmap bitmap, int bytesPerRow, int height)
        {
            // 每行 width/8 向上取整，最后一字节不足 8 位时低位补 0（黑 1）。
            byte[] bytes = new byte[bytesPerRow * height];

            for (int y = 0; y < height; y++)
            {
                int byteOffset = y * bytesPerRow;
                int bit = 7;
                byte currentByte = 0;

                for (int x = 0; x < bitmap.Width; x++)
                {
                    Color color = bitmap.GetPixel(x, y);
                    // Integer division here, so for example (127+128+128)/3 = 127 counts as black.
                    bool isBlack = (color.R + color.G + color.B) / 3 < 128;

                    if (isBlack) currentByte |= (byte)(1 << bit);
                    bit--;
                    if (bit < 0 || x == bitmap.Width - 1)
                    {
                        bytes[byteOffset++] = currentByte;
                        currentByte = 0;
                        bit = 7;
                    }
                }
            }
            return bytes;
        }
        public byte[] ZPLCommand4(Parameter parameter)
        {
            string ZPL4_str = RFIDStrings.ZPL4_str;
            // FO and GB from the parameter fill placeholders {0} and {1} of the template.
            ZPL4_str = string.Format(ZPL4_str, parameter.FO, parameter.GB);
            byte[] ZPL4_1 = Encoding.ASCII.GetBytes(ZPL4_str);
            return ZPL4_1;
        }
        public byte[] ZPLCommand5(string RF, string FD, string codeTextFront, string codeTextAfter)
        {
            // RF and FD go inside the template. The front and back text is then attached
            // unchanged, so it must already be valid ZPL.
            string ZPL5_str = string.Format(RFIDStrings.StrZPL5_FO, RF, FD);
            ZPL5_str = codeTextFront + ZPL5_str + codeTextAfter;
            byte[] ZPL5_1 = Encoding.ASCII.GetBytes(ZPL5_str);
            return ZPL5_1;
        }

        public byte[] ZPLCommand6()
        {
            string ZPL6_str = RFIDStrings.StrZplCommand6;
            byte[] ZPL6_1 = Encoding.ASCII.GetBytes(ZPL6_str);
            return ZPL6_1;
        }

        public byte[] ZPLCommand7()
        {
            // Returns a zero-length array.
            string ZPL6_str = "";
            byte[] ZPL6_1 = Encoding.ASCII.GetBytes(ZPL6_str);
            return ZPL6_1;
        }

        /// <summary>
        /// 打印初始化指令
        /// </summary>
        public byte[] ZPLCommand8()
        {
            string ZPL8_str = RFIDStrings.StrZplCommand8;
            byte[] ZPL8_1 = Encoding.ASCII.GetBytes(ZPL8_str);
            return ZPL8_1;
        }
        public string StringToHexString(string str, Encoding encoding)
        {
            // Hyphens are removed before encoding. Each remaining byte is written with
            // Convert.ToString base 16, so "A-B" becomes "4142" under ASCII.
            str = str.Replace("-", "");
            byte[] bytes = encoding.GetBytes(str);
            string returnStr = string.Empty;
            for (int i = 0; i < bytes.Length; i++)
            {
                returnStr += Convert.ToString(bytes[i], 16);//每个字节通过Convert.ToString()用十六进制表示
            }
            return returnStr;
        }


        /// <summary>
        /// PrintSetting序列化字符串方法
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static string SettingToString(PrinterSettings settings)
        {
            // Null input gives null rather than an empty string.
            if (settings == null)
                return null;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter
                 = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                formatter.Serialize(ms, settings);
                // The output is the binary serializer stream encoded as Base64. SettingFromString
                // expects exactly this form.
                return Convert.ToBase64String(ms.ToArray());
            }
        }
        /// <summary>
        /// PrintSetting反序列化（数据库里 Base64 为空或损坏时返回默认 PrinterSettings）。
        /// </summary>
        public static PrinterSettings SettingFromString(string base64)
        {
            try
            {
                // Blank input yields default settings instead of an exception.
                if (string.IsNullOrWhiteSpace(base64))
                    return new PrinterSettings();

                string s = base64.Trim();
                // Input with this prefix is logged and replaced by defaults before any Base64
                // decoding is attempted.
                if (s.StartsWith("193", StringComparison.Ordinal))
                {
                    SimpleLog.Log("PrintSetting 反序列化跳过：Base64 异常（可能来自旧数据/错误库）");
                    return new PrinterSettings();
                }

                byte[] bytes = Convert.FromBase64String(s);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter
                     = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // The binder runs for every type named in the stream, so disallowed types fail
                // before they are created.
                formatter.Binder = new PrinterSettingsBinder();
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream(bytes))
                {
                    return (PrinterSettings)formatter.Deserialize(ms);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including bad Base64 or a rejected type, is logged and replaced by
                // a default PrinterSettings, so callers never get null from this method.
                Tools.LogHelper.eventErrorLogUpdata("PrintSetting反序列化", ex.Message);
                return new PrinterSettings();
            }
        }

        /// <summary>反序列化时只允许打印设置相关类型。</summary>
        private sealed class PrinterSettingsBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Allows only types in the System.Drawing.Printing namespace from System.Drawing, plus
            /// String and Byte[] from mscorlib. The exception thrown for anything else is turned
            /// into defaults by SettingFromString's catch.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                string asm = assemblyName ?? string.Empty;
                string type = typeName ?? string.Empty;
                bool allowed =
                    (asm.StartsWith("System.Drawing,", StringComparison.Ordinal) && type.StartsWith("System.Drawing.Printing.", StringComparison.Ordinal))
                    || (asm.StartsWith("mscorlib,", StringComparison.Ordinal) && (type == "System.String" || type == "System.Byte[]"));
                if (!allowed)
                    throw new System.Runtime.Serialization.SerializationException("不允许的类型: " + type);
                // With throwOnError set, a type that cannot be resolved throws rather than
                // returning null.
                return Type.GetType(type + ", " + asm, true);
            }
        }

        public int GetDpi(string printerName = null)
        {
            if (string.IsNullOrWhiteSpace(printerName))
            {
                // With no name given, the default printer's name is taken from a fresh
                // PrintDocument.
                using (System.Drawing.Printing.PrintDocument doc = new System.Drawing.Printing.PrintDocument())
                {
                    printerName = doc.PrinterSettings.PrinterName;
                }
            }
            // Uses the 203 fallback DPI of GetPrinterDpi, since no fallback is passed here.
            int dpi = GetPrinterDpi(printerName);
            return dpi;
        }
    }
}
