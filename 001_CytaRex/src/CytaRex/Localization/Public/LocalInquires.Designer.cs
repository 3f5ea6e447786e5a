namespace CytaRex.Localization.Public {
    using System.Reflection;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LocalInquires {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalInquires() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CytaRex.Localization.Public.LocalInquires", typeof(LocalInquires).GetTypeInfo().Assembly);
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
        
        public static string AlertRequiredFields {
            get {
                return ResourceManager.GetString("AlertRequiredFields", resourceCulture);
            }
        }
        
        public static string AlertIncorrectEmail {
            get {
                return ResourceManager.GetString("AlertIncorrectEmail", resourceCulture);
            }
        }
        
        public static string AlretQestionSent {
            get {
                return ResourceManager.GetString("AlretQestionSent", resourceCulture);
            }
        }
        
        public static string AlertQestionNotSent {
            get {
                return ResourceManager.GetString("AlertQestionNotSent", resourceCulture);
            }
        }
        
        public static string LBLFAQ {
            get {
                return ResourceManager.GetString("LBLFAQ", resourceCulture);
            }
        }
        
        public static string LBLAskMe {
            get {
                return ResourceManager.GetString("LBLAskMe", resourceCulture);
            }
        }
        
        public static string LBLChooseDep {
            get {
                return ResourceManager.GetString("LBLChooseDep", resourceCulture);
            }
        }
        
        public static string LBLName {
            get {
                return ResourceManager.GetString("LBLName", resourceCulture);
            }
        }
        
        public static string LBLPhoneNo {
            get {
                return ResourceManager.GetString("LBLPhoneNo", resourceCulture);
            }
        }
        
        public static string LBLEmail {
            get {
                return ResourceManager.GetString("LBLEmail", resourceCulture);
            }
        }
        
        public static string LBLAskMe2 {
            get {
                return ResourceManager.GetString("LBLAskMe2", resourceCulture);
            }
        }
        
        public static string BTNSend {
            get {
                return ResourceManager.GetString("BTNSend", resourceCulture);
            }
        }
        
        public static string LBLNoResults {
            get {
                return ResourceManager.GetString("LBLNoResults", resourceCulture);
            }
        }
    }
}
