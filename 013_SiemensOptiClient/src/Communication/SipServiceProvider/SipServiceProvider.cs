using System;
using System.Collections.Generic;
using Siemens.Communication;
using Siemens.Communication.SipServiceProvider.Parameters;
using Siemens.OptiClient.Plugins.Dependencies;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.SIPFunctional;
using Siemens.OptiClient.SIPFunctional.Params;
using Siemens.OptiClient.SIPFunctional.Device;
using IServiceProvider = Siemens.Communication.IServiceProvider;
using CallBackType = Siemens.Communication.ActionCallBack.CallBackType;
using Connection = Siemens.OptiClient.PhoneProviderUtils.Param.Sip.Connection;
using Line = Siemens.Communication.SipServiceProvider.Parameters.Line;

namespace Siemens.OptiClient.Communication.SipServiceProvider
{
  /// <summary>
  /// The SIP phone as a provider plug-in: at start it sets its service provider up with the
  /// plug-in's parameters, initializes and registers it; it counts as connected while the
  /// provider is registered. A derived plug-in brings another provider (e.g. the VDI one); this
  /// one steps aside for a plug-in that indicates a SIP service provider.
  /// </summary>
  [SipServiceProviderDescription]
  [Parameter(typeof(SIPFunctionalParameters))]
  [Exclusion("SipServiceProvider")]
  public class SipServiceProvider : Provider
  {
    private IServiceProvider m_serviceProvider;
    private AudioConnectionService m_audioConnectionService;
    private SipDevice m_serviceDevice;
    private SoundService m_soundService;
    private VideoService m_videoService;

    public SipServiceProvider(SIPFunctionalParameters sipServiceProviderParameters)
      : this(sipServiceProviderParameters, new Siemens.Communication.SipServiceProvider.ServiceProvider())
    {
      // The local phone's sound commands (a derived plug-in brings its own). A process has one
      // set of sound commands: a phone provider created before this one (HFA) keeps it.
      if (Siemens.OptiClient.Common.Commands.CommandManager.GetManager("Sound") == null)
      {
        m_soundService = new SoundService(this);
        m_soundService.AudioServiceProvider = ServiceProvider as IAudioServiceProvider;
        m_soundService.LineManager = ServiceProvider.LineManager;
      }
    }

    protected SipServiceProvider(SIPFunctionalParameters sipServiceProviderParameters, IServiceProvider serviceProvider)
      : base(sipServiceProviderParameters)
    {
      m_serviceProvider = serviceProvider;
      m_serviceProvider.StateChanged += new EventHandler(ServiceProvider_StateChanged);
      m_audioConnectionService = new AudioConnectionService(this);
      m_audioConnectionService.LineManager = serviceProvider.LineManager;
      m_audioConnectionService.CallManager = serviceProvider.CallManager;
      m_audioConnectionService.Active = true;
      m_serviceDevice = new SipDevice(this, serviceProvider);
      m_videoService = new VideoService(this, false);
    }

    /// <summary>
    /// The telephony provider behind the plug-in.
    /// </summary>
    public IServiceProvider ServiceProvider
    {
      get { return m_serviceProvider; }
    }

    /// <summary>
    /// The calls of the phone as the client's audio connections.
    /// </summary>
    public AudioConnectionService AudioConnectionService
    {
      get { return m_audioConnectionService; }
    }

    /// <summary>
    /// The provider's calls, its device, the sound commands on its calls and the video of its
    /// calls.
    /// </summary>
    public override IEnumerable<Service> GetServices()
    {
      yield return m_audioConnectionService;
      yield return m_serviceDevice;
      if (m_soundService != null)
        yield return m_soundService;
      yield return m_videoService;
    }

    public override void Start()
    {
      base.Start();
      SIPFunctionalParameters param = (SIPFunctionalParameters)Parameter;
      param.Check();
      m_serviceProvider.Parameters = ToServiceProviderParameters(param);
      m_serviceProvider.Initialize();
      m_serviceProvider.Register();
    }

    public override void Stopp()
    {
      m_serviceProvider.UnRegister();
      m_serviceProvider.UnInitialize();
      base.Stopp();
    }

