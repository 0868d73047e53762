using System;

namespace Siemens.OptiClient.PhoneProviderUtils
{
    /// <summary>
    /// Static helpers only; the private constructor prevents instances.
    /// </summary>
    public class SipConvert
    {
        #region Constructor -----------------------------------

        private SipConvert()
        {
        }

        #endregion Constructor --------------------------------
        #region Public methods --------------------------------

        /// <summary>
        /// From "user@..." to "user"
        /// </summary>
        /// <param name="sDomain">
        /// Phone subnet
        /// </param>
        public static string ToLocal(string sId, string sDomain)
        {
            // SIP Address has no domain part and is not global
            if(!sId.Contains("@"))
            {
                // A null sId throws here, unlike ToInternational which returns null.
                return sId;
            }

            // if no domain set, no convert
            if(sDomain == null || sDomain == "")
            {
                return sId;
            }

            // if domain part does not fit to set "cross-subnet", no convert
            if (!sId.ToLower().EndsWith("@" + sDomain.ToLower()))
            {
                return sId;
            }

            // Keeps the text before the first "@", e.g. "alice@lab" becomes "alice".
            return sId.Substring(0, sId.IndexOf("@"));
        }

        /// <summary>
        /// From "number" to "number@domain"
        /// </summary>
        /// <example>
        /// Hotline@germany  ->  Hotline@germany
        /// Hotline      ->  Hotline
        /// </example>
        public static string ToInternational(string sId, string sDomain)
        {
            if(sId == null || sId == "")
            {
                return sId;
            }

            // SIP Address has domain part and is global
            if (sId.Contains("@"))
            {
                // An address that already has a domain is never changed, even if its domain
                // differs from sDomain.
                return sId;
            }

            if (sDomain == null || sDomain == "")
            {
                return sId;
            }

            // E.g. "Hotline" with sDomain "germany" becomes "Hotline@germany".
            return sId + "@" + sDomain;
        }

        #endregion Public methods -----------------------------
    } //END class SipConvert
} //END namespace PhoneProviderUtils
