namespace CytaRex.Localization.Employee {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LocalEmployeeInfo {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalEmployeeInfo() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CytaRex.Localization.Employee.LocalEmployeeInfo", typeof(LocalEmployeeInfo).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AlertIncorrectEmail {
            get {
                return ResourceManager.GetString("AlertIncorrectEmail", resourceCulture);
            }
        }
        
        public static string AlertIncorrectMobile {
            get {
                return ResourceManager.GetString("AlertIncorrectMobile", resourceCulture);
            }
        }
        
        public static string AlertIncorrectPhone {
            get {
                return ResourceManager.GetString("AlertIncorrectPhone", resourceCulture);
            }
        }
        
        public static string AlertIncorrectWorkPhoneNo {
            get {
                return ResourceManager.GetString("AlertIncorrectWorkPhoneNo", resourceCulture);
            }
        }
        
        public static string AlertRequiredEmail {
            get {
                return ResourceManager.GetString("AlertRequiredEmail", resourceCulture);
            }
        }
        
        public static string AlertRequiredMobile {
            get {
                return ResourceManager.GetString("AlertRequiredMobile", resourceCulture);
            }
        }
        
        public static string AlertRequiredPhone {
            get {
                return ResourceManager.GetString("AlertRequiredPhone", resourceCulture);
            }
        }
        
        public static string AlertٌRequiredWorkPhoneNo {
            get {
                return ResourceManager.GetString("AlertٌRequiredWorkPhoneNo", resourceCulture);
            }
        }
        
        public static string AlertUpdateDataComfirm {
            get {
                return ResourceManager.GetString("AlertUpdateDataComfirm", resourceCulture);
            }
        }
        
        public static string LBLCity {
            get {
                return ResourceManager.GetString("LBLCity", resourceCulture);
            }
        }
        
        public static string LBLDistrict {
            get {
                return ResourceManager.GetString("LBLDistrict", resourceCulture);
            }
        }
        
        public static string LBLEmail {
            get {
                return ResourceManager.GetString("LBLEmail", resourceCulture);
            }
        }
        
        public static string LBLEmployCommData {
            get {
                return ResourceManager.GetString("LBLEmployCommData", resourceCulture);
            }
        }
        
        public static string LBLEmployData {
            get {
                return ResourceManager.GetString("LBLEmployData", resourceCulture);
            }
        }
        
        public static string LBLHPhoneNo {
            get {
                return ResourceManager.GetString("LBLHPhoneNo", resourceCulture);
            }
        }
        
        public static string LBLMobile {
            get {
                return ResourceManager.GetString("LBLMobile", resourceCulture);
            }
        }
        
        public static string LBLPersonalData {
            get {
                return ResourceManager.GetString("LBLPersonalData", resourceCulture);
            }
        }
        
        public static string LBLStreet {
            get {
                return ResourceManager.GetString("LBLStreet", resourceCulture);
            }
        }
        
        public static string LBLWPhoneNo {
            get {
                return ResourceManager.GetString("LBLWPhoneNo", resourceCulture);
            }
        }
        
        public static string LBLEmployeeWorkData {
            get {
                return ResourceManager.GetString("LBLEmployeeWorkData", resourceCulture);
            }
        }
    }
}
