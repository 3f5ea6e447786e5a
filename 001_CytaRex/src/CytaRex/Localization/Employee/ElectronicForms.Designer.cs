namespace CytaRex.Localization.Employee {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ElectronicForms {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ElectronicForms() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CytaRex.Localization.Employee.ElectronicForms", typeof(ElectronicForms).Assembly);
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
        
        internal static string ButFollow {
            get {
                return ResourceManager.GetString("ButFollow", resourceCulture);
            }
        }
        
        internal static string ButPermission {
            get {
                return ResourceManager.GetString("ButPermission", resourceCulture);
            }
        }
        
        internal static string DatePer {
            get {
                return ResourceManager.GetString("DatePer", resourceCulture);
            }
        }
        
        internal static string day {
            get {
                return ResourceManager.GetString("day", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION {
            get {
                return ResourceManager.GetString("DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string DESCRIPTIONFORM {
            get {
                return ResourceManager.GetString("DESCRIPTIONFORM", resourceCulture);
            }
        }
        
        internal static string Empty {
            get {
                return ResourceManager.GetString("Empty", resourceCulture);
            }
        }
        
        internal static string Forms {
            get {
                return ResourceManager.GetString("Forms", resourceCulture);
            }
        }
        
        internal static string from {
            get {
                return ResourceManager.GetString("from", resourceCulture);
            }
        }
        
        internal static string LBLPermission1 {
            get {
                return ResourceManager.GetString("LBLPermission1", resourceCulture);
            }
        }
        
        internal static string LBLPermission2 {
            get {
                return ResourceManager.GetString("LBLPermission2", resourceCulture);
            }
        }
        
        internal static string LBLPermission3 {
            get {
                return ResourceManager.GetString("LBLPermission3", resourceCulture);
            }
        }
        
        internal static string month {
            get {
                return ResourceManager.GetString("month", resourceCulture);
            }
        }
        
        internal static string Note {
            get {
                return ResourceManager.GetString("Note", resourceCulture);
            }
        }
        
        internal static string Send {
            get {
                return ResourceManager.GetString("Send", resourceCulture);
            }
        }
        
        internal static string SERVICEID {
            get {
                return ResourceManager.GetString("SERVICEID", resourceCulture);
            }
        }
        
        internal static string SERVICEWFDATE {
            get {
                return ResourceManager.GetString("SERVICEWFDATE", resourceCulture);
            }
        }
        
        internal static string Timeper {
            get {
                return ResourceManager.GetString("Timeper", resourceCulture);
            }
        }
        
        internal static string to {
            get {
                return ResourceManager.GetString("to", resourceCulture);
            }
        }
        
        internal static string TypePer {
            get {
                return ResourceManager.GetString("TypePer", resourceCulture);
            }
        }
        
        internal static string USERRECIEVERNO {
            get {
                return ResourceManager.GetString("USERRECIEVERNO", resourceCulture);
            }
        }
        
        internal static string year {
            get {
                return ResourceManager.GetString("year", resourceCulture);
            }
        }
    }
}
