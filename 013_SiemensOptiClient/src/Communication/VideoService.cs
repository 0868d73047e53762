using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Communication;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.SIPFunctional;

namespace Siemens.OptiClient.Communication
{
    /// <summary>
    /// The video service of a SIP provider plug-in over the video of its telephony provider: it is
    /// connected while the provider is registered, takes the cameras the provider finds (looked up
    /// anew whenever the provider's state changes), lets the
    /// provider draw the preview and the partners' pictures of its video calls into the service's
    /// panels, and switches its calls between video and audio. The provider reports from its own
    /// thread; the service handles that on the thread of the user interface.
    /// </summary>
    public class VideoService : Siemens.OptiClient.VideoService.VideoService
    {
        protected IVideoServiceProvider _videoServiceProvider;
        private Dictionary<Call, IVideoMediaHandler> m_dictVideoCalls = new Dictionary<Call, IVideoMediaHandler>();

        public VideoService(Provider provider, bool bIsConnected)
            : base(provider, ((SIPFunctionalParameters)provider.Parameter).Video, bIsConnected)
        {
            IVideoServiceProvider video = ((SipServiceProvider.SipServiceProvider)provider).ServiceProvider as IVideoServiceProvider;
            if (video == null)
            {
                return;
            }
            VideoServiceProvider = video;
            video.SupportVideoCall = ((SIPFunctionalParameters)provider.Parameter).Video.VideoCall;
            video.StateChanged += new EventHandler(Provider_StateChanged);
            video.CallManager.CallAdded += new EventHandler<CallEventArgs>(CallManager_CallAdded);
            video.CallManager.CallStateChanged += new EventHandler<CallEventArgs>(CallManager_CallChanged);
            video.CallManager.CallRemoved += new EventHandler<CallEventArgs>(CallManager_CallRemoved);
        }

        /// <summary>
        /// The telephony provider whose video the service shows.
        /// </summary>
        public virtual IVideoServiceProvider VideoServiceProvider
        {
            get { return _videoServiceProvider; }
            set { _videoServiceProvider = value; }
        }

        private void Provider_StateChanged(object sender, EventArgs e)
        {
            Siemens.OptiClient.Runtime.Application.SyncContext.Post(delegate
            {
                SetDevices(_videoServiceProvider.VideoDeviceManager.Devices);
                IsConnected = _videoServiceProvider.State == ServiceProviderState.Registered;
            }, null);
        }

        private void CallManager_CallAdded(object sender, CallEventArgs e)
        {
            e.Call.VideoCallAcceptedChanged += new VideoCallEventHandler(Call_VideoCallAcceptedChanged);
            CallManager_CallChanged(sender, e);
        }

        private void CallManager_CallRemoved(object sender, CallEventArgs e)
        {
            e.Call.VideoCallAcceptedChanged -= new VideoCallEventHandler(Call_VideoCallAcceptedChanged);
            CallManager_CallChanged(sender, e);
        }

        private void CallManager_CallChanged(object sender, CallEventArgs e)
        {
            Call call = e.Call;
            Siemens.OptiClient.Runtime.Application.SyncContext.Post(delegate { UpdateCall(call); }, null);
        }

        /// <summary>
        /// A connected call with active video shows the partner's picture in a remote window while
        /// one is free; the window closes when the call ends or loses its video.
        /// </summary>
        private void UpdateCall(Call call)
        {
            IVideoMediaHandler video = null;
            foreach (IMediaHandler handler in call.MediaHandler)
            {
                video = (handler as IVideoMediaHandler) ?? video;
            }
            bool bShown = video != null && video.VideoActive && video.VideoWindow != null
                && (call.State == CallState.Connected || call.State == CallState.RemotelyOnHold);

            if (bShown && !m_dictVideoCalls.ContainsKey(call))
            {
                Panel panel = StartRemote(call, call.RemoteUri.ToString());
                if (panel != null)
                {
                    m_dictVideoCalls.Add(call, video);
                    video.VideoWindow.Handle = panel.Handle;
                    OnStreaming(ConfirmationMode == ConfirmationModes.STREAMING);
                }
            }
            else if (bShown)
            {
                ChangeRemote(call, call.RemoteUri.ToString());
            }
            else if (m_dictVideoCalls.ContainsKey(call))
            {
                m_dictVideoCalls[call].VideoWindow.Handle = IntPtr.Zero;
                m_dictVideoCalls.Remove(call);
                StopRemote(call);
            }
        }

        private void Call_VideoCallAcceptedChanged(object sender, VideoCallEventArgs e)
        {
            Siemens.OptiClient.Runtime.Application.SyncContext.Post(delegate { VideoCallDescription = e.Description; }, null);
        }

        protected override void OnShowPreview(Panel panel, string sDevice, bool bMirrored)
        {
            if (_videoServiceProvider != null)
            {
                _videoServiceProvider.VideoDeviceManager.ShowPreview(sDevice, panel.Handle, bMirrored);
            }
        }

        protected override void OnHidePreview()
        {
            if (_videoServiceProvider != null)
            {
                _videoServiceProvider.VideoDeviceManager.HidePreview();
            }
        }

        /// <summary>
        /// Streaming sends the own picture in the video calls shown; else they only receive.
        /// </summary>
        protected override void OnStreaming(bool bStreaming)
        {
            foreach (IVideoMediaHandler video in m_dictVideoCalls.Values)
            {
                video.MediaDirections = bStreaming ? MediaDirections.Send | MediaDirections.Receive : MediaDirections.Receive;
            }
        }

        protected override void OnVideoCallChanged(bool bVideoCall)
        {
            if (_videoServiceProvider != null)
            {
                _videoServiceProvider.SupportVideoCall = bVideoCall;
            }
        }
    }
}
