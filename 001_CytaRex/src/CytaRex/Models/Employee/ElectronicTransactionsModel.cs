/*
 * Models for electronic transactions: the record, its comment lines, attached files, procedures,
 * action results and selectable employees or managers. The constructors set their strings to "" so
 * those start empty rather than null; the record's five UX_SENDER_ fields are the exception. Two
 * read-only properties derive text: TABLENAME_Text maps the TABLENAME code to a label and
 * ATTCH_URL builds a download address from the file fields.
 */
namespace CytaRex.Models.Employee
{
    public class ElectronicTransactionsModel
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
        public string UX_SENDER_NUM { get; set; }
        public string UX_SENDER_FIRST { get; set; }
        public string UX_SENDER_FATHER { get; set; }
        public string UX_SENDER_GFATHER { get; set; }
        public string UX_SENDER_FAMILY { get; set; }
        public string TABLENAME { get; set; }

        /// <summary>
        /// Read-only: "1" gives one fixed Arabic label, "2" another, and any other value, including
        /// "" and null, gives "". The match is exact, so " 1" or "01" also gives "".
        /// </summary>
        public string TABLENAME_Text
        {
            get
            {
                if (TABLENAME == "1")
                {
                    return "داخلي";
                }
                else if (TABLENAME == "2")
                {
                    return "خارجي";
                }
                else
                {
                    return "";
                }
            }
        }

        public ElectronicTransactionsModel()
        {
            // The chained assignment sets 14 fields to "" in one statement; UX_SENDER_NUM,
            // UX_SENDER_FIRST, UX_SENDER_FATHER, UX_SENDER_GFATHER and UX_SENDER_FAMILY are not in
            // the chain and start as null.
            COMMENT = SECT_CODE1 = DEPT_CODE1 = OWNER_DEPT = DEPT_CODE = TABLENAME = TRANS_NO = U_YEAR = Duration = SENDERNAME = SENDER_DEPT = U_SUBJ = UX_DATE = U_NO = "";
        }
    }

    public class ETransComment
    {
        public string LINE1 { get; set; }

        public ETransComment()
        {
            LINE1 = "";
        }
    }

    public class ETransFile
    {
        public string ATTCH_ID { get; set; }
        public string ATTCH_NAME { get; set; }
        public string ATTCH_VERSION { get; set; }
        public string ATTCH_KND { get; set; }
        /// <summary>
        /// Rebuilt on each read by appending ATTCH_ID, ATTCH_VERSION and ATTCH_KND as query values
        /// after a fixed service address; with the constructor defaults all three values are empty.
        /// </summary>
        public string ATTCH_URL
        {
            get
            {
                return "http://www.university.example/ws/admsrvs/etrans.asmx/downloadMoamlaFile?ATTCH_ID=" + ATTCH_ID + "&ATTCH_VERSION=" + ATTCH_VERSION + "&ATTCH_KND=" + ATTCH_KND;
            }
        }

        public ETransFile()
        {
            ATTCH_ID = ATTCH_NAME = ATTCH_VERSION = ATTCH_KND = "";
        }
    }

    public class ETransProcedure
    {
        public string Procedure_ID { get; set; }
        public string Procedure_Title { get; set; }

        public ETransProcedure()
        {
            Procedure_ID = Procedure_Title = "";
        }
    }

    public class ETransActionResult
    {
        public string ResultID { get; set; }
        public string ResultMessage { get; set; }

        public ETransActionResult()
        {
            ResultID = ResultMessage = "";
        }
    }

    public class ETransEmployee
    {
        public string EMP_NO { get; set; }
        public string FULLNAME { get; set; }
        public string DEPT_NAME_A { get; set; }
        /// <summary>
        /// isSelected here and in the two classes below starts false and is set from outside;
        /// nothing in these classes changes it.
        /// </summary>
        public bool isSelected { get; set; }
    }

    public class ETransManager
    {
        public string EMPLOYEE_NO { get; set; }
        public string Employee_Name { get; set; }
        public bool isSelected { get; set; }
    }

    public class Mangers_AllEmployee
    {
        public string EMP_NO { get; set; }
        public string FULLNAME { get; set; }
        public bool isSelected { get; set; }
    }
}
