// Stand-in for the program's web services other than sign-in (see Program.cs): the addresses
// under Default.ServerUrl that PublicTool.HeplerClass.Post and its callers use, the tool website
// list, the upload token and the upload itself (for stubs/Qiniu), file-to-PDF, the driver
// catalogue, telemetry, server time, the update check, the AI label use count and the member web
// pages. Catalogues come from the JSON files of the data folder (seeded from seed/); what users
// send (cloud folders, templates and data files, uploads, events) is kept there too. Each reply
// has the shape of the client class named beside its handler.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    internal static class Services
    {
        private const string App = "/api/tem.app_public/";
        /// <summary>AI label recognitions allowed to a user who is not a member, and to a member.</summary>
        private const int AiNotMember = 3, AiMember = 100;

        public static void Register(Dictionary<string, Func<Request, object>> routes)
        {
            routes["/api/tem.app_member/getMemberUser"] = MemberUser;
            // Shared templates (the catalogue.json file).
            routes[App + "getSharedClass"] = SharedClass;
            routes[App + "getSharedList"] = SharedList;
            routes[App + "getCidTempList"] = r => Templates(r, true);
            routes[App + "getSearchList"] = r => Templates(r, false);
            routes["/api/tem.new_class/searchList"] = r => { JToken series = Catalogue()["series"]; return new { code = 200, message = "", data = Program.Links(series), count = series.Count() }; };
            routes["/api/tem.new_class/searchSize"] = SearchSize;
            routes["/api/tem.new_class/labelList"] = r => { JToken labels = Catalogue()["labels"]; return new { code = 200, message = "", data = Program.Page(labels, r, 100), count = labels.Count() }; };
            // The user's cloud templates and cloud data (cloud.json): folders and the files in them.
            foreach (string route in new[] { "getUserClassList template folders", "getUserTemplateList template list", "searchPrivateList template search", "addUserClass template addFolder", "editUserClass template editFolder", "delUserClass template delFolder", "addUserTemplate template add", "coverUserTemplate template edit", "editUserTemplate template edit", "delUserTemplate template del",
                "getCloudClassList data folders", "getCloudList data list", "getCloudDataList data list", "getCloudSearchList data search", "addCloudClass data addFolder", "editCloudClass data editFolder", "delCloudClass data delFolder", "addCloudFile data add", "editCloudFile data edit", "delCloudFile data del" })
            {
                string[] part = route.Split(' ');
                routes[App + part[0]] = r => Cloud(r, part[1], part[2]);
            }
            routes["/portal/lists/addTemplates"] = AddTemplate;
            // Icon library (icons.json).
            routes["/api/tem.app_shared/getLogClass"] = r => new { code = 200, message = "", data = Program.Load("icons.json", "{}")["classes"] };
            routes["/api/tem.app_shared/getLogList"] = IconList;
            routes["/api/toolWebsite"] = ToolWebsite;
            routes["/api/tem.app_callback/DailyActivityReceiver"] = r => Event("daily.log", r);
            routes["/mp/collect"] = r => Event("analytics.log", r);
            routes[App + "getVersion"] = r => new { code = 200, message = "", data = Program.Links(Program.Load("update.json", "{}")) };
            routes["/api/tem.app_ai/getAccountUseCount"] = AiUseCount;
            routes["/api/tem.app_ai/generateLabelFile"] = AiLabel;
            routes[App + "fileToPdf"] = FileToPdf;
            // Upload token (Tools.VersionSwitching.GetTokenUrl) and the upload (stubs/Qiniu).
            routes["/api/tem.app_shared/getToken"] = Token;
            routes["/qiniu/upload"] = QiniuUpload;
            routes["/api/tem.app_shared/getNewFontList"] = FontList;
            // Driver catalogue (PublicTool.Forms.DriverDownload, drivers.json).
            routes["/api/annex.product/getProduct"] = Products;
            routes["/api/annex.product/getAnnex"] = Annexes;
            // Telemetry (Tools.Struct upload, Tools.LogHelper server time).
            routes["/api/collecteFileLogEncryption"] = Telemetry;
            routes["/api/getCurrentTime"] = r => new { code = 200, status = true, msg = "", data = new { time = Program.UnixNow().ToString() } };
            routes["/web/ver-user/login-jump.asp"] = MemberPage;
        }

        private static JObject Catalogue()
        {
            return (JObject)Program.Load("catalogue.json", "{\"classes\":[],\"series\":[],\"labels\":[],\"templates\":[]}");
        }

        private static object Fail(int code, string message)
        {
            return new { code, message };
        }

        /// <summary>
        /// Post.NewRoot.Root1: status "1" is a paying member until expire_time. Only a test or an
        /// operator editing users.json makes anyone a member.
        /// </summary>
        private static object MemberUser(Request request)
        {
            JObject user = SignIn.UserById((JArray)Program.Load("users.json", "[]"), request["user_id"]);
            if (user == null)
                return Fail(404, "Unknown user");
            long expires = (long?)user["expire_time"] ?? 0;
            bool member = (string)user["status"] == "1" && expires > Program.UnixNow();
            string folder = Path.Combine(Program.DataDir, "files", "cloud", (string)user["userid"]);
            long used = Directory.Exists(folder) ? Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Sum(f => new FileInfo(f).Length) : 0;
            return new
            {
                code = 200,
                message = "",
                data = new { id = (int)user["id"], user_id = (string)user["userid"], name = (string)user["username"], status = member ? "1" : "0", expire_time = expires, member_num = (string)user["member_num"] ?? "", available_space = member ? 1024 : 100, use_space = Math.Round(used / 1048576.0, 2) },
            };
        }

        /// <summary>Post.SharedClass: the categories and their sub-categories.</summary>
        private static object SharedClass(Request request)
        {
            JArray classes = (JArray)Catalogue()["classes"];
            return new { code = 200, message = "", data = Program.Links(new JArray(Program.Page(classes, request, 100))), count = classes.Count };
        }

        /// <summary>The templates of a category: its own and those of its sub-categories.</summary>
        private static IEnumerable<JToken> InCategory(JObject catalogue, string id)
        {
            if (id == "")
                return catalogue["templates"];
            JToken top = catalogue["classes"].FirstOrDefault(c => (string)c["id"] == id);
            HashSet<string> ids = new HashSet<string> { id };
            if (top != null)
                foreach (JToken child in top["children"] ?? new JArray())
                    ids.Add((string)child["id"]);
            return catalogue["templates"].Where(t => ids.Contains((string)t["parent_id"]));
        }

        /// <summary>Post.Root1 (data.list, data.count): the templates of a category.</summary>
        private static object SharedList(Request request)
        {
            List<JToken> found = InCategory(Catalogue(), request["cid"] != "" ? request["cid"] : request["id"]).ToList();
            return new { code = 200, message = "", data = new { list = Program.Links(new JArray(Program.Page(found, request, 8))), count = found.Count.ToString() } };
        }

        /// <summary>
        /// Post.SharedCidTempList: templates of a category, printer series, size ("Size 40*30")
        /// and labels (comma-separated ids or names, all of which a template must carry), or of a
        /// search text q; sorted by the field named in sort (descending) or by "sort".
        /// </summary>
        private static object Templates(Request request, bool byCategory)
        {
            JObject catalogue = Catalogue();
            IEnumerable<JToken> found = byCategory ? InCategory(catalogue, request["data_book_id"]) : catalogue["templates"].Where(t => ((string)t["name"]).IndexOf(request["q"], StringComparison.OrdinalIgnoreCase) >= 0);
            if (request["series_id"] != "")
                found = found.Where(t => (string)t["series_id"] == request["series_id"]);
            Match size = Regex.Match(request["size_id"], "([0-9.]+)\\s*\\*\\s*([0-9.]+)");
            if (size.Success)
                found = found.Where(t => (double)t["width"] == double.Parse(size.Groups[1].Value) && (double)t["height"] == double.Parse(size.Groups[2].Value));
            foreach (string label in request["label_id"].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                found = found.Where(t => (t["labels"] ?? new JArray()).Any(l => (string)l == label.Trim()));
            string sort = request["sort"];
            List<JToken> list = (sort != "" && catalogue["templates"].All(t => t[sort] != null) ? found.OrderByDescending(t => (double)t[sort]) : found.OrderBy(t => (double?)t["sort"] ?? 0)).ToList();
            return new { code = 200, message = "", data = Program.Links(new JArray(Program.Page(list, request, 8))), count = list.Count };
        }

        /// <summary>MultiLingual.StructHelper.GetSizeList: the sizes of a printer series, or of all.</summary>
        private static object SearchSize(Request request)
        {
            IEnumerable<JToken> series = Catalogue()["series"].Where(s => request["series_id"] == "" || (string)s["series_id"] == request["series_id"]);
            JArray sizes = new JArray(series.SelectMany(s => s["size_list"] ?? new JArray()).GroupBy(s => s.ToString()).Select(g => g.First()));
            return new { code = 200, message = "", count = sizes.Count, data = new { size_list = sizes } };
        }

        /// <summary>
        /// The cloud folders and files of a user, kept in cloud.json. kind "template" is the
        /// template cloud (folders: Post.NewRoot.Root with each folder's templates in data; files:
        /// Post.Root1), kind "data" the cloud data (folders: Post.Root; files: Post.Root1). A file
        /// part "file" or "image" of the request is kept under files/cloud/{user}/ and its address
        /// put in file_pc and url, or in image_address; other fields are kept as sent. Adding
        /// answers Post.UploadReturn (data: the new id), the other changes Post.NewRoot.RootReturn.
        /// </summary>
        private static object Cloud(Request request, string kind, string action)
        {
            JObject cloud = (JObject)Program.Load("cloud.json", "{\"next_id\":1}");
            JArray folders = (JArray)(cloud[kind + "_folders"] ?? (cloud[kind + "_folders"] = new JArray()));
            JArray files = (JArray)(cloud[kind + "_files"] ?? (cloud[kind + "_files"] = new JArray()));
            string user = request["user_id"];
            bool folderAction = action.EndsWith("Folder");
            JArray items = folderAction || action == "folders" ? folders : files;
            Func<JToken, bool> mine = x => user == "" || (string)x["user_id"] == user;
            Func<JToken, bool> inFolder = f => request["class_id"] == "" || (string)f["class_id"] == request["class_id"];
            JObject item = items.OfType<JObject>().FirstOrDefault(x => (string)x["id"] == request["id"] && mine(x));
            if (user == "" && (action == "folders" || action == "list" || action == "search" || action.StartsWith("add")))
                return Fail(400, "No user_id");
            switch (action)
            {
                case "folders":
                    List<JToken> own = folders.Where(mine).ToList();
                    JArray reply = new JArray(own.Select(f =>
                    {
                        JObject folder = (JObject)f.DeepClone();
                        List<JToken> inside = files.Where(x => (string)x["class_id"] == (string)f["id"]).ToList();
                        folder["count"] = inside.Count;
                        if (kind == "template")
                            folder["data"] = new JArray(inside);
                        return folder;
                    }));
                    return new { code = 200, message = "", data = Program.Links(reply), count = own.Count };
                case "list":
                case "search":
                    List<JToken> found = files.Where(x => mine(x) && (action == "list" ? inFolder(x) : ((string)x["name"] ?? "").IndexOf(request["q"], StringComparison.OrdinalIgnoreCase) >= 0)).ToList();
                    return new { code = 200, message = "", data = new { list = Program.Links(new JArray(Program.Page(found, request, 20))), count = found.Count.ToString() } };
                case "addFolder":
                case "add":
                    if ((folderAction ? request["name"] : request["name"] + request["file_pc"] + request["url"]) == "" && request.Files.Count == 0)
                        return Fail(400, "A name or a file is needed");
                    item = new JObject { ["id"] = (int)cloud["next_id"], ["add_time"] = Program.Now() };
                    cloud["next_id"] = (int)cloud["next_id"] + 1;
                    items.Add(item);
                    break;
                case "del":
                case "delFolder":
                    if (item == null)
                        return Fail(404, "Not found");
                    item.Remove();
                    if (folderAction)
                        foreach (JToken inside in files.Where(x => (string)x["class_id"] == request["id"]).ToList())
                            inside.Remove();
                    Program.Save("cloud.json", cloud);
                    return Fail(200, "Deleted");
                default:
                    if (item == null)
                        return Fail(404, "Not found");
                    item["update_time"] = Program.Now();
                    break;
            }
            foreach (string name in request.Form.AllKeys.Where(k => k != null && k != "id" && k != "signature" && k != "time_stamp" && k != "appid"))
                item[name] = request[name];
            foreach (KeyValuePair<string, Upload> upload in request.Files)
            {
                string path = Program.Keep("cloud/" + item["user_id"] + "/" + kind + "/" + item["id"], upload.Value);
                if (upload.Key == "image")
                    item["image_address"] = path;
                else
                {
                    item["file_pc"] = item["url"] = path;
                    item["size"] = upload.Value.Data.Length.ToString();
                    if (item["name"] == null || (string)item["name"] == "")
                        item["name"] = Path.GetFileName(path);
                }
            }
            Program.Save("cloud.json", cloud);
            return new { code = 200, message = "Saved", data = ((int)item["id"]).ToString() };
        }

        /// <summary>Post.urlupload1 with the fields of Post.Upload: a template put into the user's template cloud.</summary>
        private static object AddTemplate(Request request)
        {
            if (request["template"] != "" && request["file_pc"] == "")
                request.Form["file_pc"] = request["template"];
            if (request["img"] != "" && request["image_address"] == "")
                request.Form["image_address"] = request["img"];
            return Cloud(request, "template", "add");
        }

        /// <summary>Post.Root: the icons of a class (id or class_id; a class includes its sub-classes).</summary>
        private static object IconList(Request request)
        {
            JObject icons = (JObject)Program.Load("icons.json", "{\"classes\":[],\"icons\":[]}");
            string id = request["class_id"] != "" ? request["class_id"] : request["id"];
            JToken top = icons["classes"].FirstOrDefault(c => (string)c["id"] == id);
            HashSet<string> ids = new HashSet<string> { id };
            if (top != null)
                foreach (JToken son in top["son"] ?? new JArray())
                    ids.Add((string)son["id"]);
            List<JToken> found = icons["icons"].Where(i => id == "" || ids.Contains((string)i["class_id"])).ToList();
            return new { code = 200, message = "", data = Program.Links(new JArray(Program.Page(found, request, 50))), count = found.Count };
        }

        /// <summary>Post.ToolWebsite, with translate_name in the language of the request header.</summary>
        private static object ToolWebsite(Request request)
        {
            string language = request.Http.Headers["zhpch_x_requested_language"] ?? "";
            JArray sites = (JArray)Program.Load("toolwebsite.json", "[]");
            JArray data = new JArray(sites.Select(s => new JObject
            {
                ["id"] = s["id"], ["name"] = s["name"], ["address"] = s["address"],
                ["translate_name"] = s["names"]?[language] ?? s["name"],
            }));
            return new { code = 200, message = "", data = Program.Links(data), count = data.Count };
        }

        /// <summary>Appends the request's fields (or JSON body) to a log under events/.</summary>
        private static object Event(string log, Request request)
        {
            Directory.CreateDirectory(Path.Combine(Program.DataDir, "events"));
            JObject entry = new JObject { ["time"] = Program.Now(), ["path"] = request.Path };
            foreach (string name in request.Form.AllKeys.Where(k => k != null))
                entry[name] = request[name];
            if (request.Http.ContentType != null && request.Http.ContentType.Contains("json"))
                entry["body"] = Encoding.UTF8.GetString(request.Body);
            File.AppendAllText(Path.Combine(Program.DataDir, "events", log), entry.ToString(Newtonsoft.Json.Formatting.None) + "\n");
            return new { code = 200, message = "ok" };
        }

        /// <summary>NorviTra.Hepler.ApiResponseUseCount: how many AI recognitions the user has used, and the quotas.</summary>
        private static object AiUseCount(Request request)
        {
            JObject user = SignIn.UserById((JArray)Program.Load("users.json", "[]"), request["user_id"]);
            if (user == null)
                return new { Code = 404, Message = "Unknown user" };
            return new { Code = 200, Message = "", Data = new { not_member = AiNotMember, Member = AiMember, how_many = (int?)user["ai_used"] ?? 0 } };
        }

        /// <summary>
        /// NorviTra.Hepler.GenerateLabelFileResponse: a label file made from the picture in part
        /// "file", which holds the picture at its size on the page (no recognition of its content
        /// happens here). Counts one use; refused once the user's quota is used up.
        /// </summary>
        private static object AiLabel(Request request)
        {
            JArray users = (JArray)Program.Load("users.json", "[]");
            JObject user = SignIn.UserById(users, request["user_id"]);
            Upload picture;
            if (user == null || !request.Files.TryGetValue("file", out picture))
                return new { Code = 400, Message = "A user and a picture are needed" };
            int used = (int?)user["ai_used"] ?? 0;
            bool member = (string)user["status"] == "1" && ((long?)user["expire_time"] ?? 0) > Program.UnixNow();
            if (used >= (member ? AiMember : AiNotMember))
                return new { Code = 403, Message = "No recognitions left" };
            int width, height;
            try
            {
                using (Image image = Image.FromStream(new MemoryStream(picture.Data)))
                {
                    width = image.Width;
                    height = image.Height;
                }
            }
            catch (ArgumentException)
            {
                return new { Code = 415, Message = "The file is not a picture" };
            }
            // The label in the program's label file format (DrawArea.Save2XML): the page at the
            // picture's size, 8 dots a millimetre (203 dpi), and the picture filling it; the
            // canvas counts 31.7 units (XmlDocumentHelper.Dpi) per 8 mm.
            int areaWidth = (int)(31.7 * (width / 8) / 8), areaHeight = (int)(31.7 * (height / 8) / 8);
            string label = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<PrtLable>\n  <PictureArea><AreaSize Height=\"" + areaHeight + "\" Width=\"" + areaWidth + "\" /><PageShape>Normal</PageShape><Rotion>0</Rotion>\n"
                + "    <PageSetting><Rows>1</Rows><Columns>1</Columns><RowSpacing>0</RowSpacing><ColumnSpacing>0</ColumnSpacing><LeftMargin>0</LeftMargin><RightMargin>0</RightMargin><UpperMargin>0</UpperMargin><LowerMargin>0</LowerMargin>"
                + "<LabelWidth>" + width / 8 + "</LabelWidth><LabelHeight>" + height / 8 + "</LabelHeight><Note>1</Note><Unit>mm</Unit><Canvas></Canvas><URLNumber>0</URLNumber></PageSetting></PictureArea>\n"
                + "  <GraphicsList><DrawObject Type=\"DrawToolLib.DrawImage\"><OriginalImage>" + Convert.ToBase64String(picture.Data) + "</OriginalImage><Mirror>None</Mirror><Inverse>False</Inverse><Halftone>None</Halftone><Lock>False</Lock>"
                + "<StartX>0</StartX><StartY>0</StartY><Height>" + areaHeight + "</Height><Width>" + areaWidth + "</Width><AngleRound>0</AngleRound><ID>1</ID><Color>-16777216</Color><PenWidth>1</PenWidth><DashStyle>0</DashStyle><Filled>False</Filled><DataSourceList /></DrawObject></GraphicsList>\n</PrtLable>\n";
            string path = Program.Keep("ai/" + user["userid"] + "/" + Guid.NewGuid().ToString("N"), new Upload { FileName = Path.GetFileNameWithoutExtension(picture.FileName) + ".xml", Data = Encoding.UTF8.GetBytes(label) });
            user["ai_used"] = used + 1;
            Program.Save("users.json", users);
            string url = Program.BaseUrl + "/" + path;
            return new { Code = 200, Message = "", Data = new[] { new { Id = used + 1, File_web = url, File_pc = url, Image_index = 0, Draw_objects_count = 1 } } };
        }

        /// <summary>
        /// Post.ToPdfRoot: the file of part "file" as PDF. A PDF is kept as it is, a text file is
        /// set in Courier, pages of 60 lines; other documents are handed to LibreOffice when
        /// "soffice" is installed, else refused.
        /// </summary>
        private static object FileToPdf(Request request)
        {
            Upload file;
            if (!request.Files.TryGetValue("file", out file))
                return Fail(400, "No file");
            string folder = "pdf/" + Guid.NewGuid().ToString("N");
            string kept = Program.Keep(folder, file), extension = Path.GetExtension(kept).ToLowerInvariant();
            string pdf = Path.ChangeExtension(kept, ".pdf");
            if (extension == ".txt")
                File.WriteAllBytes(Path.Combine(Program.DataDir, pdf), TextPdf(Encoding.UTF8.GetString(file.Data).Replace("\r", "").Split('\n')));
            else if (extension != ".pdf")
            {
                try
                {
                    ProcessStartInfo start = new ProcessStartInfo("soffice", "--headless --convert-to pdf --outdir \"" + Path.GetDirectoryName(Path.Combine(Program.DataDir, kept)) + "\" \"" + Path.Combine(Program.DataDir, kept) + "\"") { UseShellExecute = false };
                    using (Process process = Process.Start(start))
                        process.WaitForExit(120000);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("ApiServer: fileToPdf: " + ex.Message);
                }
                if (!File.Exists(Path.Combine(Program.DataDir, pdf)))
                    return Fail(415, "Converting " + extension + " files needs LibreOffice (soffice), which is not installed here");
            }
            return new { code = 200, message = "", data = new { url = Program.BaseUrl + "/" + pdf } };
        }

        private static byte[] TextPdf(string[] lines)
        {
            Encoding latin = Encoding.GetEncoding("iso-8859-1");
            List<string> objects = new List<string> { "<</Type/Catalog/Pages 2 0 R>>", null, "<</Type/Font/Subtype/Type1/BaseFont/Courier>>" };
            List<string> pages = new List<string>();
            for (int first = 0; first < Math.Max(lines.Length, 1); first += 60)
            {
                StringBuilder text = new StringBuilder("BT /F1 10 Tf 12 TL 40 800 Td");
                foreach (string line in lines.Skip(first).Take(60))
                    text.Append(" (" + line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") '");
                text.Append(" ET");
                objects.Add("<</Length " + latin.GetByteCount(text.ToString()) + ">>\nstream\n" + text + "\nendstream");
                objects.Add("<</Type/Page/Parent 2 0 R/MediaBox[0 0 595 842]/Resources<</Font<</F1 3 0 R>>>>/Contents " + objects.Count + " 0 R>>");
                pages.Add(objects.Count + " 0 R");
            }
            objects[1] = "<</Type/Pages/Kids[" + string.Join(" ", pages) + "]/Count " + pages.Count + ">>";
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(latin.GetByteCount(pdf.ToString()));
                pdf.Append(i + 1 + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            int xref = latin.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10") + " 00000 n \n");
            pdf.Append("trailer\n<</Size " + (objects.Count + 1) + "/Root 1 0 R>>\nstartxref\n" + xref + "\n%%EOF\n");
            return latin.GetBytes(pdf.ToString());
        }

        /// <summary>Tools.UploadToQiniuCloud.Root: an upload token for the bucket, valid for an hour, and the address that keys are relative to.</summary>
        private static object Token(Request request)
        {
            if (request["bucket"] == "")
                return Fail(400, "No bucket");
            JObject tokens = (JObject)Program.Load("tokens.json", "{}");
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = new JObject { ["bucket"] = request["bucket"], ["expires"] = Program.UnixNow() + 3600 };
            Program.Save("tokens.json", tokens);
            return new { code = 200, message = "", data = new { url = Program.BaseUrl + "/files/", data = token } };
        }

        /// <summary>The upload of stubs/Qiniu (token, key, file): keeps the file at files/{key}; answers {hash, key}.</summary>
        private static object QiniuUpload(Request request)
        {
            JToken token = Program.Load("tokens.json", "{}")[request["token"]];
            Upload file;
            if (token == null || (long)token["expires"] < Program.UnixNow())
                return new RawReply { Status = 401, ContentType = "application/json", Data = Encoding.UTF8.GetBytes("{\"error\":\"invalid upload token\"}") };
            if (!request.Files.TryGetValue("file", out file) || request["key"] == "" || request["key"].Split('/').Contains(".."))
                return new RawReply { Status = 400, ContentType = "application/json", Data = Encoding.UTF8.GetBytes("{\"error\":\"a file and a key are needed\"}") };
            string path = Path.Combine(Program.DataDir, "files", request["key"]);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, file.Data);
            using (SHA1 sha = SHA1.Create())
                return new { hash = BitConverter.ToString(sha.ComputeHash(file.Data)).Replace("-", "").ToLowerInvariant(), key = request["key"] };
        }

        /// <summary>Tools.UploadToQiniuCloud.Root1: the font files under files/fonts whose name holds the field name.</summary>
        private static object FontList(Request request)
        {
            string folder = Path.Combine(Program.DataDir, "files", "fonts");
            string[] fonts = Directory.Exists(folder) ? Directory.GetFiles(folder).Where(f => Path.GetFileNameWithoutExtension(f).IndexOf(request["name"], StringComparison.OrdinalIgnoreCase) >= 0).OrderBy(f => f).ToArray() : new string[0];
            var list = fonts.Select((f, i) => new { name = Path.GetFileNameWithoutExtension(f), url = Program.BaseUrl + "/files/fonts/" + Path.GetFileName(f), md = "", img_url = "", is_me_sp = 0, sort = i, install_name = Path.GetFileNameWithoutExtension(f) });
            return new { code = 200, message = "", data = new[] { new { name = request["name"], list } } };
        }

        private static JObject Drivers()
        {
            return (JObject)Program.Load("drivers.json", "{\"products\":[],\"annexes\":[]}");
        }

        /// <summary>GetModelLisRoot: the printer models, of one brand when brand_name is given.</summary>
        private static object Products(Request request)
        {
            var data = Drivers()["products"].Where(p => request["brand_name"] == "" || (string)p["brand_name"] == request["brand_name"]);
            return new { code = 200, status = true, msg = "", data };
        }

        /// <summary>
        /// GetAnnexRoot: the downloads (drivers, "驱动") for the models; a product_name may list
        /// several models joined by "、". Empty fields match everything.
        /// </summary>
        private static object Annexes(Request request)
        {
            var data = Drivers()["annexes"].Where(a => new[] { "cn_name", "system_name", "brand_name" }.All(f => request[f] == "" || (string)a[f] == request[f])
                && (request["product_name"] == "" || ((string)a["product_name"]).Split('、').Contains(request["product_name"]))
                && (request["version"] == "" || (string)a["cn_version"] == request["version"]));
            return new { code = 200, status = true, msg = "", data = Program.Links(new JArray(data)) };
        }

        /// <summary>The hourly upload of a telemetry log file; kept under events/telemetry.</summary>
        private static object Telemetry(Request request)
        {
            string folder = Path.Combine(Program.DataDir, "events", "telemetry");
            Directory.CreateDirectory(folder);
            foreach (Upload file in request.Files.Values)
                File.WriteAllBytes(Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd_HHmmss_") + Path.GetFileName(file.FileName.Replace('\\', '/'))), file.Data);
            return new { code = 200, status = true, msg = "" };
        }

        /// <summary>The member web pages (Default.WebURL + ver-user/login-jump.asp): the account behind the token.</summary>
        private static object MemberPage(Request request)
        {
            JObject user = SignIn.UserById((JArray)Program.Load("users.json", "[]"), request["UserID"]);
            string body = user == null || request["token"] == "" || (string)user["token"] != request["token"]
                ? "Not signed in."
                : "<h1>" + WebUtility.HtmlEncode(request["page"]) + "</h1><p>" + WebUtility.HtmlEncode((string)user["username"]) + "<br>" + WebUtility.HtmlEncode((string)user["email"]) + "<br>" + WebUtility.HtmlEncode((string)user["phone"]) + "</p>";
            return new RawReply { Data = Encoding.UTF8.GetBytes("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Member centre (stand-in)</title></head><body>" + body + "</body></html>") };
        }
    }
}
