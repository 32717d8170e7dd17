/*
 * Provides folder cleanup and zip extraction that can use a password, logging failures through
 * Tools.LogHelper. DelectDir empties a folder, and DeleteFile removes subfolders older than a
 * number of days. UPZipFile extracts through UPZipFileByPassword, which streams each entry to disk
 * after ZipEntryTarget checks that the resolved path stays under the destination folder. The inner
 * method logs and rethrows extraction errors, and the public wrapper turns them into false.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;

namespace PublicTool.HeplerClass
{
    public class FileOperation
    {
        #region 文件操作
        /// <summary>
        /// Deletes everything inside srcPath but keeps srcPath itself. An entry that fails to
        /// delete is skipped so the rest are still tried, while a failure to list the folder, such
        /// as a missing path, is only logged.
        /// </summary>
        public static void DelectDir(string srcPath)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(srcPath);
                FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();  //返回目录中所有文件和子目录
                foreach (FileSystemInfo i in fileinfo)
                {

                    try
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
                    catch (Exception)
                    {

                        continue;
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            }

        }

        /// <summary>
        /// 保存7天内的日志
        /// </summary>
        /// <param name="fileDirect">日志路径</param>
        /// <param name="saveDay">保存天数</param>
        public static void DeleteFile(string fileDirect, int saveDay = 7)
        {
            DateTime nowTimedate = DateTime.Now;//获取当前时间

            if (!Directory.Exists(fileDirect))
            {
                return;
            }

            //返回文件夹信息集合
            DirectoryInfo directory = new DirectoryInfo(fileDirect);
            // Only subfolders are considered, so files sitting directly in fileDirect are never
            // deleted.
            DirectoryInfo[] directroyFile = directory.GetDirectories();

            //判断文件是否为个文件夹
            FileAttributes attr = File.GetAttributes(fileDirect);
            // This is an exact equality test, so the pruning only runs when Directory is the
            // folder's only attribute; any extra flag on fileDirect means nothing is deleted.
            if (attr == FileAttributes.Directory)
            {
                //遍历文件夹
                foreach (DirectoryInfo fl in directroyFile)
                {
                    //获取文件夹创建时间和当前时间的间隔时间
                    TimeSpan t = nowTimedate - fl.CreationTime;

                    //间隔时间转天数
                    int day = t.Days;

                    //判断文件夹是否需要删除
                    if (day > saveDay)
                    {
                        // Age counts whole days. With saveDay 7, a folder created 7 days and 23
                        // hours ago gives t.Days 7 and is kept, while one created 8 days ago is
                        // deleted with its contents. Errors from deletion reach the caller.
                        Directory.Delete(fl.FullName, true);
                    }

                }
            }
        }

        /// <summary>
        /// 解压文件
        /// </summary>
        /// <param name="fileToUnZip">文件路径</param>
        /// <param name="zipedFolder">解压路径</param>
        /// <param name="password">解压密码</param>
        /// <returns></returns>
        public static bool UPZipFile(string fileToUnZip, string zipedFolder, string password)
        {
            // Any exception from extraction, such as an unreadable archive, is logged here and
            // turned into false.
            bool result = false;
            try
            {
                result = UPZipFileByPassword(fileToUnZip, zipedFolder, password);
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// The full path of a zip entry's file; an entry that would land outside fileDir is
        /// refused with an IOException.
        /// </summary>
        internal static string ZipEntryTarget(string fileDir, string file, string entryName)
        {
            // GetFullPath resolves '..' segments before the comparison, and the trailing backslash
            // on the root stops a sibling such as C:\out2 from counting as inside C:\out. Example:
            // fileDir C:\out with file C:\out\..\x.txt resolves to C:\x.txt, which does not start
            // with C:\out\, so an IOException is thrown. The comparison ignores case, as Windows
            // paths do.
            string targetFile = Path.GetFullPath(file);
            string rootFull = Path.GetFullPath(fileDir.TrimEnd('\\') + "\\");
            if (!targetFile.StartsWith(rootFull, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Zip entry outside target folder: " + entryName);
            return targetFile;
        }

        private static bool UPZipFileByPassword(string TargetFile, string fileDir, string password)
        {
            bool rootFile = true;
            try
            {
                // The archive path is trimmed of surrounding whitespace before it is opened. The
                // password is set only when it is non-empty, so an archive without encryption
                // opens with a null or empty one.
                using (ZipInputStream zipI = new ZipInputStream(File.OpenRead(TargetFile.Trim())))
                {
                    ZipEntry theEntry;
                    string path = fileDir;
                    string rootDir = " ";

                    if (!string.IsNullOrEmpty(password))
                        zipI.Password = password;

                    while ((theEntry = zipI.GetNextEntry()) != null)
                    {
                        // rootDir is the entry's first folder plus its backslash. For a directory
                        // part of docs\img it is docs\, while dir is docs\img.
                        rootDir = Path.GetDirectoryName(theEntry.Name); //得到父文件夹绝对路径第一层索引  
                        if (rootDir.IndexOf("\\") >= 0)
                        {
                            rootDir = rootDir.Substring(0, rootDir.IndexOf("\\") + 1);
                        }
                        string dir = Path.GetDirectoryName(theEntry.Name); //得到父文件夹  
                        string fileName = Path.GetFileName(theEntry.Name);  //zip文件中文件的名字不带其绝对路径，即不带父文件夹  
                        if (dir != " ") //如果父文件夹不为空（根目录的文件没有父文件夹，所以它的父文件夹为空）  
                        {
                            // Continuing the example with fileDir D:\out, path becomes
                            // D:\out\docs\img and is created if missing. For a single-level
                            // directory part such as docs, dir and rootDir are both docs, so the
                            // check below sets the same path again.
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
                        if (dir == rootDir)//根目录下的文件  
                        {
                            path = fileDir + "\\" + rootDir;
                        }
                        //如果父文件夹不为空且子文件名称不为空即第二级目录及其以下目录下的文件  
                        if (fileName != String.Empty)
                        {

                            // Folder entries have an empty file name and create no file. For any
                            // other entry, the combined path goes through ZipEntryTarget, so one
                            // entry that escapes the folder stops the whole extraction with an
                            // IOException. File.Create overwrites an existing file of the same
                            // name.
                            string targetFile = ZipEntryTarget(fileDir, path + "\\" + fileName, theEntry.Name);
                            FileStream streamWriter = File.Create(targetFile);

                            int size = 2048;
                            byte[] data = new byte[2048];
                            while (true)
                            {
                                // Copies the current entry in 2048-byte chunks; Read returns 0 at
                                // the end of the entry, which ends this loop.
                                size = zipI.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    streamWriter.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }

                            streamWriter.Close();
                        }
                    }

                    if (zipI != null)
                        zipI.Close();
                }
            }
            catch (Exception ex)
            {
                rootFile = false;
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                // Every failure is logged and rethrown here, so this method only returns true.
                // UPZipFile's catch then logs the failure again and returns false.
                throw ex;
            }
            finally
            {
                GC.Collect();
                GC.Collect(1);
            }

            return rootFile;
        }
        #endregion
    }
}
