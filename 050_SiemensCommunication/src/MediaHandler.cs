using System;

namespace Siemens.Communication
{
    /// <summary>
    /// The media of one kind in a call. It carries the members of every media handler interface,
    /// so an audio, chat or video handler needs only to name its interface.
    /// </summary>
    public class MediaHandler : IMediaHandler
    {
        private bool _secure;
        private MediaDirections _mediaDirections = MediaDirections.Send | MediaDirections.Receive;
        private MediaDirections _requestedMediaDirections = MediaDirections.Send | MediaDirections.Receive;
        private bool _muted;
        private bool _videoActive;

        public event EventHandler SecureChanged;
        public event EventHandler MediaDirectionsChanged;

        public virtual bool Secure
        {
            get { return _secure; }
            set
            {
                if (_secure == value)
                    return;
                _secure = value;
                if (SecureChanged != null)
                    SecureChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Send, receive or both; on hold only one direction is left.
        /// </summary>
        public virtual MediaDirections MediaDirections
        {
            get { return _mediaDirections; }
            set
            {
                if (_mediaDirections == value)
                    return;
                _mediaDirections = value;
                if (MediaDirectionsChanged != null)
                    MediaDirectionsChanged(this, EventArgs.Empty);
            }
        }

        public virtual bool Muted
        {
            get { return _muted; }
            set { _muted = value; }
        }

        public virtual MediaDirections RequestedMediaDirections
        {
            get { return _requestedMediaDirections; }
            set { _requestedMediaDirections = value; }
        }

        public virtual bool MediaDirectionsNegotiable
        {
            get { return false; }
        }

        public virtual bool SupportVideoCall
        {
            get { return false; }
        }

        public virtual VideoWindow VideoWindow
        {
            get { return null; }
        }

        public virtual bool VideoActive
        {
            get { return _videoActive; }
        }

        public virtual void ActivateVideo(bool activate)
        {
            _videoActive = activate;
        }

        /// <summary>
        /// Sends a chat message; false where the media carries no chat.
        /// </summary>
        public virtual bool SendMessage(string message)
        {
            return false;
        }
    }

    /// <summary>
    /// The devices an audio provider plays and records on.
    /// </summary>
    public class AudioDeviceManager
    {
    }

    /// <summary>
    /// The cameras a video provider captures from.
    /// </summary>
    public class VideoDeviceManager
    {
    }

    /// <summary>
    /// The window a video handler shows the remote picture in.
    /// </summary>
    public class VideoWindow
    {
    }
}
