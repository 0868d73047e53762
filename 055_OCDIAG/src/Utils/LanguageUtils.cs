using System;

namespace OCDIAG.Utils
{
    /// <summary>
    /// Maps a registry language value to a culture's English name.
    /// </summary>
    class LanguageUtils
    {
        /// <summary>
        /// determine the languages name by the concerning id
        /// </summary>
        /// <param name="id">ValueData of the registry key [language]</param>
        /// <returns>the language (as string) or "unknown"</returns>
        internal static string getLanguageByID(string id)
        {
            // Stays "unknown" when the id is not a decimal integer, is out of Int32 range, or
            // matches no culture's LCID.
            string language = "unknown";

            try
            {
                // For example, "1031" yields "German (Germany)". The first culture with a matching
                // LCID wins.
                int langID = Convert.ToInt32(id);
                System.Globalization.CultureInfo[] cultures =
                System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures);
                foreach (System.Globalization.CultureInfo cult in cultures)
                {
                    if (langID == cult.LCID)
                    {
                        language = cult.EnglishName;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                // nothing todo
            }

            return language;
        }
    }
}
