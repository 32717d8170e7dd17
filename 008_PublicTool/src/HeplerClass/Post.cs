/*
 * Holds request-signing helpers, response-shaped data classes and the server endpoint addresses
 * used by the program's network code. SHA1 hashes text in a given encoding and returns uppercase
 * hex. The SHA overloads either format several values before hashing or lowercase the result.
 * GetStringMd5 hashes an app id, timestamp and key joined together, and GettimeStamp makes a
 * ten-digit seconds string; PostStruct's signature, time_stamp and appid fields line up with those
 * outputs. The nested classes and structs are plain containers whose lowercase names follow
 * response fields such as code, message, count and data, and the URL fields are fixed strings
 * built from Default.ServerUrl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Tools;
using System.Security.Cryptography;
using MultiLingual;

namespace PublicTool.HeplerClass
{
    public class Post
    {
        #region 打包加密签名函数
        /// <summary>
        /// appID and appKey are static and writable, so an assignment anywhere in the process is
        /// seen by every later reader of these fields.
        /// </summary>
        public static string appID = "YOUR_APP_ID";
        public static string appKey = "YOUR_APP_KEY";
        /// <summary>
        /// Builds one text from the arguments and returns SHA1's uppercase 40-character hex over
        /// its UTF-8 bytes, unlike the one-argument overload below, which lowercases.
        /// </summary>
        public static string SHA(string str1, string str2, string str3, string str4, string str5, string str6, string str7, string str8, string str9, string str10)
        {
            // Only str1 through str7 enter the format string; str8, str9 and str10 are not read.
            // For example, the arguments "a" to "g" produce "a&b&c&d&e&f&g", and a null argument
            // formats as an empty segment, so "a", null, "c"… gives "a&&c…".
            string str = string.Format("{0}&{1}&{2}&{3}&{4}&{5}&{6}", str1, str2, str3, str4, str5, str6, str7);
            return SHA1(str, Encoding.UTF8);
        }
        /// <summary>
        /// Same digest as SHA1 over UTF-8 but lowercased, so its output differs in case from the
        /// ten-argument overload for the same text.
        /// </summary>
        public static string SHA(string content) { return SHA1(content, Encoding.UTF8).ToLower(); }
        /// <summary>
        /// 计算字符串的SHA1值
        /// </summary>
        /// <param name="content">需要计算SHA1值的字符串</param>
        /// <param name="encode">指定字符串的编码方式在计算字符串的SHA1值时，要先规定编码方式，以避免出现中文乱码等情况</param>
        /// <returns>返回SHA1算法加密后的字符串</returns>
        public static string SHA1(string content, Encoding encode)
        {
            try
            {
                // A null content makes GetBytes throw and a null encode throws on the call itself;
                // both land in the catch below and come out as a plain Exception.
                SHA1 sha1 = new SHA1CryptoServiceProvider();
                byte[] bytes_sha1_in = encode.GetBytes(content);
                byte[] bytes_sha1_out = sha1.ComputeHash(bytes_sha1_in);
                sha1.Dispose();
                // BitConverter.ToString writes uppercase pairs joined by dashes, e.g. bytes 0xAB,
                // 0x01 become "AB-01"; removing the dashes leaves 40 hex characters for the
                // 20-byte SHA-1 digest.
                string str_sha1_out = BitConverter.ToString(bytes_sha1_out);
                str_sha1_out = str_sha1_out.Replace("-", "");
                return str_sha1_out;
            }
            catch (Exception ex)
            {
                // The error is logged before rethrowing, and the thrown Exception carries only the
                // prefixed original message, so callers have to catch Exception rather than a
                // specific type.
                LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);

                throw new Exception("SHA加密出错：" + ex.Message);
            }
        }

        public static string GetStringMd5(string appid,string timestamp,string appkey)
        {
            // The parts are concatenated with no separator, so ("ab","1","c") and ("a","b1","c")
            // both hash the text "ab1c" and give the same digest.
            string str = appid + timestamp + appkey;
            // The hash below uses Encoding.Default, the process's default encoding, not the fixed
            // UTF-8 used by SHA; ASCII input hashes the same either way, but non-ASCII input can
            // differ between environments.
            MD5 md5 = MD5.Create();//实例化一个md5对像
            // 加密后是一个字节类型的数组，这里要注意编码UTF8/Unicode等的选择　
           byte[] md5result = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(str));
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < md5result.Length; i++)
            {
                // "x2" writes each byte as two lowercase hex digits with a leading zero, e.g. 0x0A
                // becomes "0a", so the 16-byte MD5 result always yields 32 characters.
                sb.Append(md5result[i].ToString("x2"));
            }
            return sb.ToString();
        }
        public static string GettimeStamp(DateTime now)
        {
            // ToLocalTime treats the unspecified epoch value as UTC and shifts it to local time,
            // so now is expected in local time (such as DateTime.Now); a UTC now is off by the
            // local UTC offset.
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            long timeStamp = (long)(now - startTime).TotalMilliseconds; // 相差毫秒数
            // Keeps the first ten digits of the millisecond count, which equals whole seconds
            // while the count has thirteen digits: 1700000000123 gives "1700000000". A count
            // shorter than ten digits makes Substring throw ArgumentOutOfRangeException.
            return timeStamp.ToString().Substring(0, 10);
        }
        #endregion

        /// <summary>
        /// Child entry held in DataItem1.data; add_time is a DateTime while width and height are
        /// strings.
        /// </summary>
        public class DataItem
        {
            public int id { get; set; }

            public string name { get; set; }

            public string img_url { get; set; }

            public string img { get; set; }

            public string width { get; set; }

            public string height { get; set; }

            public string url { get; set; }

            public string remark { get; set; }

            public DateTime add_time { get; set; }
        }

        /// <summary>
        /// Entry type shared by Root.data and DataSample.list; its own data list of DataItem makes
        /// a two-level tree.
        /// </summary>
        public class DataItem1
        {
            public int id { get; set; }

            public string name { get; set; }

            public string image_address { get; set; }

            public string file_pc { get; set; }

            public string file_web { get; set; }

            public string width { get; set; }

            public string height { get; set; }

            public string remark { get; set; }
            public string url { get; set; }

            public DateTime add_time { get; set; }
            public string size { get; set; }

            public List<DataItem> data { get; set; }

        }

        /// <summary>
        /// Response whose data is the flat list of DataItem1 entries.
        /// </summary>
        public class Root
        {
            public int count { get; set; }

            public int code { get; set; }

            public string message { get; set; }

            public List<DataItem1> data { get; set; }
}

        /// <summary>
        /// Same code, message and count as Root, but the entries sit inside a DataSample, whose own
        /// count is a string rather than an int.
        /// </summary>
        public class Root1
        {
            public int count { get; set; }

            public int code { get; set; }

            public string message { get; set; }

            public DataSample data { get; set; }
        }

        public class DataSample
        {
            public List<DataItem1> list { get; set; }

            public string count { get; set; }
        }

        /// <summary>
        /// Response whose data is a single string rather than an object.
        /// </summary>
        public class UploadReturn
        {
            public int code { get; set; }

            public string message { get; set; }

            public string data { get; set; }

        }

        public class Data
        {
            public string url { get; set; }
        }

        /// <summary>
        /// Response whose data is a Data object holding one url.
        /// </summary>
        public class ToPdfRoot
        {
            public int code { get; set; }

            public string message { get; set; }

            public Data data { get; set; }

        }

        //文件夹数据类
        public class FolderClass
        {
            public int FGuid { get; set; }

            public string FName { get; set; }

            public int FSort { get; set; }

            public int Count { get; set; }
        }

        //文件数据类
        public class FileClass
        {
            public int FGuid { get; set; }

            public int ParentGuid { get; set; }

            public string FName { get; set; }

            public string FSize { get; set; }

            public string FWidth { get; set; }

            public string FHeight { get; set; }

            public string FImage { get; set; }

            public string FUrl { get; set; }

            public int FSort { get; set; }

            public DateTime FTime { get; set; }

            //用来确定子类如何绑定相应值，0--标签；1--excel；2--文途数据
            public int FType
            {
                get
                {
                    // Contains is case-sensitive, so ".CSV" yields 0, and a null FExtension throws
                    // NullReferenceException on every read. csv is tested first, then xls, which
                    // also matches "xlsx": ".csv" gives 2, ".xlsx" gives 1, ".png" gives 0.
                    if (FExtension.Contains("csv"))
                        return 2;
                    else
                    {
                        if (FExtension.Contains("xls") || FExtension.Contains("xlsx"))
                            return 1;
                        else
                            return 0;
                    }
                }
            }

            /// <summary>
            /// FType is recomputed from this string on each get, so it must be set before FType is
            /// read.
            /// </summary>
            public string FExtension { get; set; }
        }

        #region 新的模板文件夹与文件
        public struct PostStruct
        {
            /// <summary>
            /// A default PostStruct has all three fields null until filled from GetStringMd5,
            /// GettimeStamp and appID.
            /// </summary>
            public string signature;
            public string time_stamp;
            public string appid;

            /// <summary>When the program started. A property, so the GetFields loops that post this struct's fields leave it out.</summary>
            public static DateTime launchStartTime { get; } = System.Diagnostics.Process.GetCurrentProcess().StartTime;

            /// <summary>Now: LaunchEndTime - launchStartTime is the time since the start.</summary>
            public static DateTime LaunchEndTime
            {
                // Computed on each get rather than stored.
                get { return DateTime.Now; }
            }
        }

        /// <summary>
        /// These nested names repeat outer ones (Root, Root1, DataItem1), so code outside must
        /// qualify them as NewRoot.Root and so on to pick this set.
        /// </summary>
        public class NewRoot
        {
            /// <summary>
            /// width and height are float here, unlike the string fields of the outer DataItem1.
            /// </summary>
            public class DataItem2
            {
                public int id { get; set; }

                public string name { get; set; }

                public float width { get; set; }

                public float height { get; set; }

                public string file_pc { get; set; }

                public string image_address { get; set; }
            }

            public class DataItem1
            {
                public int id { get; set; }

                public string name { get; set; }

                public List<DataItem2> data { get; set; }
            }

            /// <summary>
            /// Two-level tree: each DataItem1 lists DataItem2 entries.
            /// </summary>
            public class Root
            {
                public int code { get; set; }

                public string message { get; set; }

                public List<DataItem1> data { get; set; }
            }

            public class Root1
            {

                public int code { get; set; }

                public string message { get; set; }

                /// <summary>
                /// Single-object response; data holds one DataItem3, not a list.
                /// </summary>
                public DataItem3 data { get; set; }
            }

            /// <summary>
            /// Most fields are strings, but expire_time is long, available_space int and use_space
            /// double.
            /// </summary>
            public class DataItem3
            {
                public int id { get; set; }

                public string name { get; set; }

                public float width { get; set; }

                public float height { get; set; }

                public string file_pc { get; set; }

                public string image_address { get; set; }

                public string parent_id { get; set; }

                public string code_type { get; set; }

                public string type { get; set; }

                public string remark { get; set; }

                public string file_web { get; set; }

                public string platform { get; set; }

                public string add_time { get; set; }

                public string update_time { get; set; }

                public string memark { get; set; }

                public string sort { get; set; }

                public string u_id { get; set; }

                public string user_id { get; set; }

                public string member_num { get; set; }

                public long expire_time { get; set; }

                public string status { get; set; }

                public int available_space { get; set; }

                public double use_space { get; set; }

            }
            /// <summary>
            /// Response with only code and message and no data.
            /// </summary>
            public class RootReturn
            {
                public int code { get; set; }

                public string message { get; set; }
            }
        }
        /// <summary>
        /// All eight members are string fields, including width and height, which NewRoot types as
        /// float.
        /// </summary>
        public struct Upload
        {
            public string name;
            public string template;
            public string version;
            public string remark;
            public string width;
            public string height;
            public string img;
            public string url;
        }

        /// <summary>
        /// Inside Post this struct's name hides System.Type, so code there that means the
        /// reflection type must write System.Type.
        /// </summary>
        public struct Type
        {
            public string language;
            public string user_id;
        }
        #endregion

        #region 图标库
        /// <summary>
        /// Icon category tree: each DataItem lists son entries that carry only id and name.
        /// </summary>
        public class NewRootIcon
        {
            public class SonItem
            {
                public int id { get; set; }
                public string name { get; set; }
            }
            public class DataItem
            {
                public int id { get; set; }
                public string name { get; set; }
                public List<SonItem> son { get; set; }
            }
            public class Root
            {
                public int code { get; set; }
                public string message { get; set; }
                public List<DataItem> data { get; set; }
            }
        }
        #endregion

        #region 网址快捷设置
        public class ToolWebsite
        {
            public int code { get; set; }
            public string message { get; set; }
            /// <summary>
            /// Here id is a string in each StructData, while the outer count is an int.
            /// </summary>
            public List<StructData> data { get; set; }
            public int count { get; set; }
        }
        public class StructData
        {
            public string id { get; set; }
            public string name { get; set; }
            public string address { get; set; }
            public string translate_name { get; set; }
        }
        #endregion
        #region 获取云标签库分类
        /// <summary>
        /// Two-level category tree: SharedClassDataItems hold children of SharedClassDataItem,
        /// which has the same fields but no children list, so depth stops at two.
        /// </summary>
        public class SharedClass
        {
            public int code { get; set; }
            public string message { get; set; }
            public List<SharedClassDataItems> data { get; set; }
            public int count { get; set; }
        }
        public class SharedClassDataItems
        {
            public int id { get; set; }
            public string name { get; set; }
            public string remark { get; set; }
            public string logo { get; set; }
            public int parent_id { get; set; }
            public List<SharedClassDataItem> children { get; set; }
        }
        public class SharedClassDataItem
        {
            public int id { get; set; }
            public string name { get; set; }
            public string remark { get; set; }
            public string logo { get; set; }
            public int parent_id { get; set; }
        }
        #endregion
        #region 获取云标签库列表
        public class SharedCidTempListItem
        {
            public int id { get; set; }
            public string name { get; set; }
            public int parent_id { get; set; }
            public string image_address { get; set; }
            public string file_pc { get; set; }
            public string file_web { get; set; }
            /// <summary>
            /// width and height are double here, and canvas_img is a list of strings.
            /// </summary>
            public double width { get; set; }
            public double height { get; set; }
            public string unit_size { get; set; }
            public string shop_url { get; set; }
            public List<string> canvas_img { get; set; }
            public int descargar_user_count { get; set; }
            public int sort { get; set; }
        }
        public class SharedCidTempList
        {
            public int code { get; set; }
            public string message { get; set; }
            public List<SharedCidTempListItem> data { get; set; }
            public int count { get; set; }
        }
        #endregion
        public class SearchList
        {
            public int code { get; set; }
            public string message { get; set; }
            /// <summary>
            /// The item type comes from MultiLingual.StructHelper rather than from Post.
            /// </summary>
            public List<MultiLingual.StructHelper.SearchListItem> data { get; set; }
            public int count { get; set; }
        }

        #region URL设定
        //上传模板
        public static string urlupload1 = MultiLingual.Default.ServerUrl + "/portal/lists/addTemplates";

        //获取新模板分类
        public static string urlTemplateList = Default.ServerUrl + "/api/tem.app_public/getSharedClass";

        //获取新模板文件
        public static string urlTemplateData = Default.ServerUrl + "/api/tem.app_public/getSharedList";

        //获取模板搜索内容
        public static string urlTemplateSearchData = Default.ServerUrl + "/api/tem.app_public/getSearchList";

        //获取云设计用户guid
        public static string CloudUserid = string.Empty;
        //云端模板接口
        //获取编辑模板目录列表   Post
        public static string urlCloudTemplateFolderList = Default.ServerUrl + "/api/tem.app_public/getUserClassList";

        //获取编辑模板模板列表   Post
        public static string urlCloudTemplateList = Default.ServerUrl + "/api/tem.app_public/getUserTemplateList";

        //获取编辑模板模板搜索   Post
        public static string urlCloudTemplateSearchList = Default.ServerUrl + "/api/tem.app_public/searchPrivateList";

        //编辑模板模板新建文件夹    Post
        public static string urlCloudTemplateAddFolder = Default.ServerUrl + "/api/tem.app_public/addUserClass";

        //编辑模板模板编辑文件夹   Post
        public static string urlCloudTemplateEditFolder = Default.ServerUrl + "/api/tem.app_public/editUserClass";

        //编辑模板模板删除文件夹    Post
        public static string urlCloudTemplateDeleteFolder = Default.ServerUrl + "/api/tem.app_public/delUserClass";

        //编辑模板模板新建文件    Post
        public static string urlCloudTemplateAddFile = Default.ServerUrl + "/api/tem.app_public/addUserTemplate";

        //编辑模板模板覆盖文件    Post
        public static string urlCloudTemplateCoverFile = Default.ServerUrl + "/api/tem.app_public/coverUserTemplate";

        //编辑模板模板删除文件    Post
        public static string urlCloudTemplateDeleteFile = Default.ServerUrl + "/api/tem.app_public/delUserTemplate";

        //编辑模板模板编辑文件    Post
        public static string urlCloudTemplateEditFile = Default.ServerUrl + "/api/tem.app_public/editUserTemplate";

        /*云数据源接口*/

        /// <summary>
        /// 云数据源列表
        /// </summary>
        public static string CloudData = Default.ServerUrl + "/api/tem.app_public/getCloudDataList";

        /// <summary>
        /// 云数据源搜索列表
        /// </summary>
        public static string CloudSearchData = Default.ServerUrl + "/api/tem.app_public/getCloudSearchList";

        /// <summary>
        /// 获取云数据源目录
        /// </summary>
        public static string CloudDataFolder = Default.ServerUrl + "/api/tem.app_public/getCloudClassList";

        /// <summary>
        /// 获取云数据源文件
        /// </summary>
        public static string CloudDataNew = Default.ServerUrl + "/api/tem.app_public/getCloudList";

        /// <summary>
        /// 新增云数据源文件夹
        /// </summary>
        public static string CloudDataAddFolder = Default.ServerUrl + "/api/tem.app_public/addCloudClass";

        /// <summary>
        /// 编辑云数据源文件夹
        /// </summary>
        public static string CloudDataEditFolder = Default.ServerUrl + "/api/tem.app_public/editCloudClass";

        /// <summary>
        /// 删除云数据源文件夹
        /// </summary>
        public static string CloudDataDeleteFolder = Default.ServerUrl + "/api/tem.app_public/delCloudClass";

        /// <summary>
        /// 新增云数据源
        /// </summary>
        public static string CloudDataAddFile = Default.ServerUrl + "/api/tem.app_public/addCloudFile";

        /// <summary>
        /// 删除云数据源
        /// </summary>
        public static string CloudDataDeleteFile = Default.ServerUrl + "/api/tem.app_public/delCloudFile";

        /// <summary>
        /// 编辑云数据源文件
        /// </summary>
        public static string CloudDataEditFile = Default.ServerUrl + "/api/tem.app_public/editCloudFile";
        
        //会员状态接口
        public static string GetMemberStatus = Default.ServerUrl + "/api/tem.app_member/getMemberUser";
        //获取标签图标
        public static string CommonIcons = Default.ServerUrl + "/api/tem.app_shared/getLogClass";
        /// <summary>
        /// Each URL field is a static initializer, evaluated once during Post's type
        /// initialization, so a later change to Default.ServerUrl does not update these strings.
        /// </summary>
        public static string CommonIconItem = Default.ServerUrl + "/api/tem.app_shared/getLogList";
        /// <summary>
        /// Holds the same address as urlTemplateList.
        /// </summary>
        public static string urlGetSharedClass = Default.ServerUrl + "/api/tem.app_public/getSharedClass";
        public static string urlGetCidTempList = Default.ServerUrl + "/api/tem.app_public/getCidTempList";
        //三库合一获取所有的库数据
        public static string urlSearchList = Default.ServerUrl + "/api/tem.new_class/searchList";
        //三库合一，筛选获取标签库数据
        public static string urlLabelList = Default.ServerUrl + "/api/tem.new_class/labelList";
        //获取素材库搜索数目
        public static string urlSearchSize = Default.ServerUrl + "/api/tem.new_class/searchSize";
        //启用记录每日活动
        public static string urlDailyActivityReceiver = MultiLingual.Default.ServerUrl + "/api/tem.app_callback/DailyActivityReceiver";
        #endregion
    }
}
