namespace CytaRex.Localization.Employee {
    using System.Reflection;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LocalETransEmployeeList {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalETransEmployeeList() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CytaRex.Localization.Employee.LocalETransEmployeeList", typeof(LocalETransEmployeeList).GetTypeInfo().Assembly);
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
        
        public static string LBLAlert {
            get {
                return ResourceManager.GetString("LBLAlert", resourceCulture);
            }
        }
        
        public static string LBLTitle {
            get {
                return ResourceManager.GetString("LBLTitle", resourceCulture);
            }
        }
        
        public static string LBLHired {
            get {
                return ResourceManager.GetString("LBLHired", resourceCulture);
            }
        }
        
        public static string LBLEmp {
            get {
                return ResourceManager.GetString("LBLEmp", resourceCulture);
            }
        }
        
        public static string LBLAllEmp {
            get {
                return ResourceManager.GetString("LBLAllEmp", resourceCulture);
            }
        }
        
        public static string BTNNext {
            get {
                return ResourceManager.GetString("BTNNext", resourceCulture);
            }
        }
    }
}
