/*
 * Holds a string-keyed header map and raw body bytes for a SIP session message event.
 */
using System;
using System.Collections.Generic;

namespace Elmerio.Sip
{
    public class SipSessionMessageEventArgs : System.EventArgs
    {
        private Dictionary<string, SipGeneralHeader> _headers;
        private byte[] _payload;

        /// <summary>
        /// Keeps both references as given, so changes the caller makes to the dictionary or array
        /// stay visible through the properties.
        /// </summary>
        public SipSessionMessageEventArgs(Dictionary<string, SipGeneralHeader> headers, byte[] payload)
        {
            _headers = headers;
            _payload = payload;
        }

        public Dictionary<string,SipGeneralHeader> Headers
        {
            get { return _headers; }
        }

        public byte[] Payload
        {
            get { return _payload; }
        }
    }
}
