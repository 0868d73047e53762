namespace Siemens.Communication.SipServiceProvider
{
    /// <summary>
    /// The video of a SIP call: the partner's picture shows in its window while the video is active.
    /// </summary>
    internal class SipVideoMediaHandler : MediaHandler, IVideoMediaHandler
    {
        private VideoWindow _window;
        private bool _negotiable;

        public SipVideoMediaHandler(string partner, bool negotiable)
        {
            _window = new VideoWindow(partner);
            _negotiable = negotiable;
        }

        public override VideoWindow VideoWindow
        {
            get { return _window; }
        }

        public override bool SupportVideoCall
        {
            get { return true; }
        }

        public override bool MediaDirectionsNegotiable
        {
            get { return _negotiable; }
        }
    }
}
