/*
 * A flat row model that Json.NET fills from web service replies of many kinds, such as student
 * profile, message, contact, task, FAQ and service rows. A row gets values only for the keys its
 * reply carries. Every other member keeps its default of null, zero, false or the minimum
 * DateTime. Attributes rename some reply keys and the rest match by property name; UX_SENDER is
 * the one member computed from others.
 */
using System;
using Newtonsoft.Json;

namespace PELDADOR.Models {
	/// <summary>
	/// Table is a general row model that serialize web service response
	/// </summary>
	public class Table {
		/// <summary>
		/// The reply key STUDENT_ID lands in the property named id, and serializing a row writes it
		/// back under STUDENT_ID, so the attribute texts, not the property names, must match the
		/// service.
		/// </summary>
		[JsonProperty("STUDENT_ID")]
		public string id { get; set; }

		[JsonProperty("STUDENT_NAME")]
		public string name { get; set; }

		[JsonProperty("COLLEGE_NAME")]
		public string collageName { get; set; }

		[JsonProperty("CAMPUS_NAME")]
		public string campusName { get; set; }

		[JsonProperty("MAJOR_NAME")]
		public string majorName { get; set; }

		[JsonProperty("DEPARTMENT_NAME")]
		public string departmentName { get; set; }

		[JsonProperty("STUDY_TYPE")]
		public string studyType { get; set; }

		/// <summary>
		/// The key text must match the reply exactly as spelled here, including STUDY_LEVE; any
		/// other spelling leaves studyLevel null unless the reply changes too.
		/// </summary>
		[JsonProperty("STUDY_LEVE")]
		public string studyLevel { get; set; }

		[JsonProperty("STUDENT_STATUS")]
		public string studentStatus { get; set; }

		[JsonProperty("GENDER")]
		public string gender { get; set; }

		[JsonProperty("STUDENT_NAME_EN")]
		public string nameEn { get; set; }

		[JsonProperty("COLLEGE_NAME_EN")]
		public string collageNameEn { get; set; }

		[JsonProperty("CAMPUS_NAME_EN")]
		public string campusNameEn { get; set; }

		[JsonProperty("MAJOR_NAME_EN")]
		public string majorNameEn { get; set; }

		[JsonProperty("DEPARTMENT_NAME_EN")]
		public string departmentNameEn { get; set; }

		[JsonProperty("STUDY_TYPE_EN")]
		public string studyTypeEn { get; set; }

		[JsonProperty("STUDY_LEVE_EN")]
		public string studyLevelEn { get; set; }

		[JsonProperty("STUDENT_STATUS_EN")]
		public string studentStatusEn { get; set; }

		[JsonProperty("GENDER_EN")]
		public string genderEn { get; set; }

		[JsonProperty("GPA")]
		public string GPA { get; set; }

		[JsonProperty("ATTEMPTED_HOURS")]
		public string attemptedHours { get; set; }

		[JsonProperty("EARNED_HOURS")]
		public string earnedHours { get; set; }

		[JsonProperty("STUDENT_IDENTITY")]
		public string studentIdentity { get; set; }

		[JsonProperty("REGISTRATION_STATUS")]
		public string registrationStatus { get; set; }

		[JsonProperty("NEW_STATUS_TEXT")]
		public string newStatusText { get; set; }

		[JsonProperty("STUDENT_EMAIL")]
		public string studentEmail { get; set; }

		/// <summary>
		/// Value-typed members such as this double cannot take a JSON null. A null under this key
		/// makes Json.NET throw instead of storing zero, while a missing key leaves 0.
		/// </summary>
		[JsonProperty("NEW_STATUS_VAL")]
		public double newStatusVal { get; set; }

		/// <summary>
		/// Typed as object, so it receives whatever Json.NET builds for the token: a JSON object or
		/// array becomes a JToken, a scalar becomes a primitive, and null stays null. Callers must
		/// check the runtime type.
		/// </summary>
		[JsonProperty("STDImage")]
		public object STDImage { get; set; }

		/// <summary>
		/// Members without an attribute match reply keys by their own name. Json.NET tries an
		/// exact-case match first and then ignores case, so a key such as sent_date would still
		/// fill Sent_Date.
		/// </summary>
		public bool IsSectionMsg { get; set; }
		public int Msg_ID { get; set; }
		public string Msg_Type { get; set; }
		public string COURSE { get; set; }
		public string SECTION { get; set; }
		public string MSG { get; set; }
		public bool Status { get; set; }
		public string Sent_Date { get; set; }
		public string SENDER_NAME { get; set; }
		public string Sender_Type_Text { get; set; }
		public string Sender_Color { get; set; }
		public string Text_Type { get; set; }
		public int Msg_Order { get; set; }
		public string SENDER_TYPE { get; set; }
		public string msgcount { get; set; }
		public string Background { get; set; }
		public string msgIcon { get; set; }
		public bool isCommunicationMsg { get; set; }
		public string Recipient_Name { get; set; }
		public bool hasRecipient_NameData { get; set; }

