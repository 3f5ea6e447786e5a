/*
 * Carries one transaction's fields as strings, all starting empty, and turns the TABLENAME code
 * into a display label.
 */
namespace PELDADOR.Models
{
    public class ETransaction
    {
        public string U_NO { get; set; }
        public string UX_DATE { get; set; }
        public string U_SUBJ { get; set; }
        public string SENDER_DEPT { get; set; }
        public string SENDERNAME { get; set; }
        public string Duration { get; set; }
        public string U_YEAR { get; set; }
        public string TRANS_NO { get; set; }
        public string DEPT_CODE { get; set; }
        public string OWNER_DEPT { get; set; }
        public string DEPT_CODE1 { get; set; }
        public string SECT_CODE1 { get; set; }
        public string COMMENT { get; set; }
        public string TABLENAME { get; set; }
        /// <summary>
        /// TABLENAME "1" gives the Arabic word for internal, "2" the word for external; any other
        /// value, including the empty default, gives an empty string.
        /// </summary>
        public string TABLENAME_Text
        {
            get
            {
                if (TABLENAME == "1") return "داخلي";
                else if (TABLENAME == "2") return "خارجي";
                else return "";
            }
        }
        public ETransaction()
        {
            // The chained assignment sets every string property to "", so none is null after
            // construction.
            SECT_CODE1 = COMMENT = DEPT_CODE1 = OWNER_DEPT = DEPT_CODE = TABLENAME = TRANS_NO = U_YEAR = Duration =SENDERNAME= SENDER_DEPT = U_SUBJ = UX_DATE = U_NO = "";
        }
    }
}
