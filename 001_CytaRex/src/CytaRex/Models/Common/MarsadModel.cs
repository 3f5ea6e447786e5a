/*
 * Two flat models. MarsadSaveDataModel is public and every one of its fields is a string,
 * including pass, DeviceID, Location and UserRank; MarsadServicesModel holds a listed entry with
 * Arabic-named text fields.
 */
namespace CytaRex.Models.Common
{
    public class MarsadSaveDataModel
    {
        public string pass { get; set; }
        public string AimBranch { get; set; }
        public string MainCriterion { get; set; }
        public string SubCriterion { get; set; }
        public string Practice { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string ToSiteID { get; set; }
        public string Status { get; set; }
        public string AddedBy { get; set; }
        public string DeviceID { get; set; }
        public string FileTitle { get; set; }
        public string Location { get; set; }
        public string UserRank { get; set; }
    }

    /// <summary>
    /// Has no access modifier, so it is internal and only this assembly can use it.
    /// </summary>
    class MarsadServicesModel
    {
        public string BrancheNameAr { get; set; }
        public string IMG_NAME { get; set; }
        public string MainKpiName { get; set; }
        public string SubKpiName { get; set; }
        public string MainCriterion_NAmeAR { get; set; }
        public string SubCriterion_NAmeAR { get; set; }
        public string Practice { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// ToSiteID_SIteName_AR and UserRank are typed object here, while UserRank is a string in
        /// MarsadSaveDataModel, so values need converting between the two.
        /// </summary>
        public object ToSiteID_SIteName_AR { get; set; }
        public string Status_StatusName_AR { get; set; }
        public string SendDate { get; set; }
        public string AddedBy { get; set; }
        public string FileTitle { get; set; }
        public object UserRank { get; set; }
        public string Location { get; set; }
    }
}
