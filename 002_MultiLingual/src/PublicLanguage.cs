/*
 * Loads localized UI text from an XML file under the application's Lang folder into public static
 * string fields, and the rest of the program reads its messages through those fields. GetXMLValue
 * picks one language section of the document. It copies each child element's text into the shared
 * DicLanguage dictionary, keyed by the element name with a leading underscore. It then uses
 * reflection to assign each entry whose key equals a field name. The fields hold null until
 * GetXMLValue has run, and a later call overwrites only the fields present in the newly chosen
 * section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Reflection;
using System.Windows.Forms;
using Tools;

namespace MultiLingual
{
    /// <summary>
    /// Every member is static, so the loaded text is shared across the whole process, and switching
    /// language means calling GetXMLValue again rather than creating an instance.
    /// </summary>
    public class PublicLanguage
    {
         /// <summary>
         /// Keys are element names with a leading underscore, such as "_Error". Because this field
         /// is protected, GetFields does not return it, so it is never itself a reflection target.
         /// </summary>
         protected static  Dictionary<string, string> DicLanguage = new Dictionary<string, string>();
        /// <summary>
        /// The language argument is evaluated as an XPath expression against the document's root
        /// element, so a plain name such as "en" selects the root's child element with that tag.
        /// Any failure in loading or selecting is caught and logged, and the fields keep their
        /// previous values.
        /// </summary>
        public static void GetXMLValue(string language)
        {
            try
            {
                // Clearing first keeps keys from a previously loaded language out of this pass; if
                // a later step fails, the dictionary may be left empty.
                DicLanguage.Clear();
                XmlDocument doc = new XmlDocument();
                // A null resolver stops the loader from fetching external resources, such as DTDs
                // or entities, that the file references.
                doc.XmlResolver = null;
                Assembly assm = Assembly.GetExecutingAssembly();
                // The path is built from the application base directory, so the file must sit at
                // Lang\Languge.xml beside the executable, with the file name spelled exactly as
                // written here.
                string filename = AppDomain.CurrentDomain.BaseDirectory + "Lang\\Languge.xml";
                doc.Load(filename);
                XmlElement root = doc.DocumentElement;
                // SelectSingleNode returns null when no node matches, and reading ChildNodes then
                // throws; the outer catch turns that into a log entry and leaves every field
                // unchanged.
                XmlNodeList itemList = root.SelectSingleNode(language).ChildNodes;

                foreach (XmlNode item in itemList)
                {
                    // Assigning through the indexer lets a repeated element name overwrite the
                    // earlier value instead of throwing. Non-element children such as comments
                    // have names starting with "#", so their keys match no field. Example:
                    // <Error>Error occurred</Error> stores key "_Error" with value "Error
                    // occurred".
                    DicLanguage["_" + item.Name] = item.InnerText;
                }
                // Entries without a public field of the same name are skipped silently, and fields
                // missing from the XML are left untouched.
                foreach (var item in DicLanguage)
                {

                    Type type = typeof(PublicLanguage);
                    // The inner catch keeps one failing assignment from stopping the rest of the
                    // loop.
                    try
                    {
                        // Name matching is ordinal and case-sensitive, so an element named ONDIA_
                        // fills _ONDIA_ and not _ONDIA. Because the matched fields are static,
                        // SetValue ignores its first argument and stores only the second.
                        // Continuing the example: key "_Error" finds field _Error, which then
                        // holds "Error occurred".
                        type.GetFields().FirstOrDefault(f => f.Name == item.Key)?.SetValue(item.Value, item.Value);

                    }
                    catch (Exception)
                    {

                    }
                }
            }
            catch (Exception ex)
            {

                // Only the exception message is passed to the log; the stack trace is dropped.
                LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            }
        }
        /// <summary>
        /// Each field below is filled from the XML element whose name is the field name without its
        /// leading underscore. A field that the chosen section does not provide stays null, or
        /// keeps the text from an earlier load, so callers need GetXMLValue to have run before
        /// reading any of them.
        /// </summary>
        public static string _OpenFailed;
        public static string _PCTOFIC;
        public static string _PETCD;
        public static string _IncorrectDataFormat;
        public static string _IncorrectDataLength;
        public static string _IncorrectData;
        public static string _WrongInitial;
        public static string _TerminationError;
        public static string _DataLength5;
        public static string _DataLength2;
        public static string _DataLength68;
        public static string _DataLength11_12;
        public static string _DataLength12_13;
        public static string _DataLength13_14;
        public static string _DataLength7_8;
        public static string _DataLength5_6_9_11;
        public static string _ONDIA;
        public static string _SystemCharacterError;
        public static string _CannotConvertIllegalUPCA;
        public static string _NMCAMC;
        public static string _IncorrectCheckBit;
        /// <summary>
        /// This differs from _ONDIA only by the trailing underscore, so the XML needs a separate
        /// element named ONDIA_ to fill it.
        /// </summary>
        public static string _ONDIA_;
        public static string _TSCCBD;
        public static string _ONDCBGU;
        public static string _UCSC;
        public static string _NSCWF;
        public static string _UTISCAD;
        public static string _TEDCNBF;
        public static string _UnrecognizedEncodingType;
        public static string _IncorrectTyping;
        public static string _CountryCode49;
        public static string _GenerateInvalidASCIICode;
        public static string _DCAE;
        public static string _DigitalCodingFailed;
        public static string _TDCIC;
        public static string _TDIGTL;
        public static string _UnidentifiableData;
        /// <summary>
        /// Filled from an element named TDCIC1; the digit suffix carries into the XML tag
        /// unchanged, because element names may contain digits after the first character.
        /// </summary>
        public static string _TDCIC1;
        public static string _SelectPicture;
        public static string _AllSupportedImage;
        public static string _TDOUACIB;
        public static string _ECDSB;
        public static string _CDPD;
        public static string _Error;
        public static string _TIDIWPRE;
        public static string _TSDDNMTBCR;
        public static string _IsSave;
        public static string _label;
        public static string _InitializationComplete;
        public static string _AlignLeft;
        public static string _AlignVCenter;
        public static string _AlignRight;
        public static string _AlignTop;
        public static string _AlignHCenter;
        public static string _AlignBottom;
        public static string _SameWidth;
        public static string _SameHeight;
        public static string _SpaceAcross;
        public static string _SpaceDown;
        public static string _Horizontally;
        public static string _VerticalCentering;
        /// <summary>
        /// _WinText through _Rectangle have counterparts ending in Tip further down, such as
        /// _Barcode and _BarcodeTip, and each of the two needs its own element.
        /// </summary>
        public static string _WinText;
        public static string _Barcode;
        public static string _QRCode;
        public static string _Image;
        public static string _RFID;
        public static string _Table;
        public static string _Line;
        public static string _Rectangle;
        public static string _CreateTheTaskFirst;
        public static string _EFPCANTP;
        public static string _Exportsuccessful;
        public static string _ExportFailed;
        public static string _ReadThe;
        public static string _PreviewFailed;
        public static string _SaveSuccessful;
        public static string _SaveFailed;
        public static string _ApplicationError;
        public static string _OEPOC;
        public static string _Connected;
        public static string _ConnectionFailed;
        public static string _Test;
        public static string _Initializer;
        public static string _ReselectTheTable;
        public static string _UpdateConnectioNode;
        public static string _ReconnectDataSource;
        public static string _CTCDS;
        public static string _ConnectDataSources;
        public static string _ConnectionThread;
        public static string _DataQueryQuccessful;
        public static string _DataQueryFailed;
        public static string _DSCF;
        public static string _TQCSIIATQRIN;
        public static string _Prompt;
        public static string _PleaseUseInRadioMode;
        public static string _Restart;
        public static string _SendVerificationCode;
        public static string _GetVerifyCodeImage;
        public static string _PageSettings;
        public static string _Preview;
        public static string _PictureEncryption;
        public static string _Language;
        public static string _NullData;
        public static string _FileDoesNotExist;
        public static string _SharedTemplates;
        public static string _CloudTemplates;
        public static string _CloudTemplatesSearch;
        public static string _ExecuteSucc;
        public static string _ExecFailure;
        /// <summary>
        /// The CloudTemplates entries share only a name prefix; nothing groups them, so each needs
        /// its own element under the language node.
        /// </summary>
        public static string _CloudTemplatesDeleteFolderConfirmation;
        public static string _CloudTemplatesAddFolderConfirmation;
        public static string _CloudTemplatesAddFolderConfirmation2;
        public static string _CloudTemplatesCoverFileConfirmation;
        public static string _CloudTemplatesNewCreateFolder;
        public static string _CloudTemplatesRenameCreateFolder;
        public static string _CloudTemplatesMobileCreateFolder;
        public static string _CloudTemplatesDeleteFileConfirmation;
        public static string _FEOFC;
        public static string _Locking;
        public static string _Unlock;
        public static string _SignIn;
        public static string _Set;
        public static string _NewVersionFound;
        public static string _UpdatedVersion;
        public static string _LatestVersion;
        public static string _UpdateContent;
        public static string _NotUpdated;
        public static string _UpdateNow;
        public static string _ICTLV;
        public static string _CheckForUpdates;
        public static string _CloudData;
        public static string _FileHint;
        public static string _UploadFailed;
        public static string _UploadSucceeded;
        public static string _FileCobertura;
        public static string _PleaseLogIn;
        public static string _UploadTitle;
        public static string _CloudDataDeleteFileConfirmation;
        public static string _DownloadSuccessful;
        public static string _DownloadFailed;
        public static string _DatabaseConnection;
        public static string _DataSource;
        public static string _MemberInfo;
        public static string _MemberNearTime;
        public static string _InsertColumn;
        public static string _BarcodeSetting;
        public static string _Skip;
        public static string _Next;
        public static string _Knows;
        public static string _Newlabel;
        public static string _NewlabelContant;
        public static string _AddElement;
        public static string _AddElementContant;
        public static string _ElementAttribute;
        public static string _ElementAttributeContant;
        public static string _ElementOperation;
        public static string _ElementOperationContant;
        public static string _Print;
        public static string _PrintContant;
        public static string _MoreHelp;
        public static string _MoreHelpContant;
        public static string _CantLoad;
        public static string _ErrorVerificationCode;
        public static string _Account;
        public static string _PhoneNumber;
        public static string _Password;
        public static string _ConfirmPassword;
        public static string _IdentifyingCode;
        public static string _RegisteFail;
        public static string _Plsbb;
        public static string _RIS;
        public static string _NetStatusError;
        public static string _PasswordsDiffer;
        public static string _SelectIndustry;
        public static string _Petca;
        public static string _TableTip;
        public static string _WinTextTip;
        public static string _BarcodeTip;
        public static string _QRCodeTip;
        public static string _ImageTip;
        public static string _LineTip;
        public static string _RectangleTip;
        public static string _InputTip;
        public static string _AutoCorp;
        public static string _Segment;
        public static string _DirectPrint;
        public static string _OpenPdfTip;
        public static string _FileError;
        public static string _SelectFont;
        public static string _Iuopusodn;
        public static string _Psadn;
        public static string _Fwsacns;
        public static string _Loading;
        public static string _LoadFail;
        public static string _SelectHeight;
        public static string _SelectWideth;
        public static string _TemplateSize;
        public static string _TemplateFilter;
        public static string _JumpTo;
        public static string _Page;
        public static string _DoubleClickEdit;
        public static string _FileOpened;
        public static string _All;
        public static string _NorviTraJumpTo;
        public static string _Uninstall;
        public static string _Uninstalled;
        public static string _InstallationSuccessful;
        public static string _InstallationFailed;
        public static string _Installing;
        public static string _UninstallFailed;
        public static string _UninstallSuccessful;
        public static string _Uninstalling;
        public static string _InstalledEquipmentModelName;
        public static string _NotInstalled;
        public static string _Pctp;
        public static string _Puapw6d;
        public static string _BluetoothInstallation;
        public static string _Connecting;
        public static string _Install;
        public static string _USBPlugAndUnplugPrompt;
        public static string _InstallationTips;
        public static string _OperationTips;
        public static string _RestartTheProgram;
        public static string _Cancel;
        public static string _Ignore;
        public static string _ContinuePrint;
        public static string _Ignore7DaysTip;
        public static string _PrintWidthWarningTitle;
        public static string _PrintWidthWarningMessage;
        public static string _AIRecognition;
        public static string _UserCount;
        public static string _MemberUserCount;
        public static string _FirstLogin;
        public static string _NoCount;
        public static string _HttpError;
        public static string _MaxPrintCount;
        public static string _ApplyLanguageSettingsException;
        public static string _CancelTheShade;
        public static string _CleanFormRelatedResources;
        public static string _CountdownTimer2;
        public static string _DelayTasks;
        public static string _DelayTasksCompleted;
        public static string _DockingLayoutCompleted;
        public static string _DockingLayoutException;
        public static string _DownloadFail;
        public static string _DownloadFail_Title;
        public static string _Exit;
        public static string _ExitCleanUp;
        public static string _FailSave;
        public static string _Hint;
        public static string _IntervalTier;
        public static string _Loginstatus;
        public static string _MissingDeployedFile;
        public static string _NavigationInitializationCompleted;
        public static string _NetError;
        public static string _OpenNavigationExceptionSetParameters;
        public static string _OpenTemplateFile;
        public static string _PerformPost;
        public static string _ProceduresForCachingShadingSTP;
        public static string _RefreshDataSourceManager;
        public static string _SetDockFileAndLayout;
        public static string _Size;
        public static string _StartingCacheData;
        public static string _StartupCompleted;
        public static string _StartupCompletionException;
        public static string _StartupException;
        public static string _StartupLoad;
        public static string _TakeTheLanguageFirst;
        /// <summary>
        /// Unlike the others, this name is lower-case, so it is filled only from an element spelled
        /// exactly exception.
        /// </summary>
        public static string _exception;
    }
}
