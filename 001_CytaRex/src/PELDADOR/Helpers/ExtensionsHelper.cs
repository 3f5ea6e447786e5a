using System.Globalization;
using System.Text.RegularExpressions;

namespace PELDADOR.Helpers

{
    public static class ExtensionsHelper
    {
        /// <summary>
        /// TLD must be 2 to 4 word characters, so a six-letter ending fails. A null input throws.
        /// </summary>
        public static bool IsValidEmailAddress(this string s)
        {
            Regex regex = new Regex(@"^[\w-\.]+@([\w-]+\.)+[\w-]{2,4}$");
            return regex.IsMatch(s);
        }

        /// <summary>
        /// Accepts an optional sign and surrounding whitespace within the long range. "12.5", empty
        /// and null all return false.
        /// </summary>
        public static bool IsNumeric(this string theValue)
        {
            long retNum;
            return long.TryParse(theValue, System.Globalization.NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out retNum);
        }
    }
}
