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
    /// The cameras a video provider captures from; it shows the picture of one of them as the
    /// preview in a window.
    /// </summary>
    public class VideoDeviceManager
    {
        private Camera.VideoRenderer _preview;

        /// <summary>
        /// The names of the cameras present.
        /// </summary>
        public virtual string[] Devices
        {
            get { return Camera.CameraDevices.Names; }
        }

        /// <summary>
        /// Shows the camera's picture in the window (a window handle); a preview shown before ends.
        /// </summary>
        public virtual void ShowPreview(string device, IntPtr window, bool mirrored)
        {
            HidePreview();
            _preview = new Camera.VideoRenderer(device);
            _preview.Mirrored = mirrored;
            _preview.Show(window);
        }

        public virtual void HidePreview()
        {
            if (_preview != null)
                _preview.Hide();
            _preview = null;
        }
    }

    /// <summary>
    /// The window a video handler shows the remote picture in.
    /// </summary>
    public class VideoWindow
    {
        private Camera.VideoRenderer _renderer;
        private IntPtr _handle;
        private bool _visible = true;

        /// <summary>
        /// The window for the picture the source (the partner) sends.
        /// </summary>
        public VideoWindow(string source)
        {
            _renderer = new Camera.VideoRenderer(source);
        }

        /// <summary>
        /// The window (a window handle) the picture is drawn into; IntPtr.Zero for none.
        /// </summary>
        public IntPtr Handle
        {
            get { return _handle; }
            set
            {
                _handle = value;
                _renderer.Show(_visible ? value : IntPtr.Zero);
            }
        }

        /// <summary>
        /// Whether the picture is drawn into the window.
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                _renderer.Show(value ? _handle : IntPtr.Zero);
            }
        }
    }
}
