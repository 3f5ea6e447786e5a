namespace CytaRex.Localization.Academic.Student {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LocalExamCardInfo {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalExamCardInfo() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CytaRex.Localization.Academic.Student.LocalExamCardInfo", typeof(LocalExamCardInfo).Assembly);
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

        public static string LBLApri {
            get {
                return ResourceManager.GetString("LBLApri", resourceCulture);
            }
        }

        public static string LBLAug {
            get {
                return ResourceManager.GetString("LBLAug", resourceCulture);
            }
        }

        public static string LBLClass {
            get {
                return ResourceManager.GetString("LBLClass", resourceCulture);
            }
        }

        public static string LBLCollege {
            get {
                return ResourceManager.GetString("LBLCollege", resourceCulture);
            }
        }

        public static string LBLDec {
            get {
                return ResourceManager.GetString("LBLDec", resourceCulture);
            }
        }

        public static string LBLDepartment {
            get {
                return ResourceManager.GetString("LBLDepartment", resourceCulture);
            }
        }

        public static string LBLFeb {
            get {
                return ResourceManager.GetString("LBLFeb", resourceCulture);
            }
        }

        public static string LBLID {
            get {
                return ResourceManager.GetString("LBLID", resourceCulture);
            }
        }

        public static string LBLIDNumber {
            get {
                return ResourceManager.GetString("LBLIDNumber", resourceCulture);
            }
        }

        public static string LBLJan {
            get {
                return ResourceManager.GetString("LBLJan", resourceCulture);
            }
        }

        public static string LBLJuly {
            get {
                return ResourceManager.GetString("LBLJuly", resourceCulture);
            }
        }

        public static string LBLJun {
            get {
                return ResourceManager.GetString("LBLJun", resourceCulture);
            }
        }

        public static string LBLMar {
            get {
                return ResourceManager.GetString("LBLMar", resourceCulture);
            }
        }

        public static string LBLMay {
            get {
                return ResourceManager.GetString("LBLMay", resourceCulture);
            }
        }

        public static string LBLName {
            get {
                return ResourceManager.GetString("LBLName", resourceCulture);
            }
        }

        public static string LBLNov {
            get {
                return ResourceManager.GetString("LBLNov", resourceCulture);
            }
        }

        public static string LBLOct {
            get {
                return ResourceManager.GetString("LBLOct", resourceCulture);
            }
        }

        public static string LBLSection {
            get {
                return ResourceManager.GetString("LBLSection", resourceCulture);
            }
        }

        public static string LBLSept {
            get {
                return ResourceManager.GetString("LBLSept", resourceCulture);
            }
        }

        public static string LBLTitle {
            get {
                return ResourceManager.GetString("LBLTitle", resourceCulture);
            }
        }

        public static string LBLType {
            get {
                return ResourceManager.GetString("LBLType", resourceCulture);
            }
        }
    }
}
