namespace CytaRex.Localization.Academic.Student
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public   class LocalStudentInfo
    {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal LocalStudentInfo()
        {}
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CytaRex.Localization.Academic.Student.LocalStudentInfo", typeof(LocalStudentInfo).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        
        public static string LBLAttemptedHours
        {
            get
            {
                return ResourceManager.GetString("LBLAttemptedHours", resourceCulture);
            }
        }
        
        public static string LBLAverage
        {
            get
            {
                return ResourceManager.GetString("LBLAverage", resourceCulture);
            }
        }
        
        public static string LBLCollege
        {
            get
            {
                return ResourceManager.GetString("LBLCollege", resourceCulture);
            }
        }
        
        public static string LBLDepartment
        {
            get
            {
                return ResourceManager.GetString("LBLDepartment", resourceCulture);
            }
        }
        
        public static string LBLEarnedHours
        {
            get
            {
                return ResourceManager.GetString("LBLEarnedHours", resourceCulture);
            }
        }
        
        public static string LBLIdentificationID
        {
            get
            {
                return ResourceManager.GetString("LBLIdentificationID", resourceCulture);
            }
        }
        
        public static string LBLIDNumber
        {
            get
            {
                return ResourceManager.GetString("LBLIDNumber", resourceCulture);
            }
        }
        
        public static string LBLName
        {
            get
            {
                return ResourceManager.GetString("LBLName", resourceCulture);
            }
        }
        
        public static string LBLSection
        {
            get
            {
                return ResourceManager.GetString("LBLSection", resourceCulture);
            }
        }
        
        public static string LBLSpecialization
        {
            get
            {
                return ResourceManager.GetString("LBLSpecialization", resourceCulture);
            }
        }
        
        public static string LBLTitle
        {
            get
            {
                return ResourceManager.GetString("LBLTitle", resourceCulture);
            }
        }
        
        public static string LBLType
        {
            get
            {
                return ResourceManager.GetString("LBLType", resourceCulture);
            }
        }
        
        public static string LBLTypeofstudy
        {
            get
            {
                return ResourceManager.GetString("LBLTypeofstudy", resourceCulture);
            }
        }
        
        public static string LBLUniversityStage
        {
            get
            {
                return ResourceManager.GetString("LBLUniversityStage", resourceCulture);
            }
        }
    }
}
