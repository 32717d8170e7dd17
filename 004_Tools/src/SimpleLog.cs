/*
 * Appends timestamped text lines to one file per day under the application's base directory, with
 * a single lock serializing the writers. Every overload funnels into Log(content, Marque), and
 * "Exception" is the marker when none is given.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// 用来记录日志信息
/// </summary>
public static class SimpleLog
{
    /// <summary>
    /// One shared lock for all calls, so threads in this process cannot interleave the directory
    /// checks and the writes.
    /// </summary>
    private static object lockObject = new object();

    public static void Log(string content)
    {
        Log(content, "Exception");
    }
    #region 日志记录
    public static void Log(Exception ex)
    {
        Log(ex.ToString(), "Exception");
    }
    public static void Log(Exception ex, string Marque)
    {
        Log(ex.ToString(), Marque);
    }
    public static void Log(string content, string Marque)
    {
        try
        {
            lock (lockObject)
            {
                string url = "Log";
                string FilePath = AppDomain.CurrentDomain.BaseDirectory;
                if (!string.IsNullOrEmpty(FilePath))
                {
                    FilePath = AppDomain.CurrentDomain.BaseDirectory + url;
                    if (!Directory.Exists(FilePath))
                    {
                        Directory.CreateDirectory(FilePath);
                    }
                    // The path becomes BaseDirectory\Log\yyyyMMdd\yyyyMMdd.txt, giving one folder
                    // and one file per day.
                    FilePath = FilePath + "\\" + DateTime.Now.ToString("yyyyMMdd");
                    if (!Directory.Exists(FilePath))
                    {
                        Directory.CreateDirectory(FilePath);
                    }
                    FilePath = FilePath + "\\" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
                    if (!File.Exists(FilePath))
                    {
                        FileStream fileStream = File.Create(FilePath);
                        fileStream.Close();
                    }
                    if (File.Exists(FilePath))
                    {
                        StreamWriter streamWriter = new StreamWriter(FilePath, true, Encoding.Default);
                        // The marker follows the milliseconds directly, with no space: Marque
                        // "Error" and content "disk full" give "…ss.fffError -->disk full".
                        streamWriter.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + Marque + " -->" + content);
                        streamWriter.Close();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // A logging failure is handed to LogHelper with its message and is never rethrown to
            // the caller.
            Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
        }
    }
    #endregion


}
