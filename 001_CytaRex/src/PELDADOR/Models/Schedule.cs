/*
 * One class meeting of a course section. TERM and TERM_CODE share one value: setting either writes
 * both backing fields. For those two and DOCTOR_ID, empty or null assignments are ignored, so a
 * later blank value cannot wipe out one already stored.
 */
namespace PELDADOR.Models
{
	public class Schedule
	{
        private string term;
        private string term_code;
        private string doctor_id;
        public object MSG { get; set; }
		/// <summary>
		/// Setting TERM to "202010" makes TERM_CODE return "202010" as well; assigning "" or null
		/// afterwards leaves both unchanged.
		/// </summary>
		public string TERM
		{
			get
			{
				return term;
			}
			set
			{
				if (value != "" && value !=null)
				{
					term = value;
					term_code = value;
				}
			}
		}
		public string TERM_CODE
		{
			get
			{
				return term_code;
			}
			set
			{
				if (value != "" && value != null)
				{
					term = value;
					term_code = value;
				}
			}
		}
		public string CRN { get; set; }
		public string COURSE { get; set; }
		public string SECTION { get; set; }
		public string TITLE { get; set; }
		public string CREDITHOURS { get; set; }
		public string SATURDAY { get; set; }
		public string SUNDAY { get; set; }
		public string MONDAY { get; set; }
		public string TUESDAY { get; set; }
		public string WEDNESDAY { get; set; }
		public string THURSDAY { get; set; }
		public string FRIDAY { get; set; }
		public string STARTTIME { get; set; }
		public string ENDTIME { get; set; }
		public string BUILDINGCODE { get; set; }
		public string ROOMCODE { get; set; }
		public string BUILDING_LOCATION { get; set; }
		public string SCHEDULETYPE { get; set; }
		public string DOCTOR_NAME { get; set; }
		public string DOCTOR_ID
		{
			get
			{
				return doctor_id;
			}
			set
			{
				// The same guard as TERM: once set, DOCTOR_ID keeps its value through later empty
				// or null assignments.
				if (value != "" && value != null) { 
				doctor_id = value;
                }
			}
		}
	}
}
