using System.Collections.Generic;
using Newtonsoft.Json;

namespace PublicTool.Forms
{
    /// <summary>
    /// Request for the driver packages: each public field is posted as a form field of its name.
    /// </summary>
    public class GetAnnex
    {
        public string product_name = "";
        public string cn_name = "";
        public string system_name = "";
        public string brand_name = "";
        public string version = "";
    }

    public class GetAnnexRoot
    {
        public int code { get; set; }
        public bool status { get; set; }
        public string msg { get; set; }
        /// <summary>
        /// Each entry describes one model and system pairing, with three editions of its installer
        /// package.
        /// </summary>
        public List<Data> data { get; set; }
    }

    public class Data
    {
        public string cn_desc { get; set; }
        public string en_desc { get; set; }
        public string brand_name { get; set; }
        public string product_name { get; set; }
        public string system_name { get; set; }

        /// <summary>
        /// Size and version stay strings, as sent, so they are not parsed or compared as numbers
        /// here.
        /// </summary>
        public string cn_annex_name { get; set; }//中文安装程序名
        public string cn_size { get; set; }//大小
        public string cn_version { get; set; }//版本
        public string cn_annex_url { get; set; }//中文下载地址
        public string en_annex_name { get; set; }//英文安装程序名
        public string en_size { get; set; }//大小
        public string en_version { get; set; }//版本
        public string en_annex_url { get; set; }//英文下载地址

        /// <summary>
        /// Silent edition fields may be null when the reply omits them; check before use.
        /// </summary>
        public string silent_annex_name { get; set; }//静默安装程序名
        public string silent_size { get; set; }//大小
        public string silent_version { get; set; }//版本
        public string silent_annex_url { get; set; }//静默下载地址
        
    }   
}
