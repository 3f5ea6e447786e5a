using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace PELDADOR.Models {
	//------------------------- DoctorInfo  ----------------------------
	/// <summary>
	/// DoctorInfo model contains information of the doctor
	/// </summary>
	public class DoctorInfo {
		/// <summary>
		/// The doctor ID
		/// </summary>
		/// <value>The doctor identifier.</value>
		public string DOCTOR_ID { get; set; }

		/// <summary>
		/// The doctor name
		/// </summary>
		/// <value>The name of the doctor.</value>
		public string DOCTOR_NAME { get; set; }

		/// <summary>
		/// The current term text
		/// </summary>
		/// <value>The term text.</value>
		public string TERM_TEXT { get; set; }
	}

	/*---------------------------- base schedule ---------------*/

	/// <summary>
	/// StudentSchedule is the schedule of a student
	/// </summary>
	public class StudentSchedule : Schedule {
		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		public StudentSchedule() { }
	}

	//------------------------- RootObjectArray -------------
	/// <summary>
	/// RootObjectArray is general model that serialize web service response 
	/// </summary>
	public class RootObjectArray {
		/// <summary>
		/// Gets or sets the root object array.
		/// </summary>
		/// <value>The root object array.</value>
		public List<RootObject>
			rootObjectArray { get; set; }
	}

	//------------------------- RootObject ------------
	/// <summary>
	/// RootObject is general model that serialize web service response 
	/// </summary>
	public class RootObject {

		/// <summary>
		/// Gets or sets the table.
		/// </summary>
		/// <value>The table.</value>
		public List<Table> Table { get; set; }

		/// <summary>
		/// Gets or sets the student schedule.
		/// </summary>
		/// <value>The student schedule.</value>
		public List<StudentSchedule>
			studentSchedule { get; set; }

		/// <summary>
		/// Gets or sets the doctor schedule.
		/// </summary>
		/// <value>The doctor schedule.</value>
		public List<CytaRex.Models.DoctorSchedule>
			doctorSchedule { get; set; }

		/// <summary>
		/// Gets or sets the doctor info.
		/// </summary>
		/// <value>The doctor info.</value>
		public List<DoctorInfo> DoctorInfo { get; set; }

		/// <summary>
		/// Gets or sets the student trans terms.
		/// </summary>
		/// <value>The student trans terms.</value>
		public List<StudentTransTerm>
			StudentTransTerms { get; set; }

		/// <summary>
		/// Gets or sets the student info.
		/// </summary>
		/// <value>The student info.</value>
		public List<StudentInfo>
			StudentInfo { get; set; }

		/// <summary>
		/// Gets or sets the student transcript.
		/// </summary>
		/// <value>The student transcript.</value>
		public List<StudentTranscript>
			studentTranscript { get; set; }

		/// <summary>
		/// Gets or sets the section students.
		/// </summary>
		/// <value>The section students.</value>
		public List<SectionStudent>
			SectionStudents { get; set; }

		/// <summary>
		/// Gets or sets the section info.
		/// </summary>
		/// <value>The section info.</value>
		public List<SectionInfo>
			SectionInfo { get; set; }
	}

	/*------- section student ------------------*/

	/// <summary>
	/// SectionStudent model to retrieve students on particular doctor section
	/// it contains student information 
	/// </summary>
	public class SectionStudent {

		/// <summary>
		/// Gets or sets the message.
		/// </summary>
		/// <value>The message.</value>
		public string MSG { get; set; }

		/// <summary>
		/// Gets or sets the student identifier.
		/// </summary>
		/// <value>The student identifier.</value>
		public string STUDENT_ID { get; set; }

		/// <summary>
		/// Gets or sets the name of the student.
		/// </summary>
		/// <value>The name of the student.</value>
		public string STUDENT_NAME { get; set; }
	}

	//-------------------------- SectionInfo ------------/
	/// <summary>
	/// model to retrieve information about particular section 
	/// that assigned to doctor
	/// </summary>
	public class SectionInfo {

		/// <summary>
		/// Gets or sets the course.
		/// </summary>
		/// <value>The course.</value>
		public string COURSE { get; set; }

		/// <summary>
		/// Gets or sets the section.
		/// </summary>
		/// <value>The section.</value>
		public string SECTION { get; set; }

		/// <summary>
		/// Gets or sets the term text.
		/// </summary>
		/// <value>The term text.</value>
		public string TERM_TEXT { get; set; }

		/// <summary>
		/// Gets or sets the crn.
		/// </summary>
		/// <value>The crn.</value>
		public string CRN { get; set; }
	}

	//-------------- model for Student attendance -----

	/// <summary>
	/// StudentCourseAttendanceItem
	/// </summary>
	public class StudentCourseAttendanceItem {

		/// <summary>
		/// attendance status code
		/// </summary>
		string attend_status_code;

		/// <summary>
		/// date of the session
		/// </summary>
		/// <value>The session date.</value>
		public DateTime SESSION_DATE { get; set; }

		/// <summary>
		/// attendance status name
		/// </summary>
		/// <value>The attend status name.</value>
		public string ATTEND_STATUS_NAME { get; set; }

		/// <summary>
		/// start time of the session
		/// </summary>
		/// <value>The session start time.</value>
		public string SESSION_START_TIME { get; set; }

		/// <summary>
		/// end time of the session
		/// </summary>
		/// <value>The session end time.</value>
		public string SESSION_END_TIME { get; set; }

		/// <summary>
		/// course code
		/// </summary>
		/// <value>The course.</value>
		public string COURSE { get; set; }

		/// <summary>
		/// used to mark column on attendance screen,
		/// attendance status is : present 
		/// </summary>
		/// <value>The present status.</value>
		public string PresentStatus { get; set; }

		/// <summary>
		/// used to mark column on attendance screen,
		/// attendance status is : absent
		/// </summary>
		/// <value>The not present status.</value>
		public string NotPresentStatus { get; set; }

		/// <summary>
		/// attendance status code:
		///'PR'    : present
		///'AB'    : absent
		///'SM'    : sick with medical note
		///'SN'    : sick withoute medical note
		/// </summary>
		/// <value>The attend status code.</value>
		public string ATTEND_STATUS_CODE {
			get {
				return attend_status_code;
			}
			set {
				attend_status_code = value;
				// Null or empty leaves PresentStatus and NotPresentStatus as they were, so the
				// constructor's empty strings stay until a real code is set.
				if (attend_status_code != null &&
					attend_status_code != "")
					if (attend_status_code == "PR") {
						// The flags are the strings "True" and "False", not booleans, and the two
						// are always opposite once a code is set.
						PresentStatus = "True";
						NotPresentStatus = "False";
					} else {
						PresentStatus = "False";
						NotPresentStatus = "True";
					}
			}
		}

		/// <summary>
		/// Initializes a new instance of the class with empty texts.
		/// </summary>
		public StudentCourseAttendanceItem() {
			// The status flags are cleared before the code is set, because setting an empty code
			// does not touch them.
			NotPresentStatus = "";
			PresentStatus = "";
			ATTEND_STATUS_CODE = "";
			COURSE = "";
			SESSION_END_TIME = "";
			SESSION_START_TIME = "";
			ATTEND_STATUS_NAME = "";
		}

	}

	/// <summary>
	/// StudentCourseAttendance is a model represent student course attendance
	/// </summary>
	public class StudentCourseAttendance {

		/// <summary>
		/// array of the StudentCourseAttendanceItem 
		/// </summary>
		/// <value>The items.</value>
		public List<StudentCourseAttendanceItem>
			Items { get; set; }

		/// <summary>
		/// course code
		/// </summary>
		/// <value>The course.</value>
		public string Course { get; set; }

		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		public StudentCourseAttendance() {
			// Items starts as an empty list so callers can add to it without a null check.
			Items = new List
			   <StudentCourseAttendanceItem>();
			Course = "";
		}
	}

	/// <summary>
	/// StudentAttendanceScheduleItem
	/// </summary>
	public class StudentAttendanceScheduleItem {

		/// <summary>
		/// course code
		/// </summary>
		/// <value>The course.</value>
		public string COURSE { get; set; }

		/// <summary>
		/// section no
		/// </summary>
		/// <value>The section.</value>
		public string SECTION { get; set; }

		/// <summary>
		/// course title
		/// </summary>
		/// <value>The title.</value>
		public string TITLE { get; set; }

		/// <summary>
		/// term code: 
		///ex : for FALL 2017-2018 is : "201810"
		/// </summary>
		/// <value>The term code.</value>
		public string TERM_CODE { get; set; }

		/// <summary>
		/// session code: A, B, C, M, T, W, H 
		/// </summary>
		/// <value>The item code.</value>
		public string ITEM_CODE { get; set; }

		/// <summary>
		/// Initializes a new instance of the class with empty texts.
		/// </summary>
		public StudentAttendanceScheduleItem() {
			// Every text starts empty rather than null so the values can be bound or compared
			// without null checks.
			ITEM_CODE = "";
			TERM_CODE = "";
			TITLE = "";
			SECTION = "";
			COURSE = "";
		}
	}

	//-------------------------- my student -----------------

	/// <summary>
	/// StudentInfo is a model that represent student information
	/// </summary>
	public class StudentInfo {

		/// <summary>
		/// student ID
		/// </summary>
		/// <value>The student identifier.</value>
		public string STUDENT_ID { get; set; }

		/// <summary>
		/// student name
		/// </summary>
		/// <value>The name of the student.</value>
		public string STUDENT_NAME { get; set; }

		/// <summary>
		/// student college (faculty)
		/// </summary>
		/// <value>The name of the college.</value>
		public string COLLEGE_NAME { get; set; }

		/// <summary>
		/// student department
		/// </summary>
		/// <value>The name of the department.</value>
		public string DEPARTMENT_NAME { get; set; }

		/// <summary>
		/// student academic status
		/// </summary>
		/// <value>The name of the status.</value>
		public string ACADEMIC_STATUS { get; set; }

		/// <summary>
		/// student total GPA
		/// </summary>
		/// <value>The total GPA.</value>
		public double STUDENT_GPA { get; set; }
	}

	//------------------------ StudentTransTerm -------

	/// <summary>
	/// StudentTransTerm is a  model represent Student transcript description
	/// </summary>
	public class StudentTransTerm {
		/// <summary>
		/// The message.
		/// </summary>
		/// <value>The message.</value>
		public object MSG { get; set; }

		/// <summary>
		/// Gets or sets the term code.
		/// the term code: ex FALL 2017-2018 code 201810
		/// </summary>
		/// <value>The term code.</value>
		public string TERM_CODE { get; set; }

		/// <summary>
		/// Gets or sets the term text.
		/// </summary>
		/// <value>The term text.</value>
		public string TERM_TEXT { get; set; }
	}

	//------------- student transcript -------------
	/// <summary>
	/// StudentTranscript is a model to represent the student transcript
	/// transcript: describe the academic sections completed during 
	/// specific term and it's grad's
	/// </summary>
	public class StudentTranscript {
		/// <summary>
		/// The message.
		/// </summary>
		/// <value>The message.</value>
		public object MSG { get; set; }

		/// <summary>
		/// Gets or sets the course code.
		/// </summary>
		/// <value>The course.</value>
		public string COURSE { get; set; }

		/// <summary>
		/// Gets or sets the grad code.
		/// </summary>
		/// <value>The grde code.</value>
		public string GRDE_CODE { get; set; }

		/// <summary>
		/// Gets or sets the total credit hours.
		/// </summary>
		/// <value>The total credit hours.</value>
		public string TOTAL_CREDIT_HOURS { get; set; }

		/// <summary>
		/// Gets or sets the title of the course.
		/// </summary>
		/// <value>The course title.</value>
		public string COURSE_TITLE { get; set; }
	}
}
