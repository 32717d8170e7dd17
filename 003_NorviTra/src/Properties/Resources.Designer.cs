namespace NorviTra.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc. The images are
    ///   blank placeholders (Resources\*.png) standing in for the program's art.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NorviTra.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap grid_Toggle {
            get {
                object obj = ResourceManager.GetObject("grid_Toggle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap grid_Toggle_grayed {
            get {
                object obj = ResourceManager.GetObject("grid_Toggle_grayed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap NorviTra_IsVIP {
            get {
                object obj = ResourceManager.GetObject("NorviTra_IsVIP", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap NorviTra_Login {
            get {
                object obj = ResourceManager.GetObject("NorviTra_Login", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap NorviTra_Logo {
            get {
                object obj = ResourceManager.GetObject("NorviTra_Logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap NorviTra_Logo_symeDex {
            get {
                object obj = ResourceManager.GetObject("NorviTra_Logo_symeDex", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap NorviTra_NoVIP {
            get {
                object obj = ResourceManager.GetObject("NorviTra_NoVIP", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap NorviTra_Search {
            get {
                object obj = ResourceManager.GetObject("NorviTra_Search", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap NorviTra_Unlogin {
            get {
                object obj = ResourceManager.GetObject("NorviTra_Unlogin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap QQLogin {
            get {
                object obj = ResourceManager.GetObject("QQLogin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap RulerHS {
            get {
                object obj = ResourceManager.GetObject("RulerHS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap RulerHS_Grayed {
            get {
                object obj = ResourceManager.GetObject("RulerHS_Grayed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SignIn_Close_n {
            get {
                object obj = ResourceManager.GetObject("SignIn_Close_n", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SignIn_Close_s {
            get {
                object obj = ResourceManager.GetObject("SignIn_Close_s", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SignIn_ComBg {
            get {
                object obj = ResourceManager.GetObject("SignIn_ComBg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Signin_HidePassword {
            get {
                object obj = ResourceManager.GetObject("Signin_HidePassword", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SignIn_Password {
            get {
                object obj = ResourceManager.GetObject("SignIn_Password", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SignIn_Phone {
            get {
                object obj = ResourceManager.GetObject("SignIn_Phone", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Signin_ShowPassword {
            get {
                object obj = ResourceManager.GetObject("Signin_ShowPassword", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SignIn_VerificationCode {
            get {
                object obj = ResourceManager.GetObject("SignIn_VerificationCode", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap WeChatLogin {
            get {
                object obj = ResourceManager.GetObject("WeChatLogin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
