namespace CytaRex.Localization.Academic {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LocalSchedule {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalSchedule() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CytaRex.Localization.Academic.LocalSchedule", typeof(LocalSchedule).Assembly);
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

        public static string BTNchat {
            get {
                return ResourceManager.GetString("BTNchat", resourceCulture);
            }
        }

        public static string BTNlocation {
            get {
                return ResourceManager.GetString("BTNlocation", resourceCulture);
            }
        }

        public static string LBLAllStu {
            get {
                return ResourceManager.GetString("LBLAllStu", resourceCulture);
            }
        }

        public static string LBLBNoti {
            get {
                return ResourceManager.GetString("LBLBNoti", resourceCulture);
            }
        }

        public static string LBLCamp {
            get {
                return ResourceManager.GetString("LBLCamp", resourceCulture);
            }
        }

        public static string LBLCourse {
            get {
                return ResourceManager.GetString("LBLCourse", resourceCulture);
            }
        }

        public static string LBLELAlert {
            get {
                return ResourceManager.GetString("LBLELAlert", resourceCulture);
            }
        }

        public static string LBLFri {
            get {
                return ResourceManager.GetString("LBLFri", resourceCulture);
            }
        }

        public static string LBLMin {
            get {
                return ResourceManager.GetString("LBLMin", resourceCulture);
            }
        }

        public static string LBLMon {
            get {
                return ResourceManager.GetString("LBLMon", resourceCulture);
            }
        }

        public static string LBLNoLectures {
            get {
                return ResourceManager.GetString("LBLNoLectures", resourceCulture);
            }
        }

        public static string LBLOneStu {
            get {
                return ResourceManager.GetString("LBLOneStu", resourceCulture);
            }
        }

        public static string LBLSat {
            get {
                return ResourceManager.GetString("LBLSat", resourceCulture);
            }
        }

        public static string LBLSch {
            get {
                return ResourceManager.GetString("LBLSch", resourceCulture);
            }
        }

        public static string LBLSec {
            get {
                return ResourceManager.GetString("LBLSec", resourceCulture);
            }
        }

        public static string LBLSendMsg {
            get {
                return ResourceManager.GetString("LBLSendMsg", resourceCulture);
            }
        }

        public static string LBLSub {
            get {
                return ResourceManager.GetString("LBLSub", resourceCulture);
            }
        }

        public static string LBLSun {
            get {
                return ResourceManager.GetString("LBLSun", resourceCulture);
            }
        }

        public static string LBLThr {
            get {
                return ResourceManager.GetString("LBLThr", resourceCulture);
            }
        }

        public static string LBLTime {
            get {
                return ResourceManager.GetString("LBLTime", resourceCulture);
            }
        }

        public static string LBLTus {
            get {
                return ResourceManager.GetString("LBLTus", resourceCulture);
            }
        }

        public static string LBLWen {
            get {
                return ResourceManager.GetString("LBLWen", resourceCulture);
            }
        }

        public static string NotificationLect {
            get {
                return ResourceManager.GetString("NotificationLect", resourceCulture);
            }
        }

        public static string NotificationLoc {
            get {
                return ResourceManager.GetString("NotificationLoc", resourceCulture);
            }
        }

        public static string NotificationRoomNo {
            get {
                return ResourceManager.GetString("NotificationRoomNo", resourceCulture);
            }
        }

        public static string NotificationStartAt {
            get {
                return ResourceManager.GetString("NotificationStartAt", resourceCulture);
            }
        }

        public static string PIKSTime {
            get {
                return ResourceManager.GetString("PIKSTime", resourceCulture);
            }
        }

        public static string BTNsatopen {
            get {
                return ResourceManager.GetString("BTNsatopen", resourceCulture);
            }
        }

        public static string BTNsatclose {
            get {
                return ResourceManager.GetString("BTNsatclose", resourceCulture);
            }
        }

        public static string BTNsunopen {
            get {
                return ResourceManager.GetString("BTNsunopen", resourceCulture);
            }
        }

        public static string BTNsunclose {
            get {
                return ResourceManager.GetString("BTNsunclose", resourceCulture);
            }
        }

        public static string BTNmonopen {
            get {
                return ResourceManager.GetString("BTNmonopen", resourceCulture);
            }
        }

        public static string BTNmonclose {
            get {
                return ResourceManager.GetString("BTNmonclose", resourceCulture);
            }
        }

        public static string BTNTuesopen {
            get {
                return ResourceManager.GetString("BTNTuesopen", resourceCulture);
            }
        }

        public static string BTNTuesclose {
            get {
                return ResourceManager.GetString("BTNTuesclose", resourceCulture);
            }
        }

        public static string BTNwedopen {
            get {
                return ResourceManager.GetString("BTNwedopen", resourceCulture);
            }
        }

        public static string BTNwedclose {
            get {
                return ResourceManager.GetString("BTNwedclose", resourceCulture);
            }
        }

        public static string BTNThursopen {
            get {
                return ResourceManager.GetString("BTNThursopen", resourceCulture);
            }
        }

        public static string BTNThursclose {
            get {
                return ResourceManager.GetString("BTNThursclose", resourceCulture);
            }
        }

        public static string BTNFriopen {
            get {
                return ResourceManager.GetString("BTNFriopen", resourceCulture);
            }
        }

        public static string BTNFirclose {
            get {
                return ResourceManager.GetString("BTNFirclose", resourceCulture);
            }
        }
    }
}
