using System;
using System.Text;
using System.Globalization;

namespace Siemens.Runtime
{
    /// <summary>
    /// Substring helpers that clamp to the string's bounds instead of throwing, and turn a null
    /// input into an empty string.
    /// </summary>
    public sealed class String
    {
        private String() {}


        #region MID-like accessor methods

        /****** external/other members *******************************************************/
        ///<summary>
        ///Delivers from a given string the left start with a given length
        ///</summary>
        ///<returns>a copy of the original string from the beginning with the given length</returns>
        ///<param name="sInString">the string to apply this method</param>
        ///<param name="iLength">the length of the result as ordered by the calling place</param>
        public static string Left(string sInString, int iLength)
        {
            if (sInString == null) return "";

            // Example: Left("abc", 5) returns "abc". A negative length still makes Substring
            // throw.
            if (sInString.Length < iLength)
                return sInString;

            return sInString.Substring(0, iLength);
        }   // Left


        ///<summary>
        ///Delivers from a given string the right end with a given length
        ///</summary>
        ///<returns>a string with the given length of the original string from the end</returns>
        ///<param name="sInString">the string to apply this method</param>
        ///<param name="iLength">the length of the result as ordered by the calling place</param>
        public static string Right(string sInString, int iLength)
        {
            if (sInString == null) return "";

            if (sInString.Length < iLength)
                return sInString;

            // Example: Right("abcdef", 2) takes the substring starting at 6 - 2 = 4 and returns
            // "ef".
            return sInString.Substring(sInString.Length - iLength, iLength);
        }   // Right


        ///<summary>
        ///Delivers from a given string a substring beginning at StartIndex 
        ///with the maximal length of Length without overflowing the original string
        ///</summary>
        ///<returns>a copy of a part in the middle of the original string</returns>
        ///<param name="sInString">the string to apply this method</param>
        ///<param name="iStartIndex">the index of the start of the a substring to deliver</param>
        ///<param name="iLength">the length of the the result string</param>
        public static string Mid(string sInString, int iStartIndex, int iLength)
        {
            if (sInString == null) return "";

            // Example: Mid("abcdef", 4, 5): 4 + 5 = 9 exceeds 6, so it returns "ef" from index 4
            // to the end.
            if (sInString.Length < iStartIndex + iLength)    // if part beyond end
            {
                // A start index equal to the length is not beyond the end and yields an empty
                // substring.
                if (sInString.Length < iStartIndex)          // if completely beyond end
                    return "";

                return sInString.Substring(iStartIndex, sInString.Length - iStartIndex);
            }

            return sInString.Substring(iStartIndex, iLength);
        }   // Mid


        ///<summary>
        ///Delivers from a given string a substring beginning at StartIndex 
        ///with the maximal possible length without overflowing the original string
        ///</summary>
        ///<returns>a string starting at the given StartIndex up to the end of the original string</returns>
        ///<param name="sInString">the string to apply this method</param>
        ///<param name="iStartIndex">the index of the start of the a substring to deliver</param>
        public static string Mid(string sInString, int iStartIndex)
        {
            if (sInString == null) return "";

            if (sInString.Length < iStartIndex)
                return "";

            return sInString.Substring(iStartIndex, sInString.Length - iStartIndex);
        }   // Mid

        #endregion

        //******************

        #region tools


        //****************************
        // removes diacritics (accents) from a string
        public static string Normalize(string sString)
        {
            // FormD splits accented letters into a base letter plus combining marks. Example: "é"
            // becomes "e" plus U+0301, and that mark is then dropped. A null input throws.
            var normalizedString    = sString.Normalize(NormalizationForm.FormD);
            var stringBuilder       = new StringBuilder();

            foreach (var c in normalizedString)
            {
                var unicodeCategory     = CharUnicodeInfo.GetUnicodeCategory(c);
                if (unicodeCategory != UnicodeCategory.NonSpacingMark)
                {
                    stringBuilder.Append(c);
                }
            }

            // Recomposes what is left, so characters that kept other marks return to their
            // composed form.
            return stringBuilder.ToString().Normalize(NormalizationForm.FormC);
        }   // Normalize


        #endregion tools
    } // Runtime.String


    internal class T
    {
        private T()
        {
        }

        public static void W( string sMsg )
        {
            Diagnostics.Trace.WriteLine( sMsg, "SRUNT" );
        }


    } // class T
} // namespace
