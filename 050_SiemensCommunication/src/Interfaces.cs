/*
 * Declares the contracts this communication layer is built on. A service provider runs through
 * initialize and register steps, reports its State, StateText and Error with change events, and
 * exposes call, line and device-feature managers plus a settable Parameter set. Audio, video and
 * simultaneous-ring providers extend it with their own device managers and controls. Per-call
 * media handlers share Secure and MediaDirections, each paired with a change event; audio, video
 * and chat handlers add muting, a video window and message sending. An address translator maps
 * addresses between local and global forms.
 */
using System;
using Siemens.Communication.ErrorHandling;


namespace Siemens.Communication
{
    #region IAdressTranslator
    public interface IAdressTranslator
    {
        string ToGlobalAdress(string localAdress);
        string ToLocalAdress(string globalAdress);
        string[] SupportedProtocols {get;}
    }
    #endregion

    #region IAudioDevice / IAudioDeviceManager
    public interface IAudioMediaHandler : IMediaHandler
    {
        bool Muted { get; set; }
    }

    public interface IAudioServiceProvider : IServiceProvider
    {
        AudioDeviceManager AudioDeviceManager { get; }
    }

    public interface IChatMediaHandler : IMediaHandler
    {
        event EventHandler<MessageReceivedEventArgs> MessageReceived;
        bool SendMessage(string message);
    }
    #endregion

    #region IMediaHandler
    public interface IMediaHandler
    {
        bool Secure { get; set; }
        event EventHandler SecureChanged;
        MediaDirections MediaDirections { get; set; }
        event EventHandler MediaDirectionsChanged;
    }
    #endregion


    #region IServiceProvider
    /// <summary>
    /// Inside this namespace the name IServiceProvider binds to this interface, not
    /// System.IServiceProvider, because types in the enclosing namespace take precedence over the
    /// using directive. Its four lifecycle methods line up with the ServiceProviderState steps.
    /// </summary>
    public interface IServiceProvider
    {
        event EventHandler StateChanged;
        event EventHandler StateTextChanged;


        string Id { get; }

        void Initialize();
        void Register();
        void UnRegister();
        void UnInitialize();

        ServiceProviderState State { get; }
        string StateText { get; }
        Error Error { get; }

        CallManager CallManager { get; }
        LineManager LineManager { get; }
        DeviceFeatureManager DeviceFeatureManager { get; }

        Parameter Parameters { get; set; }
    }
    #endregion

    #region ISimultaneousRingServiceProvider
    public interface ISimultaneousRingServiceProvider : IServiceProvider
    {
        bool CanHandleOneMoreCall();
        void AutoAcceptNextCall();
    }
    #endregion

    #region IVideoDeviceManager / IVideoExchange / IVideoServiceProvider


    public interface IVideoMediaHandler : IMediaHandler
    {
        VideoWindow VideoWindow { get; }
        bool MediaDirectionsNegotiable { get; }
        MediaDirections RequestedMediaDirections { get; set; }
        bool SupportVideoCall { get; }

        bool VideoActive { get; }
        void ActivateVideo(bool activate);
    }

    public interface IVideoServiceProvider : IServiceProvider
    {
        VideoDeviceManager VideoDeviceManager { get; }
        bool SupportVideoCall { get; set; }
        bool ShowRemoteVideo(bool show);
        void EnableVideoActivationSupport(bool enable);
        void SetInactiveVideoForTheNextCall(bool inactive);
    }
    #endregion

    public delegate void VideoCallEventHandler(object sender, VideoCallEventArgs e);
}
