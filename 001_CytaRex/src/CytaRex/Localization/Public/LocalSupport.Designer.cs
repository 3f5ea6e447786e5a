namespace CytaRex.Localization.Public {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LocalSupport {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalSupport() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CytaRex.Localization.Public.LocalSupport", typeof(LocalSupport).Assembly);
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
        
        public static string AlertRequiredEmail {
            get {
                return ResourceManager.GetString("AlertRequiredEmail", resourceCulture);
            }
        }
        
        public static string AlertRequiredMessages {
            get {
                return ResourceManager.GetString("AlertRequiredMessages", resourceCulture);
            }
        }
        
        public static string AlertRequiredName {
            get {
                return ResourceManager.GetString("AlertRequiredName", resourceCulture);
            }
        }
        
        public static string AlertSent {
            get {
                return ResourceManager.GetString("AlertSent", resourceCulture);
            }
        }
        
        public static string AletNotSent {
            get {
                return ResourceManager.GetString("AletNotSent", resourceCulture);
            }
        }
        
        public static string BTNCallEmergency026951111 {
            get {
                return ResourceManager.GetString("BTNCallEmergency026951111", resourceCulture);
            }
        }
        
        public static string BTNCallUnifiedNumber8001169528 {
            get {
                return ResourceManager.GetString("BTNCallUnifiedNumber8001169528", resourceCulture);
            }
        }
        
        public static string BTNContact {
            get {
                return ResourceManager.GetString("BTNContact", resourceCulture);
            }
        }
        
        public static string BTNSend {
            get {
                return ResourceManager.GetString("BTNSend", resourceCulture);
            }
        }
        
        public static string LBLCommunicateWithTheRector {
            get {
                return ResourceManager.GetString("LBLCommunicateWithTheRector", resourceCulture);
            }
        }
        
        public static string LBLConnectUs {
            get {
                return ResourceManager.GetString("LBLConnectUs", resourceCulture);
            }
        }
        
        public static string LBLConnectWithUniversity {
            get {
                return ResourceManager.GetString("LBLConnectWithUniversity", resourceCulture);
            }
        }
        
        public static string LBLEmail {
            get {
                return ResourceManager.GetString("LBLEmail", resourceCulture);
            }
        }
        
        public static string LBLEmailOfRector {
            get {
                return ResourceManager.GetString("LBLEmailOfRector", resourceCulture);
            }
        }
        
        public static string LBLLocation {
            get {
                return ResourceManager.GetString("LBLLocation", resourceCulture);
            }
        }
        
        public static string LBLName {
            get {
                return ResourceManager.GetString("LBLName", resourceCulture);
            }
        }
        
        public static string LBLPhone {
            get {
                return ResourceManager.GetString("LBLPhone", resourceCulture);
            }
        }
        
        public static string LBLPhoneNum {
            get {
                return ResourceManager.GetString("LBLPhoneNum", resourceCulture);
            }
        }
        
        public static string LBLPostAddress {
            get {
                return ResourceManager.GetString("LBLPostAddress", resourceCulture);
            }
        }
        
        public static string LBLPostBox {
            get {
                return ResourceManager.GetString("LBLPostBox", resourceCulture);
            }
        }
        
        public static string LBLPostCode {
            get {
                return ResourceManager.GetString("LBLPostCode", resourceCulture);
            }
        }
        
        public static string LBLSAJeddah {
            get {
                return ResourceManager.GetString("LBLSAJeddah", resourceCulture);
            }
        }
        
        public static string LBLTitle {
            get {
                return ResourceManager.GetString("LBLTitle", resourceCulture);
            }
        }
        
        public static string LBLUnifiedNumber {
            get {
                return ResourceManager.GetString("LBLUnifiedNumber", resourceCulture);
            }
        }
        
        public static string LBLUniversityEmergency {
            get {
                return ResourceManager.GetString("LBLUniversityEmergency", resourceCulture);
            }
        }
    }
}
