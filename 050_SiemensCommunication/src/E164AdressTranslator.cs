using System;
using System.Text;

namespace Siemens.Communication
{
    /// <summary>
    /// Translates phone numbers between the international form (E.164, "+498972212345") and the
    /// form the switch is dialled with, following the user's dial plan: country and area code,
    /// the access code for an outside line, the prefixes for long distance and international
    /// calls. Example: country 49, area 89, access code 0, prefixes 00 and 0 give
    /// "+498972212345" -&gt; "072212345", "+493012345" -&gt; "003012345", "+4312345" -&gt; "0004312345".
    /// </summary>
    public class E164AdressTranslator : IAdressTranslator
    {
        private const string Vanity = "22233344455566677778889999";

        private string _countryCode;
        private string _areaCode;
        private string _accessCode;
        private string _prefixInternational;
        private string _prefixLongDistance;

        public E164AdressTranslator(string countryCode, string areaCode, string accessCode, string prefixInternational, string prefixLongDistance)
        {
            _countryCode = countryCode ?? "";
            _areaCode = areaCode ?? "";
            _accessCode = accessCode ?? "";
            _prefixInternational = prefixInternational ?? "";
            _prefixLongDistance = prefixLongDistance ?? "";
        }

        public string[] SupportedProtocols
        {
            get { return new string[] { "tel" }; }
        }

        /// <summary>
        /// The number to dial for an international one; a number without "+" is dialled as it is.
        /// </summary>
        public string ToLocalAdress(string globalAdress)
        {
            string number = Reduce(globalAdress, true, true);
            if (!number.StartsWith("+"))
                return number;

            string rest = number.Substring(1);
            if (_countryCode.Length == 0 || !rest.StartsWith(_countryCode))
                return _accessCode + _prefixInternational + rest;

            rest = rest.Substring(_countryCode.Length);
            if (_areaCode.Length > 0 && rest.StartsWith(_areaCode))
                return _accessCode + rest.Substring(_areaCode.Length);
            return _accessCode + _prefixLongDistance + rest;
        }

        /// <summary>
        /// The international form of a dialled number. With an access code, a number without it
        /// is an internal extension and stays as it is.
        /// </summary>
        public string ToGlobalAdress(string localAdress)
        {
            string number = Reduce(localAdress, true, true);
            if (number.StartsWith("+"))
                return number;
            if (_accessCode.Length > 0)
            {
                if (!number.StartsWith(_accessCode))
                    return number;
                number = number.Substring(_accessCode.Length);
            }

            if (_prefixInternational.Length > 0 && number.StartsWith(_prefixInternational))
                return "+" + number.Substring(_prefixInternational.Length);
            if (_prefixLongDistance.Length > 0 && number.StartsWith(_prefixLongDistance))
                return "+" + _countryCode + number.Substring(_prefixLongDistance.Length);
            return "+" + _countryCode + _areaCode + number;
        }

        /// <summary>
        /// The bare number of a written one: without scheme, blanks, brackets and separators, the
        /// "+" kept in front. "+49 (0)89 722-12345" gives "+498972212345" when the trunk prefix
        /// "(0)" is removed; vanity letters become their digits ("0800-FLOWERS" -&gt; "08003569377").
        /// </summary>
        public static string Reduce(string adress, bool removeTrunkPrefix, bool convertVanity)
        {
            string text = (adress ?? "").Trim();
            if (text.StartsWith("tel:", StringComparison.OrdinalIgnoreCase))
                text = text.Substring(4);
            if (removeTrunkPrefix)
                text = text.Replace("(0)", "");

            StringBuilder result = new StringBuilder();
            foreach (char c in text)
            {
                if (char.IsDigit(c) || c == '*' || c == '#' || (c == '+' && result.Length == 0))
                    result.Append(c);
                else if (char.IsLetter(c) && c < 128)
                    result.Append(convertVanity ? Vanity[char.ToUpperInvariant(c) - 'A'] : c);
            }
            return result.ToString();
        }
    }
}
