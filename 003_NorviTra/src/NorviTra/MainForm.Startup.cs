using PublicTool.HeplerClass;
using PublicTool.Forms;
using Newtonsoft.Json;
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using NorviTra.Properties;
using Tools;
using SignInHelper;

namespace NorviTra
{
	public partial class MainForm : Form
	{
		private void LoadToolWebsite()
		{
			if (_isApplicationShuttingDown)
			{
				return;
			}
			try
			{
				NameValueCollection nameValueCollection = new NameValueCollection();
				string text = Post.GettimeStamp(DateTime.Now);
				nameValueCollection["timestamp"] = text;
				nameValueCollection["signature"] = Post.SHA(Post.GetStringMd5(Post.appID, text, Post.appKey));
				nameValueCollection["appId"] = Post.appID;
				WebClient webClient = new WebClient();
				webClient.Headers.Add("zhpch_x_requested_language", this.CurrentLanguage);
				byte[] array;
				// A false result means the request did not succeed; the method returns quietly and
				// leaves the link unchanged.
				if (!TryUploadValues(webClient, MultiLingual.Default.ToolWebsite, nameValueCollection, out array))
				{
					return;
				}
				// The upload can take a while, so shutdown is checked again before the response is
				// parsed and the UI is touched.
				if (this._isApplicationShuttingDown)
				{
					return;
				}
				string @string = Encoding.UTF8.GetString(array);
				Post.ToolWebsite toolWebsite = JsonConvert.DeserializeObject<Post.ToolWebsite>(@string);
				if (toolWebsite != null && toolWebsite.data != null && toolWebsite.data.Count > 0)
				{
					// Only the first entry is used. The values are copied to locals before being
					// handed to the UI thread.
					string translateName = toolWebsite.data[0].translate_name;
					string address = toolWebsite.data[0].address;
					this.RunOnUiThread(delegate
					{
						this.ToolWebsite.Text = translateName;
						this.ToolWebsite.Tag = address;
					});
				}
			}
			catch (Exception ex)
			{
				LogHelper.eventErrorLogUpdata("Error:AddEvent:", ex.Message);
			}
		}

		private void TryAutoSignInAfterMusic()
		{
			if (_isApplicationShuttingDown)
			{
				return;
			}
			try
			{
				this.LogStartupStage("AutoSignIn attempt: after music");
				bool flag = false;
				// The sign-in window's "automatic logon" (Logon in Main\AccountPassword.ini); a
				// missing or unparsable value leaves flag false, so sign-in is skipped.
				bool.TryParse(LanguageAdmin.Read(AppDomain.CurrentDomain.BaseDirectory + @"Main\AccountPassword.ini", "Logon", ""), out flag);
				if (flag)
				{
					this.AutomaticLogon();
					this.LogStartupStage("AutoSignIn completed: after music");
				}
				else
				{
					this.LogStartupStage("AutoSignIn skipped: after music");
				}
			}
			catch (Exception ex)
			{
				this.LogStartupStage("AutoSignIn exception: after music, " + ex.Message);
				LogHelper.eventErrorLogUpdata("Error:AddEvent:", ex.Message);
			}
		}

		private void RunDelayedStartupProbe()
		{
			try
			{
				int tick = 0;
				// The 5000 ms wait is split into sleeps of at most 500 ms, so shutdown is noticed
				// within half a second. Example: ten sleeps of 500 bring tick from 0 to 5000.
				while (tick < 5000 && !this._isApplicationShuttingDown)
				{
					int num = Math.Min(500, 5000 - tick);
					Thread.Sleep(num);
					tick += num;
				}
				if (this._isApplicationShuttingDown)
				{
					return;
				}
				this.LogStartupStage("Delayed probe: T+5000ms");
				this.RunStartupProbe();
			}
			catch (Exception ex)
			{
				// Exceptions raised during shutdown are not logged.
				if (!this._isApplicationShuttingDown)
				{
					LogHelper.eventErrorLogUpdata("Error:DelayedStartupProbe:", ex.Message);
				}
			}
		}

		private void ResetUserSettingImage()
		{
			this.BtnUserSetting.BackgroundImage = Resources.NorviTra_Login;
		}

