namespace CytaRex.Localization.Employee {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LocalEFormsViewModel {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalEFormsViewModel() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CytaRex.Localization.Employee.LocalEFormsViewModel", typeof(LocalEFormsViewModel).Assembly);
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
        
        public static string AnjezOrderNum {
            get {
                return ResourceManager.GetString("AnjezOrderNum", resourceCulture);
            }
        }
        
        public static string assign {
            get {
                return ResourceManager.GetString("assign", resourceCulture);
            }
        }
        
        public static string CancelVisa {
            get {
                return ResourceManager.GetString("CancelVisa", resourceCulture);
            }
        }
        
        public static string confrances {
            get {
                return ResourceManager.GetString("confrances", resourceCulture);
            }
        }
        
        public static string day120 {
            get {
                return ResourceManager.GetString("day120", resourceCulture);
            }
        }
        
        public static string day15 {
            get {
                return ResourceManager.GetString("day15", resourceCulture);
            }
        }
        
        public static string day150 {
            get {
                return ResourceManager.GetString("day150", resourceCulture);
            }
        }
        
        public static string day180 {
            get {
                return ResourceManager.GetString("day180", resourceCulture);
            }
        }
        
        public static string day30 {
            get {
                return ResourceManager.GetString("day30", resourceCulture);
            }
        }
        
        public static string day60 {
            get {
                return ResourceManager.GetString("day60", resourceCulture);
            }
        }
        
        public static string day90 {
            get {
                return ResourceManager.GetString("day90", resourceCulture);
            }
        }
        
        public static string duringexcuse {
            get {
                return ResourceManager.GetString("duringexcuse", resourceCulture);
            }
        }
        
        public static string EntDay {
            get {
                return ResourceManager.GetString("EntDay", resourceCulture);
            }
        }
        
        public static string EntExit {
            get {
                return ResourceManager.GetString("EntExit", resourceCulture);
            }
        }
        
        public static string EntMonth {
            get {
                return ResourceManager.GetString("EntMonth", resourceCulture);
            }
        }
        
        public static string EntReturn {
            get {
                return ResourceManager.GetString("EntReturn", resourceCulture);
            }
        }
        
        public static string EntType {
            get {
                return ResourceManager.GetString("EntType", resourceCulture);
            }
        }
        
        public static string EntYear {
            get {
                return ResourceManager.GetString("EntYear", resourceCulture);
            }
        }
        
        public static string excusemorning {
            get {
                return ResourceManager.GetString("excusemorning", resourceCulture);
            }
        }
        
        public static string lateexcuse {
            get {
                return ResourceManager.GetString("lateexcuse", resourceCulture);
            }
        }
        
        public static string MakeVisa {
            get {
                return ResourceManager.GetString("MakeVisa", resourceCulture);
            }
        }
        
        public static string OrderNumOnly {
            get {
                return ResourceManager.GetString("OrderNumOnly", resourceCulture);
            }
        }
        
        public static string PassportNum {
            get {
                return ResourceManager.GetString("PassportNum", resourceCulture);
            }
        }
        
        public static string PassportNumOnly {
            get {
                return ResourceManager.GetString("PassportNumOnly", resourceCulture);
            }
        }
        
        public static string ReturnNExit {
            get {
                return ResourceManager.GetString("ReturnNExit", resourceCulture);
            }
        }
        
        public static string RevDay {
            get {
                return ResourceManager.GetString("RevDay", resourceCulture);
            }
        }
        
        public static string RevMonth {
            get {
                return ResourceManager.GetString("RevMonth", resourceCulture);
            }
        }
        
        public static string RevYear {
            get {
                return ResourceManager.GetString("RevYear", resourceCulture);
            }
        }
        
        public static string vacation {
            get {
                return ResourceManager.GetString("vacation", resourceCulture);
            }
        }
        
        public static string VisaDuration {
            get {
                return ResourceManager.GetString("VisaDuration", resourceCulture);
            }
        }
        
        public static string VisaNum {
            get {
                return ResourceManager.GetString("VisaNum", resourceCulture);
            }
        }
        
        public static string VisaNumOnly {
            get {
                return ResourceManager.GetString("VisaNumOnly", resourceCulture);
            }
        }
        
        public static string workshops {
            get {
                return ResourceManager.GetString("workshops", resourceCulture);
            }
        }
    }
}
