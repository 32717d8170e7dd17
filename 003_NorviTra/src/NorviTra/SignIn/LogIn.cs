/*
 * Signs a user in to a remote account service and checks the account's sync state afterwards,
 * returning the user's details through out parameters and shared static fields. Signin shows the
 * interactive sign-in dialog. AutomaticLogon replays an account and password kept in
 * Main\AccountPassword.ini without showing a window. Both leave the user's details in the static
 * fields of SignInHelper.Public and Struct, which callers read afterwards. FirstTime then asks the
 * server for the account's first-use state and, on one answer, hands over to Synchronous. Every
 * method catches its own exceptions, logs them and reports failure as false or a result code.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using SignInHelper;
using Newtonsoft.Json;
using Struct = SignInHelper.Struct;
using MultiLingual;

namespace NorviTra.SignIn
{
	// Token: 0x020002A6 RID: 678
	internal class LogIn
	{
		// Token: 0x06002465 RID: 9317 RVA: 0x00138520 File Offset: 0x00137520
		public static bool Signin(string languge, Color Back, out string accountNumber, out string userId, out string head_pic, out string phone, out string email, out string token, out string userName)
		{
			// Several spellings map onto one name each. For example, "zh-CN" becomes "Simple
			// Chinese" and "RussianLanguage" becomes "Russian".
			if (languge == "SimpleChinese" || languge == "zh-CN")
			{
				languge = "Simple Chinese";
			}
			else if (languge == "TraditionalChinese")
			{
				languge = "Traditional Chinese";
			}
			else if (languge == "RussianLanguage")
			{
				languge = "Russian";
			}
			// Only Simple Chinese survives; every other name, including the "Traditional Chinese"
			// and "Russian" just mapped, ends up as "English".
			languge = ((languge == "Simple Chinese") ? languge : "English");
			// Every out value is set to empty up front, so cancel and exception paths return empty
			// strings rather than leftovers.
			accountNumber = string.Empty;
			userId = string.Empty;
			head_pic = string.Empty;
			phone = string.Empty;
			email = string.Empty;
			token = string.Empty;
			userName = string.Empty;
			bool result;
			try
			{
				// The shared key, id, colour and default language are set before the dialog is
				// created, so the dialog opens with them already in place.
				Struct.appKey = LogIn.appKey;
				Struct.appId = LogIn.appId;
				Struct.BackgroundColor = Back;
				LanguageAdmin._DefaultLanguage = languge;
				using (FormLogIn formLogIn = new FormLogIn())
				{
					formLogIn.StartPosition = FormStartPosition.CenterParent;
					// Results are copied out of the shared statics only when the dialog closes
					// with OK. The phone out value is always returned empty here, even when the
					// statics hold one.
					if (formLogIn.ShowDialog() == DialogResult.OK)
					{
						accountNumber = Struct.accountNumber;
						userId = SignInHelper.Public.userId;
						head_pic = SignInHelper.Public.head_pic;
						token = SignInHelper.Public.token;
						phone = "";
						userName = SignInHelper.Public.userName;
						email = SignInHelper.Public.email;
						result = true;
					}
					else
					{
						result = false;
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure is logged, shown to the user in a message box and reported as false.
				Tools.LogHelper.eventErrorLogUpdata("Signin", ex.Message);
				MessageBox.Show(ex.Message);
				result = false;
			}
			return result;
		}

		/// <summary>
		/// The remembered password, which the sign-in window keeps in Main\AccountPassword.ini
		/// protected for this Windows user; empty when none is kept. Throws when it was not kept
		/// that way.
		/// </summary>
		internal static string RememberedPassword()
		{
			string kept = LanguageAdmin.Read(AppDomain.CurrentDomain.BaseDirectory + @"Main\AccountPassword.ini", "ActivePassword", "");
			// The stored text is Base64-decoded, unprotected with no extra entropy under the
			// current user's scope, then read as UTF-8. Whatever writes the value must protect it
			// the same way.
			return kept == "" ? "" : Encoding.UTF8.GetString(System.Security.Cryptography.ProtectedData.Unprotect(Convert.FromBase64String(kept), null, System.Security.Cryptography.DataProtectionScope.CurrentUser));
		}

		// Token: 0x06002466 RID: 9318 RVA: 0x001386D0 File Offset: 0x001376D0
		public static bool AutomaticLogon()
		{
			try
			{
				string account = LanguageAdmin.Read(AppDomain.CurrentDomain.BaseDirectory + @"Main\AccountPassword.ini", "ActiveNumber", "");
				string password = RememberedPassword();
				// Both the account and the password must be present; otherwise no request is made.
				if (account == "" || password == "")
				{
					return false;
				}
				else
				{
					string text = "";
					Struct.appKey = LogIn.appKey;
					Struct.appId = LogIn.appId;
					// The account is tested with all spaces removed, first as an email and then as
					// a phone number. An account matching neither skips both branches and ends at
					// the final false.
					if (SignInHelper.Public.IsEmail(account.Replace(" ", "")))
					{
						Struct.SignInEmail signInEmail = default(Struct.SignInEmail);
						signInEmail.phone = "";
						signInEmail.signature = "";
						signInEmail.requestType = "A0";
						signInEmail.fun = "C.tpp.login";
						signInEmail.appId = Struct.appId;
						signInEmail.email = account.Replace(" ", "");
						signInEmail.accountType = "3";
						signInEmail.password = password.Replace(" ", "");
						// The length is counted after spaces are stripped. For example, "abc 123"
						// becomes "abc123", which is 6 characters and passes, while a 17-character
						// password is rejected and only logged.
						if (signInEmail.password.Length < 6 || signInEmail.password.Length > 16)
						{
							Tools.LogHelper.eventErrorLogUpdata("AutomaticLogon", PublicLanguage._Plsbb);
							return false;
						}
						else
						{
							// These settings apply to the whole process, not just this client, and
							// are made before the request is sent.
							ServicePointManager.Expect100Continue = true;
							ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
							// The timestamp is filled in before the signing loop because it is one
							// of the signed fields.
							signInEmail.timestamp = SignInHelper.Public.GettimeStamp(DateTime.Now);
							IDictionary<string, string> dictionary = new SortedDictionary<string, string>();
							// Every public field goes into the signing set under its own name,
							// except appId, whose slot carries the app key instead. The sorted
							// dictionary orders entries by key, so the order GetFields returns
							// does not matter.
							foreach (FieldInfo fieldInfo in signInEmail.GetType().GetFields())
							{
								if (fieldInfo.Name == "appId")
								{
									dictionary.Add("appKey", Struct.appKey);
								}
								else
								{
									dictionary.Add(fieldInfo.Name, fieldInfo.GetValue(signInEmail).ToString());
								}
							}
							// The signature is set only after the signing set is built. The form
							// values are collected afterwards, so they carry the new signature and
							// send appId rather than the key.
							signInEmail.signature = SignInHelper.Public.SHA(SignInHelper.Public.GetSignContent(dictionary));
							NameValueCollection nameValueCollection = new NameValueCollection();
							foreach (FieldInfo fieldInfo2 in signInEmail.GetType().GetFields())
							{
								nameValueCollection.Add(fieldInfo2.Name, fieldInfo2.GetValue(signInEmail).ToString());
							}
							WebClient webClient = new WebClient();
							webClient.Headers.Add("language", LanguageAdmin.LanguageMappingTable(LanguageAdmin._DefaultLanguage));
							byte[] data = webClient.UploadValues(MultiLingual.Default.RegisterURL, "POST", nameValueCollection);
							text = Encoding.UTF8.GetString(data);
							Json.RegistrationReturn1 registrationReturn = JsonConvert.DeserializeObject<Json.RegistrationReturn1>(text);
							// Success means a parsed reply whose Success text equals "true" in any
							// letter case. A null reply or a missing Success counts as failure.
							if (registrationReturn != null && registrationReturn.Success != null && registrationReturn.Success.ToLower() == "true")
							{
								SignInHelper.Public.userId = registrationReturn.data.userid;
								SignInHelper.Public.head_pic = registrationReturn.data.head_pic;
								SignInHelper.Public.token = registrationReturn.data.token;
								SignInHelper.Public.phone = registrationReturn.data.phone;
								SignInHelper.Public.email = registrationReturn.data.email;
								SignInHelper.Public.userName = registrationReturn.data.username;
								// The remembered account becomes the email with its spaces
								// removed.
								Struct.accountNumber = signInEmail.email;
								return true;
							}
							Struct.accountNumber = string.Empty;
							Tools.LogHelper.eventErrorLogUpdata("AutomaticLogon", registrationReturn.Reason);
							return false;
						}
					}
					else if (SignInHelper.Public.IsPhoneNumber(account.Replace(" ", "")))
					{
						// The phone branch builds the same signed request as the email branch,
						// with the phone number in place of the email and account type "1".
						Struct.SignIn signIn = default(Struct.SignIn);
						signIn.phone = account.Replace(" ", "");
						signIn.signature = "";
						signIn.requestType = "A0";
						signIn.fun = "C.tpp.login";
						signIn.appId = Struct.appId;
						signIn.accountType = "1";
						signIn.password = password.Replace(" ", "");
						if (signIn.password.Length < 6 || signIn.password.Length > 16)
						{
							Tools.LogHelper.eventErrorLogUpdata("AutomaticLogon", PublicLanguage._Plsbb);
							return false;
						}
						signIn.timestamp = SignInHelper.Public.GettimeStamp(DateTime.Now);
						IDictionary<string, string> dictionary2 = new SortedDictionary<string, string>();
						foreach (FieldInfo fieldInfo3 in signIn.GetType().GetFields())
						{
							if (fieldInfo3.Name == "appId")
							{
								dictionary2.Add("appKey", Struct.appKey);
							}
							else
							{
								dictionary2.Add(fieldInfo3.Name, fieldInfo3.GetValue(signIn).ToString());
							}
						}
						signIn.signature = SignInHelper.Public.SHA(SignInHelper.Public.GetSignContent(dictionary2));
						NameValueCollection nameValueCollection2 = new NameValueCollection();
						foreach (FieldInfo fieldInfo4 in signIn.GetType().GetFields())
						{
							nameValueCollection2.Add(fieldInfo4.Name, fieldInfo4.GetValue(signIn).ToString());
						}
						WebClient webClient = new WebClient();
						ServicePointManager.Expect100Continue = true;
						ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
						webClient.Headers.Add("language", LanguageAdmin.LanguageMappingTable(LanguageAdmin._DefaultLanguage));
						byte[] data2 = webClient.UploadValues(MultiLingual.Default.RegisterURL, "POST", nameValueCollection2);
						text = Encoding.UTF8.GetString(data2);
						Json.RegistrationReturn1 registrationReturn = JsonConvert.DeserializeObject<Json.RegistrationReturn1>(text);
						if (registrationReturn != null && registrationReturn.Success != null && registrationReturn.Success.ToLower() == "true")
						{
							SignInHelper.Public.userId = registrationReturn.data.userid;
							SignInHelper.Public.head_pic = registrationReturn.data.head_pic;
							SignInHelper.Public.token = registrationReturn.data.token;
							SignInHelper.Public.phone = registrationReturn.data.phone;
							SignInHelper.Public.email = registrationReturn.data.email;
							SignInHelper.Public.userName = registrationReturn.data.username;
							// After a phone sign-in the nickname is fetched as well. GetUserInfo
							// swallows its own errors, so this path still returns true when that
							// fetch fails.
							Struct.accountNumber = signIn.phone;
							LogIn.GetUserInfo();
							return true;
						}
						// A rejected phone sign-in is logged and falls through to the final false.
						Tools.LogHelper.eventErrorLogUpdata("AutomaticLogon", registrationReturn.Reason);
					}
				}
			}
			catch (Exception ex)
			{
				// Exceptions, including one from RememberedPassword when the stored password
				// cannot be unprotected, are logged and turn into false.
				Tools.LogHelper.eventErrorLogUpdata("AutomaticLogon", ex.Message);
			}
			return false;
		}

		// Token: 0x06002467 RID: 9319 RVA: 0x00138D78 File Offset: 0x00137D78
		private static void GetUserInfo()
		{
			try
			{
				// The signing scheme is the same as for sign-in: the timestamp is set, appId is
				// swapped for appKey in the sorted set, and the form values are built after the
				// signature. The userId comes from the sign-in that just succeeded.
				Struct.GetUserInfo getUserInfo = default(Struct.GetUserInfo);
				string registerURL = MultiLingual.Default.RegisterURL;
				ServicePointManager.Expect100Continue = true;
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
				getUserInfo.fun = "C.app.getUserInfo";
				getUserInfo.requestType = "A0";
				getUserInfo.appId = Struct.appId;
				getUserInfo.timestamp = SignInHelper.Public.GettimeStamp(DateTime.Now);
				getUserInfo.signature = string.Empty;
				getUserInfo.userId = SignInHelper.Public.userId;
				IDictionary<string, string> dictionary = new SortedDictionary<string, string>();
				foreach (FieldInfo fieldInfo in getUserInfo.GetType().GetFields())
				{
					if (fieldInfo.Name == "appId")
					{
						dictionary.Add("appKey", Struct.appKey);
					}
					else
					{
						dictionary.Add(fieldInfo.Name, fieldInfo.GetValue(getUserInfo).ToString());
					}
				}
				getUserInfo.signature = SignInHelper.Public.SHA(SignInHelper.Public.GetSignContent(dictionary));
				NameValueCollection nameValueCollection = new NameValueCollection();
				foreach (FieldInfo fieldInfo2 in getUserInfo.GetType().GetFields())
				{
					nameValueCollection.Add(fieldInfo2.Name, fieldInfo2.GetValue(getUserInfo).ToString());
				}
				WebClient webClient = new WebClient();
				// Unlike the sign-in requests, this one sends no language header.
				byte[] data = webClient.UploadValues(registerURL, "POST", nameValueCollection);
				string responseJson = Encoding.UTF8.GetString(data);
				Json.RegistrationReturn1 registrationReturn = JsonConvert.DeserializeObject<Json.RegistrationReturn1>(responseJson);
				// Only a non-empty nickname replaces the user name from sign-in. Errors here are
				// logged under "AutomaticLogon", the name of the caller.
				if (registrationReturn.Success.ToLower() == "true")
				{
					string nickname = registrationReturn.data.nickname;
					if (!string.IsNullOrEmpty(nickname))
					{
						SignInHelper.Public.userName = nickname;
					}
				}
			}
			catch (Exception ex)
			{
				Tools.LogHelper.eventErrorLogUpdata("AutomaticLogon", ex.Message);
			}
		}

		// Token: 0x06002468 RID: 9320 RVA: 0x00138F40 File Offset: 0x00137F40
		public static int FirstTime(string token, string userId)
		{
			// Results: the Synchronous result (0, 2 or 3) when the server answers code 200 with
			// data code "02"; 1 for any other answer; -1 on an exception.
			int result;
			try
			{
				WebClient webClient = new WebClient();
				webClient.Headers.Add("language", "English");
				webClient.Headers.Add("equipment", "PC");
				webClient.Headers.Add("X-Token", token);
				NameValueCollection nameValueCollection = new NameValueCollection();
				nameValueCollection["timestamp"] = SignInHelper.Public.GettimeStamp(DateTime.Now);
				nameValueCollection["fun"] = "c.tpp.edition.findFirst";
				nameValueCollection["appId"] = Struct.appId;
				nameValueCollection["userId"] = userId;
				byte[] bytes = webClient.UploadValues(MultiLingual.Default.FirstTime, "POST", nameValueCollection);
				// Every occurrence of the text "null" in the reply is replaced with "[]" before
				// parsing.
				string value = Encoding.UTF8.GetString(bytes).Replace("null", "[]");
				StructFirstTime structFirstTime = JsonConvert.DeserializeObject<StructFirstTime>(value);
				// Both the outer code and the nested data code must match before Synchronous is
				// called. Any other reply returns 1.
				if (structFirstTime.code == 200 && structFirstTime.data.code == "02")
				{
					result = LogIn.Synchronous(token, userId);
				}
				else
				{
					result = 1;
				}
			}
			catch (Exception ex)
			{
				Tools.LogHelper.eventErrorLogUpdata("FirstTime", ex.Message);
				result = -1;
			}
			return result;
		}

		// Token: 0x06002469 RID: 9321 RVA: 0x001390F0 File Offset: 0x001380F0
		public static int Synchronous(string token, string userId)
		{
			// Results: 0 for code 200 with data code "04", 2 for any other reply, and 3 on an
			// exception.
			try
			{
				WebClient webClient = new WebClient();
				webClient.Headers.Add("language", "English");
				webClient.Headers.Add("equipment", "PC");
				webClient.Headers.Add("X-Token", token);
				NameValueCollection nameValueCollection = new NameValueCollection();
				nameValueCollection["timestamp"] = SignInHelper.Public.GettimeStamp(DateTime.Now);
				nameValueCollection["fun"] = "c.tpp.edition.findFirst";
				nameValueCollection["appId"] = Struct.appId;
				nameValueCollection["userId"] = userId;
				// The headers, form fields and fun name are the same as in FirstTime; only the
				// target URL differs.
				byte[] bytes = webClient.UploadValues(MultiLingual.Default.Synchronous, "POST", nameValueCollection);
				string value = Encoding.UTF8.GetString(bytes).Replace("null", "[]");
				StructFirstTime structFirstTime = JsonConvert.DeserializeObject<StructFirstTime>(value);
				if (structFirstTime.code == 200 && structFirstTime.data.code == "04")
				{
					return 0;
				}
				return 2;
			}
			catch (Exception ex)
			{
				Tools.LogHelper.eventErrorLogUpdata("FirstTime", ex.Message);
				// Errors are logged under "FirstTime", the same name FirstTime uses.
				return 3;
			}
		}

		// Token: 0x04001B37 RID: 6967
		public static string appKey = "<APP_KEY>";

		// Token: 0x04001B38 RID: 6968
		public static string appId = "<APP_ID>";
	}

	// Token: 0x0200031D RID: 797
	public class StructFirstTime
	{
		// Token: 0x1700144A RID: 5194
		// (get) Token: 0x06002826 RID: 10278 RVA: 0x00149861 File Offset: 0x00148861
		// (set) Token: 0x06002827 RID: 10279 RVA: 0x00149869 File Offset: 0x00148869
		public int code { get; set; }

		// Token: 0x1700144B RID: 5195
		// (get) Token: 0x06002828 RID: 10280 RVA: 0x00149872 File Offset: 0x00148872
		// (set) Token: 0x06002829 RID: 10281 RVA: 0x0014987A File Offset: 0x0014887A
		public string message { get; set; }

		// Token: 0x1700144C RID: 5196
		// (get) Token: 0x0600282A RID: 10282 RVA: 0x00149883 File Offset: 0x00148883
		// (set) Token: 0x0600282B RID: 10283 RVA: 0x0014988B File Offset: 0x0014888B
		public StructData data { get; set; }
	}

	// Token: 0x0200031E RID: 798
	public class StructData
	{
		// Token: 0x1700144D RID: 5197
		// (get) Token: 0x0600282E RID: 10286 RVA: 0x00149899 File Offset: 0x00148899
		// (set) Token: 0x0600282F RID: 10287 RVA: 0x001498A1 File Offset: 0x001488A1
		public string code { get; set; }
	}
}
