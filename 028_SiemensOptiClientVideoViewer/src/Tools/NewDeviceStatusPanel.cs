/*
 * Shows a blinking button in the status bar when the video manager reports a new camera; clicking
 * it starts the same configuration flow as the info action. The constructor gives the panel a
 * fixed 32-pixel button look and hides it. It then subscribes to DeviceAdded and
 * NewDeviceHelper.NewDeviceHandled if the video service is available. Both events are posted to
 * the application's sync context. The device callback stores the name, shows the panel and starts
 * a 500 ms timer that swaps between two images. The handled callback hides the panel, stops the
 * timer and restores the normal image.
 */
using System;
using System.Text;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

using Infragistics.Win.UltraWinStatusBar;
using Siemens.Diagnostics;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.VideoService;
using Siemens.Runtime;

namespace Siemens.OptiClient.VideoViewer.Tools
{
    using Trace = Siemens.Diagnostics.Trace;

    /// <summary>
    /// Derives from the status-bar panel and implements IButtonControl. Only PerformClick does
    /// work; DialogResult and NotifyDefault merely store their values.
    /// </summary>
    class NewDeviceStatusPanel : UltraStatusPanel, IButtonControl
    {
        VideoService.VideoService _serviceVideo;
        bool _IsDefault;
        DialogResult _DialogResult;
        private readonly string _sCategory = "NDVSP";
        private string _sDeviceNew = "";
        /// <summary>
        /// Created on the first device arrival and reused afterwards, so later arrivals restart it
        /// without adding more Tick handlers.
        /// </summary>
        private System.Windows.Forms.Timer timerBlink;
        /// <summary>
        /// True means the next tick shows the empty image. It is reset to true when the notice is
        /// cleared, so each blink cycle starts the same way.
        /// </summary>
        private bool _bBlinkOn = true;
        private static string l_sNewSoundCard = Lng.GetString("NewDeviceStatusPanel", "NewVideoDeviceInfoTitle.Text", "Eine neue Videokamera ist verfügbar");
        private static string l_sToolTooltip = Lng.GetString("NewDeviceStatusPanel", "NewVideoDeviceInfoTitle.ToolTooltipText", "Eine neue Videokamera ist verfügbar");

        public NewDeviceStatusPanel()
        {
            InitializeComponent();

            InitializeNewVideoDevice();
        }

        private void InitializeComponent()
        {
            this.Appearance.ForeColor = System.Drawing.Color.FromArgb(165, 168, 174);
            this.Appearance.Image = OptiClientSchema.LoadImage("NewVideoDevice_en_24x24_32");
            this.ToolTipText = l_sToolTooltip;
            this.Enabled = true;
            this.Visible = false;
            this.SizingMode = PanelSizingMode.Fixed;
            this.Style = PanelStyle.Button;
            this.Width = 32;
        }

        //-----------------------------------------------------------------------------
        //
        //  InitializeNewVideoDevice
        //
        //-----------------------------------------------------------------------------
        private void InitializeNewVideoDevice()
        {
            _serviceVideo = PluginManager.GetService(typeof(VideoService.VideoService)) as VideoService.VideoService;
            // If the service or its manager is missing, nothing is subscribed and the panel stays
            // hidden.
            if (_serviceVideo == null || _serviceVideo.VideoManager == null)
            {
                return;
            }
            _serviceVideo.VideoManager.DeviceAdded += new VideoManager.DeviceAddedEventHandler(VideoManager_DeviceAdded);
            NewDeviceHelper.NewDeviceHandled += new EventHandler(NewDeviceHelper_NewDeviceHandled);
        }

        //-----------------------------------------------------------------------------
        //
        //  DialogResult
        //
        //-----------------------------------------------------------------------------
        public DialogResult DialogResult
        {
            get { return _DialogResult; }
            set { _DialogResult = value; }
        }

        //-----------------------------------------------------------------------------
        //
        //  NotifyDefault
        //
        //-----------------------------------------------------------------------------
        public void NotifyDefault(bool value)
        {
            _IsDefault = value;
        }

        //-----------------------------------------------------------------------------
        //
        //  PerformClick
        //
        //-----------------------------------------------------------------------------
        public void PerformClick()
        {
            // Uses the latest stored device name, or the empty string if none arrived. The helper
            // raises NewDeviceHandled first, and that in turn hides this panel.
            NewDeviceHelper.SetNewDevice(null, _serviceVideo, _sDeviceNew);
        }

