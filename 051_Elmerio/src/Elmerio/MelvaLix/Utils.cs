using System;
using System.Text;

namespace Elmerio.MelvaLix
{
    /// <summary>
    /// Conversions of the values the evrovik engine sends.
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// The engine sends texts (display, key labels) as Base64 of their UTF-16 bytes.
        /// </summary>
        public string ConvertBase64StringToUniCode(string sBase64)
        {
            return Encoding.Unicode.GetString(Convert.FromBase64String(sBase64));
        }

        /// <summary>
        /// True for a whole number: digits with an optional leading minus.
        /// </summary>
        public static bool IsNumeric(string sText)
        {
            if (sText == null)
            {
                return false;
            }
            int iStart = sText.StartsWith("-") ? 1 : 0;
            if (sText.Length <= iStart)
            {
                return false;
            }
            for (int i = iStart; i < sText.Length; i++)
            {
                if (sText[i] < '0' || sText[i] > '9')
                {
                    return false;
                }
            }
            return true;
        }
    }
}