    /// <summary>
    /// The provider's parameters from the plug-in's: codecs and bandwidth, the switch's access
    /// codes as the provider's actions and hunt group codes, whether calls offer the transfer.
    /// </summary>
    public static SipServiceProviderParameters ToServiceProviderParameters(SIPFunctionalParameters param)
    {
      SipServiceProviderParameters result = new SipServiceProviderParameters();

      Connection connection = param.Connection;
      if (!string.IsNullOrEmpty(connection.RegistrarUserid))
      {
        Line line = new Line();
        line.User = connection.RegistrarUserid;
        line.DisplayName = connection.Text;
        line.Registrar = ToAdress(connection.RegistrarServer);
        line.Proxy = ToAdress(connection.ProxyServer);
        line.Outbound.Enabled = connection.ProxyOutboundEnabled;
        line.Outbound.Domain = connection.ProxyOutboundDomain;
        line.Outbound.Gateway = ToAdress(connection.GatewayServer);
        line.Authentification.User = connection.RegistrarUserid;
        line.Authentification.Password = Siemens.Runtime.Convert.FromBase64(connection.RegistrarPassword);
        line.Authentification.Realm = connection.RegistrarRealm;
        line.LineModes = param.LineModes;
        result.Lines.Add(line);
      }

      CodecsAudio codecsAudio = param.Bandwidth.Audio.Codecs;
      AudioParameters audio = new AudioParameters();
      audio.PrimaryAudioCodec = CodecName(codecsAudio.First);
      audio.SecondaryAudioCodec = CodecName(codecsAudio.Second);
      audio.ThirdAudioCodec = CodecName(codecsAudio.Third);
      audio.PacketLength = codecsAudio.PacketLength;
      audio.JitterBufferSize = codecsAudio.JitterBuffer;
      result.AddAttachedParameter(audio);

      CodecsVideo codecsVideo = param.Bandwidth.Video.Codecs;
      VideoParameters video = new VideoParameters();
      video.PrimaryVideoCodec = CodecName(codecsVideo.First);
      video.SecondaryVideoCodec = CodecName(codecsVideo.Second);
      video.DownloadBandwith = param.Bandwidth.Download;
      video.UploadBandwidth = param.Bandwidth.Upload;
      result.AddAttachedParameter(video);

      AccessCodes codes = param.AccessCodes;
      if (codes.Pickup.Mode == Pickup.Modes.AccessCode && !string.IsNullOrEmpty(codes.Pickup.Pickupid))
        result.Actions.Add(new Siemens.Communication.SipServiceProvider.GroupPickup(codes.Pickup.Pickupid));
      AddCallBack(result, CallBackType.SetForBusy, codes.Callback.SetForBusyid);
      AddCallBack(result, CallBackType.SetForNoAnswer, codes.Callback.SetForNoAnswerid);
      AddCallBack(result, CallBackType.ClearCall, codes.Callback.Clearid);

      HuntingGroup huntingGroup = result.ServerFeatures.HuntingGroup;
      huntingGroup.AccessCodeStop = codes.Huntgroup.StopId;
      huntingGroup.AccessCodeBusy = codes.Huntgroup.BusyId;
      huntingGroup.AccessCodeLogin = codes.Huntgroup.LoginId;
      huntingGroup.AccessCodeLogoff = codes.Huntgroup.LogoffId;
      result.Services.BlindTransferDisabled = param.Functions.Switching.BlindTransferDisabled;
      return result;
    }

    /// <summary>
    /// "host" or "host:port".
    /// </summary>
    private static Adress ToAdress(string sServer)
    {
      string[] parts = (sServer ?? "").Split(':');
      int iPort;
      return new Adress(parts[0], parts.Length > 1 && int.TryParse(parts[1], out iPort) ? iPort : 0);
    }

    private static void AddCallBack(SipServiceProviderParameters result, CallBackType type, string accessCode)
    {
      if (!string.IsNullOrEmpty(accessCode))
        result.Actions.Add(new Siemens.Communication.SipServiceProvider.ActionCallBack(type, accessCode));
    }

    private static string CodecName(Enum codec)
    {
      return Convert.ToInt32(codec) == 0 ? "" : codec.ToString();
    }

    private void ServiceProvider_StateChanged(object sender, EventArgs e)
    {
      switch (m_serviceProvider.State)
      {
        case ServiceProviderState.Initializing:
        case ServiceProviderState.Registering:
          State = States.Connecting;
          break;
        case ServiceProviderState.Registered:
          State = States.Connected;
          break;
        case ServiceProviderState.UnRegistering:
        case ServiceProviderState.UnInitializing:
          State = States.Disconnecting;
          break;
        default:
          State = States.Disconnected;
          break;
      }
    }
  }
}
