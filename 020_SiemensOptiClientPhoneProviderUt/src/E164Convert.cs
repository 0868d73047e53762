using System;
using System.Text;

using Siemens.OptiClient.PhoneProviderUtils.Param;

namespace Siemens.OptiClient.PhoneProviderUtils
{
    /// <summary>
    /// Converts phone numbers between the form the phone system dials and shows (local) and the
    /// international form "+CountryCityNumber", by the dialing rules of a Dialup.
    /// </summary>
    public class E164Convert
    {
        #region Enums -----------------------------------------

        /// <summary>
        /// How letters of a number are read; RFC3966: as the digits of the phone keypad (E.161).
        /// </summary>
        public enum VanityModes
        {
            RFC3966
        }

        #endregion Enums --------------------------------------
        #region Constructor -----------------------------------

        private E164Convert()
        {
        }

        #endregion Constructor --------------------------------
        #region Public methods --------------------------------

        /// <summary>
        /// From the local to the international form:
        /// an extension "1234" gives "+" + CountryId + CityId + TrunkId + "1234";
        /// AccessOutside + PrefixInternational + number gives "+" + number;
        /// AccessOutside + PrefixLongDistance + area + number gives "+" + CountryId + area + number;
        /// AccessOutside + number gives "+" + CountryId + CityId + number.
        /// Carrier codes after the access code are dropped. A number already international, with
        /// letters or feature signs, or matching no rule comes back reduced.
        /// </summary>
        public static string ToInternational(string sNumber, Dialup paramDialup)
        {
            if (sNumber == null || sNumber == "")
            {
                return sNumber;
            }

            string sReduced = Reduce(sNumber);
            if (sReduced.StartsWith("+") || !IsDigits(sReduced))
            {
                return sReduced;
            }

            if (IsExtension(sReduced, paramDialup))
            {
                if (Value(paramDialup.TrunkId) == "")
                {
                    return sReduced;
                }
                return "+" + Value(paramDialup.CountryId) + Value(paramDialup.CityId) + Value(paramDialup.TrunkId) + sReduced;
            }

            string sExternal = sReduced;
            string sAccess = Value(paramDialup.AccessOutside);
            if (sAccess != "")
            {
                if (!sExternal.StartsWith(sAccess))
                {
                    return sReduced;
                }
                sExternal = sExternal.Substring(sAccess.Length);
            }

            sExternal = RemovePrefix(sExternal, paramDialup.CarrierInternational);
            sExternal = RemovePrefix(sExternal, paramDialup.CarrierLongDistance);
            sExternal = RemovePrefix(sExternal, paramDialup.CarrierSameArea);

            // The international prefix is tested first, since it usually starts with the long
            // distance prefix ("00" and "0").
            string sPrefix = Value(paramDialup.PrefixInternational);
            if (sPrefix != "" && sExternal.StartsWith(sPrefix))
            {
                return "+" + sExternal.Substring(sPrefix.Length);
            }
            sPrefix = Value(paramDialup.PrefixLongDistance);
            if (sPrefix != "" && sExternal.StartsWith(sPrefix))
            {
                return "+" + Value(paramDialup.CountryId) + sExternal.Substring(sPrefix.Length);
            }
            if (Value(paramDialup.CountryId) == "" || sExternal == "")
            {
                return sReduced;
            }
            return "+" + Value(paramDialup.CountryId) + Value(paramDialup.CityId) + RemovePrefix(sExternal, paramDialup.PrefixSameArea);
        }

        /// <summary>
        /// From the international to the local (dialable) form, the reverse of ToInternational:
        /// a number of the own system gives its extension, one of the own city AccessOutside +
        /// CarrierSameArea + PrefixSameArea + number, one of the own country AccessOutside +
        /// CarrierLongDistance + PrefixLongDistance + area + number, any other AccessOutside +
        /// CarrierInternational + PrefixInternational + country + area + number.
        /// A number not starting with "+" comes back reduced.
        /// </summary>
        public static string ToLocal(string sNumber, Dialup paramDialup)
        {
            if (sNumber == null || sNumber == "")
            {
                return sNumber;
            }

            string sReduced = Reduce(sNumber);
            if (!sReduced.StartsWith("+") || !IsDigits(sReduced.Substring(1)))
            {
                return sReduced;
            }

            string sDigits = sReduced.Substring(1);
            string sCountry = Value(paramDialup.CountryId);
            string sCity = sCountry + Value(paramDialup.CityId);
            string sSystem = sCity + Value(paramDialup.TrunkId);
            string sAccess = Value(paramDialup.AccessOutside);

            if (Value(paramDialup.TrunkId) != "" && sDigits.StartsWith(sSystem) && sDigits.Length > sSystem.Length
                && IsExtension(sDigits.Substring(sSystem.Length), paramDialup))
            {
                return sDigits.Substring(sSystem.Length);
            }
            if (Value(paramDialup.CityId) != "" && sDigits.StartsWith(sCity))
            {
                return sAccess + Value(paramDialup.CarrierSameArea) + Value(paramDialup.PrefixSameArea) + sDigits.Substring(sCity.Length);
            }
            if (sCountry != "" && sDigits.StartsWith(sCountry))
            {
                return sAccess + Value(paramDialup.CarrierLongDistance) + Value(paramDialup.PrefixLongDistance) + sDigits.Substring(sCountry.Length);
            }
            return sAccess + Value(paramDialup.CarrierInternational) + Value(paramDialup.PrefixInternational) + sDigits;
        }

