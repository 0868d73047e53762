/*
 * Bar control with two buttons that show and change the video service's confirmation mode. One
 * turns the own camera picture on (PREVIEW) or off (NONE); the other switches between PREVIEW and
 * STREAMING. The constructor reads the service state once by calling the connected and origins
 * handlers itself. OnLoad subscribes to the service events, and Dispose removes them. Most
 * handlers post their work through the application's synchronization context so the buttons change
 * on the UI thread; the mode-changed handler sets the buttons directly. The click handlers only
 * request a mode change and never set Checked themselves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Siemens.Runtime;

using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Controls;

using Siemens.OptiClient.Forms;

using Siemens.OptiClient.VideoService;
using Panel = System.Windows.Forms.Panel;

namespace Siemens.OptiClient.VideoViewer
{
    public class VideoBarControl : BarControl
    {
#region Variablen

        private Siemens.OptiClient.VideoService.VideoService m_serviceVideo = null;
        private VideoViewerParameter m_param = null;

        internal Siemens.OptiClient.Forms.Button buttonConfirmation;

        internal Siemens.OptiClient.Forms.Button buttonStreaming;

        private delegate void ConfirmationStartedDelegate(Panel panel, string sText);
        private delegate void ConfirmationStoppedDelegate();

        private System.ComponentModel.Container components = null;
#endregion

#region Konstruktor, Destruktor, OnLoad und InitializeComponent

        public VideoBarControl(VideoViewerParameter param, Siemens.OptiClient.VideoService.VideoService serviceVideo)
        {
            InitializeComponent();

            // Transparent anstelle Xor möglich
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Selectable, false);

            BackColor = Color.Transparent;

            // Replaces the resource images that InitializeComponent assigned with images loaded
            // through OptiClientSchema.
            buttonConfirmation.BackImage = OptiClientSchema.LoadImage("InitiateVideoCall_en_24x24_32");
            buttonStreaming.BackImage = OptiClientSchema.LoadImage("sg_StartVideoStream_en_24x24_32");

            // Both fields must be set before the two calls below, because the callbacks those
            // calls post read m_serviceVideo when they run.
            m_param = param;
            m_serviceVideo = serviceVideo;

            // These calls sync Enabled and Visible with the service's current state, since event
            // registration waits until OnLoad. Each call only posts a callback, so the buttons
            // change later on the UI thread.
            VideoService_Connected(this, EventArgs.Empty);
            VideoService_SupportedVideoOriginsChanged(this, EventArgs.Empty);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Events raised between construction and load are not seen; the constructor's direct
            // calls cover the initial state.
            RegisterEvents();

            base.OnLoad(e);
        }

        private void RegisterEvents()
        {
            if (m_serviceVideo != null)
            {
                m_serviceVideo.Connected += VideoService_Connected;
                m_serviceVideo.ConfirmationStarted += VideoService_ConfirmationStarted;
                m_serviceVideo.ConfirmationStopped += VideoService_ConfirmationStopped;
                m_serviceVideo.SupportedVideoOriginsChanged += VideoService_SupportedVideoOriginsChanged;
                m_serviceVideo.ConfirmationModeChanged += VideoService_ConfirmationModeChanged;
            }
        }

        private void UnregisterEvents()
        {
            if (m_serviceVideo != null)
            {
                m_serviceVideo.Connected -= VideoService_Connected;
                m_serviceVideo.ConfirmationStarted -= VideoService_ConfirmationStarted;
                m_serviceVideo.ConfirmationStopped -= VideoService_ConfirmationStopped;
                m_serviceVideo.SupportedVideoOriginsChanged -= VideoService_SupportedVideoOriginsChanged;
                m_serviceVideo.ConfirmationModeChanged -= VideoService_ConfirmationModeChanged;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Unsubscribing runs on every Dispose call, whether disposing is true or false.
            UnregisterEvents();

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonConfirmation = new Siemens.OptiClient.Forms.Button();
            this.buttonStreaming = new Siemens.OptiClient.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonConfirmation
            // 
            this.buttonConfirmation.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Transparent_Image;
            this.buttonConfirmation.BackImage = global::Siemens.OptiClient.VideoViewer.Properties.Resources.InitiateVideoCall_en_24x24_32;
            this.buttonConfirmation.DragSize = new System.Drawing.Size(4, 4);
            this.buttonConfirmation.Enabled = false;
            this.buttonConfirmation.Location = new System.Drawing.Point(0, 2);
            this.buttonConfirmation.Name = "buttonConfirmation";
            this.buttonConfirmation.Size = new System.Drawing.Size(26, 26);
            this.buttonConfirmation.TabIndex = 0;
            this.buttonConfirmation.TabStop = false;
            this.buttonConfirmation.ToolTipText = "Schaltet das eigene Kamerabild ein oder aus";
            this.buttonConfirmation.Click += new System.EventHandler(buttonConfirmation_Click);
            // 
            // buttonStreaming
            // 
            this.buttonStreaming.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Transparent_Image;
            this.buttonStreaming.BackImage = global::Siemens.OptiClient.VideoViewer.Properties.Resources.sg_StartVideoStream_en_24x24_32;
            this.buttonStreaming.DragSize = new System.Drawing.Size(4, 4);
            this.buttonStreaming.Enabled = false;
            this.buttonStreaming.Location = new System.Drawing.Point(30, 2);
            this.buttonStreaming.Name = "buttonStreaming";
            this.buttonStreaming.Size = new System.Drawing.Size(26, 26);
            this.buttonStreaming.TabIndex = 1;
            this.buttonStreaming.TabStop = false;
            this.buttonStreaming.ToolTipText = "Switches the video streaming on or off.";
            this.buttonStreaming.Click += new System.EventHandler(buttonStreaming_Click);
            // 
            // VideoBarControl
            // 
            this.Controls.Add(this.buttonStreaming);
            this.Controls.Add(this.buttonConfirmation);
            this.HelpContextId = 49310;
            this.Name = "VideoBarControl";
            this.Size = new System.Drawing.Size(56, 30);
            this.ResumeLayout(false);

        }
        #endregion
#endregion

#region VideoService

        private void VideoService_ConfirmationStarted(Panel panel, string sText)
        {
            // The panel and text are not used. Only the checked state changes, and that change is
            // posted to the UI thread.
            Siemens.OptiClient.Runtime.Application.SyncContext.Post(new System.Threading.SendOrPostCallback(VideoService_ConfirmationStartedCallback), new object[] { });
        }

        private void VideoService_ConfirmationStartedCallback(object args)
        {
            buttonConfirmation.Checked = true;
        }


        private void VideoService_ConfirmationStopped()
        {
            Siemens.OptiClient.Runtime.Application.SyncContext.Post(new System.Threading.SendOrPostCallback(VideoService_ConfirmationStoppedCallback), new object[] { });
        }

        private void VideoService_ConfirmationStoppedCallback(object args)
        {
            buttonConfirmation.Checked = false;
        }

        /// <summary>
        /// This handler is not posted, so it touches the buttons on whatever thread raises the
        /// event.
        /// </summary>
        private void VideoService_ConfirmationModeChanged(object sender, EventArgs e)
        {
            // The confirmation button is checked for any mode except NONE. For example, PREVIEW
            // gives: confirmation checked, streaming enabled, streaming unchecked. STREAMING gives
            // all three set to true.
            buttonConfirmation.Checked = !(m_serviceVideo.ConfirmationMode == Siemens.OptiClient.VideoService.VideoService.ConfirmationModes.NONE);

            buttonStreaming.Enabled = m_serviceVideo.ConfirmationMode != Siemens.OptiClient.VideoService.VideoService.ConfirmationModes.NONE;
            buttonStreaming.Checked = m_serviceVideo.ConfirmationMode == Siemens.OptiClient.VideoService.VideoService.ConfirmationModes.STREAMING;
        }

        private void VideoService_Connected(object sender, EventArgs e)
        {
            Siemens.OptiClient.Runtime.Application.SyncContext.Post(VideoService_ConnectedCallback, new object[] { });
        }

        private void VideoService_ConnectedCallback(object args)
        {
            // IsConnected is read when the callback runs, not when Connected was raised.
            buttonConfirmation.Enabled = m_serviceVideo.IsConnected;
        }

        private void VideoService_SupportedVideoOriginsChanged(object sender, EventArgs e)
        {
            Siemens.OptiClient.Runtime.Application.SyncContext.Post(VideoService_SupportedVideoOriginsChangedCallback, new object[] { });
        }

        private void VideoService_SupportedVideoOriginsChangedCallback(object args)
        {
            // The button is visible only when all bits of ENABLED are set in SupportedVideoOrigin.
            // Other origin bits have no effect.
            buttonConfirmation.Visible = ((m_serviceVideo.SupportedVideoOrigin & Siemens.OptiClient.VideoService.VideoService.VideoOrigins.ENABLED) == Siemens.OptiClient.VideoService.VideoService.VideoOrigins.ENABLED);
        }

#endregion

#region Buttons

        private void buttonConfirmation_Click(object sender, EventArgs e)
        {
            // Checked still shows the state before this click. Checked means the camera is on, so
            // this click turns it off and stores Enabled false. Unchecked starts PREVIEW and
            // stores Enabled true.
            m_param.Enabled = !buttonConfirmation.Checked;

            if (buttonConfirmation.Checked == true)
            {
                m_serviceVideo.ChangeConfirmationMode(Siemens.OptiClient.VideoService.VideoService.ConfirmationModes.NONE);
            }
            else
            {
                m_serviceVideo.ChangeConfirmationMode(Siemens.OptiClient.VideoService.VideoService.ConfirmationModes.PREVIEW);
            }
        }

        private void buttonStreaming_Click(object sender, EventArgs e)
        {
            // Checked means streaming is running, so the click drops back to PREVIEW; otherwise it
            // starts STREAMING. This handler only switches between the two active modes and never
            // requests NONE.
            if (buttonStreaming.Checked == true)
            {
                m_serviceVideo.ChangeConfirmationMode(Siemens.OptiClient.VideoService.VideoService.ConfirmationModes.PREVIEW);
            }
            else
            {
                m_serviceVideo.ChangeConfirmationMode(Siemens.OptiClient.VideoService.VideoService.ConfirmationModes.STREAMING);
            }
        }

        
#endregion
    }
}
