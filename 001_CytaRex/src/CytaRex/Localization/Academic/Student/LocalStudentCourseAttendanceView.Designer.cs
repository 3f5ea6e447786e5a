namespace CytaRex.Localization.Academic.Student {
    using System.Reflection;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LocalStudentCourseAttendanceView {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalStudentCourseAttendanceView() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CytaRex.Localization.Academic.Student.LocalStudentCourseAttendanceView", typeof(LocalStudentCourseAttendanceView).GetTypeInfo().Assembly);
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
        
        public static string LBLSub {
            get {
                return ResourceManager.GetString("LBLSub", resourceCulture);
            }
        }
        
        public static string LBLDate {
            get {
                return ResourceManager.GetString("LBLDate", resourceCulture);
            }
        }
        
        public static string LBLStatus {
            get {
                return ResourceManager.GetString("LBLStatus", resourceCulture);
            }
        }
    }
}
