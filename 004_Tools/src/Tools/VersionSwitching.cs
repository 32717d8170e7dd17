/*
 * Maps the selected product edition to the token endpoint and storage bucket the upload code uses.
 * Both properties switch on the static Version field, so changing it redirects later uploads.
 */
using System;

namespace Tools
{
    /// <summary>
    /// 版本切换
    /// </summary>
    public enum Versionenumeration
    {
        OfficialVersionzh,
        OfficialVersionen,
        TestVersionzh,
        TestVersionen,
        OSCARVersion,
        EMarkVersion,
        LabelDesignerVersion,
    };

    public class VersionSwitching
    {
        /// <summary>
        /// The main window sets it from the settings' edition (MultiLingual.Default.Version) at
        /// start. The default value 0 selects OfficialVersionzh until it is set.
        /// </summary>
        public  static Versionenumeration Version;

        /// <summary>
        /// TestVersionen, OSCARVersion and EMarkVersion get an empty string. The default branch
        /// covers integer values cast to the enum outside its named members.
        /// </summary>
        public  static  string GetTokenUrl
        {
            get
            {
                switch (Version)
                {
                    case Versionenumeration.OfficialVersionzh: return "https://businessapi.example/api/tem.app_shared/getToken";
                       case Versionenumeration.OfficialVersionen: return "https://business-data.example/api/tem.app_shared/getToken";
                    case Versionenumeration.TestVersionzh: return "http://203.0.113.10:8006/api/tem.app_shared/getToken";
                    case Versionenumeration.TestVersionen: return "";
                    case Versionenumeration.OSCARVersion: return "";
                    case Versionenumeration.EMarkVersion: return "";
                    case Versionenumeration.LabelDesignerVersion: return "https://businessapi.example/api/tem.app_shared/getToken";
                    default: return "https://businessapi.example/api/tem.app_shared/getToken";
                }
            }
        }

        /// <summary>
        /// Empty for the same three editions as GetTokenUrl. TestVersionzh and LabelDesignerVersion
        /// share OfficialVersionzh's bucket, while OfficialVersionen has its own.
        /// </summary>
        public static string Bucket
        {
            get
            {
                switch (Version)
                {
                    case Versionenumeration.OfficialVersionzh:return "hm-dalnerix";
                    case Versionenumeration.OfficialVersionen: return "na-dalnerix";
                    case Versionenumeration.TestVersionzh: return "hm-dalnerix";
                    case Versionenumeration.TestVersionen: return "";
                    case Versionenumeration.OSCARVersion: return "";
                    case Versionenumeration.EMarkVersion: return "";
                    case Versionenumeration.LabelDesignerVersion: return "hm-dalnerix";
                    default: return "hm-dalnerix";
                }
            }
        }
    }
}
