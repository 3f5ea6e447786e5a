namespace CytaRex.Localization.Academic.Student {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LocalGPACalculator {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalGPACalculator() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CytaRex.Localization.Academic.Student.LocalGPACalculator", typeof(LocalGPACalculator).Assembly);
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

        public static string BTNCalculateGPA {
            get {
                return ResourceManager.GetString("BTNCalculateGPA", resourceCulture);
            }
        }

        public static string LBLCalcGPAtitle {
            get {
                return ResourceManager.GetString("LBLCalcGPAtitle", resourceCulture);
            }
        }

        public static string LBLCourseCode {
            get {
                return ResourceManager.GetString("LBLCourseCode", resourceCulture);
            }
        }

        public static string LBLCourseName {
            get {
                return ResourceManager.GetString("LBLCourseName", resourceCulture);
            }
        }

        public static string LBLCredits {
            get {
                return ResourceManager.GetString("LBLCredits", resourceCulture);
            }
        }

        public static string LBLCurrentGPA {
            get {
                return ResourceManager.GetString("LBLCurrentGPA", resourceCulture);
            }
        }

        public static string LBLExcludeCourse {
            get {
                return ResourceManager.GetString("LBLExcludeCourse", resourceCulture);
            }
        }

        public static string LBLFirstStepEnterGrade {
            get {
                return ResourceManager.GetString("LBLFirstStepEnterGrade", resourceCulture);
            }
        }

        public static string LBLNoCourses {
            get {
                return ResourceManager.GetString("LBLNoCourses", resourceCulture);
            }
        }

        public static string LBLPredictedGPA {
            get {
                return ResourceManager.GetString("LBLPredictedGPA", resourceCulture);
            }
        }

        public static string LBLPredictedGrade {
            get {
                return ResourceManager.GetString("LBLPredictedGrade", resourceCulture);
            }
        }

        public static string LBLSecoundStepClickButton {
            get {
                return ResourceManager.GetString("LBLSecoundStepClickButton", resourceCulture);
            }
        }

        public static string LBLThirdStepResultInBox {
            get {
                return ResourceManager.GetString("LBLThirdStepResultInBox", resourceCulture);
            }
        }

        public static string MSGCantExcludeAllCourses {
            get {
                return ResourceManager.GetString("MSGCantExcludeAllCourses", resourceCulture);
            }
        }

        public static string MSGCheckGradesEntry {
            get {
                return ResourceManager.GetString("MSGCheckGradesEntry", resourceCulture);
            }
        }
    }
}