        //-----------------------------------------------------------------------------
        //
        //  VideoManager_DeviceAdded
        //
        //-----------------------------------------------------------------------------
        private void VideoManager_DeviceAdded(string sDevice)
        {
            if (Trace.Active)
            {
                Trace.WriteLine("VideoManager_DeviceAdded (E)", _sCategory);
            }

            // Queues the work on the application's sync context; the timer and the appearance are
            // only touched in the callback.
            Runtime.Application.SyncContext.Post(new SendOrPostCallback(VideoManager_DeviceAddedCallback), sDevice);

            if (Trace.Active)
            {
                Trace.WriteLine("VideoManager_DeviceAdded (L)", _sCategory);
            }
       }

        //-----------------------------------------------------------------------------
        //
        //  VideoManager_DeviceAddedCallback
        //
        //-----------------------------------------------------------------------------
        private void VideoManager_DeviceAddedCallback(object args)
        {
            if (Trace.Active)
            {
                Trace.WriteLine("VideoManager_DeviceAddedCallback (E)", _sCategory);
            }

            this._sDeviceNew = args as string;
            this.Visible = true;
            // Resets to the device image in case the previous tick left the empty image showing.
            this.Appearance.Image = OptiClientSchema.LoadImage("NewVideoDevice_en_24x24_32");

            if (timerBlink == null)
            {
                timerBlink = new System.Windows.Forms.Timer();
                timerBlink.Interval = 500;
                timerBlink.Tick += new EventHandler(timerBlink_Tick);
            }
            // Starting a timer that is already running leaves it running, so a second device while
            // blinking keeps one 500 ms rhythm.
            timerBlink.Start();

            if (Trace.Active)
            {
                Trace.WriteLine("VideoManager_DeviceAddedCallback (L)", _sCategory);
            }
        }

        //-----------------------------------------------------------------------------
        //
        //  NewDeviceHelper_NewDeviceHandled
        //
        //-----------------------------------------------------------------------------
        private void NewDeviceHelper_NewDeviceHandled(object sender, EventArgs e)
        {
            if (Trace.Active)
            {
                Trace.WriteLine("NewDeviceHelper_NewDeviceHandled StatusPanel (E)", _sCategory);
            }

            Runtime.Application.SyncContext.Post(new SendOrPostCallback(NewDeviceHelper_NewDeviceHandledCallback), e);

            if (Trace.Active)
            {
                Trace.WriteLine("NewDeviceHelper_NewDeviceHandled StatusPanel (L)", _sCategory);
            }
        }

        //-----------------------------------------------------------------------------
        //
        //  NewDeviceHelper_NewDeviceHandledCallback
        //
        //-----------------------------------------------------------------------------
        private void NewDeviceHelper_NewDeviceHandledCallback(object args)
        {
            if (Trace.Active)
            {
                Trace.WriteLine("NewDeviceHelper_NewDeviceHandledCallback (E)", _sCategory);
            }

            this.Visible = false;
            // Reset together with the image, so the panel returns to the state it had after
            // construction.
            this._bBlinkOn = true;
            this.Appearance.Image = OptiClientSchema.LoadImage("NewVideoDevice_en_24x24_32");
            // Null when no device was ever reported to this panel.
            if (timerBlink != null)
            {
                timerBlink.Stop();
            }
            if (Trace.Active)
            {
                Trace.WriteLine("NewDeviceHelper_NewDeviceHandledCallback (L)", _sCategory);
            }
        }

        //-----------------------------------------------------------------------------
        //
        //  timerBlink_Tick
        //
        //-----------------------------------------------------------------------------
        private void timerBlink_Tick(object sender, EventArgs e)
        {
            // Example: the first tick, 500 ms after a device arrives, shows the empty image and
            // sets the flag false. The next tick restores the device image, so one full blink
            // lasts one second.
            if (_bBlinkOn)
            {
                this.Appearance.Image = OptiClientSchema.LoadImage("NewDeviceEmpty_en_24x24_32");
            }
            else
            {
                this.Appearance.Image = OptiClientSchema.LoadImage("NewVideoDevice_en_24x24_32");
            }
            _bBlinkOn = !_bBlinkOn;
        }
    }
}
