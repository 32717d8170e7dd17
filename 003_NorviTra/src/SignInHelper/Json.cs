/*
 * Downloads JSON over HTTP GET and maps it with Newtonsoft.Json onto plain property classes nested
 * in Json, most of which model a reply envelope made of a status field, a message or reason string
 * and a data payload. Only the model-list path runs here: GetjsonText fetches a URL through
 * HttpDownloadText, deserializes the body as Root and stores Root.data in the static field data.
 * That field is shared by every caller and is replaced on each successful call. The other nested
 * classes hold no logic, and their property names must match the JSON keys, which Json.NET
 * compares case-insensitively when no exact match exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
namespace SignInHelper
{
    /// <summary>
    /// Serves as a container: the nested types are reached as Json.Root, Json.Route and so on, and
    /// both static methods work through the static data field.
    /// </summary>
    public class Json
    {
        /// <summary>
        /// One entry of printerModel.data; it has the same id, name and state keys as printerModel
        /// but no image.
        /// </summary>
        public class HistoricalVersion
        {
            public int id { get; set; }
            public string name { get; set; }
            public string state { get; set; }
        }
        /// <summary>
        /// 打印机信息，包含名称、图片、当前版本和历史版本
        /// </summary>
        public class printerModel
        {
            /// <summary>
            /// 打印机标识（id）
            /// </summary>
            public int id { get; set; }
            /// <summary>
            /// 打印机名称
            /// </summary>
            public string name { get; set; }
            /// <summary>
            /// 打印机图片地址
            /// </summary>
            public string img_url { get; set; }
            /// <summary>
            /// 当前版本状态
            /// </summary>
            public string state { get; set; }
            /// <summary>
            /// 历史版本信息
            /// </summary>
            public List<HistoricalVersion> data { get; set; }
        }

        /// <summary>
        /// The envelope that GetjsonText deserializes. code is an int here, so a reply whose code
        /// is a non-numeric string makes JsonConvert throw instead of returning a Root.
        /// </summary>
        public class Root
        {
            public int code { get; set; }
            public string message { get; set; }
            /// <summary>
            /// 机型列表
            /// </summary>
            public List<printerModel> data { get; set; }
        }
        /// <summary>
        /// Null until GetjsonText first completes; each call replaces the whole list rather than
        /// merging, and it becomes null if the reply has no data key or a null one.
        /// </summary>
        public static List<printerModel> data;
        /// <summary>
        /// NoInlining stops the JIT from inlining this method into its callers, so it always runs
        /// as its own stack frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetjsonText(string url)
        {
            // Network failures and HTTP error statuses surface here as exceptions and propagate,
            // so data keeps its previous value.
            string text = HttpDownloadText(url);
            // An empty body or the JSON literal null makes this return null, and reading
            // response.data on the next line then throws NullReferenceException before data is
            // assigned.
            Root response = JsonConvert.DeserializeObject<Root>(text);
            data = response.data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string HttpDownloadText(string url)
        {
            // The URL scheme selects the request type; http and https give an HttpWebRequest, and
            // a scheme with no registered handler throws NotSupportedException.
            System.Net.WebRequest request = System.Net.WebRequest.Create(url);
            request.Method = "GET";
            // A GET sends no body, so this only sets a request header; the reply is read the same
            // way whatever content type the server returns.
            request.ContentType = "application/json";

            // For HTTP requests a 4xx or 5xx status throws WebException here, so error pages never
            // reach the caller as returned text.
            System.Net.WebResponse response = request.GetResponse();
            System.IO.Stream stream = response.GetResponseStream();
            // The reply is read as UTF-8, so non-ASCII printer names decode the same on every
            // machine regardless of its ANSI code page.
            System.IO.StreamReader reader = new System.IO.StreamReader(stream, Encoding.UTF8);
            // Buffers the whole body in memory before anything is parsed.
            string text = reader.ReadToEnd();

            // Closing the reader also closes the response stream it wraps; closing the response
            // afterwards releases the connection.
            reader.Close();
            response.Close();

            return text;
        }

        //--------------------------------------------------------------------------------
        public class DownloadLinks
        {
            /// <summary>
            /// SUCCESS
            /// </summary>
            public string code { get; set; }
            /// <summary>
            /// 返回成功
            /// </summary>
            public string message { get; set; }
            /// <summary>
            /// 下载路线列表
            /// </summary>
            public List<Route> data { get; set; }
        }

        /// <summary>
        /// One element of DownloadLinks.data. Every field except id is a string, so numeric JSON
        /// values for those keys bind as their text.
        /// </summary>
        public class Route
        {
            public int id { get; set; }

            public string name { get; set; }

            public string remark { get; set; }

            public string file { get; set; }

            public string machine { get; set; }
        }
        //--------------------------------------------------------------------------------
        public class DataItem
        {
            /// <summary>
            /// Same layout idea as Route, but the keys carry a bd_ prefix, so a reply shaped for
            /// one class leaves the other's properties null.
            /// </summary>
            public int id { get; set; }
            /// <summary>
            /// H2-01
            /// </summary>
            public string bd_machine { get; set; }
            /// <summary>
            /// h101pv480wV5
            /// </summary>
            public string bd_name { get; set; }
            /// <summary>
            /// H2-AndroidV5
            /// </summary>
            public string bd_fileaddress { get; set; }
            /// <summary>
            /// testV5
            /// </summary>
            public string bd_remark { get; set; }
        }

        /// <summary>
        /// Matches Root's envelope with an int code, but its list holds DataItem records, so the
        /// two envelope classes are not interchangeable.
        /// </summary>
        public class Root1
        {
            public int code { get; set; }
            /// <summary>
            /// 返回成功
            /// </summary>
            public string message { get; set; }
            public List<DataItem> data { get; set; }
        }
        //--------------------------------------------------------------------------------
        //--------------------------------------------------------------------------------

        public class GetLink
        {
            /// <summary>
            /// 1
            /// </summary>
            public string code { get; set; }
            /// <summary>
            /// 返回成功
            /// </summary>
            public string message { get; set; }
            /// <summary>
            /// A single object rather than a list; a JSON array under data would make
            /// deserialization throw.
            /// </summary>
            public Data5 data { get; set; }
        }
        public class Data5
        {
            public string url { get; set; }
        }
        //--------------------------------------------------------------------------------
        [Serializable]
        public class Person
        {
            /// <summary>
            /// Every property is a string, including timestamp and feedbackTime, so whoever fills
            /// the object chooses their text format.
            /// </summary>
            public string requestType { get; set; }
            public string fun { get; set; }
            public string timestamp { get; set; }
            public string signature { get; set; }
            public string appId { get; set; }
            public string feedbackTime { get; set; }
            public string userId { get; set; }
            public string contactsPhone { get; set; }
            public string contacts { get; set; }
            public string feedbackType { get; set; }
            public string feedbackContent { get; set; }
            public string productType { get; set; }
            public string mobileInfo { get; set; }
            public string softVersion { get; set; }
            public string systemVersion { get; set; }
        }

        /********************登录***************************/
        /// <summary>
        /// 第三方登录
        /// </summary>
        public class RegistrationReturn
        {
            /// <summary>
            /// Success and ResultCode are strings, and Json.NET turns a JSON number into its text
            /// for string properties, so a numeric ResultCode still binds here.
            /// </summary>
            public string Success { get; set; }
            public string ResultCode { get; set; }
            /// <summary>
            /// 第三方openid不存在
            /// </summary>
            public string Reason { get; set; }
            public Data data { get; set; }
        }
        /// <summary>
        /// Carries only code; any other keys under data in the reply are dropped.
        /// </summary>
        public class Data
        {
            /// <summary>
            /// 3015
            /// </summary>
            public string code { get; set; }
        }




        /// <summary>
        /// 第三方登录
        /// </summary>
        public class RegistrationReturn1
        {
            public string Success { get; set; }
            public string ResultCode { get; set; }
            public string Reason { get; set; }
            public Data2 data { get; set; }
        }
        /// <summary>
        /// registertime and birthday are ints, so a JSON value above 2147483647 or a non-integer
        /// number makes the whole deserialization throw.
        /// </summary>
        public class Data2
        {
            public string code { get; set; }
            public string userid { get; set; }
            public string head_pic { get; set; }
            public int id { get; set; }
            public string username { get; set; }
            public int usertype { get; set; }
            public string address { get; set; }
            public int score { get; set; }
            public int registertime { get; set; }
            public int thirdtype { get; set; }
            public string email { get; set; }
            public int province { get; set; }
            public string outuserid { get; set; }
            public string phone { get; set; }
            public string token { get; set; }
            public int birthday { get; set; }
            public string nickname { get; set; }
            public int sex { get; set; }
            public string autograph { get; set; }
            public int trade { get; set; }
            public string custom_trade { get; set; }
        }
        //--------------------------------------------------------------------------------
        /// <summary>
        /// 根据授权码获取openid
        /// </summary>
        public class GetThirdOpenid
        {
            public string Success { get; set; }
            /// <summary>
            /// ResultCode is an int here, unlike in RegistrationReturn; a quoted numeric string
            /// such as "200" still converts, but any other text throws.
            /// </summary>
            public int ResultCode { get; set; }
            public string Reason { get; set; }
            public DataID data { get; set; }
        }
        public class DataID
        {
            public string openid { get; set; }
        }
        //--------------------------------------------------------------------------------
        /// <summary>
        /// 第三方账号登录
        /// </summary>
        public class VerifyThird
        {
            public string Success { get; set; }
            /// <summary>
            /// 200
            /// </summary>
            public int ResultCode { get; set; }
            public string Reason { get; set; }
            public VerifyThirdInfo data { get; set; }
        }
        /// <summary>
        /// Keys missing from the reply leave these properties at null or 0, and reply keys not
        /// listed here are ignored under default settings.
        /// </summary>
        public class VerifyThirdInfo
        {
            public int id { get; set; }
            public string userid { get; set; }
            public string username { get; set; }
            public string password { get; set; }
            public string phone { get; set; }
            public int usertype { get; set; }
            public string address { get; set; }
            public int score { get; set; }
            public int registertime { get; set; }
            public string appid { get; set; }
            public string email { get; set; }
            public int thirdtype { get; set; }
            public string outuserid { get; set; }
            public string ip { get; set; }
            public int regionid { get; set; }

            public int status { get; set; }
            public string head_pic { get; set; }
            public string token { get; set; }
            public int outtime { get; set; }
            public string push_switch { get; set; }
            public int province { get; set; }
            public int city { get; set; }
            public int login_time { get; set; }
            public int trade { get; set; }
            public string custom_trade { get; set; }
            public int source { get; set; }
            public int api_id { get; set; }
            public string consumables { get; set; }
            public int agent_code { get; set; }
            public string company_name { get; set; }
            public int relation_time { get; set; }
            public string tourist_num { get; set; }
            public string realname { get; set; }
            public int id_type { get; set; }
            public string email_two { get; set; }
            public string hw_openid { get; set; }
            public int birthday { get; set; }
            public string nickname { get; set; }
            public int sex { get; set; }
            public string autograph { get; set; }
            public int register_type { get; set; }
            public string hw_auth_code { get; set; }
            public string hw_grantee_id { get; set; }
            public string hw_refresh_token { get; set; }
            public string yd_key { get; set; }
            public string view_password { get; set; }
            public string wx_openid { get; set; }
            public string qq_openid { get; set; }
            public string google_openid { get; set; }
            public string facebook_openid { get; set; }
            public string apple_openid { get; set; }
        }
        //--------------------------------------------------------------------------------
        public class GetCodeVerify
        {
            public string Success { get; set; }
            public int ResultCode { get; set; }
            public string Reason { get; set; }
            public DataCodeVerify data { get; set; }
        }
        public class DataCodeVerify
        {
            public string image { get; set; }
            public string session_id { get; set; }
        }
        //--------------------------------------------------------------------------------
        public class SendBindingMobile
        {
            /// <summary>
            /// Has no data property, so any data key in this reply is skipped.
            /// </summary>
            public string Success { get; set; }
            public int ResultCode { get; set; }
            public string Reason { get; set; }
        }
        //--------------------------------------------------------------------------------
        public class BindThirdAccount
        {
            public string Success { get; set; }
            /// <summary>
            /// 200
            /// </summary>
            public int ResultCode { get; set; }
            public string Reason { get; set; }
            public DataBindThirdAccount data { get; set; }
        }
        /// <summary>
        /// Every field is a string, including usertype, score and province, which are ints in
        /// Data2; JSON numbers bind here as their text.
        /// </summary>
        public class DataBindThirdAccount
        {
            public string userid { get; set; }
            public string username { get; set; }
            public string usertype { get; set; }
            public string address { get; set; }
            public string score { get; set; }
            public string registertime { get; set; }
            public string thirdtype { get; set; }
            public string email { get; set; }
            public string head_pic { get; set; }
            public string province { get; set; }
            public string outuserid { get; set; }
            public string phone { get; set; }
            public string server { get; set; }
            public string serverKey { get; set; }
            public string token { get; set; }
        }
        //--------------------------------------------------------------------------------
        public class GetProvince
        {
            public string Success { get; set; }
            public string ResultCode { get; set; }
            public string Reason { get; set; }
            /// <summary>
            /// A list of id and name pairs; a null or missing data key leaves this null rather than
            /// empty.
            /// </summary>
            public List<Data1> data { get; set; }
        }
        public class Data1
        {
            public int id { get; set; }
            public string name { get; set; }
        }
        //--------------------------------------------------------------------------------
        public class GetFeedbackRecord
        {
            public string Success { get; set; }
            public string ResultCode { get; set; }
            public string Reason { get; set; }
            public List<Data3> data { get; set; }
        }
        /// <summary>
        /// feedbackType is an int here but a string in Person. repalayTime and replayContent bind
        /// only to reply keys spelled with those exact letters, apart from case.
        /// </summary>
        public class Data3
        {
            public int feedbackType { get; set; }
            public string feedbackContent { get; set; }
            public string feedbackTime { get; set; }
            public string image { get; set; }
            public string repalayTime { get; set; }
            public string replayContent { get; set; }
            public string sn { get; set; }
            public string status { get; set; }
            public string productType { get; set; }
        }
    }
}
