using System.Drawing;

namespace SignInHelper
{
    /// <summary>
    /// The sign-in service's shared values (application id and key, the signed-in account, the
    /// colour of the dialogs' main buttons) and its requests. Each request is a struct whose public
    /// fields are the posted form values: the callers sign and post every field by reflection, so
    /// every string field must hold a value before it is sent.
    /// </summary>
    public class Struct
    {
        public static string appId;
        public static string appKey;
        public static string accountNumber;
        public static Color BackgroundColor;

        /// <summary>Password login with an e-mail address.</summary>
        public struct SignInEmail
        {
            public string phone;
            public string signature;
            public string requestType;
            public string fun;
            public string appId;
            public string email;
            public string accountType;
            public string password;
            public string timestamp;
        }

        /// <summary>Password login with a phone number.</summary>
        public struct SignIn
        {
            public string phone;
            public string signature;
            public string requestType;
            public string fun;
            public string appId;
            public string accountType;
            public string password;
            public string timestamp;
        }

        /// <summary>Login with a phone number and the code sent to it.</summary>
        public struct SignInByVerifyCode
        {
            public string phone;
            public string signature;
            public string requestType;
            public string fun;
            public string appId;
            public string email;
            public string accountType;
            public string code;
            public string timestamp;
        }

        public struct GetUserInfo
        {
            public string fun;
            public string requestType;
            public string appId;
            public string timestamp;
            public string signature;
            public string userId;
        }

        /// <summary>Trades a third-party authorisation code (1 WeChat, 2 QQ) for an openid.</summary>
        public struct GetThirdOpenid
        {
            public string timestamp;
            public string fun;
            public string requestType;
            public string appId;
            public int third_type;
            public string code;
            public string verify_type;
            public string signature;
        }

        /// <summary>Logs in with a third-party openid; the reply says when it is not yet bound.</summary>
        public struct VerifyThird
        {
            public string fun;
            public string requestType;
            public string appId;
            public int third_type;
            public string openid;
            public string signature;
            public string timestamp;
        }

        /// <summary>Binds a third-party openid to an existing account (FormBindAccount).</summary>
        public struct BindThird
        {
            public string fun;
            public string requestType;
            public string appId;
            public int third_type;
            public string openid;
            public string email;
            public string phone;
            /// <summary>0 e-mail, 1 phone.</summary>
            public string accountType;
            public string password;
            public string signature;
            public string timestamp;
        }

        public struct Register
        {
            public string signature;
            public string requestType;
            public string fun;
            public string appId;
            public string userName;
            public int userType;
            public string password;
            public string phone;
            public string address;
            public string email;
            public string thirdType;
            public string code;
            public string ip;
            public string head_pic;
            /// <summary>1 phone, 2 e-mail.</summary>
            public int accountType;
            public string province;
            public string city;
            public string trade;
            public string customTrade;
            public int source;
            public string timestamp;
        }

        /// <summary>Asks for a code sent to an e-mail address; posted with event_ as "event".</summary>
        public struct MailboxVerification
        {
            public string signature;
            public string requestType;
            public string fun;
            public string appId;
            /// <summary>1 register, 2 reset the password.</summary>
            public int event_;
            public string email;
            public string timestamp;
        }

        /// <summary>Asks for a code sent to a phone (Public.Validate).</summary>
        public struct VerificationCode
        {
            public string signature;
            public string requestType;
            public string fun;
            public string appId;
            /// <summary>0 text message, 1 voice.</summary>
            public string smsType;
            /// <summary>1 register, 2 reset the password, 3 login; posted as "event".</summary>
            public int event_;
            public string phone;
            public string timestamp;
        }

        public struct ResetPassword
        {
            public string signature;
            public string requestType;
            public string fun;
            public string appId;
            public string email;
            public string phone;
            /// <summary>0 e-mail, 1 phone.</summary>
            public string accountType;
            public string code;
            public string newPwd;
            public string timestamp;
        }
    }
}
