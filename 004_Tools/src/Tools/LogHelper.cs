/*
 * Builds and sends event log records, supplies hardware and install identifiers, and keeps a clock
 * offset taken from a time service. eventLogUpdata and eventErrorLogUpdata queue work on a
 * thread-pool delegate. That delegate stores the event name and value in static properties and
 * calls updataLog with 200 or 500 under the shared _updataLogLock. updataLog fills the shared
 * Struct.MyStruct record and stamps it with local time plus a server offset fetched once on first
 * use. It then serializes the record with Json.NET and passes the JSON to Struct.SaveLog. Hardware
 * serials come from WMI through GetHardwareInfo, and GetUUID keeps one GUID per install in
 * errorLogs\GUID.txt.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Tools
{
    /// <summary>
    /// Shape of the time service's JSON reply, which getServerTime deserializes; only code and
    /// data.time are read.
    /// </summary>
    public class GetCurrentTime
    {
        public int code { get; set; }
        public string status { get; set; }
        public string msg { get ; set; }
        public GetCurrentTimeItem data  { get; set; }
    }

    public class GetCurrentTimeItem {
            public string time { get; set; }
    }

    public class LogHelper
    {
        static string appName = "PCHMark";
        public static string AppName { get => appName; set => appName = value; }

        static string appVersion = "V1.03.03";
        public static string AppVersion { get => appVersion; set => appVersion = value; }

        /// <summary>
        /// AppEvent and AppEventValue are written by asyUpdateLog and asyErrorUpdateLog and read by
        /// updataLog inside the same lock, so the name and value from one call are not mixed with
        /// another call's.
        /// </summary>
        static string appEvent = "";
        public static string AppEvent { get => appEvent; set => appEvent = value; }

        static string appEventValue = "";
        public static string AppEventValue { get => appEventValue; set => appEventValue = value; }

        /// <summary>
        /// Initialized with the type, so the first use of LogHelper reads or creates the
        /// errorLogs\GUID.txt file.
        /// </summary>
        public static string sn = GetUUID();
        /// <summary>
        /// Offset added to DateTime.Now to approximate server time. It stays zero if the single
        /// fetch fails, because isInitSpan is set before getServerTime runs and is never reset.
        /// </summary>
        static TimeSpan span;
        static bool isInitSpan = false;
        private static readonly object _updataLogLock = new object();
        public static void updataLog(int code = 200)
        {
            try
            {
                // Monitor locks are reentrant, so asyUpdateLog and asyErrorUpdateLog, which
                // already hold this lock, can call updataLog without blocking themselves.
                lock (_updataLogLock)
                {
                    Struct.MyStruct.app_info.app_name = AppName;
                    Struct.MyStruct.app_info.app_version = AppVersion;
                    if (!isInitSpan)
                    {
                        isInitSpan = true;
                        getServerTime();
                    }
                    Struct.MyStruct.create_time = DateTime.Now.Add(span).ToString("yyyy-MM-dd HH:mm:ss");
                    Tools.MessageItem item = new Tools.MessageItem();
                    item.step = AppEvent;
                    item.edit_model_data.@event = AppEventValue;
                    item.edit_model_data.desc = AppEvent;
                    Struct.MyStruct.code = code;
                    // Each upload carries exactly one message, because the list is cleared before
                    // the new item is added.
                    Struct.MyStruct.message.Clear();
                    Struct.MyStruct.message.Add(item);
                    Struct.MyStruct.device_info.sn = sn;
                    string json = JsonConvert.SerializeObject(Struct.MyStruct);
                    var ret = Struct.SaveLog(json);
                }
            }
            catch (Exception e)
            {
                SimpleLog.Log("异常日志上传失败:" + e.ToString());
            }
        }

        private static string getMACSting()
        {
            string physicalAddress = "";

            try
            {
                // 获取网络适配器信息
                foreach (var networkInterface in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                {
                    // 只选择已启用的适配器
                    if (networkInterface.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
                    {
                        // 获取MAC地址
                        var addressBytes = networkInterface.GetPhysicalAddress().GetAddressBytes();
                        // BitConverter gives "00-1A-2B" for bytes 00 1A 2B, which becomes
                        // "00:1A:2B" here. An adapter with no address bytes yields an empty
                        // string, and the loop moves on to the next adapter.
                        physicalAddress = BitConverter.ToString(addressBytes).Replace("-", ":");
                        if (!string.IsNullOrEmpty(physicalAddress))
                        {
                            break;
                        }
                    }
                }
                return physicalAddress;
            }
            catch (Exception ex)
            {
                return physicalAddress;
            }
        }

        private static string getServerTime() {
            string physicalAddress = "";
            try
            {
                string serverTime = Get("https://eventtracking.cloud.example/api/getCurrentTime");
                GetCurrentTime servertime = JsonConvert.DeserializeObject<GetCurrentTime>(serverTime);
                if (servertime.code == 200)
                {
                    // The epoch is converted to local time so that adding the server's seconds
                    // gives a local DateTime that can be compared with DateTime.Now.
                    System.DateTime SBeginTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                    // Appending seven zeros multiplies a count of seconds by 10,000,000 to give
                    // ticks; "60" becomes 600000000 ticks, one minute.
                    var timespan = new TimeSpan(long.Parse(servertime.data.time + "0000000"));
                    // Positive when the server clock is ahead of this machine; for example, +30 s
                    // if the server reports 12:00:30 while local time is 12:00:00.
                    span = SBeginTime.Add(timespan) - DateTime.Now;
                }
                return physicalAddress;
            }
            catch (Exception ex)
            {
                return physicalAddress;
            }
        }

        public static string Get(string url)
        {
            // These ServicePointManager settings apply to the whole process, so each call also
            // changes them for every other request, and they limit connections to TLS 1.2.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.CheckCertificateRevocationList = true;
            ServicePointManager.DefaultConnectionLimit = 100;
            ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            HttpWebRequest requst = (HttpWebRequest)WebRequest.Create(url);
            HttpWebResponse response = (HttpWebResponse)requst.GetResponse();
            // The whole body is read as UTF-8, and network or HTTP errors thrown by GetResponse
            // propagate to the caller.
            StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
            //响应内容
            string result = sr.ReadToEnd();
            sr.Close();
            response.Close();
            requst.Abort();
            return result;
        }
        public static void eventErrorLogUpdata(string strEvent, string strEventValue)
        {
            // The stack is captured here on the caller's thread, because the queued delegate would
            // only see the thread-pool stack.
            var stack = Environment.StackTrace;
            Action<string, string,string> action = asyErrorUpdateLog;
            // BeginInvoke runs asyErrorUpdateLog on a thread-pool thread, so the caller returns
            // before the local log line is written or the record is uploaded.
            action.BeginInvoke(strEvent, strEventValue,stack, null, null);
        }

        private static void asyErrorUpdateLog(string strEvent, string strEventValue,string callStack)
        {
            // The local SimpleLog lines are written outside the lock, so another upload in
            // progress does not delay them.
            SimpleLog.Log(strEvent + ":" + strEventValue);
            
            if(!string.IsNullOrEmpty(callStack))
            SimpleLog.Log(strEvent +" StackTrace:"+ callStack);
            lock (_updataLogLock)
            {
                AppEventValue = strEventValue;
                AppEvent = strEvent;
                updataLog(500);
            }
        }


        public static void eventLogUpdata(string strEvent, string strEventValue)
        {
            Action<string, string> action = asyUpdateLog;
            action.BeginInvoke(strEvent, strEventValue, null, null);
        }

        private static void asyUpdateLog(string strEvent, string strEventValue)
        {
            lock (_updataLogLock)
            {
                AppEventValue = strEventValue;
                AppEvent = strEvent;
                updataLog(200);
            }
        }

        public static string GetHardwareInfo(string strHardwarePath, string strHardwareProperties)
        {
            string retVal = "";
            ManagementClass wmi = new ManagementClass(strHardwarePath);
            ManagementObjectCollection moc = wmi.GetInstances();
            // Values from all instances are joined with no separator: two disks with serials A1
            // and B2 give "A1B2", and no instances give an empty string.
            foreach (ManagementObject wmi1 in moc)
            {
                if (wmi1.Properties[strHardwareProperties] != null)
                {
                    if (wmi1.Properties[strHardwareProperties] != null)
                        if (wmi1.Properties[strHardwareProperties].Value != null)
                        {
                            //检查空值.
                            retVal = retVal + wmi1.Properties[strHardwareProperties].Value.ToString();
                        }
                }
            }
            return retVal;
        }

        /// <summary>
        /// 获取主板序列号
        /// </summary>
        /// <returns>主板序列号</returns>
        public static string GetBoardId()
        {
            string strBoard = GetHardwareInfo("Win32_BaseBoard", "SerialNumber");
            return strBoard;
        }
        /// <summary>
        /// 获取CPU序列号
        /// </summary>
        /// <returns>CPU序列号</returns>
        public static string GetCpuId()
        {
            string strCpu = GetHardwareInfo("Win32_Processor", "ProcessorId");
            return strCpu;
        }
        /// <summary>
        /// 获取硬盘序列号
        /// </summary>
        /// <returns>硬盘序列号</returns>
        public static string GetHarddiskId()
        {
            string strHardisk = GetHardwareInfo("Win32_PhysicalMedia", "SerialNumber");
            return strHardisk;
        }

        /// <summary>
        /// 获取机器码
        /// </summary>
        /// <param name="strAppId">分配的随机码</param>
        /// <returns>机器码</returns>
        public static string GetMachineCode(string strAppId)
        {
            string strBoardId = GetBoardId().ToUpper();
            string strCpuId = GetCpuId().ToUpper();
            string strHardiskId = GetHarddiskId().ToUpper();
            strAppId = strAppId.ToUpper();

            char[] arrBoardID = strBoardId.ToCharArray();
            char[] arrCpuID = strCpuId.ToCharArray();
            char[] arrHardiskID = strHardiskId.ToCharArray();
            char[] arrAppId = strAppId.ToCharArray();

            StringBuilder sb = new StringBuilder();
            //注意这几个ID不一定每个机器都能完全取到，此处以最长的位数循环，并逐个判断下标。
            int maxLen = Math.Max(Math.Max(Math.Max(arrBoardID.Length, arrCpuID.Length), arrHardiskID.Length), arrAppId.Length);
            // Characters are taken from the last index down to the first. At each index the order
            // is app ID, board, CPU, disk, and only 0-9 and A-Z are kept after upper-casing. With
            // appId "AB", board "X1", an empty CPU ID and disk "9", index 1 gives "B1" and index 0
            // gives "AX9", so the result is "B1AX9".
            for (int i = maxLen - 1; i >= 0; i--)
            {
                if (i < arrAppId.Length)
                {
                    if (IsUppercaseNumeric(arrAppId[i]))
                    {
                        sb.Append(arrAppId[i]);
                    }
                }
                if (i < arrBoardID.Length)
                {
                    //是符合的类型才加入
                    if (IsUppercaseNumeric(arrBoardID[i]))
                    {
                        sb.Append(arrBoardID[i]);
                    }
                }
                if (i < arrCpuID.Length)
                {
                    if (IsUppercaseNumeric(arrCpuID[i]))
                    {
                        sb.Append(arrCpuID[i]);
                    }
                }
                if (i < arrHardiskID.Length)
                {
                    if (IsUppercaseNumeric(arrHardiskID[i]))
                    {
                        sb.Append(arrHardiskID[i]);
                    }
                }

            }
            // Besides returning the code, the method creates errorLogs under the application base
            // directory and, if none exists, an empty file named after the code.
            string errLogFolder = AppDomain.CurrentDomain.BaseDirectory + "errorLogs";
            if (!Directory.Exists(errLogFolder)) Directory.CreateDirectory(errLogFolder);
            string errLogPath = AppDomain.CurrentDomain.BaseDirectory + "errorLogs\\" + sb.ToString() + ".txt";
            if (!File.Exists(errLogPath)) File.Create(errLogPath);
            return sb.ToString();
        }

        public static string GetUUID()
        {
            String guidStr = Guid.NewGuid().ToString();
            try
            {
                string errLogFolder = AppDomain.CurrentDomain.BaseDirectory + "errorLogs";
                if (!Directory.Exists(errLogFolder)) Directory.CreateDirectory(errLogFolder);
                string errLogPath = AppDomain.CurrentDomain.BaseDirectory + "errorLogs\\GUID.txt";
                // An existing file is reused only if its trimmed text parses as a GUID. The value
                // is returned in the standard hyphenated form, however it was formatted in the
                // file.
                if (File.Exists(errLogPath))
                {
                    string existingGuidStr = File.ReadAllText(errLogPath, Encoding.UTF8).Trim();
                    Guid parsedGuid;
                    if (Guid.TryParse(existingGuidStr, out parsedGuid))
                    {
                        return parsedGuid.ToString();
                    }
                }
                // Otherwise the fresh GUID overwrites the file, so a file that does not parse is
                // replaced.
                Directory.CreateDirectory(Path.GetDirectoryName(errLogPath));
                File.WriteAllText(errLogPath, guidStr, Encoding.UTF8);
                return guidStr;
            }
            catch (Exception)
            {
                // If any file operation throws, the fresh GUID is returned without being stored.
                return guidStr;
            }
        }

        /// <summary>
        /// 判断字符是否是数字或者大写英文字母
        /// </summary>
        /// <param name="character"></param>
        /// <returns></returns>
        public static bool IsUppercaseNumeric(char character)
        {
            // Only ASCII digits and uppercase Latin letters pass; 'a', '-' and a space all return
            // false.
            if ((character >= '0') && (character <= '9'))
            {
                return true;
            }
            else if ((character >= 'A') && (character <= 'Z'))
            {
                return true;
            }
            else
                return false;
        }
    }
}
