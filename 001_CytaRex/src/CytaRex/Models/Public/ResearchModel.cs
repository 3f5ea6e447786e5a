/*
 * Research entry holding data fields such as Rsrch_TtlA, Rsrch_TtlE, Dr_Name, Research_Date and
 * Research_DateAD next to separate *Label strings; RID is the only int.
 */
namespace CytaRex.Models.Public
{
    public class ResearchModel
    {

        public string TitleLabel { get; set; }
        public string Rsrch_TtlA { get; set; }
        public string Rsrch_TtlE { get; set; }
        public string InfoLabel { get; set; }
        public string Dr_Name { get; set; }
        public string TypeLabel { get; set; }
        public string Type_Name { get; set; }
        public string SiteLabel { get; set; }
        public string YearLabel { get; set; }
        public string Research_Date { get; set; }
        public string Research_DateAD { get; set; }
        public int RID { get; set; }
        public string LANG_ID { get; set; }
        public string ShowLabel { get; set; }
        public string Site_ID { get; set; }
    }

}
