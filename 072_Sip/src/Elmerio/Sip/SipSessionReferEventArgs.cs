/*
 * Carries a Refer-To URI and extra SIP headers for a session refer event, both set at
 * construction.
 */
using System;

namespace Elmerio.Sip
{
    public class SipSessionReferEventArgs : System.EventArgs
    {
        private SipURI _referToURI;
        private SipGeneralHeader[] _additionalHeaders;

        public SipSessionReferEventArgs(SipURI referToURI, SipGeneralHeader[] additionalHeaders)
        {
            _referToURI = referToURI;
            _additionalHeaders = additionalHeaders;
        }

        public SipURI ReferToURI
        {
            get { return _referToURI; }
        }

        /// <summary>
        /// Returns the stored array itself, so any element change stays visible to every later
        /// reader.
        /// </summary>
        public SipGeneralHeader[] AdditionalSipHeaders
        {
            get { return _additionalHeaders; }
        }
    }
}
