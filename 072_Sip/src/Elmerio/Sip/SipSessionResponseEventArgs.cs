/*
 * Tags session message data as a response; it only passes the headers and payload to the base.
 */
using System.Collections.Generic;

namespace Elmerio.Sip
{
    public class SipSessionResponseEventArgs : SipSessionMessageEventArgs
    {
        public SipSessionResponseEventArgs(Dictionary<string, SipGeneralHeader> headers, byte[] payload) :
            base(headers, payload)
        {
        }
    }
}
