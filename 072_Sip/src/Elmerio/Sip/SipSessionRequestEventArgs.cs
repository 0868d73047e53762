/*
 * Tags session message data as a request; the headers and payload are all inherited.
 */
using System.Collections.Generic;

namespace Elmerio.Sip
{
    public class SipSessionRequestEventArgs : SipSessionMessageEventArgs
    {
        public SipSessionRequestEventArgs(Dictionary<string, SipGeneralHeader> headers, byte[] payload) :
            base(headers, payload)
        {
        }
    }
}