		private void ShowUpdateNetFramework()
		{
			try
			{
				// Substring(0, 2) throws if CurrentLanguage is shorter than two characters; the
				// catch below logs it.
				using (UpdateNetFramework updateNetFramework = new UpdateNetFramework(this.CurrentLanguage.Substring(0, 2)))
				{
					updateNetFramework.StartPosition = FormStartPosition.CenterParent;
					updateNetFramework.ShowDialog(this);
				}
			}
			catch (Exception ex)
			{
				LogHelper.eventErrorLogUpdata("Error:AddEvent:", ex.Message);
			}
		}

		private void UploadAnalytics()
		{
			// i picks the event: 0 is the general event and is always sent, 1 is first-run and is
			// sent only when Create is set, and 2 is the daily open.
			for (int i = 0; i < 3; i++)
			{
				if (this._isApplicationShuttingDown)
				{
					return;
				}
				string text = "6";
				string text2 = "Uploading ... timesVersion:" + MultiLingual.Default.MeasurementId + " ApiV:" + MultiLingual.Default.ApiSecret;
				string sn = LogHelper.sn;
				string userId = Public.userId;
				string text3 = "";
				if (i == 0)
				{
					text3 = this.BuildJsonData(sn, text, userId);
					text3 = text3.Replace("FrontEnd Platform", "Front-End Platform");
				}
				else if (i == 1)
				{
					if (!MultiLingual.Default.Create)
					{
						continue;
					}
					text3 = this.BuildJsonData2(sn, userId);
				}
				else
				{
					// The daily event is sent at most once per calendar date. The date is written
					// before sending, so a failed post is not retried that day.
					if (MultiLingual.Default.RecentDate == DateTime.Now.Date.ToString("yyyy/MM/dd"))
					{
						continue;
					}
					string text4 = Application.StartupPath.ToString() + "\\Config.ini";
					XmlHelper<object>.Update(text4, "Date", "RecentDate", DateTime.Now.Date.ToString("yyyy/MM/dd"));
					text3 = this.BuildJsonData3(sn, userId);
					this.UpdataEveryDayOpen(sn);
				}
				// A WebException is ignored, so one failed post does not stop the remaining
				// events.
				try
				{
					HttpWebResponse httpWebResponse = this.PostData(text2, text3);
				}
				catch (WebException)
				{
				}
			}
		}

		/// <summary>
		/// 访客登录: in the background the website link is loaded and the user of the last
		/// session signed in again.
		/// </summary>
		private void VisitorLogin()
		{
			Task.Factory.StartNew(delegate
			{
				this.LoadToolWebsite();
				this.TryAutoSignInAfterMusic();
			});
		}

		/// <summary>
		/// 数据埋点: the start, first-run and daily events are sent in the background.
		/// </summary>
		private void BuryingPoint()
		{
			Task.Factory.StartNew(this.UploadAnalytics);
		}

		/// <summary>
		/// 静默安装: after a delay the start-up probe checks for a USB printer and installs its
		/// driver silently.
		/// </summary>
		private void SilentInstallation()
		{
			Task.Factory.StartNew(this.RunDelayedStartupProbe);
		}

		/// <summary>
		/// Signs in with the account kept from the last session and shows the user's avatar and
		/// member badge.
		/// </summary>
		private void AutomaticLogon()
		{
			if (!NorviTra.SignIn.LogIn.AutomaticLogon())
			{
				return;
			}
			Post.CloudUserid = Public.userId;
			this.userName = Public.userName;
			this.phone = Public.phone;
			this.email = Public.email;
			this.token = Public.token;
			this.head_pic = Public.head_pic;
			this.RunOnUiThread(delegate
			{
				this.ResetUserSettingImage();
				this.GetMemberStatus(this.CurrentLanguage);
			});
		}

