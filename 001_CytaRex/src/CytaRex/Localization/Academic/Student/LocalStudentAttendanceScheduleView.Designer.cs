namespace CytaRex.Localization.Academic.Student {
    using System.Reflection;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LocalStudentAttendanceScheduleView {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalStudentAttendanceScheduleView() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CytaRex.Localization.Academic.Student.LocalStudentAttendanceScheduleView", typeof(LocalStudentAttendanceScheduleView).GetTypeInfo().Assembly);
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
        
        public static string LBLAttendReprt {
            get {
                return ResourceManager.GetString("LBLAttendReprt", resourceCulture);
            }
        }
        
        public static string LBLAvSub {
            get {
                return ResourceManager.GetString("LBLAvSub", resourceCulture);
            }
        }
        
        public static string LBLSection {
            get {
                return ResourceManager.GetString("LBLSection", resourceCulture);
            }
        }
        
        public static string LBLItemCode {
            get {
                return ResourceManager.GetString("LBLItemCode", resourceCulture);
            }
        }
    }
}
