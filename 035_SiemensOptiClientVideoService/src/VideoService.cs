using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.VideoService.Params;
using Siemens.Runtime;

namespace Siemens.OptiClient.VideoService
{
    /// <summary>
    /// A video window was opened: the panel the picture shows in and the window's title.
    /// </summary>
    public delegate void VideoStartedEventHandler(Panel panel, string sText);

    public delegate void VideoEventHandler();

    /// <summary>
    /// The title of a video window changed.
    /// </summary>
    public delegate void VideoChangedEventHandler(string sText);

    /// <summary>
    /// The video of a provider: the own camera's picture (the confirmation window) switched off,
    /// shown as preview or streamed into the calls, the partners' pictures of up to two video calls
    /// (remote windows 1 and 2), the layout of the windows, and the commands that switch them. The
    /// service hands out the panels; the provider draws the pictures into them (the On... methods).
    /// </summary>
    public class VideoService : Service
    {
        public enum ConfirmationModes
        {
            NONE,
            PREVIEW,
            STREAMING,
            Login,
            DisconnectEnabled,
            DisconnectDisabled
        }

        public enum PresentationLayouts
        {
            Undefined,
            Fullscreen
        }

        [Flags]
        public enum VideoOrigins
        {
            NONE = 0,
            /// <summary>A camera of an active scheme is present.</summary>
            ENABLED = 1
        }

        private static readonly string l_sText = Lng.GetString("VideoService", "Text", "Video");
        private static readonly string l_sPreviewText = Lng.GetString("VideoService", "Preview.Text", "Eigenes Kamerabild");
        private static readonly string l_sStreamingText = Lng.GetString("VideoService", "Streaming.Text", "Video senden");
        private static readonly string l_sChangeLayoutText = Lng.GetString("VideoService", "ChangeLayout.Text", "Vollbild");
        private static readonly string l_sVideoCallText = Lng.GetString("VideoService", "VideoCall.Text", "Videoanruf");

        public event VideoStartedEventHandler ConfirmationStarted;
        public event VideoEventHandler ConfirmationStopped;
        public event VideoEventHandler ConfirmationStreamReceived;
        public event VideoEventHandler ConfirmationStreamDiscarded;
        public event VideoStartedEventHandler Remote1Started;
        public event VideoEventHandler Remote1Stopped;
        public event VideoChangedEventHandler Remote1Changed;
        public event VideoStartedEventHandler Remote2Started;
        public event VideoEventHandler Remote2Stopped;
        public event VideoChangedEventHandler Remote2Changed;
        public event EventHandler ConfirmationModeChanged;
        public event EventHandler PresentationLayoutChanged;
        public event EventHandler CloseEnabledChanged;
        public event EventHandler VideoCallDescriptionChanged;
        public event EventHandler SupportedVideoOriginsChanged;

        private Video m_param;
        private VideoManager m_managerVideo;
        private VideoCommandManager m_managerCommands = new VideoCommandManager();
        private VideoCommand m_commandPreview;
        private VideoCommand m_commandStreaming;
        private VideoCommand m_commandChangeLayout;
        private VideoCommand m_commandVideoCall;
        private ConfirmationModes m_eConfirmationMode = ConfirmationModes.NONE;
        private PresentationLayouts m_ePresentationLayout = PresentationLayouts.Undefined;
        private VideoOrigins m_eSupportedVideoOrigin = VideoOrigins.NONE;
        private bool m_bCloseEnabled = true;
        private bool m_bVideoWindowAvailable;
        private string m_sVideoCallDescription = "";
        /// <summary>
        /// One panel for the own picture, handed out each time the window opens.
        /// </summary>
        private Panel m_panelConfirmation = new Panel();
        private object[] m_arrRemoteOwners = new object[2];

        public VideoService(Provider provider, Video param, bool bIsConnected)
            : base(provider, "VideoService", l_sText, bIsConnected)
        {
            m_param = param;
            m_managerVideo = new VideoManager(param);
            m_managerVideo.ConfigurationChanged += new EventHandler(VideoManager_ConfigurationChanged);
            m_commandPreview = AddCommand("Preview", l_sPreviewText, Preview_Invoked);
            m_commandStreaming = AddCommand("Streaming", l_sStreamingText, Streaming_Invoked);
            m_commandChangeLayout = AddCommand("ChangeLayout", l_sChangeLayoutText, ChangeLayout_Invoked);
            m_commandVideoCall = AddCommand("VideoCall", l_sVideoCallText, VideoCall_Invoked);
            UpdateCommands();
        }

        private VideoCommand AddCommand(string sId, string sText, EventHandler handler)
        {
            VideoCommand command = new VideoCommand(sId, sText, handler);
            m_managerCommands.AddCommand(command);
            return command;
        }

        #region Properties
        public VideoManager VideoManager
        {
            get { return m_managerVideo; }
        }

        public CommandManager CommandManager
        {
            get { return m_managerCommands; }
        }

