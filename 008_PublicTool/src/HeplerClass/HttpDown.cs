using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using ICSharpCode.SharpZipLib.Zip;
namespace PublicTool.HeplerClass
{
    public class HttpDown
    {
        /// <summary>
        /// 64 KiB (65536 bytes) per read. Only DownloadFileFromUrl uses it; the other download
        /// loops use 1024-byte buffers.
        /// </summary>
        private const int DownloadBufferSize = 1024 * 64;  //下载bi具体数

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="url">下载地址</param>
        /// <param name="path">存储路径</param>
        /// <returns></returns>
        public static bool HttpDownload(string url, string path)
        {
            // Keeps everything up to and including the last slash or backslash: for C:\d\a.zip the
            // last backslash is at index 4, so Substring(0, 5) gives C:\d\. For a bare file name
            // both indexes are -1, the result is an empty string, and CreateDirectory throws
            // ArgumentException outside the try, so it reaches the caller.
            string tempPath = path.Substring(0, Math.Max(path.LastIndexOf('\\'), path.LastIndexOf('/')) + 1);
            if (!Directory.Exists(tempPath))//判断目录是否存在
            {
                Directory.CreateDirectory(tempPath);  //建立目录 
            }
            // FileMode.Create truncates an existing file, so a repeated download replaces it. The
            // stream is opened before the try, so an error here is not logged.
            FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);//程序可以读写此文件，并允许其他方面对此文件可进行读写操作；
            try
            {
                //  http请求
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;//HttpWebRequest 的命名空间为System.Net,.net库，目前只把最常用的都放在了.net 的开发库中
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                Stream stream = response.GetResponseStream();
                byte[] buffer = new byte[1024];
                int length = stream.Read(buffer, 0, buffer.Length);
                while (length > 0)
                {
                    fs.Write(buffer, 0, length);
                    length = stream.Read(buffer, 0, buffer.Length);
                }
                if (stream != null)
                    stream.Close();
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                return false;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
                if (fs != null)
                    fs.Dispose();
            }
            // True means only that no exception occurred; GetResponse throws a WebException for
            // error statuses, but the byte count is never checked.
            return true;
        }

