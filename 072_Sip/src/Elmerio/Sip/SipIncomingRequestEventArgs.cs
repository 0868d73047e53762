/*
 * Carries one incoming SIP request to event handlers; the request is fixed at construction and
 * exposed read-only.
 */
using System;

namespace Elmerio.Sip
{
    public class SipIncomingRequestEventArgs : System.EventArgs
    {
        private SipIncomingRequest _request;

        public SipIncomingRequestEventArgs(SipIncomingRequest request)
        {
            _request = request;
        }

        public SipIncomingRequest Request
        {
            get { return _request; }
        }
    }
}
