/*
 * Holds a user profile as read from or written to JSON and derives the mobile and ID parts from
 * their stored strings. Two builders put fields into a dictionary nested under a "user" key and
 * serialize it on a background task. Mobile must hold at least three characters before either
 * builder or MobilePrefix is used.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace CytaRex.Models.Common
{
  public class User
  {
    /// <summary>
    /// The part lengths 3 + 4 + 7 + 1 add up to EMIRATES_ID_LENGTH, 15, and the part getters below
    /// slice at fixed offsets that depend on this.
    /// </summary>
    public const int EMIRATES_ID1_MAX_LENGTH = 3;
    public const int EMIRATES_ID2_MAX_LENGTH = 4;
    public const int EMIRATES_ID3_MAX_LENGTH = 7;
    public const int EMIRATES_ID4_MAX_LENGTH = 1;
    public const int EMIRATES_ID_LENGTH = 15;

    [JsonProperty("email")]
    public string Email { get; set; }

    [JsonProperty("firstName")]
    public string FirstName { get; set; }

    [JsonProperty("lastName")]
    public string LastName { get; set; }

    [JsonProperty("familyName")]
    public string FamilyName { get; set; }

    [JsonProperty("mobile")]
    public string Mobile { get; set; }

    [JsonProperty("birthDate")]
    public DateTime? BirthDate { get; set; }

    [JsonProperty("education")]
    public string Education { get; set; }

    [JsonProperty("nationality")]
    public string Nationality { get; set; }

    [JsonProperty("emiratesId")]
    public string EmiratesId { get; set; }

    [JsonProperty("emiratesIdExpirtDate")]
    public DateTime? EmiratesIdExpiryDate { get; set; }

    [JsonProperty("unionNumber")]
    public string UnionNumber { get; set; }

    [JsonProperty("occupation")]
    public string Occupation { get; set; }

    [JsonProperty("passwordHint")]
    public string PasswordHint { get; set; }

    [JsonProperty("preferredLanguage")]
    public string PreferredLanguage { get; set; }

    /// <summary>
    /// Marked JsonIgnore like the derived properties below, so serializing a User writes only the
    /// profile fields.
    /// </summary>
    [JsonIgnore]
    public string Token { get; set; }

    [JsonIgnore]
    public string MobilePrefix
    {
      get
      {
        // A ten-character Mobile gives a three-character prefix here and a seven-character
        // MobileNumber. A null Mobile, or one shorter than three characters, makes Substring
        // throw.
        return $"{this.Mobile.Substring(0, 3)}";
      }
    }

    [JsonIgnore]
    public string MobileNumber 
    { 
      get
      {
        return $"{this.Mobile.Substring(3)}";
      }
    }

    [JsonIgnore]
    public string EmiratesId1
    {
      get
      {
        // Parts are returned only for an ID of exactly 15 characters; a null, empty or
        // other-length ID gives null for all four parts.
        if (!string.IsNullOrEmpty(EmiratesId) && EmiratesId.Length == EMIRATES_ID_LENGTH)
        {
          return EmiratesId.Substring(0, EMIRATES_ID1_MAX_LENGTH);
        }

        return null;
      }
    }

    [JsonIgnore]
    public string EmiratesId2
    {
      get
      {
        if (!string.IsNullOrEmpty(EmiratesId) && EmiratesId.Length == EMIRATES_ID_LENGTH)
        {
          // The offsets are running sums of the lengths (0, 3, 7, 14), so a 15-character ID splits
          // into pieces of 3, 4, 7 and 1 characters.
          return EmiratesId.Substring(3, EMIRATES_ID2_MAX_LENGTH);
        }

        return null;
      }
    }

    [JsonIgnore]
    public string EmiratesId3
    {
      get
      {
        if (!string.IsNullOrEmpty(EmiratesId) && EmiratesId.Length == EMIRATES_ID_LENGTH)
        {
          return EmiratesId.Substring(7, EMIRATES_ID3_MAX_LENGTH);
        }

        return null;
      }
    }

    [JsonIgnore]
    public string EmiratesId4
    {
      get
      {
        if (!string.IsNullOrEmpty(EmiratesId) && EmiratesId.Length == EMIRATES_ID_LENGTH)
        {
          return EmiratesId.Substring(14, EMIRATES_ID4_MAX_LENGTH);
        }

        return null;
      }
    }

    /// <summary>
    /// Unlike the update builder, this body also carries the email, the given password,
    /// passwordHint, the four ID parts and the expiry date.
    /// </summary>
    public async Task<string> GetUserAsJson(string password)
    {
      var userObj = new Dictionary<string, object>
                {
                    {"email", Email},
                    {"password", password},
                    {"firstName", FirstName},
                    {"lastName", LastName},
                    {"familyName", FamilyName},
                    {"opCode", MobilePrefix},
                    {"mobile",   this.Mobile.Substring(3) },
                };


      // Date keys are added only when a date exists, so they are absent rather than null
      // otherwise. The numbers are not padded: a 5 March birth date gives dobDay "5" and dobMonth
      // "3".
      if (this.BirthDate.HasValue)
      {
        userObj.Add("dobDay", this.BirthDate.Value.Day.ToString());
        userObj.Add("dobMonth", this.BirthDate.Value.Month.ToString());
        userObj.Add("dobYear", this.BirthDate.Value.Year.ToString());
      }

      userObj.Add("education", Education);
      userObj.Add("nationality", Nationality);
      userObj.Add("passwordHint", PasswordHint);
      userObj.Add("occupation", Occupation);
      userObj.Add("unionNo", UnionNumber);
      // When EmiratesId is not exactly 15 characters, these four entries hold null and are written
      // as JSON nulls.
      userObj.Add("eidPart1", this.EmiratesId1);
      userObj.Add("eidPart2", this.EmiratesId2);
      userObj.Add("eidPart3", this.EmiratesId3);
      userObj.Add("eidPart4", this.EmiratesId4);

      if (this.EmiratesIdExpiryDate.HasValue)
      {
        // Expiry parts are formatted with the invariant culture and are omitted entirely when no
        // expiry date is set.
        userObj.Add("eeidDay", this.EmiratesIdExpiryDate.Value.Day.ToString(CultureInfo.InvariantCulture));
        userObj.Add("eeidMonth", this.EmiratesIdExpiryDate.Value.Month.ToString(CultureInfo.InvariantCulture));
        userObj.Add("eeidYear", this.EmiratesIdExpiryDate.Value.Year.ToString(CultureInfo.InvariantCulture));
      }

      userObj.Add("preferredLanguage", PreferredLanguage);

      var f = new Dictionary<string, Dictionary<string, object>>
            {
                {"user", userObj}
            };

      // Serialization runs on a task-pool thread through Task.Factory.StartNew and is awaited, so
      // the caller receives the string asynchronously.
      return await Task.Factory.StartNew(() =>
      {
        return JsonConvert.SerializeObject(f);
      });
    }

    /// <summary>
    /// Builds the update body from the same personal fields and the same mobile split, so the same
    /// Mobile length precondition applies.
    /// </summary>
    public async Task<string> GetUpdateUserJsonObject()
    {
      var userObj = new Dictionary<string, object>
                {
                    {"firstName", FirstName},
                    {"lastName", LastName},
                    {"familyName", FamilyName},
                    {"opCode", MobilePrefix},
                    {"mobile",   this.Mobile.Substring(3) },
                };


      if (this.BirthDate.HasValue)
      {
        userObj.Add("dobDay", this.BirthDate.Value.Day.ToString());
        userObj.Add("dobMonth", this.BirthDate.Value.Month.ToString());
        userObj.Add("dobYear", this.BirthDate.Value.Year.ToString());
      }

      userObj.Add("education", Education);
      userObj.Add("nationality", Nationality);
      userObj.Add("occupation", Occupation);
      userObj.Add("unionNo", UnionNumber);
      userObj.Add("preferredLanguage", PreferredLanguage);

      var f = new Dictionary<string, Dictionary<string, object>>
            {
                {"user", userObj}
            };

      return await Task.Factory.StartNew(() =>
      {
        return JsonConvert.SerializeObject(f);
      });
    }
  }
}
