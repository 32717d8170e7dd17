using System;
using System.Collections.Specialized;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace PublicTool.HeplerClass
{
    /// <summary>The update service's reply.</summary>
    public class UpdateJson
    {
        public class ReturnUpdateJson
        {
            public int code { get; set; }
            public string message { get; set; }
            public UpdateData data { get; set; }
        }

        /// <summary>The newest version: its number, whether updating is forced ("true"/"false"), what is new, and its installer.</summary>
        public class UpdateData
        {
            public string version { get; set; }
            public string is_force { get; set; }
            public string content { get; set; }
            public string url { get; set; }
        }
    }

    /// <summary>Asks the update service for the newest version of the program.</summary>
    public static class Update
    {
        public static string urlGetVersion = MultiLingual.Default.ServerUrl + "/api/tem.app_public/getVersion";

        /// <summary>
        /// Asks for the newest version (for the language, the customer and this version, without a
        /// user id). True when the service answered and its version is newer than this one.
        /// </summary>
        public static bool GetVersionNoUID(string lang, out UpdateJson.ReturnUpdateJson updateJson)
        {
            updateJson = null;
            try
            {
                Post.PostStruct postStruct = new Post.PostStruct();
                postStruct.time_stamp = Post.GettimeStamp(DateTime.Now);
                postStruct.appid = Post.appID;
                postStruct.signature = Post.SHA(Post.GetStringMd5(postStruct.appid, postStruct.time_stamp, Post.appKey));
                NameValueCollection parameters = new NameValueCollection();
                foreach (FieldInfo info in postStruct.GetType().GetFields())
                {
                    parameters.Add(info.Name, info.GetValue(postStruct).ToString());
                }
                parameters["language"] = lang;
                parameters["customer_code"] = MultiLingual.Default.CustomerCode;
                parameters["version"] = MultiLingual.Default.VersionNumber;
                WebClient client = new WebClient();
                client.Headers.Add("language", lang);
                byte[] bytes = client.UploadValues(urlGetVersion, "POST", parameters);
                updateJson = JsonConvert.DeserializeObject<UpdateJson.ReturnUpdateJson>(Encoding.UTF8.GetString(bytes));
                return updateJson != null && updateJson.code == 200 && updateJson.data != null
                    && IsNewer(updateJson.data.version, MultiLingual.Default.VersionNumber);
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("[客户端更新]GetVersionNoUID", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Compares version numbers such as "V1.2.10" part by part as numbers; letters are
        /// ignored. True when version is newer than current.
        /// </summary>
        private static bool IsNewer(string version, string current)
        {
            MatchCollection a = Regex.Matches(version ?? "", @"\d+");
            MatchCollection b = Regex.Matches(current ?? "", @"\d+");
            for (int i = 0; i < Math.Max(a.Count, b.Count); i++)
            {
                long x = i < a.Count ? long.Parse(a[i].Value) : 0;
                long y = i < b.Count ? long.Parse(b[i].Value) : 0;
                if (x != y)
                {
                    return x > y;
                }
            }
            return false;
        }
    }
}
