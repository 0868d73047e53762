/*
 * Presents a new-camera notice as an info action whose text, tooltip, visibility and enabled state
 * each raise a change event. On construction it looks up the video service; if the service and its
 * VideoManager exist, it hides itself and subscribes to DeviceAdded and to
 * NewDeviceHelper.NewDeviceHandled. A device arrival is posted to the application's sync context,
 * where the device name is stored and the action is shown. Run passes that name to
 * NewDeviceHelper.SetNewDevice, whose NewDeviceHandled event is posted back the same way to hide
 * the action again.
 */
using System;
using System.Text;

using Infragistics.Win.UltraWinStatusBar;
using Siemens.PluginModel;
using Siemens.OptiClient.Plugins;
using Siemens.Runtime;
using System.Threading;
using Siemens.Diagnostics;

namespace Siemens.OptiClient.VideoViewer.Tools
{
    using Trace = Siemens.Diagnostics.Trace;

    /// <summary>
    /// Implements IInfoAction through plain backing fields. Each setter raises its Changed event
    /// only when the new value differs from the stored one, so assigning the same value twice
    /// notifies once.
    /// </summary>
    class NewDeviceInfoAction : IInfoAction
    {
        private readonly string _sCategory = "NDINA";
        private VideoService.VideoService _serviceVideo;
        private string _sText = string.Empty;
        private string _sTooltipText = string.Empty;
        private string _sTooltipTitle = string.Empty;
        private static string l_sInfoNewDevice = Lng.GetString("NewDeviceInfoAction", "NewDeviceInfoAction.Text", "Eine neue Videokamera ist verfügbar");
        private static string l_sTooltipTitle = Lng.GetString("NewDeviceInfoAction", "NewDeviceInfoAction.TooltipTitle", "Video-Viewer");
        private static string l_sTooltipText = Lng.GetString("NewDeviceInfoAction", "NewDeviceInfoAction.TooltipText", "Click here to configure the new video device.");
        /// <summary>
        /// Starts true and is set false only when the video service is usable. If the constructor
        /// returns early, the action stays visible with empty texts and no subscriptions.
        /// </summary>
        private bool _bVisible = true;
        private bool _bEnabled = true;
        /// <summary>
        /// Name from the latest DeviceAdded callback: empty until a device arrives, and null if the
        /// posted value is not a string.
        /// </summary>
        private string _sDeviceNew = "";
        private IPluginContext _context;

        public NewDeviceInfoAction(IPluginContext context)
        {
            this._context = context;
            this._serviceVideo = PluginManager.GetService(typeof(VideoService.VideoService)) as VideoService.VideoService;
            // Without the service or its manager there is nothing to listen to, so setup stops
            // here.
            if (_serviceVideo == null || _serviceVideo.VideoManager == null)
            {
                return;
            }
            this.Text = l_sInfoNewDevice;
            this.TooltipText = l_sTooltipText;
            this.TooltipTitle = l_sTooltipTitle;
            // Hidden until the DeviceAdded callback shows it.
            Visible = false;
            _serviceVideo.VideoManager.DeviceAdded += new VideoService.VideoManager.DeviceAddedEventHandler(VideoManager_DeviceAdded);
            NewDeviceHelper.NewDeviceHandled += new EventHandler(NewDeviceHelper_NewDeviceHandled);
        }

        public bool Enabled
        {
            get
            {
                return _bEnabled;
            }

            set
            {
                if (_bEnabled != value)
                {
                    _bEnabled = value;
                    OnEnabledChanged();
                }
            }
        }

        private void OnEnabledChanged()
        {
            if (EnabledChanged != null)
            {
                EnabledChanged(this, new EventArgs());
            }
        }

        public event EventHandler EnabledChanged;

        public string Text
        {
            get
            {
                return _sText;
            }

            set
            {
                if (_sText != value)
                {
                    _sText = value;
                    OnTextChanged();
                }
            }
        }

        private void OnTextChanged()
        {
            if (TextChanged != null)
            {
                TextChanged(this, new EventArgs());
            }
        }

        public event EventHandler TextChanged;

        public string TooltipText
        {
            get
            {
                return _sTooltipText;
            }

            set
            {
                if (_sTooltipText != value)
                {
                    _sTooltipText = value;
                    OnTooltipTextChanged();
                }
            }
        }

        private void OnTooltipTextChanged()
        {
            if (TooltipTextChanged != null)
            {
                TooltipTextChanged(this, new EventArgs());
            }
        }

        public event EventHandler TooltipTextChanged;

        public string TooltipTitle
        {
            get
            {
                return _sTooltipTitle;
            }

            set
            {
                if (_sTooltipTitle != value)
                {
                    _sTooltipTitle = value;
                    OnTooltipTitleChanged();
                }
            }
        }

        private void OnTooltipTitleChanged()
        {
            if (TooltipTitleChanged != null)
            {
                TooltipTitleChanged(this, new EventArgs());
            }
        }

        public event EventHandler TooltipTitleChanged;

        public bool Visible
        {
            get
            {
                return _bVisible;
            }

            set
            {
                if (_bVisible != value)
                {
                    _bVisible = value;
                    OnVisibleChanged();
                }
            }
        }

        private void OnVisibleChanged()
        {
            if (VisibleChanged != null)
            {
                VisibleChanged(this, new EventArgs());
            }
        }

        public event EventHandler VisibleChanged;

        public void Run()
        {
            // Passes null as the owner, and the empty string as the device name if no device has
            // arrived yet.
            NewDeviceHelper.SetNewDevice(null, _serviceVideo, _sDeviceNew);
        }

        private void VideoManager_DeviceAdded(string sDevice)
        {
            if (Trace.Active)
            {
                Trace.WriteLine("VideoManager_DeviceAdded (E)", _sCategory);
            }

            // Post queues the callback on the application's sync context instead of running it on
            // the caller's thread, and returns without waiting for it.
            Runtime.Application.SyncContext.Post(new SendOrPostCallback(VideoManager_DeviceAddedCallback), sDevice);

            if (Trace.Active)
            {
                Trace.WriteLine("VideoManager_DeviceAdded (L)", _sCategory);
            }

        }

        private void VideoManager_DeviceAddedCallback(object device)
        {
            if (Trace.Active)
            {
                Trace.WriteLine("VideoManager_DeviceAddedCallback (E)", _sCategory);
            }

            this._sDeviceNew = device as string;
            // VisibleChanged fires only if the action was hidden; a second device arriving while
            // it is shown just replaces the stored name.
            this.Visible = true;

            if (Trace.Active)
            {
                Trace.WriteLine("VideoManager_DeviceAddedCallback (L)", _sCategory);
            }
        }

        private void NewDeviceHelper_NewDeviceHandled(object sender, EventArgs e)
        {
            if (Trace.Active)
            {
                Trace.WriteLine("NewDeviceHelper_NewDeviceHandled InfoAction (E)", _sCategory);
            }

            // Same deferral as for DeviceAdded; the event args are passed along but the callback
            // ignores them.
            Runtime.Application.SyncContext.Post(new SendOrPostCallback(NewDeviceHelper_NewDeviceHandledCallback), e);

            if (Trace.Active)
            {
                Trace.WriteLine("NewDeviceHelper_NewDeviceHandled InfoAction (L)", _sCategory);
            }
        }

        private void NewDeviceHelper_NewDeviceHandledCallback(Object args)
        {
            // Hides the notice but keeps the stored device name.
            this.Visible = false;
        }
    }
}
