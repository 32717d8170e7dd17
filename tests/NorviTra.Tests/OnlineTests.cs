using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using CustomControls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PublicTool.Forms;
using PublicTool.HeplerClass;
using Tools;
using Xunit;

namespace NorviTra.Tests
{
    /// <summary>
    /// The stand-in web server (stubs/ApiServer) for the tests that go online: one for the run, on a
    /// free port with a new data folder, started by the first test that needs it. As each program's
    /// .config sends its http requests through the server with defaultProxy, the test process
    /// sends all of its own there, loopback ones too (WebRequest.DefaultWebProxy, and http_proxy for
    /// the HttpClient of stubs/Qiniu), so the shipped 127.0.0.1:18080 addresses and the fixed
    /// http:// addresses in the code reach it and nothing leaves the machine.
    /// </summary>
    internal static class OnlineServer
    {
        private static readonly Lazy<string> url = new Lazy<string>(Start);
        public static readonly List<string> Output = new List<string>();
        public static string DataDir;

        public static string Url => url.Value;

        private sealed class Proxy : IWebProxy
        {
            public Uri Address;
            public ICredentials Credentials { get; set; }
            public Uri GetProxy(Uri destination) { return Address; }
            public bool IsBypassed(Uri host) { return false; }
        }

        private static string Start()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string address = "http://127.0.0.1:" + port;
            DataDir = Path.Combine(Path.GetTempPath(), "norvitra-api-" + Guid.NewGuid().ToString("N"));
            string exe = Path.Combine(TestSupport.RepoRoot, "stubs", "ApiServer", "bin", "Debug", "ApiServer.exe");
            // The server ends with this process, even when the run is killed.
            Process server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " \"" + DataDir + "\" " + Process.GetCurrentProcess().Id) { UseShellExecute = false, RedirectStandardOutput = true });
            server.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (Output) Output.Add(e.Data); };
            server.BeginOutputReadLine();
            AppDomain.CurrentDomain.DomainUnload += (sender, e) =>
            {
                try { server.Kill(); } catch (InvalidOperationException) { }
                try { Directory.Delete(DataDir, true); } catch (IOException) { }
            };
            WebRequest.DefaultWebProxy = new Proxy { Address = new Uri(address) };
            Environment.SetEnvironmentVariable("http_proxy", address);
            Environment.SetEnvironmentVariable("no_proxy", null);
            Environment.SetEnvironmentVariable("NO_PROXY", null);

            for (int wait = 0; wait < 100; wait++)
            {
                lock (Output)
                    if (Output.Exists(line => line.Contains("listening")))
                        return address;
                if (server.HasExited)
                    break;
                System.Threading.Thread.Sleep(100);
            }
            throw new InvalidOperationException("The stand-in web server did not start: " + string.Join("\n", Output));
        }

        /// <summary>Makes the server's user userId a paying member until expires (unix seconds), or no member (0).</summary>
        public static void SetMember(string userId, long expires)
        {
            string file = Path.Combine(DataDir, "users.json");
            JArray users = File.Exists(file) ? JArray.Parse(File.ReadAllText(file)) : new JArray();
            JObject user = users.OfType<JObject>().FirstOrDefault(u => (string)u["userid"] == userId);
            if (user == null)
                users.Add(user = new JObject { ["id"] = users.Count + 1, ["userid"] = userId, ["username"] = "user" + userId });
            user["status"] = expires == 0 ? "0" : "1";
            user["expire_time"] = expires;
            File.WriteAllText(file, users.ToString());
        }
    }

    public class OnlineTests
    {
        [Fact]
        public void UploadToQiniuCloudSendsAFileAndGetsItsAddressBack()
        {
            string server = OnlineServer.Url;
            string file = Path.Combine(OnlineServer.DataDir, "label.txt");
            File.WriteAllText(file, "label " + Guid.NewGuid());
            Versionenumeration edition = VersionSwitching.Version;
            try
            {
                // The test edition's token address is plain http, so it reaches the server through
                // the proxy; the others are https and fail offline, which gives null.
                VersionSwitching.Version = Versionenumeration.OfficialVersionzh;
                Assert.Null(UploadToQiniuCloud.UploadData("label.txt", file, true, "100001", "test"));

                VersionSwitching.Version = Versionenumeration.TestVersionzh;
                // A failed upload shows a message box, so the upload runs where a hang fails the test.
                Task<UploadToQiniuCloud.QiniuResult> upload = Task.Run(() => UploadToQiniuCloud.UploadData1("label.txt", file, true, "100001", "test"));
                Assert.True(upload.Wait(60000), "The upload did not finish");
                UploadToQiniuCloud.QiniuResult result = upload.Result;

                Assert.Equal(server + "/files/hm/100001/test/" + DateTime.Now.ToString("yyyy-MM-dd") + "/label.txt", result.key);
                Assert.Equal(File.ReadAllText(file), new WebClient().DownloadString(result.key));
            }
            finally
            {
                VersionSwitching.Version = edition;
            }
        }

        [Fact]
        public void MemberStatusSignedByPostIsMemberOnlyWhileTheMembershipRuns()
        {
            OnlineServer.SetMember("200001", 0);
            Assert.Equal("0", MemberStatus("200001").status);

            long expires = DateTimeOffset.UtcNow.AddDays(30).ToUnixTimeSeconds();
            OnlineServer.SetMember("200001", expires);
            Post.NewRoot.DataItem3 member = MemberStatus("200001");
            Assert.Equal("1", member.status);
            Assert.Equal(expires, member.expire_time);

            OnlineServer.SetMember("200001", DateTimeOffset.UtcNow.AddDays(-1).ToUnixTimeSeconds());
            Assert.Equal("0", MemberStatus("200001").status);
        }

        /// <summary>The member status request as the main window sends it (MainForm.GetMemberStatus).</summary>
        private static Post.NewRoot.DataItem3 MemberStatus(string userId)
        {
            string server = OnlineServer.Url;
            Post.PostStruct postStruct = new Post.PostStruct();
            postStruct.time_stamp = Post.GettimeStamp(DateTime.Now);
            postStruct.appid = Post.appID;
            postStruct.signature = Post.SHA(Post.GetStringMd5(postStruct.appid, postStruct.time_stamp, Post.appKey));
            System.Collections.Specialized.NameValueCollection parameters = new System.Collections.Specialized.NameValueCollection();
            foreach (System.Reflection.FieldInfo field in postStruct.GetType().GetFields())
                parameters.Add(field.Name, field.GetValue(postStruct).ToString());
            parameters["user_id"] = userId;
            WebClient client = new WebClient();
            client.Headers.Add("Accept-Language", "en-US");
            Post.NewRoot.Root1 reply = JsonConvert.DeserializeObject<Post.NewRoot.Root1>(System.Text.Encoding.UTF8.GetString(client.UploadValues(Post.GetMemberStatus, "POST", parameters)));
            Assert.Equal(200, reply.code);
            return reply.data;
        }

        [Fact]
        public void DriverDownloadListsTheCataloguesModelsAndDownloadsThePackageOfOne()
        {
            string server = OnlineServer.Url;
            MultiLingual.PublicLanguage.GetXMLValue("en-US");
            string unpacked = Path.Combine(TestSupport.BaseDir, "Test", "readme.txt");
            File.Delete(unpacked);
            using (DriverDownload dialog = new DriverDownload())
            {
                dialog.Show();
                ComboBox models = (ComboBox)dialog.Controls.Find("CmbModelList", true)[0];
                Assert.Equal(new[] { "TP805", "TP806" }, models.Items.Cast<string>());

                // TP806 is one of the models that the TP805 package serves.
                models.Text = "TP806";
                typeof(DriverDownload).GetMethod("BtnSearchFor_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty });
                PrinterManagement_Download row = dialog.Controls.Find("FlpNotInstalled", true)[0].Controls.OfType<PrinterManagement_Download>().Single();
                Assert.Equal(server + "/files/drivers/tp805-driver.zip", row.Url);

                // The package is downloaded and unpacked; it holds no installer, as none can run here.
                row.Install();
                for (int wait = 0; wait < 300 && row.State == MultiLingual.PublicLanguage._Installing; wait++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Assert.Equal(MultiLingual.PublicLanguage._InstallationFailed, row.State);
                Assert.Contains("Printer driver package", File.ReadAllText(unpacked));
            }
        }
    }
}
