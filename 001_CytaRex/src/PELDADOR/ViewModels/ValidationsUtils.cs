/*
 * Gathers validation limits as public constants and compiled patterns as static regexes, plus
 * GetRequiredDocs, which turns text broken up with br tags into one trimmed line per non-blank
 * entry.
 */
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace PELDADOR.ViewModels
{
	public class ValidationsUtils
	{
		// field lengths
		public const int MAX_MOBILE_LENGTH = 7;

		public static Regex EMIRATES_ID_REGEX = new Regex("[a-zA-Z0-9]{15}$");
		public static Regex CASE_NUMBER_REGEX = new Regex("[0-9]{6}$");
		/// <summary>
		/// Anchored at both ends: at least one letter, only letters and digits, digits allowed
		/// before the first letter, so "12ab" matches and "1234" does not.
		/// </summary>
		public static Regex PASSWORD_REGEX = new Regex(@"^\d*[a-zA-Z][a-zA-Z0-9]*$");

		public const string INVALID_NATIONALITY_ID = "-1";

		public const int MIN_NAME_LENGTH = 2;
		public const int MIN_PASSWORD_LENGTH = 8;
		public const int MIN_CASE_NUMBER_LENGTH = 6;
		public const int MAX_CASE_NUMBER_LENGTH = 6;
		public const int MAX_INTERVIEW_REASON_LENGTH = 4000;
		public const int MAX_Name_LENGTH = 100;
		public const int MAX_ProcurationNumber_LENGTH = 10;
		/// <summary>
		/// Evaluates to 2,000,000 bytes, counted in decimal thousands rather than 1024s.
		/// </summary>
		public const long MAX_IMAGE_SIZE = (2 * 1000 * 1000);
		public const int MAX_SERVICE_REQUEST_TEXT_ENTRY = 255;
		public const int MAX_SPONSORED_PERSON_LENGHT = 100;
		public const int MAX_CASE_EXPIRATION_CAUSE_LENGTH = 256;
		public const int MAX_PASSPORT_NUMBER_LENGTH = 50;
		public const int MAX_POSTPONE_REASON_ENTRY = 100;
		public const int MAX_MOBILE_ENTRY = 10;
		public const int MAX_ADDRESS_ENTRY = 255;
		public const int MAX_DEPOSITTYPE_LENGTH = 100;
		public const int MAX_DESCRIPTION_LENGTH = 100;
		public const int MAX_APPLY_DELAY_REASON_LENGHT = 1000;
		public const int MAX_ENTRY_LENGTH_100 = 100;
		public const int MAX_FINE_AMOUNT_NUMBER_LENGTH_100 = 10;// 2 spaces for decimal
		public const int MAX_INSTALLMENT_AMOUNT_NUMBER_LENGTH = 10;// 2 spaces for decimal
		public const int MAX_PHONE_ENTRY = 7;
		public const int MAX_PROSECUTOR_ID_LENGTH = 10;
		public const int MAX_APPEAL_DAYS = 15;
		public const long MAX_ATTACHMENTS_SIZE = (10000000);//10 Mega
		public static string GetRequiredDocs(string docs)
		{
			string result = null;
			try
			{
				// Pairs of br tags, or a br after a newline, become newlines; at any position the
				// plain "<br><br>" branch matches before the variant that takes trailing
				// whitespace, so that whitespace stays and is trimmed later.
				result = Regex.Replace(docs, @"\n<br>|<br><br>|<br><br>\s+|\s+<br><br>\s+", Environment.NewLine);
				result = Regex.Replace(result, @"\t", ""); // replace tab to empty
				result = Regex.Replace(result, @"<br>", ""); // remove remaining line breaks
				var arr = Regex.Split(result, Environment.NewLine);
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				for (int i = 0; i < arr.Length; i++)
				{
					// IsNullOrWhiteSpace already covers the empty case; blank pieces are dropped,
					// so "a<br><br><br><br>b" yields the lines "a" and "b" with nothing between
					// them, each followed by a newline.
					if (!String.IsNullOrWhiteSpace(arr[i]) && !String.IsNullOrEmpty(arr[i]))
					{
						sb.AppendLine(arr[i].Trim());
					}
				}
				return sb.ToString();
			}
			catch
			{
				// Any exception, such as Regex.Replace rejecting a null docs, returns the input
				// unchanged.
				result = docs;
			}
			return result;
		}
	}
}
