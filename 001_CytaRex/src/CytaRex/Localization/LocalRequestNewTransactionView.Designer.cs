namespace CytaRex.Localization {
    using System.Reflection;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LocalRequestNewTransactionView {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalRequestNewTransactionView() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CytaRex.Localization.LocalRequestNewTransactionView", typeof(LocalRequestNewTransactionView).GetTypeInfo().Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string LBLAlert {
            get {
                return ResourceManager.GetString("LBLAlert", resourceCulture);
            }
        }
        
        internal static string LBLTxtLeft {
            get {
                return ResourceManager.GetString("LBLTxtLeft", resourceCulture);
            }
        }
        
        internal static string LBLChooseMandatory {
            get {
                return ResourceManager.GetString("LBLChooseMandatory", resourceCulture);
            }
        }
        
        internal static string LBLTxtTooLong {
            get {
                return ResourceManager.GetString("LBLTxtTooLong", resourceCulture);
            }
        }
        
        internal static string LBLSubjectMissing {
            get {
                return ResourceManager.GetString("LBLSubjectMissing", resourceCulture);
            }
        }
        
        internal static string AlertSumbittedCorrectly {
            get {
                return ResourceManager.GetString("AlertSumbittedCorrectly", resourceCulture);
            }
        }
        
        internal static string AlertSaveEtrans {
            get {
                return ResourceManager.GetString("AlertSaveEtrans", resourceCulture);
            }
        }
    }
}