        public ConfirmationModes ConfirmationMode
        {
            get { return m_eConfirmationMode; }
        }

        public PresentationLayouts PresentationLayout
        {
            get { return m_ePresentationLayout; }
        }

        /// <summary>
        /// Whether the user may close the window of the own picture (not while it is streamed).
        /// </summary>
        public bool CloseEnabled
        {
            get { return m_bCloseEnabled; }
        }

        /// <summary>
        /// What the partner of a video call said about the video, shown for a while; empty for none.
        /// </summary>
        public string VideoCallDescription
        {
            get { return m_sVideoCallDescription; }
            set
            {
                m_sVideoCallDescription = value == null ? "" : value;
                if (VideoCallDescriptionChanged != null)
                {
                    VideoCallDescriptionChanged(this, EventArgs.Empty);
                }
            }
        }

        public VideoOrigins SupportedVideoOrigin
        {
            get { return m_eSupportedVideoOrigin; }
        }

        /// <summary>
        /// Set by the viewer once it shows the video windows; the own picture then opens if the
        /// configuration asks for it.
        /// </summary>
        public bool VideoWindowAvailable
        {
            get { return m_bVideoWindowAvailable; }
            set
            {
                m_bVideoWindowAvailable = value;
                OpenConfiguredPreview();
            }
        }

        /// <summary>
        /// The sizes the windows offer the pictures.
        /// </summary>
        public Size ConfirmationSize { get; set; }
        public Size Remote1Size { get; set; }
        public Size Remote2Size { get; set; }
        #endregion

        #region Confirmation (own picture)
        /// <summary>
        /// NONE closes the window of the own picture, any other mode opens it; STREAMING also sends
        /// the picture into the calls.
        /// </summary>
        public void ChangeConfirmationMode(ConfirmationModes eMode)
        {
            if (m_eConfirmationMode == eMode)
            {
                return;
            }
            ConfirmationModes eOld = m_eConfirmationMode;
            m_eConfirmationMode = eMode;

            if (eOld == ConfirmationModes.STREAMING)
            {
                OnStreaming(false);
                if (ConfirmationStreamDiscarded != null)
                {
                    ConfirmationStreamDiscarded();
                }
            }
            if (eOld == ConfirmationModes.NONE)
            {
                if (ConfirmationStarted != null)
                {
                    ConfirmationStarted(m_panelConfirmation, ConfirmationText);
                }
                ShowPreview();
            }
            else if (eMode == ConfirmationModes.NONE)
            {
                OnHidePreview();
                if (ConfirmationStopped != null)
                {
                    ConfirmationStopped();
                }
            }
            if (eMode == ConfirmationModes.STREAMING)
            {
                OnStreaming(true);
                if (ConfirmationStreamReceived != null)
                {
                    ConfirmationStreamReceived();
                }
            }

            if (m_param.VideoConfiguration.UsePreviousConfirmationWindowStatus && !Siemens.OptiClient.Runtime.Application.ShutingDown)
            {
                m_param.VideoConfiguration.ConfirmationWindowStatus = eMode != ConfirmationModes.NONE;
            }
            SetCloseEnabled(eMode != ConfirmationModes.STREAMING);
            UpdateCommands();
            if (ConfirmationModeChanged != null)
            {
                ConfirmationModeChanged(this, EventArgs.Empty);
            }
        }

        private string ConfirmationText
        {
            get { return m_managerVideo.ActiveSchema == null ? "" : m_managerVideo.ActiveSchema.Text; }
        }

        private void ShowPreview()
        {
            Schema schema = m_managerVideo.ActiveSchema;
            if (schema != null)
            {
                OnShowPreview(m_panelConfirmation, schema.Device, m_param.VideoConfiguration.Mirrored);
            }
            else
            {
                OnHidePreview();
            }
        }

        /// <summary>
        /// Opens the own picture when the viewer is there, a camera is present and the configuration
        /// asks for the window.
        /// </summary>
        private void OpenConfiguredPreview()
        {
            if (m_bVideoWindowAvailable && m_param.VideoConfiguration.ConfirmationWindowStatus
                && m_managerVideo.ActiveSchema != null && m_eConfirmationMode == ConfirmationModes.NONE)
            {
                ChangeConfirmationMode(ConfirmationModes.PREVIEW);
            }
        }

