/*
 * Downloads a URL into a local file, and loads image files into bitmaps that do not depend on an
 * open file or stream. HttpDownload copies the HTTP response to disk in 1 KB chunks and reports
 * any failure through LogHelper.eventErrorLogUpdata. ReadImageFile reads the whole file into a
 * byte array before decoding it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;

namespace Tools
{
    public class HttpDown
    {
        /// <summary>
        /// File download method
        /// </summary>
        /// <param name="url">Download address</param>
        /// <param name="path">Saved file name</param>
        /// <returns></returns>
        public static bool HttpDownload(string url, string path)
        {
            // This is the directory part including the trailing separator (\ or /), e.g.
            // C:\dl\a.zip gives C:\dl\.
            string tempPath = path.Substring(0, Math.Max(path.LastIndexOf('\\'), path.LastIndexOf('/')) + 1);
            if (!Directory.Exists(tempPath))
            {
                //Determines whether the temporary path exists and is created if it does not exists
                Directory.CreateDirectory(tempPath);
            }

            // FileMode.Create truncates any existing file at path, and FileShare.ReadWrite lets
            // other handles open the file while the download is still being written.
            FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);

            try
            {
                HttpWebRequest httpWebRequest = WebRequest.Create(url) as HttpWebRequest;
                HttpWebResponse httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse;
                Stream responseStream = httpWebResponse.GetResponseStream();
                byte[] buffer = new byte[1024];
                int size = responseStream.Read(buffer, 0, buffer.Length);
                // Read returns 0 only at the end of the response, so a 2500-byte body is written
                // as 1024, 1024 and then 452 bytes.
                while (size > 0)
                {
                    fileStream.Write(buffer, 0, size);
                    size = responseStream.Read(buffer, 0, buffer.Length);
                }
                responseStream?.Close();
            }
            catch (Exception e)
            {
                LogHelper.eventErrorLogUpdata("异常捕获", e.Message);
                // A failure after the file was created leaves it on disk, empty or partly written;
                // the caller only gets false.
                return false;
            }
            finally
            {
                fileStream?.Close();
                fileStream?.Dispose();
            }
            return true;
        }

        public static Bitmap ReadImageFile(string path)
        {
            if (!File.Exists(path)) return null;
            FileStream fileStream = System.IO.File.OpenRead(path);
            int streamLength = 0;
            streamLength = (int)fileStream.Length;
            byte[] image = new byte[streamLength];
            fileStream.Read(image, 0, streamLength);
            // The bytes are decoded from a MemoryStream, and copying the result into a new Bitmap
            // lets img be disposed while the returned bitmap stays usable.
            Image img = Image.FromStream(new MemoryStream(image));
            Bitmap bitmap = new Bitmap(img);
            img.Dispose();
            fileStream.Close();
            return bitmap;
        }

    }
}
