using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Newtonsoft.Json;
using PublicTool.HeplerClass;

namespace SignInHelper
{
    /// <summary>
    /// The signed-in user (filled by the sign-in windows) and the helpers that build the sign-in
    /// service's requests: account checks, time stamp, signature, and the code sent to a phone.
    /// </summary>
    public static class Public
    {
        public static string userId;
        public static string userName;
        public static string token;
        public static string head_pic;
        public static string phone;
        public static string email;

        public static bool IsEmail(string text)
        {
            return text != null && Regex.IsMatch(text, @"^[\w.+-]+@[\w-]+(\.[\w-]+)+$");
        }

        /// <summary>A mobile number: 11 digits starting with 1.</summary>
        public static bool IsPhoneNumber(string text)
        {
            return text != null && Regex.IsMatch(text, @"^1\d{10}$");
        }

        /// <summary>Unix time in whole seconds, as Post stamps its requests.</summary>
        public static string GettimeStamp(DateTime now)
        {
            return Post.GettimeStamp(now);
        }

        /// <summary>The lowercase hex SHA-1 of the UTF-8 text.</summary>
        public static string SHA(string content)
        {
            return Post.SHA(content);
        }

        /// <summary>
        /// The text that is signed: "name=value" for every entry but the signature itself, joined
        /// by '&amp;' in the order of the dictionary (the callers sort it by name).
        /// </summary>
        public static string GetSignContent(IDictionary<string, string> parameters)
        {
            StringBuilder content = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in parameters)
            {
                if (pair.Key == "signature")
                {
                    continue;
                }
                if (content.Length > 0)
                {
                    content.Append('&');
                }
                content.Append(pair.Key).Append('=').Append(pair.Value);
            }
            return content.ToString();
        }

        /// <summary>
        /// Asks the sign-in service to send a code to the phone, for registering (1), resetting the
        /// password (2) or logging in (3). True when the service has sent it; otherwise its reason
        /// is shown when showMessage is set.
        /// </summary>
        public static bool Validate(string phoneNumber, string thirdType, int type, bool showMessage)
        {
            Struct.VerificationCode request = new Struct.VerificationCode();
            request.signature = "";
            request.requestType = "app";
            request.fun = type == 2 ? "C3201" : "sms";
            request.appId = Struct.appId;
            request.smsType = "0";
            request.event_ = type;
            request.phone = phoneNumber.Trim();
            request.timestamp = GettimeStamp(DateTime.Now);
            IDictionary<string, string> sortedParams = new SortedDictionary<string, string>();
            foreach (FieldInfo field in request.GetType().GetFields())
            {
                if (field.Name == "appId")
                {
                    sortedParams.Add("appKey", Struct.appKey);
                }
                else
                {
                    sortedParams.Add(field.Name == "event_" ? "event" : field.Name, field.GetValue(request).ToString());
                }
            }
            request.signature = SHA(GetSignContent(sortedParams));
            NameValueCollection para = new NameValueCollection();
            foreach (FieldInfo field in request.GetType().GetFields())
            {
                para.Add(field.Name == "event_" ? "event" : field.Name, field.GetValue(request).ToString());
            }
            WebClient client = new WebClient();
            client.Headers.Add("Accept-Language", LanguageAdmin.LanguageMappingTable(LanguageAdmin._DefaultLanguage));
            byte[] page = client.UploadValues(MultiLingual.Default.RegisterURL, "POST", para);
            Json.RegistrationReturn reply = JsonConvert.DeserializeObject<Json.RegistrationReturn>(Encoding.UTF8.GetString(page));
            if (reply != null && reply.Success != null && reply.Success.ToLower() == "true")
            {
                return true;
            }
            if (showMessage && reply != null)
            {
                MessageBox.Show(reply.Reason);
            }
            return false;
        }
    }
}
