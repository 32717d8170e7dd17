/*
 * Detects a USB printer through the native GetUsbDescList export and, if no installed Windows
 * printer matches its model, runs a bundled batch installer silently. Main drives the sequence:
 * read the first descriptor's name, strip a vendor prefix, search installed printer names, then
 * launch the installer and wait for it. Each step that finds nothing logs why and exits with 0.
 * The process exits with 2 when the installer returns nonzero and with 1 on an unhandled managed
 * exception.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Text;

namespace QualaDor
{
    internal static class Program
    {
        /// <summary>
        /// Byte capacity (64 KiB) of the buffer handed to the native call, which writes descriptor
        /// text into it.
        /// </summary>
        private const int UsbDescriptorBufferSize = 65536;

        [DllImport("hprtio_api", EntryPoint = "GetUsbDescList", CallingConvention = CallingConvention.StdCall)]
        private static extern int GetUsbDescList(byte[] buf, int buflen);

        private static int Main(string[] args)
        {
            try
            {
                Log("StartupProbe begin.");

                string printerName = GetUsbPrinterName();
                // A missing DLL, a native error or an empty list all come back as an empty string,
                // so every such case ends here with exit code 0.
                if (string.IsNullOrWhiteSpace(printerName))
                {
                    Log("No USB printer detected.");
                    return 0;
                }

                string normalizedName = NormalizePrinterModelName(printerName);
                if (string.IsNullOrWhiteSpace(normalizedName))
                {
                    Log("USB printer name is empty after normalization.");
                    return 0;
                }

                // An empty name would match every installed printer in the substring test, which
                // is why the blank check above comes first.
                if (IsPrinterInstalled(normalizedName))
                {
                    Log("Printer already installed. model=" + normalizedName);
                    return 0;
                }

                string installerPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"PrinterSetting\Driver\installSilent.bat");
                if (!File.Exists(installerPath))
                {
                    Log("Driver installer does not exist. path=" + installerPath);
                    return 0;
                }

                int exitCode = RunSilentInstaller(installerPath);
                Log("Driver installer finished. exitCode=" + exitCode);
                // Any nonzero installer result becomes 2, including the -1 RunSilentInstaller
                // returns when no process was started.
                return exitCode == 0 ? 0 : 2;
            }
            catch (Exception ex)
            {
                Log("StartupProbe managed exception: " + ex);
                return 1;
            }
        }

        private static string GetUsbPrinterName()
        {
            // Looks only in the application base directory, which avoids attempting the P/Invoke
            // when the library plainly isn't there.
            if (!IsHprtIoApiAvailable())
            {
                Log("hprtio_api.dll not found, skip GetUsbDescList.");
                return string.Empty;
            }

            try
            {
                byte[] descriptors = new byte[UsbDescriptorBufferSize];
                int dataLen = GetUsbDescList(descriptors, descriptors.Length);
                Log("GetUsbDescList result=" + dataLen + ", bufferSize=" + descriptors.Length);
                // The returned length is used only as a sign check; the text length comes from the
                // first zero byte below.
                if (dataLen < 0)
                {
                    return string.Empty;
                }

                // The data is read as zero-terminated; with no zero byte the whole 65536-byte
                // buffer is decoded.
                int nullIndex = Array.IndexOf(descriptors, (byte)0);
                if (nullIndex < 0)
                {
                    nullIndex = descriptors.Length;
                }

                if (nullIndex == 0)
                {
                    return string.Empty;
                }

                string rawText = Encoding.UTF8.GetString(descriptors, 0, nullIndex).Trim('\0', ' ', '\r', '\n', '\t');
                if (string.IsNullOrWhiteSpace(rawText))
                {
                    return string.Empty;
                }

                // Entries are separated by '|' and fields by ','. For "HPRT ABC 1,USB001|PRT
                // X,USB002" the result is "HPRT ABC 1".
                string firstDescriptor = rawText.Split('|').FirstOrDefault();
                if (string.IsNullOrWhiteSpace(firstDescriptor))
                {
                    return string.Empty;
                }

                string[] fields = firstDescriptor.Split(',');
                return fields.Length == 0 ? string.Empty : fields[0].Trim();
            }
            catch (DllNotFoundException ex)
            {
                Log("GetUsbDescList DllNotFound: " + ex.Message);
                return string.Empty;
            }
            catch (BadImageFormatException ex)
            {
                Log("GetUsbDescList BadImageFormat: " + ex.Message);
                return string.Empty;
            }
        }

        private static bool IsHprtIoApiAvailable()
        {
            try
            {
                return File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "hprtio_api.dll"));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Removes a leading "HPRT" or "PRT" case-insensitively and trims again, so "hprt ABC 1"
        /// becomes "ABC 1"; other names are only trimmed.
        /// </summary>
        private static string NormalizePrinterModelName(string printerName)
        {
            string normalized = printerName.Trim();
            if (normalized.StartsWith("HPRT", StringComparison.OrdinalIgnoreCase))
            {
                return normalized.Substring(4).Trim();
            }

            if (normalized.StartsWith("PRT", StringComparison.OrdinalIgnoreCase))
            {
                return normalized.Substring(3).Trim();
            }

            return normalized;
        }

        private static bool IsPrinterInstalled(string modelName)
        {
            foreach (string printerName in PrinterSettings.InstalledPrinters)
            {
                // Case-insensitive substring match: model "ABC 1" counts as installed if a queue
                // is named "Office ABC 1 Label".
                if (printerName.IndexOf(modelName, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return true;
                }
            }

            return false;
        }

        private static int RunSilentInstaller(string installerPath)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                FileName = installerPath,
                Arguments = "/c dri",
                WindowStyle = ProcessWindowStyle.Hidden,
                UseShellExecute = true,
                WorkingDirectory = Path.GetDirectoryName(installerPath)
            };

            using (Process process = Process.Start(startInfo))
            {
                if (process == null)
                {
                    return -1;
                }

                // Blocks with no timeout, so a hung installer keeps this process alive.
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        private static void Log(string content)
        {
            try
            {
                // One folder and one file per day: Log\yyyyMMdd\yyyyMMdd.txt under the base
                // directory, appended with the system default encoding.
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", DateTime.Now.ToString("yyyyMMdd"));
                Directory.CreateDirectory(dir);
                string path = Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".txt");
                File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "StartupProbe -->" + content + Environment.NewLine, Encoding.Default);
            }
            catch
            {
            }
        }
    }
}