        /// <summary>
        /// Removes what only makes a number readable: blanks and the signs "-", ".", "/", "(" and
        /// ")"; the trunk zero written as "(0)" after a country code is dropped too.
        /// "+49 (0)89 722-1234" gives "+49897221234".
        /// </summary>
        public static string Reduce(string sNumber)
        {
            if (sNumber == null)
            {
                return null;
            }

            string sText = sNumber.Trim();
            if (sText.StartsWith("+"))
            {
                int iTrunkZero = sText.IndexOf("(0)");
                if (iTrunkZero > 0)
                {
                    sText = sText.Remove(iTrunkZero, 3);
                }
            }

            StringBuilder sb = new StringBuilder();
            foreach (char c in sText)
            {
                if (c == ' ' || c == '-' || c == '.' || c == '/' || c == '(' || c == ')' || c == '\t')
                {
                    continue;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reduce, with letters read as keypad digits when bVanity is set.
        /// </summary>
        public static string Reduce(string sNumber, bool bVanity, VanityModes eVanityMode)
        {
            string sReduced = Reduce(sNumber);
            if (!bVanity || sReduced == null)
            {
                return sReduced;
            }
            return VanityToNumber(sReduced);
        }

        /// <summary>
        /// Replaces the letters by the keypad digits they stand on (E.161): "ABC" 2, "DEF" 3,
        /// "GHI" 4, "JKL" 5, "MNO" 6, "PQRS" 7, "TUV" 8, "WXYZ" 9; other signs stay.
        /// </summary>
        public static string VanityToNumber(string sText)
        {
            if (sText == null)
            {
                return null;
            }

            const string sKeys = "22233344455566677778889999";
            StringBuilder sb = new StringBuilder(sText.Length);
            foreach (char c in sText)
            {
                char cUpper = char.ToUpperInvariant(c);
                if (cUpper >= 'A' && cUpper <= 'Z')
                {
                    sb.Append(sKeys[cUpper - 'A']);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        #endregion Public methods -----------------------------
        #region Private methods -------------------------------

        /// <summary>
        /// An extension lies in TrunkRange ("100-599", several ranges separated by ","); without a
        /// range every number not starting with AccessOutside is one, if AccessOutside is set.
        /// </summary>
        private static bool IsExtension(string sNumber, Dialup paramDialup)
        {
            string sRange = Value(paramDialup.TrunkRange);
            if (sRange == "")
            {
                string sAccess = Value(paramDialup.AccessOutside);
                return sAccess != "" && !sNumber.StartsWith(sAccess);
            }

            foreach (string sPart in sRange.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] arrBounds = sPart.Split('-');
                string sFrom = arrBounds[0].Trim();
                string sTo = arrBounds[arrBounds.Length - 1].Trim();
                if (sNumber.Length == sFrom.Length && sNumber.Length == sTo.Length
                    && string.CompareOrdinal(sNumber, sFrom) >= 0 && string.CompareOrdinal(sNumber, sTo) <= 0)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsDigits(string sText)
        {
            if (sText.Length == 0)
            {
                return false;
            }
            foreach (char c in sText)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }

        private static string RemovePrefix(string sText, string sPrefix)
        {
            sPrefix = Value(sPrefix);
            if (sPrefix != "" && sText.StartsWith(sPrefix))
            {
                return sText.Substring(sPrefix.Length);
            }
            return sText;
        }

        private static string Value(string sText)
        {
            return sText == null ? "" : sText.Trim();
        }

        #endregion Private methods ----------------------------
    } //END class E164Convert
} //END namespace PhoneProviderUtils
