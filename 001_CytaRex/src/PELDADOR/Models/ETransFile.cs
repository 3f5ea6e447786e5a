/*
 * Describes a transaction attachment and derives its download address from its identifier, version
 * and kind fields.
 */
namespace PELDADOR.Models
{
    public class ETransFile
    {  
        public string ATTCH_ID { get; set; }
        public string ATTCH_NAME { get; set; }
        public string ATTCH_VERSION { get; set; }
        public string ATTCH_KND { get; set; }
        /// <summary>
        /// Concatenates ATTCH_ID, ATTCH_VERSION and ATTCH_KND into the query string as they stand,
        /// so with the constructor's defaults all three parameters are empty.
        /// </summary>
        public string ATTCH_URL { get {
                return "http://www.university.example/ws/admsrvs/etrans.asmx/downloadMoamlaFile?ATTCH_ID=" + this.ATTCH_ID + "&ATTCH_VERSION=" + this.ATTCH_VERSION + "&ATTCH_KND=" + this.ATTCH_KND;
            } }
        public ETransFile()
        {
            ATTCH_VERSION=ATTCH_KND=ATTCH_NAME= ATTCH_ID = "";
        }
    }

}
