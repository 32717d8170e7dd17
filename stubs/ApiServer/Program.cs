// Stand-in for the program's online services (sign-in, member status, shared and cloud templates,
// cloud data, icons, update check, AI use count, tool websites, driver catalogue, file-to-PDF,
// upload token and upload, telemetry, server time), which can't be reached from here. It is a
// small web server on this machine that keeps what it is sent in a data folder and answers from
// it in the JSON shapes that the program's client classes read. Request signatures are not
// checked. Start it with:
//
//     mono stubs/ApiServer/bin/Debug/ApiServer.exe 18080 <data folder> [process id]
//
// Given a process id, it ends when that process ends (the tests start it so).
//
// The shipped settings (Lang\Default.dll) point the service addresses at 127.0.0.1:18080, and the
// fixed http:// addresses in the code reach it through the <defaultProxy> of each program's
// .config: the listener takes requests for any host (prefix http://*:PORT/). The files of seed/
// beside the program (catalogues, templates, a driver package, icons) are copied into a new data
// folder on first start.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    /// <summary>A file sent in a multipart request.</summary>
    internal class Upload
    {
        public string FileName;
        public byte[] Data;
    }

    /// <summary>One request: its path without the host and the form fields of query and body.</summary>
    internal class Request
    {
        public HttpListenerRequest Http;
        public string Path;
        public byte[] Body;
        public NameValueCollection Form = new NameValueCollection();
        public Dictionary<string, Upload> Files = new Dictionary<string, Upload>();

        /// <summary>The field's value, "" when it was not sent.</summary>
        public string this[string name] { get { return (Form[name] ?? "").Trim(); } }
    }

    /// <summary>A reply that is not JSON: a file, a page or a redirect.</summary>
    internal class RawReply
    {
        public int Status = 200;
        public string ContentType = "text/html; charset=utf-8";
        public byte[] Data = new byte[0];
        public string Location;
    }

    internal static class Program
    {
        public static string DataDir;
        /// <summary>This server's own address, for the links it hands out.</summary>
        public static string BaseUrl;

        private static readonly Dictionary<string, Func<Request, object>> Routes = new Dictionary<string, Func<Request, object>>(StringComparer.OrdinalIgnoreCase);

        private static int Main(string[] args)
        {
            int port;
            if (args.Length < 2 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: mono ApiServer.exe PORT DATA_FOLDER [PROCESS_ID]");
                return 2;
            }
            if (args.Length > 2)
            {
                int owner = int.Parse(args[2]);
                new Thread(() =>
                {
                    // Mono can't wait for a process it did not start: ask every second whether it is there.
                    while (true)
                    {
                        try { Process.GetProcessById(owner).Dispose(); }
                        catch (ArgumentException) { Environment.Exit(0); }
                        Thread.Sleep(1000);
                    }
                }) { IsBackground = true }.Start();
            }
            DataDir = Path.GetFullPath(args[1]);
            BaseUrl = "http://127.0.0.1:" + port;
            CopySeed(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed"), DataDir);
            SignIn.Register(Routes);
            Services.Register(Routes);

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            Console.WriteLine("ApiServer: listening on " + BaseUrl + "/, data in " + DataDir);
            // One request at a time, so the JSON files need no locking.
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("ApiServer: " + context.Request.RawUrl + ": " + ex);
                    try { Write(context.Response, new RawReply { Status = 500, ContentType = "application/json; charset=utf-8", Data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { code = 500, message = ex.Message })) }); } catch { }
                }
            }
        }

        /// <summary>Copies the seed files that the data folder does not hold yet.</summary>
        private static void CopySeed(string seed, string data)
        {
            Directory.CreateDirectory(data);
            if (!Directory.Exists(seed))
                return;
            foreach (string file in Directory.GetFiles(seed, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(data, file.Substring(seed.Length + 1));
                if (!File.Exists(target))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(file, target);
                }
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            HttpListenerRequest http = context.Request;
            // Through a proxy the request line holds the whole address; "//" as written in some
            // addresses counts as "/".
            string raw = http.RawUrl.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? new Uri(http.RawUrl).PathAndQuery : http.RawUrl;
            Request request = new Request { Http = http };
            int question = raw.IndexOf('?');
            request.Path = Regex.Replace(question < 0 ? raw : raw.Substring(0, question), "/+", "/");
            if (question >= 0)
                ParseForm(raw.Substring(question + 1), request.Form);
            using (MemoryStream body = new MemoryStream())
            {
                http.InputStream.CopyTo(body);
                request.Body = body.ToArray();
            }
            string type = http.ContentType ?? "";
            if (type.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
                ParseForm(Encoding.UTF8.GetString(request.Body), request.Form);
            else if (type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
                ParseMultipart(request, Regex.Match(type, "boundary=\"?([^\";]+)").Groups[1].Value);

            Func<Request, object> handler;
            object reply;
            if (Routes.TryGetValue(request.Path, out handler))
                reply = handler(request);
            else if (request.Path.StartsWith("/files/"))
                reply = FileReply(Path.Combine(DataDir, "files"), request.Path.Substring("/files/".Length));
            else if (request.Path.StartsWith("/web/"))
                reply = FileReply(Path.Combine(DataDir, "web"), request.Path.Substring("/web/".Length));
            else
                reply = null;
            if (reply == null)
                reply = new RawReply { Status = 404, ContentType = "application/json; charset=utf-8", Data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { code = 404, message = "Nothing is served at " + request.Path })) };
            Console.WriteLine("ApiServer: " + http.HttpMethod + " " + http.RawUrl + (request.Form["fun"] != null ? " fun=" + request.Form["fun"] : ""));
            Write(context.Response, reply as RawReply ?? new RawReply { ContentType = "application/json; charset=utf-8", Data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply)) });
        }

        private static void Write(HttpListenerResponse response, RawReply reply)
        {
            response.StatusCode = reply.Status;
            response.ContentType = reply.ContentType;
            if (reply.Location != null)
                response.RedirectLocation = reply.Location;
            response.ContentLength64 = reply.Data.Length;
            response.OutputStream.Write(reply.Data, 0, reply.Data.Length);
            response.Close();
        }

        private static void ParseForm(string text, NameValueCollection form)
        {
            foreach (string pair in text.Split('&'))
            {
                if (pair.Length == 0)
                    continue;
                int equals = pair.IndexOf('=');
                form[WebUtility.UrlDecode(equals < 0 ? pair : pair.Substring(0, equals))] = equals < 0 ? "" : WebUtility.UrlDecode(pair.Substring(equals + 1));
            }
        }

        /// <summary>
        /// Reads the parts of a multipart body. Lines may end in CRLF or in LF alone (a part
        /// written with AppendLine under Mono).
        /// </summary>
        private static void ParseMultipart(Request request, string boundary)
        {
            byte[] body = request.Body;
            byte[] separator = Encoding.ASCII.GetBytes("--" + boundary);
            int at = IndexOf(body, separator, 0);
            while (at >= 0)
            {
                int lineEnd = IndexOf(body, new byte[] { 10 }, at);
                if (lineEnd < 0)
                    break;
                int dataStart = lineEnd + 1, headerStart = dataStart;
                // The part's headers end at the first empty line.
                while (dataStart < body.Length && body[dataStart] != 10 && !(body[dataStart] == 13 && dataStart + 1 < body.Length && body[dataStart + 1] == 10))
                {
                    lineEnd = IndexOf(body, new byte[] { 10 }, dataStart);
                    if (lineEnd < 0)
                        return;
                    dataStart = lineEnd + 1;
                }
                if (dataStart >= body.Length)
                    return;
                string headers = Encoding.UTF8.GetString(body, headerStart, dataStart - headerStart);
                dataStart += body[dataStart] == 13 ? 2 : 1;
                int next = IndexOf(body, separator, dataStart);
                if (next < 0)
                    break;
                int dataEnd = next;
                if (dataEnd > dataStart && body[dataEnd - 1] == 10) dataEnd--;
                if (dataEnd > dataStart && body[dataEnd - 1] == 13) dataEnd--;
                byte[] data = new byte[dataEnd - dataStart];
                Array.Copy(body, dataStart, data, 0, data.Length);
                string name = Regex.Match(headers, "\\bname=\"?([^\";\r\n]*)").Groups[1].Value;
                Match file = Regex.Match(headers, "\\bfilename=\"?([^\";\r\n]*)");
                if (file.Success)
                    request.Files[name] = new Upload { FileName = file.Groups[1].Value, Data = data };
                else
                    request.Form[name] = Encoding.UTF8.GetString(data);
                at = next;
            }
        }

        private static int IndexOf(byte[] data, byte[] part, int from)
        {
            for (int i = Math.Max(from, 0); i <= data.Length - part.Length; i++)
            {
                int j = 0;
                while (j < part.Length && data[i + j] == part[j]) j++;
                if (j == part.Length)
                    return i;
            }
            return -1;
        }

        /// <summary>A file of the data folder, or null (404) when it is not there.</summary>
        private static RawReply FileReply(string folder, string relative)
        {
            string path = Path.GetFullPath(Path.Combine(folder, Uri.UnescapeDataString(relative)));
            if (!path.StartsWith(folder + Path.DirectorySeparatorChar) || !File.Exists(path))
                return null;
            string type;
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".png": type = "image/png"; break;
                case ".jpg": type = "image/jpeg"; break;
                case ".htm": case ".html": type = "text/html; charset=utf-8"; break;
                case ".xml": type = "text/xml"; break;
                case ".pdf": type = "application/pdf"; break;
                case ".zip": type = "application/zip"; break;
                default: type = "application/octet-stream"; break;
            }
            return new RawReply { ContentType = type, Data = File.ReadAllBytes(path) };
        }

        // ---- The data folder's JSON files ----

        public static JToken Load(string name, string empty)
        {
            string path = Path.Combine(DataDir, name);
            return File.Exists(path) ? JToken.Parse(File.ReadAllText(path)) : JToken.Parse(empty);
        }

        public static void Save(string name, JToken value)
        {
            File.WriteAllText(Path.Combine(DataDir, name), value.ToString());
        }

        /// <summary>Keeps an uploaded file under files/ and returns its path there ("files/...").</summary>
        public static string Keep(string folder, Upload upload)
        {
            string name = Path.GetFileName(upload.FileName.Replace('\\', '/'));
            string relative = "files/" + folder + "/" + (name.Length == 0 ? "file" : name);
            string path = Path.Combine(DataDir, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, upload.Data);
            return relative;
        }

        /// <summary>A copy of the value in which each "files/..." or "web/..." path is a full address of this server.</summary>
        public static JToken Links(JToken value)
        {
            JToken copy = value.DeepClone();
            foreach (JValue text in copy.SelectTokens("..*").OfType<JValue>().Concat(copy is JValue ? new[] { (JValue)copy } : new JValue[0]).ToList())
            {
                if (text.Type == JTokenType.String && (((string)text).StartsWith("files/") || ((string)text).StartsWith("web/")))
                    text.Value = BaseUrl + "/" + (string)text;
            }
            return copy;
        }

        /// <summary>One page of the items, from the fields page (from 1) and size.</summary>
        public static List<JToken> Page(IEnumerable<JToken> items, Request request, int size)
        {
            int page, wanted;
            if (!int.TryParse(request["page"], out page) || page < 1) page = 1;
            if (int.TryParse(request["size"], out wanted) && wanted > 0) size = wanted;
            return items.Skip((page - 1) * size).Take(size).ToList();
        }

        public static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        public static long UnixNow()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
