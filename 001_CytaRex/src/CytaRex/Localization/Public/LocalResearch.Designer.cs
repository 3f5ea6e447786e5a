namespace CytaRex.Localization.Public {
    using System.Reflection;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LocalResearch {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalResearch() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CytaRex.Localization.Public.LocalResearch", typeof(LocalResearch).GetTypeInfo().Assembly);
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
        
        public static string PIKItemBook {
            get {
                return ResourceManager.GetString("PIKItemBook", resourceCulture);
            }
        }
        
        public static string PIKItemJurnal {
            get {
                return ResourceManager.GetString("PIKItemJurnal", resourceCulture);
            }
        }
        
        public static string PIKItemThesis {
            get {
                return ResourceManager.GetString("PIKItemThesis", resourceCulture);
            }
        }
        
        public static string PIKItemArticle {
            get {
                return ResourceManager.GetString("PIKItemArticle", resourceCulture);
            }
        }
        
        public static string PIKItemResearch {
            get {
                return ResourceManager.GetString("PIKItemResearch", resourceCulture);
            }
        }
        
        public static string AlertRequiredYear {
            get {
                return ResourceManager.GetString("AlertRequiredYear", resourceCulture);
            }
        }
        
        public static string AlertReviewYear {
            get {
                return ResourceManager.GetString("AlertReviewYear", resourceCulture);
            }
        }
        
        public static string AlertRequiredSite {
            get {
                return ResourceManager.GetString("AlertRequiredSite", resourceCulture);
            }
        }
        
        public static string LBLSciResearch {
            get {
                return ResourceManager.GetString("LBLSciResearch", resourceCulture);
            }
        }
        
        public static string LBLSector {
            get {
                return ResourceManager.GetString("LBLSector", resourceCulture);
            }
        }
        
        public static string LBLReTitle {
            get {
                return ResourceManager.GetString("LBLReTitle", resourceCulture);
            }
        }
        
        public static string LBLRerName {
            get {
                return ResourceManager.GetString("LBLRerName", resourceCulture);
            }
        }
        
        public static string LBLArtJour {
            get {
                return ResourceManager.GetString("LBLArtJour", resourceCulture);
            }
        }
        
        public static string LBLBook {
            get {
                return ResourceManager.GetString("LBLBook", resourceCulture);
            }
        }
        
        public static string LBLThes {
            get {
                return ResourceManager.GetString("LBLThes", resourceCulture);
            }
        }
        
        public static string LBLArtConf {
            get {
                return ResourceManager.GetString("LBLArtConf", resourceCulture);
            }
        }
        
        public static string BTNSearch {
            get {
                return ResourceManager.GetString("BTNSearch", resourceCulture);
            }
        }
    }
}