		/// <summary>
		/// NAME here and Name further down differ only in case. A key NAME fills this one and a key
		/// Name fills the other, because the exact-case match wins. The same holds for EMAIL and
		/// Email, STATUS and Status, and DESCRIPTION and Description.
		/// </summary>
		public string NAME { get; set; }
		public string DEC_NO { get; set; }
		public string EMP_NO { get; set; }
		public string CURR_ADD_COUNTRY { get; set; }
		public string CITY { get; set; }
		public string NEIGHBORHOOD { get; set; }
		public string STREET { get; set; }
		public string PHONENO { get; set; }
		public string MOBILENO { get; set; }
		public string ALTEMAIL { get; set; }
		public string WORKPHONE { get; set; }
		public string EMAIL { get; set; }

		public string VAC_START_DATE { get; set; }
		public string VAC_END_DATE { get; set; }
		/// <summary>
		/// These values are doubles, so fractional values such as 1.5 come through unrounded.
		/// </summary>
		public double EMRG_VAC_BY_YEAR { get; set; }
		public double VAC_PERIOD { get; set; }
		public string STATUS { get; set; }
		public string STATUS_TEXT { get; set; }
		public string CREATE_DATE { get; set; }

		/// <summary>
		/// The reply key id fills MarzID, not the property named id, which takes STUDENT_ID
		/// instead.
		/// </summary>
		[JsonProperty("id")]
		public string MarzID { get; set; }

		public string Title { get; set; }
		public string Task { get; set; }
		/// <summary>
		/// completed (double) and Completed (string) share a name up to case: a key completed fills
		/// the double and a key Completed fills the string.
		/// </summary>
		public double completed { get; set; }
		public int ItemStatus { get; set; }
		public string EStartDate { get; set; }
		public string EEndDate { get; set; }
		public string TypeName { get; set; }
		public string Iname { get; set; }
		public string Completed { get; set; }
		public double Weight { get; set; }
		public int NoOfDepend { get; set; }
		public double UsedDistWeight { get; set; }
		public string ItemStatusName { get; set; }
		public string AStartDate { get; set; }
		/// <summary>
		/// Object keeps whatever token arrives, so this value may be text, null or another JSON
		/// value.
		/// </summary>
		public object AEndDate { get; set; }
		public string error { get; set; }

		public string CID { get; set; }
		public string C_NAME { get; set; }
		public string Site_ID { get; set; }
		public string Site_Name { get; set; }
		public string PSite_ID { get; set; }
		public int SUBS { get; set; }
		public string SDomain { get; set; }

		public string Name { get; set; }
		public string Telephone { get; set; }
		public string Email { get; set; }
		public string ImgLink { get; set; }
		/// <summary>
		/// Json.NET turns a string under this key into a Uri; a null value leaves it null.
		/// </summary>
		public Uri ContactImageURI { get; set; }
		public bool ContactHasDefaultImage { get; set; }
		public bool ContactHasServerImage { get; set; }
		/// <summary>
		/// site_id and Site_name match Site_ID and Site_Name above except in case, and each reply
		/// key fills the member with the exact same casing.
		/// </summary>
		public string site_id { get; set; }
		public string Site_name { get; set; }
		public int Column1 { get; set; }

		public string faq_qus { get; set; }
		public string group_name { get; set; }
		public string catogary { get; set; }
		public int faq_id { get; set; }
		public string faq_anws { get; set; }

		public string DEPT_NAME { get; set; }
		public string SECT_NAME { get; set; }
		public string UX_DATE { get; set; }
		/// <summary>
		/// SERVICEID and ServiceID below also differ only in case, with exact-case matching
		/// choosing which one a key fills.
		/// </summary>
		public int SERVICEID { get; set; }
		public string USERRECIEVERNO { get; set; }
		public string SERVICEWFDATE { get; set; }
		public object NOTES { get; set; }
		public string DESCRIPTION { get; set; }
		public string DESCRIPTIONFORM { get; set; }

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

		public int ID { get; set; }
		public string UserName { get; set; }
		public string DeviceID { get; set; }
		public string DeviceName { get; set; }
		public string LastLoginDate { get; set; }
		public string BrancheNameAr { get; set; }
		public string IMG_NAME { get; set; }

