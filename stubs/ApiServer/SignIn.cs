// Stand-in for the sign-in service (Default.RegisterURL, one address told apart by the field
// "fun"), its edition check (Default.FirstTime, Default.Synchronous) and the third-party sign-in
// pages (Default.WeChatLoginCode, Default.QQLoginCode). It keeps registered users in users.json
// and the verification codes it issued in codes.json; since nothing can be mailed or texted from
// here, it prints each code on its console. Replies are the SignInHelper.Json classes: Success
// "true"/"false", ResultCode, Reason, data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    internal static class SignIn
    {
        private const string Users = "users.json";
        private const string Codes = "codes.json";

        public static void Register(Dictionary<string, Func<Request, object>> routes)
        {
            routes["/api/sign"] = Fun;
            routes["/api/firstTime"] = request => Edition(request, false);
            routes["/api/synchronous"] = request => Edition(request, true);
            foreach (string third in new[] { "wechat", "qq" })
            {
                string type = third;
                routes["/third/" + type] = request => Page("<form action=\"/third/" + type + "/authorize\">Third-party sign-in (" + type + ", stand-in): name <input name=\"name\"> <button>Sign in</button></form>");
                routes["/third/" + type + "/authorize"] = request => Authorize(type, request);
                routes["/third/" + type + "/done"] = request => Page("Signed in. This window can be closed.");
            }
        }

        private static object Fun(Request request)
        {
            switch (request["fun"])
            {
                case "smsCode": case "sms": case "C3191": case "C3201": return SendCode(request);
                case "register": return NewUser(request);
                case "member.login": case "C.tpp.login": return Login(request, false);
                case "member.loginByVerifyCode": return Login(request, true);
                case "C3011": return ResetPassword(request);
                case "user.info": case "C.app.getUserInfo": return UserInfo(request);
                case "member.getThirdOpenid": return ThirdOpenid(request);
                case "member.verifyThird": return VerifyThird(request);
                case "member.bindThird": return BindThird(request);
                default: return Reply(false, 404, "Unknown function \"" + request["fun"] + "\"");
            }
        }

        private static object Reply(bool success, int code, string reason, object data = null)
        {
            return new { Success = success ? "true" : "false", ResultCode = code, Reason = reason, data };
        }

        /// <summary>
        /// The account a request names: its phone number when accountType is 1, else its e-mail
        /// address when it has one, else its phone number.
        /// </summary>
        private static string Account(Request request)
        {
            return request["accountType"] != "1" && request["email"] != "" ? request["email"] : request["phone"];
        }

        public static JObject FindUser(JArray users, string account)
        {
            return account == "" ? null : users.OfType<JObject>().FirstOrDefault(u => string.Equals((string)u["email"], account, StringComparison.OrdinalIgnoreCase) || (string)u["phone"] == account);
        }

        public static JObject UserById(JArray users, string userId)
        {
            return userId == "" ? null : users.OfType<JObject>().FirstOrDefault(u => (string)u["userid"] == userId);
        }

        private static string Hash(string salt, string password)
        {
            using (SHA256 sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(salt + password))).Replace("-", "").ToLowerInvariant();
        }

        private static void SetPassword(JObject user, string password)
        {
            user["salt"] = Guid.NewGuid().ToString("N");
            user["password"] = Hash((string)user["salt"], password);
        }

        /// <summary>The profile a client reads (Json.Data2, Json.VerifyThirdInfo); never the password.</summary>
        private static JObject Profile(JObject user)
        {
            JObject profile = new JObject();
            foreach (string name in new[] { "id", "userid", "username", "nickname", "email", "phone", "token", "head_pic", "registertime", "wx_openid", "qq_openid" })
                profile[name] = user[name];
            profile["usertype"] = 1;
            return (JObject)Program.Links(profile);
        }

        /// <summary>Issues a code for the account, keeps it for 15 minutes and prints it.</summary>
        private static object SendCode(Request request)
        {
            string account = Account(request);
            if (account == "")
                return Reply(false, 400, "Enter an e-mail address or a phone number");
            bool registered = FindUser((JArray)Program.Load(Users, "[]"), account) != null;
            if (request["event"] == "1" && registered)
                return Reply(false, 409, "This account is already registered");
            if ((request["fun"] == "C3191" || request["fun"] == "C3201" || request["event"] == "2") && !registered)
                return Reply(false, 404, "This account is not registered");
            string code = new Random().Next(100000, 1000000).ToString();
            JObject codes = (JObject)Program.Load(Codes, "{}");
            codes[account.ToLowerInvariant()] = new JObject { ["code"] = code, ["expires"] = Program.UnixNow() + 15 * 60 };
            Program.Save(Codes, codes);
            Console.WriteLine("ApiServer: verification code for " + account + ": " + code);
            return Reply(true, 200, "The verification code has been sent");
        }

        /// <summary>True when the code is the one issued to the account and still valid; it is then used up.</summary>
        private static bool UseCode(string account, string code)
        {
            JObject codes = (JObject)Program.Load(Codes, "{}");
            JToken issued = codes[account.ToLowerInvariant()];
            if (issued == null || code == "" || (string)issued["code"] != code || (long)issued["expires"] < Program.UnixNow())
                return false;
            codes.Remove(account.ToLowerInvariant());
            Program.Save(Codes, codes);
            return true;
        }

        private static object NewUser(Request request)
        {
            string account = Account(request);
            JArray users = (JArray)Program.Load(Users, "[]");
            if (account == "")
                return Reply(false, 400, "Enter an e-mail address or a phone number");
            if (FindUser(users, account) != null)
                return Reply(false, 409, "This account is already registered");
            if (request["password"] == "")
                return Reply(false, 400, "Enter a password");
            if (!UseCode(account, request["code"]))
                return Reply(false, 400, "The verification code is wrong or has expired");
            int id = users.Count == 0 ? 1 : users.Max(u => (int)u["id"]) + 1;
            JObject user = new JObject
            {
                ["id"] = id,
                ["userid"] = (100000 + id).ToString(),
                ["username"] = request["userName"] != "" ? request["userName"] : account,
                ["nickname"] = "",
                ["email"] = account.Contains("@") ? account : "",
                ["phone"] = account.Contains("@") ? "" : account,
                ["head_pic"] = "files/avatars/default.png",
                ["registertime"] = (int)Program.UnixNow(),
                ["token"] = "",
                // Membership: a new user is not a member.
                ["status"] = "0",
                ["expire_time"] = 0,
            };
            SetPassword(user, request["password"]);
            users.Add(user);
            Program.Save(Users, users);
            return Reply(true, 200, "Registration succeeded");
        }

        private static object Login(Request request, bool byCode)
        {
            string account = Account(request);
            JArray users = (JArray)Program.Load(Users, "[]");
            JObject user = FindUser(users, account);
            if (user == null)
                return Reply(false, 404, "This account is not registered");
            if (byCode ? !UseCode(account, request["code"]) : Hash((string)user["salt"], request["password"]) != (string)user["password"])
                return Reply(false, 401, byCode ? "The verification code is wrong or has expired" : "The password is wrong");
            user["token"] = Guid.NewGuid().ToString("N");
            Program.Save(Users, users);
            return Reply(true, 200, "Signed in", Profile(user));
        }

        private static object ResetPassword(Request request)
        {
            string account = Account(request);
            JArray users = (JArray)Program.Load(Users, "[]");
            JObject user = FindUser(users, account);
            if (user == null)
                return Reply(false, 404, "This account is not registered");
            if (request["newPwd"] == "")
                return Reply(false, 400, "Enter a password");
            if (!UseCode(account, request["code"]))
                return Reply(false, 400, "The verification code is wrong or has expired");
            SetPassword(user, request["newPwd"]);
            Program.Save(Users, users);
            return Reply(true, 200, "The password has been changed");
        }

        private static object UserInfo(Request request)
        {
            JObject user = UserById((JArray)Program.Load(Users, "[]"), request["userId"]);
            return user == null ? Reply(false, 404, "Unknown user") : Reply(true, 200, "", Profile(user));
        }

        /// <summary>The third-party sign-in page: a code stands for the name entered.</summary>
        private static object Authorize(string type, Request request)
        {
            if (request["name"] == "")
                return Page("Enter a name.");
            string code = Guid.NewGuid().ToString("N");
            JObject codes = (JObject)Program.Load(Codes, "{}");
            codes["third:" + code] = new JObject { ["code"] = type + "_" + request["name"], ["expires"] = Program.UnixNow() + 15 * 60 };
            Program.Save(Codes, codes);
            // The WeChat page hands its code on before an "&", the QQ page at the end.
            return new RawReply { Status = 302, Location = "/third/" + type + "/done?code=" + code + (type == "wechat" ? "&state=1" : "") };
        }

        private static object ThirdOpenid(Request request)
        {
            JObject codes = (JObject)Program.Load(Codes, "{}");
            JToken issued = codes["third:" + request["code"]];
            if (issued == null || (long)issued["expires"] < Program.UnixNow())
                return Reply(false, 400, "The authorisation code is wrong or has expired");
            codes.Remove("third:" + request["code"]);
            Program.Save(Codes, codes);
            return Reply(true, 200, "", new { openid = (string)issued["code"] });
        }

        private static string OpenidField(Request request)
        {
            return request["third_type"] == "2" ? "qq_openid" : "wx_openid";
        }

        private static object VerifyThird(Request request)
        {
            string field = OpenidField(request);
            JObject user = request["openid"] == "" ? null : ((JArray)Program.Load(Users, "[]")).OfType<JObject>().FirstOrDefault(u => (string)u[field] == request["openid"]);
            return user == null ? Reply(false, 401, "This third-party account is not bound to an account yet") : Reply(true, 200, "", Profile(user));
        }

        /// <summary>Binds a third-party openid to an account given with its password.</summary>
        private static object BindThird(Request request)
        {
            JArray users = (JArray)Program.Load(Users, "[]");
            JObject user = FindUser(users, Account(request));
            if (user == null || request["openid"] == "" || Hash((string)user["salt"], request["password"]) != (string)user["password"])
                return Reply(false, 401, "Wrong account or password");
            user[OpenidField(request)] = request["openid"];
            user["token"] = Guid.NewGuid().ToString("N");
            Program.Save(Users, users);
            return Reply(true, 200, "Bound", Profile(user));
        }

        /// <summary>
        /// The edition check (StructFirstTime): the first-time address answers "02" until the
        /// user's data has been synchronised, the synchronise address marks it so and answers "04".
        /// </summary>
        private static object Edition(Request request, bool synchronise)
        {
            JArray users = (JArray)Program.Load(Users, "[]");
            JObject user = UserById(users, request["userId"]);
            if (user == null)
                return new { code = 404, message = "Unknown user" };
            if (synchronise)
            {
                user["synchronised"] = true;
                Program.Save(Users, users);
            }
            return new { code = 200, message = "", data = new { code = (bool?)user["synchronised"] == true ? "04" : "02" } };
        }

        private static RawReply Page(string body)
        {
            return new RawReply { Data = Encoding.UTF8.GetBytes("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Sign-in (stand-in)</title></head><body>" + body + "</body></html>") };
        }
    }
}
