using Siemens.OptiClient.PhoneProviderUtils.Options.Sip;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.SIPFunctional.Options;
using Siemens.OptiClient.SIPFunctional.Params;
using Siemens.OptiClient.SoundService.Options.Sip;
using Dialup = Siemens.OptiClient.PhoneProviderUtils.Param.Dialup;
using License = Siemens.OptiClient.PhoneProviderUtils.Param.License;
using Ringer = Siemens.OptiClient.PhoneProviderUtils.Param.Ringer;
using Connection = Siemens.OptiClient.PhoneProviderUtils.Param.Sip.Connection;
using Tones = Siemens.OptiClient.SoundService.Param.Sip.Tones;
using Siemens.OptiClient.VideoService.Options;
using Video = Siemens.OptiClient.VideoService.Params.Video;

namespace Siemens.OptiClient.SIPFunctional
{
  /// <summary>
  /// The settings of the SIP service provider plug-in, with their option pages.
  /// </summary>
  public class SIPFunctionalParameters : Parameter
  {
    private Bandwidth m_bandwidth = new Bandwidth();
    private AccessCodes m_accessCodes = new AccessCodes();
    private Connection m_connection = new Connection();
    private Siemens.Communication.LineModes m_eLineModes = Siemens.Communication.LineModes.Primary;
    private SoundService.Params.Audio m_audio = new SoundService.Params.Audio();
    private Tones m_tones = new Tones();
    private SIPMobility m_sipMobility = new SIPMobility();
    private Dialup m_dialup = new Dialup();
    private Functions m_functions = new Functions();
    private License m_license = new License();
    private Ringer m_ringer = new Ringer();
    private Video m_video = new Video();

    public SIPFunctionalParameters()
    {
    }

    [Serialize(StorageRelevancy.User)]
    public Bandwidth Bandwidth
    {
      get { return m_bandwidth; }
    }

    [Serialize(StorageRelevancy.User)]
    public AccessCodes AccessCodes
    {
      get { return m_accessCodes; }
    }

    /// <summary>
    /// The registrar, user and proxy of the phone's line.
    /// </summary>
    [Serialize(StorageRelevancy.User)]
    public Connection Connection
    {
      get { return m_connection; }
    }

    /// <summary>
    /// The modes of the phone's line.
    /// </summary>
    [Serialize(StorageRelevancy.User)]
    public Siemens.Communication.LineModes LineModes
    {
      get { return m_eLineModes; }
      set { m_eLineModes = value; }
    }

    [Serialize(StorageRelevancy.User)]
    public SoundService.Params.Audio Audio
    {
      get { return m_audio; }
    }

    [Serialize(StorageRelevancy.User)]
    public Tones Tones
    {
      get { return m_tones; }
    }

    [Serialize(StorageRelevancy.User)]
    public SIPMobility SIPMobility
    {
      get { return m_sipMobility; }
    }

    [Serialize(StorageRelevancy.User)]
    public Dialup Dialup
    {
      get { return m_dialup; }
    }

    [Serialize(StorageRelevancy.User)]
    public Functions Functions
    {
      get { return m_functions; }
    }

    [Serialize(StorageRelevancy.User)]
    public License License
    {
      get { return m_license; }
    }

    [Serialize(StorageRelevancy.User)]
    public Ringer Ringer
    {
      get { return m_ringer; }
    }

    /// <summary>
    /// The video schemes and how the own picture shows.
    /// </summary>
    [Serialize(StorageRelevancy.User)]
    public Video Video
    {
      get { return m_video; }
    }

    public override OptionControl[] CreateOptionControls()
    {
      return new OptionControl[] { new ServerOptionControl(Connection, true, 0), new BandwidthOptionControl(Bandwidth, true), new AccessCodesOptionControl(AccessCodes, true), new TonesOptionControl(Tones, true, 0), new SimplifiedVideoSchemasOptionControl(Video, true, 38280) };
    }

    /// <summary>
    /// Checks the settings before the provider is set up with them.
    /// </summary>
    public virtual void Check()
    {
      Check(false);
    }

    /// <summary>
    /// Puts the codec priorities in order as the bandwidth page does: a codec named again at a
    /// lower priority is dropped. bRemote tells that the phone runs on another machine (VDI),
    /// whose devices are not checked here.
    /// </summary>
    public void Check(bool bRemote)
    {
      CodecsAudio audio = Bandwidth.Audio.Codecs;
      if (audio.Second == audio.First)
        audio.Second = CodecsAudio.CodecTypes.None;
      if (audio.Third == audio.First || audio.Third == audio.Second)
        audio.Third = CodecsAudio.CodecTypes.None;

      CodecsVideo video = Bandwidth.Video.Codecs;
      if (video.Second == video.First)
        video.Second = CodecsVideo.CodecTypes.None;
    }
  }
}