		public string MainKpiName { get; set; }
		public string SubKpiName { get; set; }
		public string MainCriterion_NAmeAR { get; set; }
		public string SubCriterion_NAmeAR { get; set; }
		public string Practice { get; set; }
		public string Description { get; set; }
		public object ToSiteID_SIteName_AR { get; set; }
		public string Status_StatusName_AR { get; set; }
		/// <summary>
		/// Json.NET parses an ISO-style date string into this DateTime. A null value throws, and a
		/// missing key leaves DateTime.MinValue.
		/// </summary>
		public DateTime SendDate { get; set; }
		public string AddedBy { get; set; }
		public string FileTitle { get; set; }
		public object UserRank { get; set; }
		public string Location { get; set; }

		public string g_no { get; set; }
		public string g_date { get; set; }
		public string g_title { get; set; }
		public string g_Serial { get; set; }
		public string t_Serial { get; set; }
		public string t_no { get; set; }
		public string t_date { get; set; }
		public string t_title { get; set; }
		public string Content { get; set; }
		public string Added_Date { get; set; }
		public object Last_Modified { get; set; }

		public int ServiceID { get; set; }
		public string ServiceName { get; set; }
		public string ServicePage { get; set; }
		public bool ServiceStatus { get; set; }
		public int ServiceTypeID { get; set; }
		public object APP_ID { get; set; }

		public string U_YEAR { get; set; }
		public string DEPT_CODE { get; set; }
		public string U_NO { get; set; }
		public string TRANS_NO { get; set; }
		public string DEPT_CODE0 { get; set; }
		public string SECT_CODE0 { get; set; }
		public string UX_SENDER_FIRST { get; set; }
		public string UX_NOTES { get; set; }
		public string UX_ATTACH { get; set; }
		public string U_SUBJ { get; set; }
		public string U_STATUS { get; set; }
		public string DEPT_CODE1 { get; set; }
		public string SECT_CODE1 { get; set; }
		public string UM_RECEIVER_FIRST { get; set; }
		public string UM_DATE { get; set; }
		public string UM_NOTE { get; set; }
		public string UX_SENDER_FATHER { get; set; }
		public string UX_SENDER_GFATHER { get; set; }
		public string UX_SENDER_FAMILY { get; set; }
		public string UX_SENDER_NUM { get; set; }
		public string UM_RECEIVER_FATHER { get; set; }
		public string UM_RECEIVER_GFATHE { get; set; }
		public string UM_RECEIVER_FAMILY { get; set; }
		public string UM_RECEIVER_NUM { get; set; }
		public string U_PROCE { get; set; }
		public string UX_USER { get; set; }
		public string UM_USER { get; set; }
		public string UX_USER_MANG { get; set; }
		public string UM_USER_MANG { get; set; }
		public string UX_LAST_DATE { get; set; }
		public string UX_LAST_TIME { get; set; }
		public string UM_LAST_DATE { get; set; }
		public string UM_LAST_TIME { get; set; }
		public string UX_TERM_ID { get; set; }
		public string UX_STATUS { get; set; }
		public string UX_TYPE { get; set; }
		public string UX_REMARK { get; set; }
		public string UM_RFLAG { get; set; }
		public string UM_FDATCLM { get; set; }
		public string UM_LDATCLM { get; set; }

		/// <summary>
		/// The full name of the sender
		/// </summary>
		/// <value>The sender name.</value>
		public string UX_SENDER {
			// Joins the four sender name parts, each trimmed, with single spaces between them.
			// With parts " A ", "B", "" and "C" the result is "A B  C", keeping a double space for
			// the empty part. Any null part throws NullReferenceException, and because Json.NET
			// serialization reads public getters, serializing a row whose parts are unset throws
			// the same way.
			get {
				return UX_SENDER_FIRST.Trim() + " " + UX_SENDER_FATHER.Trim() + " "
					+ UX_SENDER_GFATHER.Trim() + " " + UX_SENDER_FAMILY.Trim();
			}
		}

		public string REQUEST_ID { get; set; }
		public string REQ_MESSAGE { get; set; }
		public string MESSAGE_DATE { get; set; }
		public string MESSAGE_TIME { get; set; }
		public object REPLY_DATE { get; set; }
		public object REPLY_TIME { get; set; }
		public string MESSAGE_STATUS { get; set; }
		public string ATTENDNACE_ID { get; set; }
		public string ID2 { get; set; }
		public string OD3 { get; set; }

		/// <summary>
		/// These IDs are ints, so a JSON null under these keys fails deserialization, while a
		/// missing key gives 0.
		/// </summary>
		public int MRULES_ID { get; set; }
		public string MRULES_NAME { get; set; }
		public int SRULES_ID { get; set; }
		public string SRULES_NAME { get; set; }
	}
}
