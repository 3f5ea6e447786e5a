/*
 * Describes one session of a course, with a status name. Each assignment to ATTEND_STATUS_NAME
 * also derives an Arabic Status label from the English name.
 */
namespace CytaRex.Models.Academic.Student
{
  class StudentCourseAttendance
  {
        public string SESSION_DATE { get; set; }
        public string SESSION_START_TIME { get; set; }
        public string SESSION_END_TIME { get; set; }
        public string COURSE { get; set; }
        public string SECTION { get; set; }
        public string TITLE { get; set; }
        public string ATTEND_STATUS_CODE { get; set; }
		public string Status { get; set; }
		private string attend_status_name;
        public string ATTEND_STATUS_NAME {
            get
            {
                return this.attend_status_name;
            }
            set
            {
                this.attend_status_name = value;
                // A null or empty name goes to the else branch and gets the not-recorded label. A
                // single space passes this check and is caught by the inner " " test, which gives
                // the same label.
                if(this.attend_status_name != null && this.attend_status_name != "")
                {
                    // Each recognized English name maps to its own Arabic label, and all three
                    // late variants share one label. A name that matches none of them, such as
                    // "Excused", leaves Status at its previous value.
                    if (this.attend_status_name == "Present")
                    {
                        this.Status = "حاضر";
                    }
					else if(this.attend_status_name == "Late" || this.attend_status_name == "Late less than 10 min" || this.attend_status_name == "Late more than 10 min")
					{
						this.Status = "متأخر";
					}
					else if(this.attend_status_name == "Absent")
					{
						this.Status = "غائب";
					}
					else if(this.attend_status_name == " " || this.attend_status_name == null)
					{
						this.Status = "لم يتم تسجيل حضور " ;
					}
					else if(this.attend_status_name == "Class cancelled")
					{
						this.Status = "تم إلغاء المحاضرة";
					}
                }
                else
                {
					this.Status = "لم يتم تسجيل حضور ";
				}
            }
        }
    }
}
