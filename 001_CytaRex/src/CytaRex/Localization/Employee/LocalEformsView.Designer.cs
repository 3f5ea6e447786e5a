namespace CytaRex.Localization.Employee {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LocalEformsView {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalEformsView() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CytaRex.Localization.Employee.LocalEformsView", typeof(LocalEformsView).Assembly);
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
        
        public static string BTNFollowUp {
            get {
                return ResourceManager.GetString("BTNFollowUp", resourceCulture);
            }
        }
        
        public static string BTNPermission {
            get {
                return ResourceManager.GetString("BTNPermission", resourceCulture);
            }
        }
        
        public static string BTNSend {
            get {
                return ResourceManager.GetString("BTNSend", resourceCulture);
            }
        }
        
        public static string BTNVisas {
            get {
                return ResourceManager.GetString("BTNVisas", resourceCulture);
            }
        }
        
        public static string LBLCancelERVisa {
            get {
                return ResourceManager.GetString("LBLCancelERVisa", resourceCulture);
            }
        }
        
        public static string LBLDatePermission {
            get {
                return ResourceManager.GetString("LBLDatePermission", resourceCulture);
            }
        }
        
        public static string LBLDay {
            get {
                return ResourceManager.GetString("LBLDay", resourceCulture);
            }
        }
        
        public static string LBLDecisions {
            get {
                return ResourceManager.GetString("LBLDecisions", resourceCulture);
            }
        }
        
        public static string LBLEForms {
            get {
                return ResourceManager.GetString("LBLEForms", resourceCulture);
            }
        }
        
        public static string LBLInPossession {
            get {
                return ResourceManager.GetString("LBLInPossession", resourceCulture);
            }
        }
        
        public static string LBLIssuingERVisa {
            get {
                return ResourceManager.GetString("LBLIssuingERVisa", resourceCulture);
            }
        }
        
        public static string LBLMonth {
            get {
                return ResourceManager.GetString("LBLMonth", resourceCulture);
            }
        }
        
        public static string LBLNoResults {
            get {
                return ResourceManager.GetString("LBLNoResults", resourceCulture);
            }
        }
        
        public static string LBLNotes {
            get {
                return ResourceManager.GetString("LBLNotes", resourceCulture);
            }
        }
        
        public static string LBLOrderAddedDate {
            get {
                return ResourceManager.GetString("LBLOrderAddedDate", resourceCulture);
            }
        }
        
        public static string LBLOrderInfoAnjz {
            get {
                return ResourceManager.GetString("LBLOrderInfoAnjz", resourceCulture);
            }
        }
        
        public static string LBLOrderNo {
            get {
                return ResourceManager.GetString("LBLOrderNo", resourceCulture);
            }
        }
        
        public static string LBLOrderStatus {
            get {
                return ResourceManager.GetString("LBLOrderStatus", resourceCulture);
            }
        }
        
        public static string LBLOrderType {
            get {
                return ResourceManager.GetString("LBLOrderType", resourceCulture);
            }
        }
        
        public static string LBLOrderType1 {
            get {
                return ResourceManager.GetString("LBLOrderType1", resourceCulture);
            }
        }
        
        public static string LBLPassportExpire {
            get {
                return ResourceManager.GetString("LBLPassportExpire", resourceCulture);
            }
        }
        
        public static string LBLPassportNo {
            get {
                return ResourceManager.GetString("LBLPassportNo", resourceCulture);
            }
        }
        
        public static string LBLPayment {
            get {
                return ResourceManager.GetString("LBLPayment", resourceCulture);
            }
        }
        
        public static string LBLReturn {
            get {
                return ResourceManager.GetString("LBLReturn", resourceCulture);
            }
        }
        
        public static string LBLSend {
            get {
                return ResourceManager.GetString("LBLSend", resourceCulture);
            }
        }
        
        public static string LBLServiceType {
            get {
                return ResourceManager.GetString("LBLServiceType", resourceCulture);
            }
        }
        
        public static string LBLTimePermission {
            get {
                return ResourceManager.GetString("LBLTimePermission", resourceCulture);
            }
        }
        
        public static string LBLTypPermission {
            get {
                return ResourceManager.GetString("LBLTypPermission", resourceCulture);
            }
        }
        
        public static string LBLVisaDuration {
            get {
                return ResourceManager.GetString("LBLVisaDuration", resourceCulture);
            }
        }
        
        public static string LBLVisaNo {
            get {
                return ResourceManager.GetString("LBLVisaNo", resourceCulture);
            }
        }
        
        public static string LBLYear {
            get {
                return ResourceManager.GetString("LBLYear", resourceCulture);
            }
        }
    }
}