        private void SetCloseEnabled(bool bCloseEnabled)
        {
            if (m_bCloseEnabled == bCloseEnabled)
            {
                return;
            }
            m_bCloseEnabled = bCloseEnabled;
            if (CloseEnabledChanged != null)
            {
                CloseEnabledChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A new active camera, or a new mirror setting (bReload), shows anew in the open window.
        /// </summary>
        private void VideoManager_ConfigurationChanged(object sender, EventArgs e)
        {
            VideoOrigins eOrigin = m_managerVideo.ActiveSchema == null ? VideoOrigins.NONE : VideoOrigins.ENABLED;
            if (m_eSupportedVideoOrigin != eOrigin)
            {
                m_eSupportedVideoOrigin = eOrigin;
                if (SupportedVideoOriginsChanged != null)
                {
                    SupportedVideoOriginsChanged(this, EventArgs.Empty);
                }
            }
            if (m_eConfirmationMode != ConfirmationModes.NONE)
            {
                ShowPreview();
            }
            UpdateCommands();
            OpenConfiguredPreview();
        }
        #endregion

        #region Remote windows (partners' pictures)
        /// <summary>
        /// Opens the first free remote window for the owner (e.g. a call) with the title; returns
        /// its panel, null while both are in use.
        /// </summary>
        protected Panel StartRemote(object owner, string sText)
        {
            int i = Array.IndexOf(m_arrRemoteOwners, null);
            if (i < 0)
            {
                return null;
            }
            m_arrRemoteOwners[i] = owner;
            Panel panel = new Panel();
            VideoStartedEventHandler handler = i == 0 ? Remote1Started : Remote2Started;
            if (handler != null)
            {
                handler(panel, sText);
            }
            return panel;
        }

        protected void ChangeRemote(object owner, string sText)
        {
            int i = Array.IndexOf(m_arrRemoteOwners, owner);
            VideoChangedEventHandler handler = i == 0 ? Remote1Changed : i == 1 ? Remote2Changed : null;
            if (handler != null)
            {
                handler(sText);
            }
        }

        protected void StopRemote(object owner)
        {
            int i = Array.IndexOf(m_arrRemoteOwners, owner);
            if (i < 0)
            {
                return;
            }
            m_arrRemoteOwners[i] = null;
            VideoEventHandler handler = i == 0 ? Remote1Stopped : Remote2Stopped;
            if (handler != null)
            {
                handler();
            }
        }
        #endregion

        #region Provider
        /// <summary>
        /// The provider shows the camera's picture in the panel.
        /// </summary>
        protected virtual void OnShowPreview(Panel panel, string sDevice, bool bMirrored)
        {
        }

        protected virtual void OnHidePreview()
        {
        }

        /// <summary>
        /// The provider starts or stops sending the own picture into its calls.
        /// </summary>
        protected virtual void OnStreaming(bool bStreaming)
        {
        }

        /// <summary>
        /// The provider makes and takes its calls as video calls or as audio calls.
        /// </summary>
        protected virtual void OnVideoCallChanged(bool bVideoCall)
        {
        }

        /// <summary>
        /// The cameras the provider finds.
        /// </summary>
        protected void SetDevices(string[] arrDevices)
        {
            m_managerVideo.SetDevices(arrDevices);
        }

        /// <summary>
        /// Without the provider the own picture can no longer be streamed.
        /// </summary>
        protected override void OnDisconnected()
        {
            if (m_eConfirmationMode == ConfirmationModes.STREAMING)
            {
                ChangeConfirmationMode(ConfirmationModes.PREVIEW);
            }
            base.OnDisconnected();
        }
        #endregion

        #region Commands
        /// <summary>
        /// Preview needs a camera, Streaming the open own picture; ChangeLayout switches between the
        /// window and full screen, VideoCall between video and audio calls.
        /// </summary>
        private void UpdateCommands()
        {
            bool bCamera = m_managerVideo.ActiveSchema != null;
            m_commandPreview.SetState(m_eConfirmationMode != ConfirmationModes.NONE, bCamera || m_eConfirmationMode != ConfirmationModes.NONE);
            m_commandStreaming.SetState(m_eConfirmationMode == ConfirmationModes.STREAMING, m_eConfirmationMode != ConfirmationModes.NONE);
            m_commandChangeLayout.SetState(m_ePresentationLayout == PresentationLayouts.Fullscreen, true);
            m_commandVideoCall.SetState(m_param.VideoCall, bCamera);
        }

        private void Preview_Invoked(object sender, EventArgs e)
        {
            ChangeConfirmationMode(m_eConfirmationMode == ConfirmationModes.NONE ? ConfirmationModes.PREVIEW : ConfirmationModes.NONE);
        }

        private void Streaming_Invoked(object sender, EventArgs e)
        {
            ChangeConfirmationMode(m_eConfirmationMode == ConfirmationModes.STREAMING ? ConfirmationModes.PREVIEW : ConfirmationModes.STREAMING);
        }

        private void ChangeLayout_Invoked(object sender, EventArgs e)
        {
            m_ePresentationLayout = m_ePresentationLayout == PresentationLayouts.Fullscreen ? PresentationLayouts.Undefined : PresentationLayouts.Fullscreen;
            UpdateCommands();
            if (PresentationLayoutChanged != null)
            {
                PresentationLayoutChanged(this, EventArgs.Empty);
            }
        }

        private void VideoCall_Invoked(object sender, EventArgs e)
        {
            m_param.VideoCall = !m_param.VideoCall;
            OnVideoCallChanged(m_param.VideoCall);
            UpdateCommands();
        }
        #endregion
    }
}
