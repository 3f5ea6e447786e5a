/*
 * XML serializer mappings for a dataset reply. The diffgram root holds a wrapped NewDataSet
 * element whose Table children become NewDataSetTable rows, and NewDataSet maps the same Table
 * rows when they form the root with no wrapper. Each row carries account-detail column values as
 * child elements, plus the diffgram id and msdata rowOrder attributes. Every property reads and
 * writes its public backing field directly, with no checks.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace PELDADOR.Models {
	/// <summary>
	/// diffgram is the root of a dataset reply in diffgram xml format
	/// </summary>
	[XmlType(AnonymousType = true, Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1")]
	[XmlRoot(Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1", IsNullable = false)]
	public class diffgram {
		/// <summary>
		/// Stays null when the reply has no NewDataSet element; an element with no Table children
		/// gives an empty array.
		/// </summary>
		public NewDataSetTable[] newDataSetField;

		/// <summary>
		/// Gets or sets the rows of the dataset.
		/// </summary>
		/// <value>The dataset rows.</value>
		[XmlArray(Namespace = "")]
		[XmlArrayItem("Table", IsNullable = false)]
		public NewDataSetTable[] NewDataSet {
			get {
				return newDataSetField;
			}
			set {
				newDataSetField = value;
			}
		}
	}

	/// <summary>
	/// NewDataSetTable is a row of an account detail dataset
	/// </summary>
	[XmlType(AnonymousType = true)]
	public class NewDataSetTable {
		/// <summary>
		/// Unsigned numeric columns: a negative or non-numeric value in the XML text makes
		/// deserialization fail rather than yield zero.
		/// </summary>
		public uint tBRACCD_PIDMField;
		public string tBRACCD_DETAIL_CODEField;
		public string tBRACCD_DESCField;
		public uint tBRACCD_TERM_CODEField;
		/// <summary>
		/// Decimal keeps the amount and balance text exactly as written, without binary
		/// floating-point rounding.
		/// </summary>
		public decimal tBRACCD_AMOUNTField;
		public decimal tBRACCD_BALANCEField;
		/// <summary>
		/// The entry date stays as raw text, so its format is whatever the reply sends.
		/// </summary>
		public string tBRACCD_ENTRY_DATEField;
		public string idField;
		/// <summary>
		/// A byte holds 0 to 255, so a larger rowOrder attribute makes deserialization fail.
		/// </summary>
		public byte rowOrderField;

		public uint TBRACCD_PIDM {
			get {
				return tBRACCD_PIDMField;
			}
			set {
				tBRACCD_PIDMField = value;
			}
		}

		public string TBRACCD_DETAIL_CODE {
			get {
				return tBRACCD_DETAIL_CODEField;
			}
			set {
				tBRACCD_DETAIL_CODEField = value;
			}
		}

		public string TBRACCD_DESC {
			get {
				return tBRACCD_DESCField;
			}
			set {
				tBRACCD_DESCField = value;
			}
		}

		public uint TBRACCD_TERM_CODE {
			get {
				return tBRACCD_TERM_CODEField;
			}
			set {
				tBRACCD_TERM_CODEField = value;
			}
		}

		public decimal TBRACCD_AMOUNT {
			get {
				return tBRACCD_AMOUNTField;
			}
			set {
				tBRACCD_AMOUNTField = value;
			}
		}

		public decimal TBRACCD_BALANCE {
			get {
				return tBRACCD_BALANCEField;
			}
			set {
				tBRACCD_BALANCEField = value;
			}
		}

		public string TBRACCD_ENTRY_DATE {
			get {
				return tBRACCD_ENTRY_DATEField;
			}
			set {
				tBRACCD_ENTRY_DATEField = value;
			}
		}

		[XmlAttribute(Form = XmlSchemaForm.Qualified, Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1")]
		public string id {
			get {
				return idField;
			}
			set {
				idField = value;
			}
		}

		[XmlAttribute(Form = XmlSchemaForm.Qualified, Namespace = "urn:schemas-microsoft-com:xml-msdata")]
		public byte rowOrder {
			get {
				return rowOrderField;
			}
			set {
				rowOrderField = value;
			}
		}
	}

	/// <summary>
	/// NewDataSet holds the rows of a dataset reply
	/// </summary>
	[XmlType(AnonymousType = true)]
	[XmlRoot(Namespace = "", IsNullable = false)]
	public class NewDataSet {
		public NewDataSetTable[] tableField;

		/// <summary>
		/// Unlike diffgram.NewDataSet, there is no wrapper element here: each Table child directly
		/// becomes one array item.
		/// </summary>
		[XmlElement("Table")]
		public NewDataSetTable[] Table {
			get {
				return tableField;
			}
			set {
				tableField = value;
			}
		}
	}
}