        /// <summary>
        /// 读取图片信息
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <returns></returns>
        public static Bitmap ReadImageFile(string path)
        {
            // A missing or zero-length file gives null without logging, while data that cannot be
            // decoded throws inside the try and is logged.
            if (!File.Exists(path))
                return null;
            try
            {
                // The whole file is read into memory so its handle is released at once. GDI+
                // images need their source stream to stay open, so copying into a new Bitmap lets
                // the result outlive the MemoryStream disposed below.
                byte[] bytes = File.ReadAllBytes(path);
                if (bytes.Length == 0)
                    return null;
                using (MemoryStream ms = new MemoryStream(bytes))
                {
                    using (var img = Image.FromStream(ms))
                    {
                        return new Bitmap(img);
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("ReadImageFile", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 获取服务器图片信息
        /// </summary>
        /// <param name="fileUrl">图片路径</param>
        /// <returns></returns>
        public static System.Drawing.Image RemoteFileExists(string fileUrl)
        {
            // Returns the decoded image, or null when the response is empty or any error occurs;
            // errors are logged.
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(fileUrl);
                response = (HttpWebResponse)request.GetResponse();
                // ContentLength is -1 when the server sends no length, so only an explicit zero
                // skips decoding and returns null.
                if (response.ContentLength != 0)
                {
                    System.IO.Stream ms = response.GetResponseStream();
                    return System.Drawing.Image.FromStream(ms);
                }
            }
            catch (System.Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                return null;
            }
            return null;
        }


        /// <summary>
        /// 下载文件（网络下载模式）
        /// </summary>
        /// <param name="url">下载地址</param>
        /// <returns></returns>
        public static bool HttpDownload(string url)
        {
            if (!url.Contains("http://") && !url.Contains("https://"))
            {
                url = "https://" + url;
            }

            try
            {
                // Fixed folder Test under the base directory; everything in it is deleted below
                // before drive.zip is written there.
                string path = AppDomain.CurrentDomain.BaseDirectory + "Test";
                Directory.CreateDirectory(path);
                string file = path + "\\drive.zip";

                //创建下载文件夹
                if (Directory.Exists(path))
                {
                    // Must run before DownloadTo, which appends to drive.zip instead of
                    // overwriting it.
                    DelectDir(path);
                }

                //  http请求
                DownloadTo(url, file);

                //解压安装包
                if (!FileOperation.UPZipFile(file, path, "123"))
                {
                    return false;
                }

                // Only the top level of the extraction folder is searched, and the first match in
                // GetFiles order is the one run.
                string[] files = Directory.GetFiles(path, "*.exe");
                if (files.Length == 0)
                {
                    return false;
                }
                //自动静默安装
                System.Diagnostics.ProcessStartInfo Info = new System.Diagnostics.ProcessStartInfo(files[0], "/c " + path + " /S");
                // Runs hidden and blocks until the installer exits; only exit code 0 counts as
                // success.
                Info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                System.Diagnostics.Process installer = System.Diagnostics.Process.Start(Info);
                installer.WaitForExit();
                int result = installer.ExitCode;
                installer.Close();
                installer.Dispose();
                if (result == 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                // Exceptions here are dropped without logging, unlike in most other download
                // methods.
                return false;
            }
        }

        /// <summary>
        /// 下载自己打包的可执行文件
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static bool HttpDownloadExe(string url)
        {
            // Resolves to Test\drive.exe, so tempPath is the Test folder and tempFile equals path
            // again.
            string path = AppDomain.CurrentDomain.BaseDirectory + "Test\\";
            path = path + "drive.exe";
            string tempPath = Path.GetDirectoryName(path);
            Directory.CreateDirectory(tempPath);
            string tempFile = tempPath + @"\" + Path.GetFileName(path);

            //创建下载文件夹
            if (Directory.Exists(tempPath))
            {
                // Empties Test so the appended download starts from zero bytes and the exe search
                // below finds only drive.exe.
                DelectDir(tempPath);
            }

            try
            {
                //  http请求
                DownloadTo(url, tempFile);

                string[] files = Directory.GetFiles(tempPath, "*.exe");
                if (files.Length == 0)
                {
                    return false;
                }
                //自动静默安装
                System.Diagnostics.ProcessStartInfo Info = new System.Diagnostics.ProcessStartInfo(files[0], "/c " + path + " /S");
                Info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                System.Diagnostics.Process install = System.Diagnostics.Process.Start(Info);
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
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 下载自己打包的可执行文件(提权模式)
        /// </summary>
        /// <param name="url">下载路径</param>
        /// <returns></returns>
        public static bool HttpDownloadDriverWizard(string url)
        {
            // A null or empty URL passes through unchanged and fails at WebRequest.Create inside
            // the try, giving a logged false.
            url = NormalizeDownloadUrl(url);
            try
            {
                string tempPath = PrepareWizardTempDirectory();
                string tempFile = tempPath + "\\drive.zip";
                if (!DownloadFileFromUrl(url, tempFile)) return false;
                if (!UPZipFile(tempFile, tempPath, "123")) return false;
                string setupExe = FindDriverSetupExe(tempPath);
                if (string.IsNullOrEmpty(setupExe)) return false;
                // Returns as soon as the elevated process starts; the installer's exit code is not
                // awaited.
                return LaunchDriverSetupWizard(setupExe, tempPath);
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 下载并运行可执行安装程序（UseShellExecute 提权模式）
        /// </summary>
        /// <param name="url">下载路径</param>
        /// <returns></returns>
        public static bool HttpDownloadExeWizard(string url)
        {
            url = NormalizeDownloadUrl(url);
            try
            {
                string tempPath = PrepareWizardTempDirectory();
                string tempFile = Path.Combine(tempPath, "drive.exe");
                if (!DownloadFileFromUrl(url, tempFile)) return false;
                if (!File.Exists(tempFile)) return false;
                // The downloaded file is launched with no arguments and the Test folder as its
                // working directory.
                return LaunchProcessWizard(tempFile, tempPath);
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex.Message);
                return false;
            }
        }

        private static string NormalizeDownloadUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return url;
            if (!url.Contains("http://") && !url.Contains("https://")) return "https://" + url;
            return url;
        }

        private static string PrepareWizardTempDirectory()
        {
            string tempPath = AppDomain.CurrentDomain.BaseDirectory + "Test";
            // DelectDir removes the contents but keeps the folder, so CreateDirectory then does
            // nothing for an existing path. The returned path has no trailing separator.
            if (Directory.Exists(tempPath)) DelectDir(tempPath);
            Directory.CreateDirectory(tempPath);
            return tempPath;
        }

        private static bool DownloadFileFromUrl(string url, string tempFile)
        {
            // FileMode.Create truncates, so no prior clearing is needed for this file. The using
            // blocks close the file, response and stream even when Read throws, and the exception
            // propagates to the Wizard caller's catch.
            using (FileStream fsWrite = new FileStream(tempFile, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    using (System.IO.Stream stream = response.GetResponseStream())
                    {
                        byte[] buffer = new byte[DownloadBufferSize];
                        int length = stream.Read(buffer, 0, buffer.Length);
                        while (length > 0)
                        {
                            fsWrite.Write(buffer, 0, length);
                            length = stream.Read(buffer, 0, buffer.Length);
                        }
                    }
                }
            }
            // After a successful copy the file exists, so false arises only if it is removed
            // between closing and this check.
            return File.Exists(tempFile);
        }

        private static string FindDriverSetupExe(string tempPath)
        {
            // Search order is Test\Driver\DriverSetup.exe, then any DriverSetup.exe at any depth,
            // then any .exe in the top folder. An empty string means none matched, which the
            // caller treats as failure.
            string driverPath = Path.Combine(tempPath, "Driver", "DriverSetup.exe");
            if (File.Exists(driverPath)) return driverPath;
            string[] driverExe = Directory.GetFiles(tempPath, "DriverSetup.exe", SearchOption.AllDirectories);
            if (driverExe.Length > 0) return driverExe[0];
            string[] setupExes = Directory.GetFiles(tempPath, "*.exe");
            if (setupExes.Length > 0) return setupExes[0];
            return string.Empty;
        }

        private static bool LaunchDriverSetupWizard(string exePath, string tempPath)
        {
            // UseShellExecute must be true for the runas verb to request elevation. If the user
            // declines the prompt, Process.Start throws Win32Exception, which reaches the caller's
            // catch and yields false.
            ProcessStartInfo info = new ProcessStartInfo(exePath, "/c " + tempPath + " /S")
            {
                UseShellExecute = true,
                Verb = "runas",
                WorkingDirectory = Path.GetDirectoryName(exePath)
            };
            // Process.Start can return null when no new process is started, and that is reported
            // as false.
            return Process.Start(info) != null;
        }

        private static bool LaunchProcessWizard(string exePath, string workingDirectory)
        {
            ProcessStartInfo info = new ProcessStartInfo
            {
                FileName = exePath,
                UseShellExecute = true,
                Verb = "runas",
                WorkingDirectory = workingDirectory
            };
            return Process.Start(info) != null;
        }

        public static bool IsZipDownloadUrl(string url)
        {
            // Checks only the last three characters, ignoring case: pkg.ZIP gives true,
            // pkg.zip?v=1 gives false, and strings shorter than three characters give false.
            return !string.IsNullOrEmpty(url) && url.Length >= 3 && url.Substring(url.Length - 3, 3).Equals("zip", StringComparison.OrdinalIgnoreCase);
        }
        public static void DelectDir(string srcPath)
        {
            try
            {
                // Removes every file and subfolder but keeps srcPath itself. A missing folder
                // makes GetFileSystemInfos throw DirectoryNotFoundException, and like any other
                // error it is rethrown to the caller.
                DirectoryInfo dir = new DirectoryInfo(srcPath);
                FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();  //返回目录中所有文件和子目录
                foreach (FileSystemInfo i in fileinfo)
                {
                    if (i is DirectoryInfo)            //判断是否文件夹
                    {
                        DirectoryInfo subdir = new DirectoryInfo(i.FullName);
                        subdir.Delete(true);          //删除子目录和文件
                    }
                    else
                    {
                        File.Delete(i.FullName);      //删除指定文件
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }

        }

        #region 解压文件
        /// <summary>
        /// 解压文件
        /// </summary>
        /// <param name="fileToUnZip">文件路径</param>
        /// <param name="zipedFolder">解压路径</param>
        /// <param name="password">解压密码</param>
        /// <returns></returns>
        /// <summary>
        /// Appends what url answers to file. The file and the response are closed also when the
        /// download fails.
        /// </summary>
        internal static void DownloadTo(string url, string file)
        {
            // Append mode keeps existing bytes, so callers empty the target folder first, and a
            // fresh download then starts from an empty file. The response is copied 1024 bytes at
            // a time until Read returns 0.
            using (FileStream fs = new FileStream(file, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
            {
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                using (System.IO.Stream stream = response.GetResponseStream())
                {
                    byte[] buffer = new byte[1024];
                    int length = stream.Read(buffer, 0, buffer.Length);
                    while (length > 0)
                    {
                        fs.Write(buffer, 0, length);
                        length = stream.Read(buffer, 0, buffer.Length);
                    }
                }
            }
        }

        public static bool UPZipFile(string fileToUnZip, string zipedFolder, string password)
        {
            // Turns any exception from extraction into false, so callers see only success or
            // failure.
            bool result = false;
            try
            {
                result = UPZipFileByPassword(fileToUnZip, zipedFolder, password);
            }
            catch (Exception)
            {

                result = false;
            }
            return result;
        }

        private static bool UPZipFileByPassword(string TargetFile, string fileDir, string password)
        {
            bool rootFile = true;
            try
            {
                // Entries are read one after another from a single stream. The password is set
                // before the loop so it applies to every encrypted entry, and an empty password
                // leaves the archive read as unencrypted.
                using (ZipInputStream zipI = new ZipInputStream(File.OpenRead(TargetFile.Trim())))
                {
                    ZipEntry theEntry;
                    string path = fileDir;
                    string rootDir = " ";

                    if (!string.IsNullOrEmpty(password))
                        zipI.Password = password;

                    while ((theEntry = zipI.GetNextEntry()) != null)
                    {
                        // For a nested entry, rootDir becomes the first segment plus its
                        // backslash, so Driver\Sub\a.txt gives Driver\. For Driver\a.exe it stays
                        // Driver.
                        rootDir = Path.GetDirectoryName(theEntry.Name); //得到父文件夹绝对路径第一层索引  
                        if (rootDir.IndexOf("\\") >= 0)
                        {
                            rootDir = rootDir.Substring(0, rootDir.IndexOf("\\") + 1);
                        }
                        string dir = Path.GetDirectoryName(theEntry.Name); //得到父文件夹  
                        string fileName = Path.GetFileName(theEntry.Name);  //zip文件中文件的名字不带其绝对路径，即不带父文件夹  
                        // For Driver\DriverSetup.exe, dir is Driver and path becomes
                        // fileDir\Driver, created if missing. Deeper folders such as Driver\Sub
                        // are created in one CreateDirectory call, since it builds all missing
                        // parents.
                        if (dir != " ") //如果父文件夹不为空（根目录的文件没有父文件夹，所以它的父文件夹为空）  
                        {
                            path = fileDir + "\\" + dir;   //进压缩包文件的绝对路径  
                            if (!Directory.Exists(path))  //判断相对路径父文件夹是否存在，不存在则创建  
                            {
                                Directory.CreateDirectory(path);  //创建父文件夹  
                            }
                        }
                        else if (dir == " " && fileName != "") //如果父路径不存在且文件名称不为空即根目录的文件
                        {
                            path = fileDir;
                        }
                        else if (dir != " " && fileName != "")//第二层及以后的文件
                        {
                            if (dir.IndexOf("\\") > 0)
                            {
                                //这里将父文件绝对路径的最开始索引“\”去掉，防止与接下来的文件路径拼接时发生错误  
                                path = fileDir + "\\" + dir;
                            }
                        }
                        // Matches single-level entries, where rootDir equals dir, and gives the
                        // same folder with a trailing backslash, e.g. fileDir\Driver\.
                        if (dir == rootDir)//根目录下的文件  
                        {
                            path = fileDir + "\\" + rootDir;
                        }
                        //如果父文件夹不为空且子文件名称不为空即第二级目录及其以下目录下的文件  
                        if (fileName != String.Empty)
                        {
                            // Folder entries have an empty file name and produce no file. The
                            // final target comes from FileOperation.ZipEntryTarget, given the
                            // extraction root, the composed path and the raw entry name.
                            string targetFile = FileOperation.ZipEntryTarget(fileDir, path + "\\" + fileName, theEntry.Name);
                            // File.Create overwrites an existing file. The entry's data is copied
                            // in 2048-byte chunks until Read returns 0 at the end of that entry.
                            using (FileStream fileWrite = File.Create(targetFile))
                            {
                                int size = 2048;
                                byte[] data = new byte[2048];
                                while (true)
                                {
                                    size = zipI.Read(data, 0, data.Length);
                                    if (size > 0)
                                        fileWrite.Write(data, 0, size);
                                    else
                                        break;
                                }
                                fileWrite.Close();
                            }
                        }
                    }
                    if (zipI != null)
                        zipI.Close();
                }
            }
            catch (Exception ex)
            {
                // Every failure is rethrown, so this method in practice returns true or throws,
                // and UPZipFile maps the throw to false.
                rootFile = false;
                throw ex;
            }

            return rootFile;
        }
        /// <summary>
        /// 下载并安装蓝牙驱动
        /// </summary>
        /// <param name="url">下载地址</param>
        /// <param name="com">com口</param>
        /// <param name="Model">蓝牙驱动名字</param>
        /// <returns></returns>
        public static bool HttpDownloadBluetooth(string url, string com, ref string Model)
        {
            // Result codes are 0 for an install success message, 1 for output containing 0X70A, -1
            // for other output or any exception, -2 after failed extraction and -3 when
            // DriverSetup.exe is missing. Only 0 and 1 make the method return true.
            int result = -1;
            if (!url.Contains("http://") && !url.Contains("https://"))
            {
                url = "https://" + url;
            }
            try
            {
                int count = 0;
                string path = string.Empty;
                bool isStart = true;
                // Tries Test0, Test1 and so on in turn. A folder whose contents cannot be deleted,
                // for example because a file is still in use, makes DelectDir throw and moves on
                // to the next number. The loop stops at the first folder that clears.
                while (isStart)
                {
                    path = AppDomain.CurrentDomain.BaseDirectory + "Test" + count;
                    Directory.CreateDirectory(path);
                    //创建下载文件夹
                    try
                    {
                        if (Directory.Exists(path))
                        {
                            DelectDir(path);
                            isStart = false;
                        }
                    }
                    catch
                    {
                        count++;
                    }
                }
                string file = path + "\\drive.zip";
                //  http请求
                FileStream fsWrite = new FileStream(file, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                System.IO.Stream stream = response.GetResponseStream();
                byte[] buffer = new byte[1024];
                int length = stream.Read(buffer, 0, buffer.Length);
                while (length > 0)
                {
                    fsWrite.Write(buffer, 0, length);
                    length = stream.Read(buffer, 0, buffer.Length);
                }
                fsWrite.Close();
                stream.Close();
                //解压安装包
                if (!UPZipFile(file, path, "123"))
                {
                    result = -2;
                }
                string filePath = path + "\\Driver\\DriverSetup.exe";
                if (File.Exists(filePath))
                {
                    // Model is passed by ref, so the prefixed name and any -BTPrint suffix added
                    // later are visible to the caller.
                    if (Model.ToLower().Contains("sp410") || Model.ToLower().Contains("sp460"))
                    {
                        Model = "symeDex " + Model;
                    }
                    if (Model.ToLower().Contains("n43bt"))
                    {
                        Model = "DALNERIX " + Model;
                    }
                    // Double quotes are stripped so the values cannot close the quoted arguments
                    // early. For example, Model X1 and com COM3 give INSTALL COM "X1" "X1-BTPrint"
                    // COM3: 9600 NONE 8 2 NONE.
                    string driverName = Model.Replace("\"", string.Empty);
                    string portName = (com ?? string.Empty).Replace("\"", string.Empty);
                    ///使用编辑权限调用安装程序
                    System.Diagnostics.ProcessStartInfo processInfo = new System.Diagnostics.ProcessStartInfo();
                    processInfo.Verb = "runas";
                    processInfo.FileName = filePath;
                    processInfo.Arguments = "INSTALL COM \"" + driverName + "\" \"" + driverName + "-BTPrint\" " + portName + ": 9600 NONE 8 2 NONE";
                    // Redirecting standard output needs UseShellExecute set to false; the
                    // installer's text output is what decides the result below.
                    processInfo.UseShellExecute = false;
                    processInfo.RedirectStandardOutput = true;
                    processInfo.CreateNoWindow = true;
                    processInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    System.Diagnostics.Process process = new System.Diagnostics.Process();
                    process.StartInfo = processInfo;
                    process.Start();
                    // Output is read to the end before WaitForExit, so a full output pipe cannot
                    // block the child process while this thread waits for it.
                    var resStr = process.StandardOutput.ReadToEnd();
                    if (resStr.Contains("install success"))
                    {
                        result = 0;
                        Model = Model + "-BTPrint";
                    }
                    else if (resStr.Contains("0X70A"))
                    {
                        // The literal 0X70A in the output is treated as a second success case,
                        // result 1, and gets the same -BTPrint suffix.
                        result = 1;
                        Model = Model + "-BTPrint";
                    }
                    else
                    {
                        SimpleLog.Log(resStr);
                    }

                    process.WaitForExit();
                    process.StandardOutput.Close();
                }
                else
                {
                    result = -3;
                }
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex.Message);
                result = -1;
            }
            // Logs the possibly prefixed and suffixed Model; results 0 and 1 return true.
            SimpleLog.Log($"{Model}静默安装结果：{result}");
            return result >= 0;
        }

        /// <summary>
        /// 下载安装静默
        /// </summary>
        /// <param name="url">下载地址</param>
        /// <param name="Model">驱动名字</param>
        /// <returns></returns>
        public static bool HttpDownloadSilent(string url, string Model)
        {
            if (!url.Contains("http://") && !url.Contains("https://"))
            {
                url = "https://" + url;
            }
            try
            {
                // The Test folder is removed recursively and then recreated, so the DelectDir call
                // below finds it already empty.
                string path = AppDomain.CurrentDomain.BaseDirectory + "Test";
                if (Directory.Exists(path))
                    Directory.Delete(path, true);
                Directory.CreateDirectory(path);
                string file = path + "\\drive.zip";
                //创建下载文件夹
                if (Directory.Exists(path))
                {
                    DelectDir(path);
                }

                //  http请求
                DownloadTo(url, file);

                //解压安装包
                if (!UPZipFile(file, path, "123"))
                {
                    return false;
                }
                // Finds installSilent.bat anywhere under the extraction folder. An empty result
                // fails File.Exists and the method returns false.
                string filePath = GetFilePath(path);
                SimpleLog.Log(filePath);
                if (File.Exists(filePath))
                {
                    ///使用编辑权限调用命令行
                    System.Diagnostics.ProcessStartInfo processInfo = new System.Diagnostics.ProcessStartInfo();
                    processInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    processInfo.FileName = filePath;
                    processInfo.Arguments = "/c dri";
                    // Started through the shell, hidden, and awaited. True is returned after it
                    // exits, whatever its exit code.
                    processInfo.UseShellExecute = true;
                    using (System.Diagnostics.Process setupProcess = new System.Diagnostics.Process())
                    {
                        setupProcess.StartInfo = processInfo;
                        setupProcess.Start();
                        setupProcess.WaitForExit();
                    }
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// 获取installSilent.bat绝对路径
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static string GetFilePath(string path)
        {
            try
            {
                // Depth-first search: the current folder is checked first, then each subfolder in
                // GetDirectories order, returning the first hit. Errors such as denied access are
                // swallowed and give an empty string.
                string fileName = $@"{path}\installSilent.bat";
                if (File.Exists(fileName))
                    return fileName;
                string[] filePath = Directory.GetDirectories(path);
                foreach (var item in filePath)
                {
                    fileName = GetFilePath(item);
                    if (File.Exists(fileName))
                        return fileName;
                }
            }
            catch (Exception)
            {
            }
            return "";
        }
        #endregion
    }
}
