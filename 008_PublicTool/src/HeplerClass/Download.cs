/*
 * Downloads a zip archive into the folder of the given path, extracts it with a fixed password and
 * silently runs the first extracted executable. It reports success only when that installer exits
 * with code 0. HttpDown.DownloadTo and FileOperation do the transfer, cleanup and extraction, and
 * any exception is logged and gives false.
 */
using System.Diagnostics;
using System;
using System.IO;
using System.Net;
using ICSharpCode.SharpZipLib;
namespace PublicTool.HeplerClass
{
    public class Download
    {
        public static bool HttpDownload(string url, string path)
        {
            if (!url.Contains("http://") && !url.Contains("https://"))
            {
                url = "https://" + url;
            }
            string tempPath = Path.GetDirectoryName(path);
            Directory.CreateDirectory(tempPath);
            string tempFile = tempPath + @"\" + Path.GetFileName(path);

            //创建下载文件夹
            if (Directory.Exists(tempPath))
            {
                // This step comes before the download because HttpDown.DownloadTo appends to an
                // existing file rather than replacing it.
                FileOperation.DelectDir(tempPath);
            }

            try
            {
                //  http请求
                HttpDown.DownloadTo(url, tempFile);

                //解压安装包
                if (!FileOperation.UPZipFile(tempFile, tempPath, "123"))
                {
                    return false;
                }

                //自动静默安装
                string[] files = Directory.GetFiles(tempPath, "*.exe");
                // If no .exe was extracted, files[0] throws IndexOutOfRangeException, which the
                // catch below turns into false.
                ProcessStartInfo Info = new System.Diagnostics.ProcessStartInfo(files[0], "/c " + path + " /S");
                Info.WindowStyle = ProcessWindowStyle.Hidden;
                Process install = System.Diagnostics.Process.Start(Info);
                install.WaitForExit();
                int result = install.ExitCode;
                install.Close();
                install.Dispose();
                if (result == 0)
                {
                    return true;

                }
                return false;
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                return false;
            }
        }

    }
}