		/// <summary>
		/// Runs the start-up probe (QualaDor.exe beside the program) and waits for it; shutdown
		/// stops it through StopStartupProbe.
		/// </summary>
		private void RunStartupProbe()
		{
			string path = AppDomain.CurrentDomain.BaseDirectory + "QualaDor.exe";
			if (!File.Exists(path))
			{
				this.LogStartupStage(MultiLingual.PublicLanguage._MissingDeployedFile + path);
				return;
			}
			Process process = new Process();
			process.StartInfo = new ProcessStartInfo(path)
			{
				UseShellExecute = false,
				CreateNoWindow = true,
				WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
			};
			lock (this._startupProbeLock)
			{
				if (this._isApplicationShuttingDown)
				{
					return;
				}
				process.Start();
				this._startupProbeProcess = process;
			}
			process.WaitForExit();
			this.LogStartupStage("Startup probe exit code: " + process.ExitCode);
			lock (this._startupProbeLock)
			{
				if (this._startupProbeProcess != process)
				{
					return;
				}
				this._startupProbeProcess = null;
			}
			process.Dispose();
		}

		/// <summary>
		/// Posts the form; false (and the error logged) when the request fails.
		/// </summary>
		private bool TryUploadValues(WebClient webClient, string address, NameValueCollection values, out byte[] response)
		{
			try
			{
				response = webClient.UploadValues(address, "POST", values);
				return true;
			}
			catch (Exception ex)
			{
				response = null;
				LogHelper.eventErrorLogUpdata("Error:UploadValues:" + address, ex.Message);
				return false;
			}
		}

		/// <summary>
		/// The analytics event (Measurement Protocol body) of a start: device, user, the kind of
		/// client and the version.
		/// </summary>
		private string BuildJsonData(string sn, string type, string userId)
		{
			return this.BuildEvent(sn, userId, "app_start", type);
		}

		/// <summary>The event of the first run.</summary>
		private string BuildJsonData2(string sn, string userId)
		{
			return this.BuildEvent(sn, userId, "first_open", "");
		}

		/// <summary>The event of the first start of the day.</summary>
		private string BuildJsonData3(string sn, string userId)
		{
			return this.BuildEvent(sn, userId, "daily_open", "");
		}

		private string BuildEvent(string sn, string userId, string name, string type)
		{
			return JsonConvert.SerializeObject(new
			{
				client_id = sn,
				user_id = userId ?? "",
				events = new[]
				{
					new
					{
						name = name,
						@params = new
						{
							platform = "FrontEnd Platform",
							client_type = type,
							app_version = MultiLingual.Default.VersionNumber,
							language = this.CurrentLanguage
						}
					}
				}
			});
		}

		/// <summary>
		/// Reports the daily open of this device (and user) to the daily activity receiver.
		/// </summary>
		private void UpdataEveryDayOpen(string sn)
		{
			NameValueCollection nameValueCollection = new NameValueCollection();
			string text = Post.GettimeStamp(DateTime.Now);
			nameValueCollection["time_stamp"] = text;
			nameValueCollection["signature"] = Post.SHA(Post.GetStringMd5(Post.appID, text, Post.appKey));
			nameValueCollection["appid"] = Post.appID;
			nameValueCollection["sn"] = sn;
			nameValueCollection["user_id"] = Post.CloudUserid;
			nameValueCollection["version"] = MultiLingual.Default.VersionNumber;
			byte[] array;
			this.TryUploadValues(new WebClient(), Post.urlDailyActivityReceiver, nameValueCollection, out array);
		}

		/// <summary>
		/// Sends an analytics event (JSON) to the Measurement Protocol collector with the
		/// measurement id and API secret of the settings; text is written to the log.
		/// </summary>
		private HttpWebResponse PostData(string text, string json)
		{
			SimpleLog.Log(text, "Analytics");
			string address = string.Format("https://www.google-analytics.com/mp/collect?measurement_id={0}&api_secret={1}", Uri.EscapeDataString(MultiLingual.Default.MeasurementId), Uri.EscapeDataString(MultiLingual.Default.ApiSecret));
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(address);
			request.Method = "POST";
			request.ContentType = "application/json";
			byte[] bytes = Encoding.UTF8.GetBytes(json);
			using (Stream stream = request.GetRequestStream())
			{
				stream.Write(bytes, 0, bytes.Length);
			}
			return (HttpWebResponse)request.GetResponse();
		}
	}
}
