/*
 * Writes each log text to its own file in an hour-named folder beside the application. From the
 * first write on, it uploads files from past hours once an hour. SaveLog writes under _saveLogLock
 * and starts the timer once. Each tick hands SendLogs to the thread pool unless a pass is still
 * running, and SendLogs deletes each file it manages to upload and removes emptied folders.
 * stopLogTimer ends the cycle. The remaining classes form the nested record held in
 * Struct.MyStruct: a Root with user, device, app and OS sections plus a list of message steps.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Windows.Forms;
using System.IO;

namespace Tools
{
    public class Struct
    {
        /// <summary>
        /// Endpoint that SendLogs posts every log file to.
        /// </summary>
        private static string url = "http://eventtracking.example/api/collecteFileLogEncryption";

        /// <summary>
        /// Process-wide Root record; the log methods of this class neither read nor write it.
        /// </summary>
        public static Root MyStruct = new Root();
        /// <summary>
        /// A Windows Forms timer ticks through the message loop of the thread that starts it, so
        /// the first SaveLog call decides where ticks are raised; uploads run on the thread pool.
        /// </summary>
        private static Timer tmrLoopSend = new Timer();
        /// <summary>
        /// Holds 0 when idle and 1 while an upload pass runs. It is changed only through
        /// Interlocked, so the timer thread and the pool thread see the same value.
        /// </summary>
        private static int _sending = 0;
        /// <summary>
        /// Read and set only inside _saveLogLock, so concurrent first calls subscribe the tick
        /// handler exactly once.
        /// </summary>
        static bool isInit = false;
        public Struct()
        {
        }
        /// <summary>
        /// Guards the write-and-timer-start block of SaveLog and the per-folder file listing in
        /// SendLogs.
        /// </summary>
        static readonly object _saveLogLock = new object();
        /// <summary>
        /// Overwritten on every SaveLog call with the folder for the current hour. Because the
        /// field is shared, read it only under the lock.
        /// </summary>
        private static string logFilePath = "";
        /// <summary>
        /// Returns 0 once the file is written (and, on first use, the timer started). Returns -2 if
        /// any step throws; in that case the exception text goes to SimpleLog instead. Each call
        /// creates a new file, and nothing is appended.
        /// </summary>
        public static int SaveLog(string logs)
        {
            //1、保存到本地
            int result = -2;
            try
            {
                lock (_saveLogLock)
                {
                    // There is one folder per clock hour, named yyMMddHH. A call at 14:05 and one
                    // at 14:59 share a folder, and a call at 15:00 starts another. The
                    // concatenation relies on BaseDirectory ending with a separator.
                    logFilePath = AppDomain.CurrentDomain.BaseDirectory + "errorLogs\\" + DateTime.Now.ToString("yyMMddHH");
                    if (!Directory.Exists(logFilePath))
                        Directory.CreateDirectory(logFilePath);

                    // A millisecond timestamp plus the first 8 of the GUID's 32 hex digits keeps
                    // names unique when several calls land in the same millisecond.
                    var DirFileName = DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + "_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".log";
                    var filePath = Path.Combine(logFilePath, DirFileName);
                    // Encoding.UTF8 makes WriteAllText write a byte-order mark before the text.
                    File.WriteAllText(filePath, logs, Encoding.UTF8);

                    //2、开启上传
                    if (!isInit)
                    {
                        // Set before the handler is attached, so a later call never adds a second
                        // Tick handler.
                        isInit = true;
                        // 1 h × 60 min × 60 s × 1000 ms = 3,600,000 ms, so the first upload pass
                        // comes an hour after the first log, not at once.
                        tmrLoopSend.Interval = 1 * 60 * 60 * 1000;
                        tmrLoopSend.Tick += new EventHandler(tmrLoopSend_Tick);
                        tmrLoopSend.Start();
                    }
                }
                result = 0;
            }
            catch (Exception ex)
            {
                // Failures are reported through SimpleLog and not rethrown, so callers learn of
                // them only from the -2 result.
                SimpleLog.Log("定时日志上异常" + ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// Stops and disposes the shared timer, swallowing any exception. isInit stays true, so
        /// later SaveLog calls still write files but do not restart the timer.
        /// </summary>
        public static void stopLogTimer()
        {
            try
            {
                tmrLoopSend.Stop();
                tmrLoopSend.Dispose();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs on the timer's thread and must return quickly, so the upload work goes to the
        /// thread pool.
        /// </summary>
        private static void tmrLoopSend_Tick(object sender, EventArgs e)
        {
            // Moves _sending from 0 to 1 only if it was 0. A non-zero result means the previous
            // pass is still running, and this tick is dropped, not queued.
            if (System.Threading.Interlocked.CompareExchange(ref _sending, 1, 0) != 0)
                return;
            System.Threading.ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    SendLogs();
                }
                finally
                {
                    // Reset in finally so that a pass which throws does not block every later
                    // tick.
                    System.Threading.Interlocked.Exchange(ref _sending, 0);
                }
            });
        }

        /// <summary>
        /// Walks each hour folder under errorLogs and uploads its .log files one by one, deleting
        /// each file once its upload returns. A file whose upload or delete fails stays for the
        /// next pass. Any other exception ends the pass and goes to SimpleLog.
        /// </summary>
        private static void SendLogs()
        {
            try
            {
                var baseDirPath = AppDomain.CurrentDomain.BaseDirectory + "errorLogs";
                if (!Directory.Exists(baseDirPath))
                    return;

                DirectoryInfo myDirectoryInfo = new DirectoryInfo(baseDirPath);
                DirectoryInfo[] allDir = myDirectoryInfo.GetDirectories();
                foreach (DirectoryInfo dir in allDir)
                {
                    string[] files;
                    // The lock keeps this listing from interleaving with a SaveLog call that is
                    // creating a folder or writing a file.
                    lock (_saveLogLock)
                    {
                        files = Directory.GetFiles(dir.FullName, "*.log");
                    }

                    // A folder emptied by this pass is removed only on a later pass, because its
                    // file list was taken before uploading. Directory.Delete without recursion
                    // fails on a non-empty folder, and that failure is ignored.
                    if (files.Length == 0)
                    {
                        try
                        {
                            Directory.Delete(dir.FullName);
                        }
                        catch
                        { }
                        continue;
                    }
                    // Recomputed per folder, so a pass that crosses an hour boundary compares each
                    // folder with the hour at the moment it is checked.
                    var nowDirName = DateTime.Now.ToString("yyMMddHH");
                    // The current hour's folder is skipped because SaveLog may still be adding
                    // files to it. It is uploaded on the first pass after the hour turns.
                    if (String.Equals(dir.Name, nowDirName, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    foreach (var file in files)
                    {
                        try
                        {
                            // A new WebClient is created for each file and disposed after its
                            // upload.
                            using (var webClient = new WebClient())
                            {
                                webClient.Headers[HttpRequestHeader.ContentType] = "application/octet-stream";
                                // UploadFile sends the file with POST and throws on a failed
                                // request, which skips the delete below and leaves the file for a
                                // later pass.
                                var result = webClient.UploadFile(url, file);
                                string fanhui = System.Text.Encoding.UTF8.GetString(result).Replace('\0', ' ').Trim();
                            }

                            try
                            {
                                // Reached only after UploadFile returned, so only uploaded files
                                // are removed.
                                File.Delete(file);
                            }
                            catch
                            {
                            }
                        }
                        catch 
                        {
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                SimpleLog.Log("日志异常" + ex.ToString());
            }
        }
    }

    /// <summary>
    /// User section of Root. Every property wraps a field that starts at 0 or an empty string, so
    /// reads return no null until one is assigned.
    /// </summary>
    public class User_info
    {
        private int userID = 0;
        private string userName = "";
        private string Email = "";
        private string isVip = "";

        public int user_id
        {
            get { return userID; }
            set { userID = value; }
        }
        public string user_name
        {
            get { return userName; }
            set { userName = value; }
        }
        public string email
        {
            get { return Email; }
            set { Email = value; }
        }

        public string is_vip
        {
            get { return isVip; }
            set { isVip = value; }
        }

    }

    /// <summary>
    /// Device section of Root; each of its strings starts empty.
    /// </summary>
    public class Device_info
    {
        private string SN = "";
        private string deviceType = "";
        private string firm_Version = "";
        private string wifi_Version = "";
        public string sn
        {
            get { return SN; }
            set { SN = value; }
        }
        public string device_type
        {
            get { return deviceType; }
            set { deviceType = value; }
        }
        public string firm_version
        {
            get { return firm_Version; }
            set { firm_Version = value; }
        }
        public string wifi_version
        {
            get { return wifi_Version; }
            set { wifi_Version = value; }
        }
    }

    /// <summary>
    /// OS and device-environment fields nested under App_info. Every string starts empty and
    /// android_from_back starts at 0.
    /// </summary>
    public class Os_info
    {
        private string Cpu = "";
        private string Brand = "";
        private string Manufacturer = "";
        private string Model = "";
        private string os_Version = "";
        private string android_os_Product = "";
        private string android_finger_Printer = "";
        private string netWork = "";
        private string device_ID = "";
        private string hardware_Version = "";
        private string log_Version = "";
        private int android_from_Back = 0;
        private string Desc = "";
        private string is_Root = "";
        private string Addr = "";
        private string Channel = "";
        private string Memory = "";


        public string cpu
        {
            get { return Cpu; }
            set { Cpu = value; }
        }
        public string brand
        {
            get { return Brand; }
            set { Brand = value; }
        }
        public string manufacturer
        {
            get { return Manufacturer; }
            set { Manufacturer = value; }
        }
        public string model
        {
            get { return Model; }
            set { Model = value; }
        }
        public string os_version
        {
            get { return os_Version; }
            set { os_Version = value; }
        }
        public string android_os_product
        {
            get { return android_os_Product; }
            set { android_os_Product = value; }
        }
        public string android_finger_printer
        {
            get { return android_finger_Printer; }
            set { android_finger_Printer = value; }
        }
        public string network
        {
            get { return netWork; }
            set { netWork = value; }
        }
        public string device_id
        {
            get { return device_ID; }
            set { device_ID = value; }
        }
        public string hardware_version
        {
            get { return hardware_Version; }
            set { hardware_Version = value; }
        }
        public string log_version
        {
            get { return log_Version; }
            set { log_Version = value; }
        }
        public int android_from_back
        {
            get { return android_from_Back; }
            set { android_from_Back = value; }
        }
        public string desc
        {
            get { return Desc; }
            set { Desc = value; }
        }
        public string is_root
        {
            get { return is_Root; }
            set { is_Root = value; }
        }
        public string addr
        {
            get { return Addr; }
            set { Addr = value; }
        }
        public string channel
        {
            get { return Channel; }
            set { Channel = value; }
        }
        public string memory
        {
            get { return Memory; }
            set { Memory = value; }
        }
    }

    /// <summary>
    /// Application section of Root. app_name starts with a fixed value. os_info is created with the
    /// instance and exposed read-only, so callers fill its fields in place.
    /// </summary>
    public class App_info
    {
        private string app_Name = "NorviTra_PC";
        private string app_Version = "";
        private string package_Name = "";
        private string app_build_Number = "";
        private string build_Type = "";
        private string OS = "";
        private Os_info os_Info = new Os_info();
        public string app_name
        {
            get { return app_Name; }
            set { app_Name = value; }
        }
        public string app_version
        {
            get { return app_Version; }
            set { app_Version = value; }
        }
        public string package_name
        {
            get { return package_Name; }
            set { package_Name = value; }
        }
        public string app_build_number
        {
            get { return app_build_Number; }
            set { app_build_Number = value; }
        }
        public string build_type
        {
            get { return build_Type; }
            set { build_Type = value; }
        }
        public string os
        {
            get { return OS; }
            set { OS = value; }
        }
        public Tools.Os_info os_info
        {
            get { return os_Info; }
        }
    }

    /// <summary>
    /// Payload of one MessageItem step; each field is a string that starts empty.
    /// </summary>
    public class Edit_model_data
    {
        private string myEven = "";
        private string Desc = "";
        private string request_Params = "";
        private string start_Time = "";
        private string end_Time = "";
        private string Response = "";
        private string page_Name = "";
        /// <summary>
        /// The @ prefix lets the C# keyword event serve as the property name.
        /// </summary>
        public string @event
        {
            get { return myEven; }
            set { myEven = value; }
        }
        public string desc
        {
            get { return Desc; }
            set { Desc = value; }
        }
        public string request_params
        {
            get { return request_Params; }
            set { request_Params = value; }
        }
        public string start_time
        {
            get { return start_Time; }
            set { start_Time = value; }
        }
        public string end_time
        {
            get { return end_Time; }
            set { end_Time = value; }
        }
        public string response
        {
            get { return Response; }
            set { Response = value; }
        }
        public string page_name
        {
            get { return page_Name; }
            set { page_Name = value; }
        }
    }

    /// <summary>
    /// One entry of Root.message: a step label plus its edit_model_data, which is created with the
    /// item and cannot be replaced.
    /// </summary>
    public class MessageItem
    {
        private string Step = "";
        private Edit_model_data edit_model_Data = new Edit_model_data();
        public string step
        {
            get { return Step; }
            set { Step = value; }
        }

        public Tools.Edit_model_data edit_model_data
        {
            get { return edit_model_Data; }
        }
    }

    /// <summary>
    /// Has no members; Root's extend list holds the nested Root.ExtendItem instead.
    /// </summary>
    public class Extend
    {
        public Extend()
        {

        }
    }

    /// <summary>
    /// Top-level record held by Struct.MyStruct. Its sections and both lists are created with it
    /// and exposed through get-only properties, so callers modify them in place. es_index_type
    /// starts as "pc".
    /// </summary>
    public class Root
    {
        private int Code = 0;
        private string es_index_Type = "pc";
        private string create_Time = "";
        private User_info user_Info = new User_info();
        private Device_info Device_Info = new Device_info();
        private App_info app_Info = new App_info();
        private List<MessageItem> Message = new List<MessageItem>();
        private List<ExtendItem> exends = new List<ExtendItem>();
        public int code
        {
            get { return Code; }
            set { Code = value; }
        }
        public string es_index_type
        {
            get { return es_index_Type; }
            set { es_index_Type = value; }
        }
        /// <summary>
        /// The getter overwrites the stored value with the current local time on every read, so a
        /// value assigned through the setter is never returned.
        /// </summary>
        public string create_time
        {
            get
            {
                create_Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                return create_Time;
            }
            set { create_Time = value; }
        }
        public Tools.User_info user_info
        {
            get { return user_Info; }
        }
        public Tools.Device_info device_info
        {
            get { return Device_Info; }
        }
        public Tools.App_info app_info
        {
            get { return app_Info; }
        }
        public List<Tools.MessageItem> message
        {
            get { return Message; }
        }
        public List<ExtendItem> extend
        {
            get { return exends; }
        }
        /// <summary>
        /// Empty element type of the extend list.
        /// </summary>
        public class ExtendItem
        {
            public ExtendItem()
            {

            }
        }
    }
}
