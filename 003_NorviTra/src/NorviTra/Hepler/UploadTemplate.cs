using System;
using System.Collections.Specialized;
using System.Net;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using PublicTool.HeplerClass;

namespace NorviTra.Hepler
{
    /// <summary>
    /// Calls of the AI label recognition service: how many recognitions the user has used and may
    /// use, and a label file made from a picture (which counts one use).
    /// </summary>
    public static class UploadTemplate
    {
        public static string urlAccountUseCount = MultiLingual.Default.ServerUrl + "/api/tem.app_ai/getAccountUseCount";
        public static string urlGenerateLabelFile = MultiLingual.Default.ServerUrl + "/api/tem.app_ai/generateLabelFile";

        /// <summary>The user's use count; all zero when the service can't be asked.</summary>
        public static AccountUseCount GetAccountUseCount(string userId)
        {
            try
            {
                byte[] bytes = new WebClient().UploadValues(urlAccountUseCount, "POST", Signed(userId));
                ApiResponseUseCount reply = JsonConvert.DeserializeObject<ApiResponseUseCount>(Encoding.UTF8.GetString(bytes));
                if (reply != null && reply.Code == 200 && reply.Data != null)
                {
                    return reply.Data;
                }
            }
            catch (Exception ex)
            {
                Tools.LogHelper.eventErrorLogUpdata("GetAccountUseCount", ex.Message);
            }
            return new AccountUseCount();
        }

        /// <summary>Sends the picture and returns the service's answer: the label files made from it.</summary>
        public static GenerateLabelFileResponse GenerateLabelFile(string userId, string picture)
        {
            NameValueCollection parameters = Signed(userId);
            string query = "";
            foreach (string key in parameters.AllKeys)
            {
                query += (query == "" ? "?" : "&") + key + "=" + Uri.EscapeDataString(parameters[key]);
            }
            byte[] bytes = new WebClient().UploadFile(urlGenerateLabelFile + query, "POST", picture);
            return JsonConvert.DeserializeObject<GenerateLabelFileResponse>(Encoding.UTF8.GetString(bytes));
        }

        /// <summary>The user with the signed fields of Post.PostStruct.</summary>
        private static NameValueCollection Signed(string userId)
        {
            Post.PostStruct postStruct = new Post.PostStruct();
            postStruct.time_stamp = Post.GettimeStamp(DateTime.Now);
            postStruct.appid = Post.appID;
            postStruct.signature = Post.SHA(Post.GetStringMd5(postStruct.appid, postStruct.time_stamp, Post.appKey));
            NameValueCollection parameters = new NameValueCollection();
            foreach (FieldInfo info in postStruct.GetType().GetFields())
            {
                parameters[info.Name] = info.GetValue(postStruct).ToString();
            }
            parameters["user_id"] = userId;
            return parameters;
        }
    }
}
