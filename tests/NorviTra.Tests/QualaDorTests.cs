using System.Diagnostics;
using System.IO;
using Xunit;

namespace NorviTra.Tests
{
    public class QualaDorTests
    {
        [Fact]
        public void ProbeFindsTheUsbPrinterNotInstalledAndNoInstaller()
        {
            string dir = Path.Combine(TestSupport.RepoRoot, "007_QualaDor", "bin", "Debug");
            string logDir = Path.Combine(dir, "Log");
            // The Log folder is emptied first, so the log read below, the first file found, can
            // only be one this run wrote.
            if (Directory.Exists(logDir)) Directory.Delete(logDir, true);
            ProcessStartInfo start = new ProcessStartInfo("mono", "QualaDor.exe") { WorkingDirectory = dir, UseShellExecute = false };
            // Two entries separated by '|', each a name and a port separated by a comma.
            start.EnvironmentVariables["NORVITRA_USB_PRINTERS"] = "HPRT TP805,USB001|PRT X,USB002";

            using (Process probe = Process.Start(start))
            {
                probe.WaitForExit();
                Assert.Equal(0, probe.ExitCode);
            }
            string log = File.ReadAllText(Directory.GetFiles(logDir, "*.txt", SearchOption.AllDirectories)[0]);
            Assert.Contains("GetUsbDescList result=30", log);
            Assert.Contains("Driver installer does not exist", log);
        }
    }
}
