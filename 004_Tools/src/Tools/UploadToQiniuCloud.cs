/*
 * Uploads a local file to Qiniu cloud storage in two round trips. First, a signed form POST to the
 * edition's token endpoint returns an upload token. Then the Qiniu FormUploader sends the file
 * bytes under a key built from user, function, date and file name. The signature is the MD5 hex of
 * app ID, timestamp and app key, then SHA-1 lowercased. Both upload methods return the parsed hash
 * and key, or null after logging an exception or showing a failed upload's response; UploadData1
 * also prefixes the key with the base URL the token call returned.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Tools
{
    public class UploadToQiniuCloud
    {

        /// <summary>
        /// Feed the request signature and the appid form field.
        /// </summary>
        public static string appID = "YOUR_APP_ID";
        public static string appKey = "YOUR_APP_KEY";

        /// <summary>
        /// Token-endpoint reply; only code 200 lets an upload proceed.
        /// </summary>
        public class Root
        {
            public int code { get; set; }
            public string message { get; set; }
            public Data data { get; set; }
        }

        /// <summary>
        /// data carries the upload token, and url carries the prefix that UploadData1 adds to the
        /// stored key.
        /// </summary>
        public class Data
        {
            public string url { get; set; }
            public string data { get; set; }
        }

        /// <summary>
        /// Gives the same value the upload methods build inline for the signature field: the SHA of
        /// the 32-character lowercase MD5 hex, which is 40 lowercase hex characters. The time_stamp
        /// sent must be the one signed.
        /// </summary>
        public static string GetSignature(string time_stamp)
        {
            return SHA(GetStringMd5(appID, time_stamp, appKey));
        }

        /// <summary>
        /// Returns the deserialized upload reply on HTTP 200 and null on every other path. A
        /// non-200 upload shows its response text in a message box.
        /// </summary>
        public static QiniuResult UploadData(string filename, string filepath,bool blfg,string userid,string func)
        {
            // Key example: userid 7, func print and file a.png give hm/7/print/<today as
            // yyyy-MM-dd>/a.png, so the same name on the same day maps to the same key.
            try
            {
                //1.第一步：调取token
                string key = "hm/" + userid + "/" + func + "/" + DateTime.Now.Date.ToString("yyyy-MM-dd") +"/"+ filename;//保存在七牛云空间存储的文件名
                // The whole file is read before any network call, so a missing or locked file ends
                // in the outer catch and a null result.
                byte[] data = System.IO.File.ReadAllBytes(filepath);//读取文件
                Qiniu.Storage.PutPolicy putPolicy = new Qiniu.Storage.PutPolicy();
                putPolicy.Scope = blfg ? VersionSwitching.Bucket + ":" + key : VersionSwitching.Bucket;
                putPolicy.SetExpires(30);
                string savekey = putPolicy.ToJsonString();

                try
                {
                    // Seconds-precision timestamp, sent alongside the signature computed from it.
                    string time_stamp = GettimeStamp(DateTime.Now);
                    var webClient = new WebClient();
                    var postData = new System.Collections.Specialized.NameValueCollection();
                    postData["bucket"] = VersionSwitching.Bucket;
                    postData["signature"] = SHA(GetStringMd5(appID, time_stamp, appKey));
                    postData["time_stamp"] = time_stamp;
                    postData["appid"] = appID;
                    // Form POST of bucket, signature, time_stamp and appid to the token URL for
                    // the current VersionSwitching.Version.
                    var responseBytes = webClient.UploadValues(VersionSwitching.GetTokenUrl, "POST", postData);
                    var responseBody = System.Text.Encoding.UTF8.GetString(responseBytes);//UTF8格式转化成中文
                    Root root = JsonConvert.DeserializeObject<Root>(responseBody);
                    // A null reply or any code other than 200 falls through to return null without
                    // a message.
                    if (root != null && root.code == 200)
                    {
                        string token = root.data.data;
                        Qiniu.Storage.Config config = new Qiniu.Storage.Config();
                        Qiniu.Storage.FormUploader up = new Qiniu.Storage.FormUploader(config);
                        // Key and token go to the Qiniu uploader, and no extra upload parameters
                        // are passed.
                        Qiniu.Http.HttpResult result = up.UploadData(data, key, token, null);
                        if (result.Code == 200)
                        {
                            return JsonConvert.DeserializeObject<QiniuResult>(result.Text);
                        }
                        else
                        {
                            MessageBox.Show(result.Text);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                }
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Same flow as UploadData, but on success the returned key becomes root.data.url + key.
        /// For example, url "U/" and key "hm/7/a.png" give "U/hm/7/a.png".
        /// </summary>
        public static QiniuResult UploadData1(string filename, string filepath, bool blfg, string userid, string func)
        {
            try
            {
                //1.第一步：调取token
                string key = "hm/" + userid + "/" + func + "/" + DateTime.Now.Date.ToString("yyyy-MM-dd") +"/"+ filename;//保存在七牛云空间存储的文件名
                byte[] data = System.IO.File.ReadAllBytes(filepath);//读取文件
                Qiniu.Storage.PutPolicy putPolicy = new Qiniu.Storage.PutPolicy();
                putPolicy.Scope = blfg ? VersionSwitching.Bucket + ":" + key : VersionSwitching.Bucket;
                putPolicy.SetExpires(30);
                string savekey = putPolicy.ToJsonString();

                try
                {
                    string time_stamp = GettimeStamp(DateTime.Now);
                    var webClient = new WebClient();
                    var postData = new System.Collections.Specialized.NameValueCollection();
                    postData["bucket"] = VersionSwitching.Bucket;
                    postData["signature"] = SHA(GetStringMd5(appID, time_stamp, appKey));
                    postData["time_stamp"] = time_stamp;
                    postData["appid"] = appID;
                    var responseBytes = webClient.UploadValues(VersionSwitching.GetTokenUrl, "POST", postData);
                    var responseBody = System.Text.Encoding.UTF8.GetString(responseBytes);//UTF8格式转化成中文
                    Root root = JsonConvert.DeserializeObject<Root>(responseBody);
                    if (root != null && root.code == 200)
                    {
                        string token = root.data.data;
                        Qiniu.Storage.Config config = new Qiniu.Storage.Config();
                        Qiniu.Storage.FormUploader up = new Qiniu.Storage.FormUploader(config);
                        Qiniu.Http.HttpResult result = up.UploadData(data, key, token, null);
                        if (result.Code == 200)
                        {
                            QiniuResult qiniuResult = JsonConvert.DeserializeObject<QiniuResult>(result.Text);

                            // The prefix is concatenated as-is, so it must already end with any
                            // separator it needs.
                            qiniuResult.key = root.data.url + qiniuResult.key;

                            return qiniuResult;
                        }
                        else
                        {
                            MessageBox.Show(result.Text);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                }
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Joins only str1 to str7 with '&amp;'; str8 to str10 do not enter the string. Returns the
        /// uppercase hex SHA-1 of its UTF-8 bytes.
        /// </summary>
        public static string SHA(string str1, string str2, string str3, string str4, string str5, string str6, string str7, string str8, string str9, string str10)
        {
            string str = string.Format("{0}&{1}&{2}&{3}&{4}&{5}&{6}",str1,str2,str3,str4,str5,str6,str7);
            return SHA1(str, Encoding.UTF8);

        }
        /// <summary>
        /// Lowercased SHA-1 hex, the form the signature field uses.
        /// </summary>
        public static string SHA(string content)
        {
            return SHA1(content, Encoding.UTF8).ToLower();
        }

        /// <summary>
        /// BitConverter yields pairs like "AB-CD"; removing the hyphens leaves 40 uppercase hex
        /// characters. Any exception is logged and an empty string returned.
        /// </summary>
        public static string SHA1(string content, Encoding encode)
        {
            try
            {
                SHA1 sha1 = new SHA1CryptoServiceProvider();
                byte[] bytes_in = encode.GetBytes(content);
                byte[] bytes_out = sha1.ComputeHash(bytes_in);
                sha1.Dispose();
                string result = BitConverter.ToString(bytes_out);
                result = result.Replace("-", "");
                return result;
            }
            catch (Exception ex)
            {
                LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Returns the MD5 of appid + timestamp + appkey, concatenated with no separator, as 32
        /// lowercase hex characters. On .NET Framework, Encoding.Default is the system ANSI code
        /// page, which matches UTF-8 only for ASCII input.
        /// </summary>
        public static string GetStringMd5(string appid, string timestamp, string appkey)
        {
            string s = appid + timestamp + appkey;
            MD5 md5 = MD5.Create();
            byte[] output = md5.ComputeHash(Encoding.Default.GetBytes(s));
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < output.Length; i++)
            {
                sb.Append(output[i].ToString("x2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 获取时间戳
        /// </summary>
        /// <param name="now"></param>
        /// <returns></returns>
        public static string GettimeStamp(DateTime now)
        {

            // The Unix epoch converted to local time, so subtracting it from the local now gives
            // milliseconds since the epoch.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            long timeStampValue = (long)(now - startTime).TotalMilliseconds;
            // The first 10 digits of the millisecond count are the whole seconds while that count
            // has 13 digits; for example, 1234567890123 ms → "1234567890".
            string time_stamp = timeStampValue.ToString().Substring(0, 10);
            return time_stamp;
        }


        /// <summary>
        /// Upload reply fields read back: the content hash and the stored key.
        /// </summary>
        public class QiniuResult
        {
            public string hash { get; set; }
            public string key { get; set; }
        }

        /// <summary>
        /// Element shape of the lists inside Root1; Json.NET fills these by property name.
        /// </summary>
        public class ListItem
        {
            public string name { get; set; }
            public string url { get; set; }

            public string md { get; set; }
            public string img_url { get; set; }

            public int is_me_sp { get; set; }
            public int sort { get; set; }

            public string install_name { get; set; }
        }
        public class DataItem
        {
            public string name { get; set; }
            public List<ListItem> list { get; set; }
        }
        /// <summary>
        /// Reply shape holding a list of named groups, each with its ListItem entries.
        /// </summary>
        public class Root1
        {
            public int code { get; set; }
            public string message { get; set; }
            public List<DataItem> data { get; set; }
        }
    }
}
