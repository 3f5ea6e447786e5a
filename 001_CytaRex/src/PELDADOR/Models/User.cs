using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace PELDADOR.Models {
	/// <summary>
	/// User is a model for Users,
	/// containes info about users and helping method
	/// </summary>
	public class User {
		/// <summary>
		/// Maximum length of the first part of the Emirates ID number
		/// </summary>
		public const int EMIRATES_ID1_MAX_LENGTH = 3;
		/// <summary>
		/// Maximum length of the second part of the Emirates ID number
		/// </summary>
		public const int EMIRATES_ID2_MAX_LENGTH = 4;
		/// <summary>
		/// Maximum length of the third part of the Emirates ID number
		/// </summary>
		public const int EMIRATES_ID3_MAX_LENGTH = 7;
		/// <summary>
		/// Maximum length of the fourth part of the Emirates ID number
		/// </summary>
		public const int EMIRATES_ID4_MAX_LENGTH = 1;
		/// <summary>
		/// Emirates ID length
		/// </summary>
		public const int EMIRATES_ID_LENGTH = 15;


		/// <summary>
		/// The user email
		/// </summary>
		[JsonProperty("email")]
		public string Email { get; set; }

		/// <summary>
		/// The user first name
		/// </summary>
		[JsonProperty("firstName")]
		public string FirstName { get; set; }

		/// <summary>
		/// The user last name
		/// </summary>
		[JsonProperty("lastName")]
		public string LastName { get; set; }

		/// <summary>
		/// The user family name
		/// </summary>
		[JsonProperty("familyName")]
		public string FamilyName { get; set; }

		/// <summary>
		/// The user mobile number
		/// </summary>
		[JsonProperty("mobile")]
		public string Mobile { get; set; }

		/// <summary>
		/// The user birth date
		/// </summary>
		[JsonProperty("birthDate")]
		public DateTime? BirthDate { get; set; }

		/// <summary>
		/// The user education
		/// </summary>
		[JsonProperty("education")]
		public string Education { get; set; }

		/// <summary>
		/// The user nationality
		/// </summary>
		[JsonProperty("nationality")]
		public string Nationality { get; set; }

		/// <summary>
		/// The user emirates ID
		/// </summary>
		[JsonProperty("emiratesId")]
		public string EmiratesId { get; set; }

		/// <summary>
		/// The emirates ID expiry date
		/// </summary>
		[JsonProperty("emiratesIdExpirtDate")]
		public DateTime? EmiratesIdExpiryDate { get; set; }

		/// <summary>
		/// The user union number
		/// </summary>
		[JsonProperty("unionNumber")]
		public string UnionNumber { get; set; }

		/// <summary>
		/// The user occupation
		/// </summary>
		[JsonProperty("occupation")]
		public string Occupation { get; set; }

		/// <summary>
		/// The user password hint
		/// </summary>
		[JsonProperty("passwordHint")]
		public string PasswordHint { get; set; }

		/// <summary>
		/// The user preferred language
		/// </summary>
		[JsonProperty("preferredLanguage")]
		public string PreferredLanguage { get; set; }

		/// <summary>
		/// Sometime we need to put the user token with the object for managing issues
		/// </summary>
		[JsonIgnore]
		public string Token { get; set; }

		/// <summary>
		/// The first three characters of the mobile number represents the mobile operator code
		/// </summary>
		/// <value>The mobile prefix.</value>
		[JsonIgnore]
		public string MobilePrefix => Mobile.Substring(0, 3);

		/// <summary>
		/// The rest of the mobile number apart from the operator code
		/// </summary>
		/// <value>The mobile number.</value>
		[JsonIgnore]
		public string MobileNumber => Mobile.Substring(3);

		/// <summary>
		/// The first part of the user emirates ID number, if the emirates ID is valid
		/// </summary>
		/// <value>The 1st emirates identifier.</value>
		[JsonIgnore]
		public string EmiratesId1
		{
			get
			{
				// The four parts are cut only from an ID of exactly 15 characters; any other
				// length, null or empty gives null for every part, so callers never see a partial
				// split.
				if (!string.IsNullOrEmpty
						(EmiratesId)
					&& EmiratesId.Length == EMIRATES_ID_LENGTH)
					return EmiratesId.Substring(0, EMIRATES_ID1_MAX_LENGTH);

				// Null here is sent as a null "eidPart" value by GetUserAsJson rather than
				// omitted.
				return null;
			}
		}

		/// <summary>
		/// The second part of the user emirates ID number, if the emirates ID is valid
		/// </summary>
		/// <value>The 2nd emirates identifier.</value>
		[JsonIgnore]
		public string EmiratesId2
		{
			get
			{
				// Characters 3 to 6, the four after the first part; for "123456789012345" this
				// returns "4567".
				if (!string.IsNullOrEmpty
						(EmiratesId)
					&& EmiratesId.Length == EMIRATES_ID_LENGTH)
					return EmiratesId.Substring(3, EMIRATES_ID2_MAX_LENGTH);

				return null;
			}
		}

		/// <summary>
		/// The third part of the user emirates ID number, if the emirates ID is valid
		/// </summary>
		/// <value>The 3rd emirates identifier.</value>
		[JsonIgnore]
		public string EmiratesId3
		{
			get
			{
				// Characters 7 to 13, seven long; for "123456789012345" this returns "8901234".
				if (!string.IsNullOrEmpty
						(EmiratesId)
					  && EmiratesId.Length == EMIRATES_ID_LENGTH)
					return EmiratesId.Substring(7, EMIRATES_ID3_MAX_LENGTH);

				return null;
			}
		}

		/// <summary>
		/// The fourth part of the user emirates ID number, if the emirates ID is valid
		/// </summary>
		/// <value>The 4th emirates identifier.</value>
		[JsonIgnore]
		public string EmiratesId4
		{
			get
			{
				// The last character, index 14; the four parts have lengths 3 + 4 + 7 + 1 = 15,
				// matching EMIRATES_ID_LENGTH, so together they cover the whole ID with no gap or
				// overlap.
				if (!string.IsNullOrEmpty
						(EmiratesId)
				   && EmiratesId.Length == EMIRATES_ID_LENGTH)
					return EmiratesId.Substring(14, EMIRATES_ID4_MAX_LENGTH);

				return null;
			}
		}

		/// <summary>
		/// Serialize the user object to json with specific password in the parameter
		/// </summary>
		/// <returns>The user as json async.</returns>
		/// <param name="password">Password.</param>
		public async Task<string>
		GetUserAsJson(string password)
		{
			// The payload is wrapped as {"user": {...}}, so the outer dictionary only ever holds
			// the "user" key.
			Dictionary<string, object> userObj = new Dictionary
			   <string, object>();

			Dictionary<string, object>
			user = new Dictionary<string, object>();

			user.Add("email", Email);
			// The password is passed in rather than stored on the model, so it only exists in this
			// payload.
			user.Add("password", password);
			user.Add("firstName", FirstName);
			user.Add("lastName", LastName);
			user.Add("familyName", FamilyName);
			// MobilePrefix and the Substring below both need Mobile to be at least 3 characters; a
			// null or shorter Mobile throws here before any JSON is built.
			user.Add("opCode", MobilePrefix);
			// For a Mobile of "0501234567", opCode is "050" and mobile is "1234567".
			user.Add("mobile", Mobile.Substring(3));

			// Without a birth date the three dob keys are left out entirely instead of being sent
			// as null.
			if (BirthDate.HasValue)
			{
				// These use the current culture, while the expiry date parts below use the
				// invariant culture.
				user.Add("dobDay", BirthDate.Value.Day.ToString());
				user.Add("dobMonth",
				 BirthDate.Value.Month.ToString());
				user.Add("dobYear", BirthDate.Value.Year.ToString());
			}

			user.Add("education", Education);
			user.Add("nationality", Nationality);
			user.Add("passwordHint", PasswordHint);
			user.Add("occupation", Occupation);
			user.Add("unionNo", UnionNumber);
			// Each part is null when EmiratesId is not exactly 15 characters, and is then
			// serialized as null.
			user.Add("eidPart1", EmiratesId1);
			user.Add("eidPart2", EmiratesId2);
			user.Add("eidPart3", EmiratesId3);
			user.Add("eidPart4", EmiratesId4);

			// As with the birth date, the expiry keys are sent only when a date is set; the "eeid"
			// key prefix is what the server reads.
			if (EmiratesIdExpiryDate.HasValue)
			{
				user.Add("eeidDay",
						 EmiratesIdExpiryDate.Value
						 .Day.ToString(CultureInfo.InvariantCulture));

				user.Add("eeidMonth",
						 EmiratesIdExpiryDate.Value
						 .Month.ToString(CultureInfo.InvariantCulture));

				user.Add("eeidYear",
						 EmiratesIdExpiryDate.Value
						 .Year.ToString(CultureInfo.InvariantCulture));
			}

			user.Add("preferredLanguage", PreferredLanguage);

			// Adding a second "user" key would throw, as Dictionary.Add rejects duplicates.
			userObj.Add("user", user);

			// Serialization runs on a separate task so the calling thread is not blocked while the
			// JSON is built.
			return await Task.Factory.StartNew(() =>
			{
				return JsonConvert
					.SerializeObject(userObj);
			});

		}

		/// <summary>
		/// get the user object as json object to send to the server 
		/// on updateUser web service
		/// </summary>
		public async Task<string>
		GetUpdateUserJsonObject()
		{
			// The update payload leaves out email, password, password hint and all Emirates ID
			// fields, so these cannot be changed through this call.
			Dictionary<string, object>
			userObj = new Dictionary<string, object>();
			Dictionary<string, object>
			user = new Dictionary<string, object>();

			user.Add("firstName", FirstName);
			user.Add("lastName", LastName);
			user.Add("familyName", FamilyName);
			user.Add("opCode", MobilePrefix);
			// Same 3-character split of Mobile as in GetUserAsJson, with the same requirement that
			// Mobile holds at least 3 characters.
			user.Add("mobile", Mobile.Substring(3));

			if (BirthDate.HasValue)
			{
				user.Add("dobDay", BirthDate.Value.Day.ToString());
				user.Add("dobMonth",
				 BirthDate.Value.Month.ToString());
				user.Add("dobYear", BirthDate.Value.Year.ToString());
			}

			user.Add("education", Education);
			user.Add("nationality", Nationality);
			user.Add("occupation", Occupation);
			user.Add("unionNo", UnionNumber);
			user.Add("preferredLanguage", PreferredLanguage);

			userObj.Add("user", user);

			return await Task.Factory.StartNew(() =>
			{
				return JsonConvert.SerializeObject
					(userObj);
			});
		}
	}
}
