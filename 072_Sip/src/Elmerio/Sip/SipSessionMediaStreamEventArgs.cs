/*
 * Carries one media stream's info to session event handlers; the value is set by the constructor
 * and never changed afterwards.
 */
using System;

namespace Elmerio.Sip
{
    [Serializable]
    public class SipSessionMediaStreamEventArgs : EventArgs
    {
        private SipMediaStreamInfo _stream;

        public SipSessionMediaStreamEventArgs(SipMediaStreamInfo stream)
        {
            _stream = stream;
        }

        public SipMediaStreamInfo StreamInfo
        {
            get { return _stream; }
        }
    }
}
