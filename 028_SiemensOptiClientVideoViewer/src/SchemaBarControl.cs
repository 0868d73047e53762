/*
 * Shows a blinking button in the bar whenever the video manager reports a new device. Clicking the
 * button hands that device to NewDeviceHelper. A device can be reported before the control has
 * loaded. In that case its name is kept, and the Load handler replays the report. While no device
 * is pending, the control keeps a width of 0 so it takes no room in the bar. NewDeviceHelper's
 * NewDeviceHandled event hides the button again, or cancels a replay that is still waiting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Siemens.Runtime;

using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.OptiClient.Forms;

using Siemens.OptiClient.VideoService;
using Siemens.OptiClient.VideoViewer.Tools;

namespace Siemens.OptiClient.VideoViewer
{
    public class SchemaBarControl : BarControl
    {
#region Variablen

        private Siemens.OptiClient.VideoService.VideoService m_serviceVideo = null;
        private VideoViewerParameter m_param = null;

        internal Siemens.OptiClient.Forms.Button buttonSchema;
        private Timer timerDevice;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Only the Load handler sets this to true. Until then, device reports are parked in
        /// m_bShowNewDeviceButtonOnLoad and m_sDeviceNew instead of touching the button.
        /// </summary>
        private bool m_bLoaded = false;
        private bool m_bShowNewDeviceButtonOnLoad = false;

        /// <summary>
        /// Holds the most recently reported device. A second report before the click overwrites the
        /// first, so only one pending device is kept.
        /// </summary>
        private string m_sDeviceNew = "";
        private Image m_imageEmpty = null;
        private Image m_imageNewDevice = null;
        /// <summary>
        /// Blink phase. When false, the next tick shows the new-device image and sets this to true.
        /// When true, it shows the empty image.
        /// </summary>
        private bool m_bBlinkOn = false;

        private static readonly string l_sNewCamera = Lng.GetString
        (
            "SchemaBarControl",
            "msgboxCameraNew",
            "Es wurde eine neue Videokamera gefunden. Möchten Sie diese nun konfigurieren und anschließend benutzen?"
        );

#endregion

#region Konstruktor, Destruktor, OnLoad und InitializeComponent

        public SchemaBarControl(VideoViewerParameter param, Siemens.OptiClient.VideoService.VideoService serviceVideo)
        {
            InitializeComponent();

            // Transparent anstelle Xor möglich
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Selectable, false);

            BackColor = Color.Transparent;

            m_param = param;
            m_serviceVideo = serviceVideo;

            m_bLoaded = false;

            m_bShowNewDeviceButtonOnLoad = false;

            // Without a video manager there is no DeviceAdded source, so the button is never shown
            // and the width stays 0.
            if (m_serviceVideo != null && m_serviceVideo.VideoManager != null)
            {
                m_serviceVideo.VideoManager.DeviceAdded += VideoManager_DeviceAdded;
                NewDeviceHelper.NewDeviceHandled += NewDeviceHelper_NewDeviceHandled;
            }
        }

        private void SchemaBarControl_Load(object sender, EventArgs e)
        {
            m_bLoaded = true;

            if (m_bShowNewDeviceButtonOnLoad == true)
            {
                // The flag is cleared first. The replay below then runs with m_bLoaded already
                // true, so it takes the display branch instead of parking the device again.
                m_bShowNewDeviceButtonOnLoad = false;

                VideoManager_DeviceAdded(m_sDeviceNew);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonSchema = new Siemens.OptiClient.Forms.Button();
            this.timerDevice = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // buttonSchema
            // 
            this.buttonSchema.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Transparent_Image;
            this.buttonSchema.DragSize = new System.Drawing.Size(4, 4);
            this.buttonSchema.Location = new System.Drawing.Point(0, 2);
            this.buttonSchema.Name = "buttonSchema";
            this.buttonSchema.Size = new System.Drawing.Size(24, 24);
            this.buttonSchema.TabIndex = 0;
            this.buttonSchema.TabStop = false;
            this.buttonSchema.ToolTipText = "Eine neue Videokamera ist verfügbar";
            this.buttonSchema.Visible = false;
            this.buttonSchema.Click += new System.EventHandler(this.buttonSchema_Click);
            // 
            // timerDevice
            // 
            this.timerDevice.Interval = 500;
            this.timerDevice.Tick += new System.EventHandler(this.timerDevice_Tick);
            // 
            // SchemaBarControl
            // 
            this.Controls.Add(this.buttonSchema);
            this.HelpContextId = 49310;
            this.Name = "SchemaBarControl";
            this.Size = new System.Drawing.Size(24, 28);
            this.Width = 0;
            this.Load += new System.EventHandler(this.SchemaBarControl_Load);
            this.ResumeLayout(false);

        }
#endregion

#region Device

        private void VideoManager_DeviceAdded(string sDevice)
        {
            if (m_bLoaded == true)
            {
                // The event can arrive on another thread. Invoke reruns this same handler
                // synchronously on the UI thread, where this check passes and the button is
                // updated.
                if (InvokeRequired == true)
                {
                    VideoService.VideoManager.DeviceAddedEventHandler i_delegate = new VideoService.VideoManager.DeviceAddedEventHandler(VideoManager_DeviceAdded);
                    Invoke(i_delegate, new object[] { sDevice });
                    return;
                }

                m_sDeviceNew = sDevice;

                m_imageEmpty = OptiClientSchema.LoadImage("NewDeviceEmpty_en_24x24_32");
                m_imageNewDevice = OptiClientSchema.LoadImage("NewVideoDevice_en_24x24_32");

                // Widening from 0 to the button's 24 pixels is what gives the button room in the
                // bar.
                Width = buttonSchema.Width;
                buttonSchema.Visible = true;

                // A manual tick shows the new-device image at once instead of waiting 500 ms. Each
                // image then stays for one 500 ms interval, which gives a one-second blink cycle.
                timerDevice_Tick(null, EventArgs.Empty);

                timerDevice.Enabled = true;
            }
            else
            {
                // The button cannot be shown before load, so the device is remembered here for the
                // Load handler.
                m_bShowNewDeviceButtonOnLoad = true;
                m_sDeviceNew = sDevice;
            }
        }

        private void timerDevice_Tick(object sender, EventArgs e)
        {
            if (m_bBlinkOn == true)
            {
                buttonSchema.BackImage = m_imageEmpty;
            }
            else
            {
                buttonSchema.BackImage = m_imageNewDevice;
            }

            m_bBlinkOn = !m_bBlinkOn;
        }

        private void NewDeviceHelper_NewDeviceHandled(object sender, EventArgs e)
        {
            if (m_bLoaded == true)
            {
                timerDevice.Enabled = false;
                // Resetting the phase makes the next device start with the new-device image.
                m_bBlinkOn = false;
                buttonSchema.Visible = false;
                Width = 0;
            }
            else
            {
                // Cancels a pending replay, so Load will not show a button for a device that has
                // already been handled.
                m_bShowNewDeviceButtonOnLoad = false;
            }
        }

        private void buttonSchema_Click(object sender, EventArgs e)
        {
            timerDevice.Enabled = false;
            m_bBlinkOn = false;
            buttonSchema.Visible = false;

            // The button is stopped and hidden first. The width is not reset here; it returns to 0
            // in NewDeviceHelper_NewDeviceHandled.
            NewDeviceHelper.SetNewDevice(this, m_serviceVideo, m_sDeviceNew);
        }

#endregion
    }
}
