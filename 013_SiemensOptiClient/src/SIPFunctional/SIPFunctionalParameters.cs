using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.PhoneProviderUtils.Options.Sip;
using Siemens.OptiClient.PhoneProviderUtils.Param.Sip;
using Siemens.OptiClient.SIPFunctional.Options;
using Siemens.OptiClient.SIPFunctional.Params;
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
    /// The registrar, proxy and gateway of the SIP phone's line.
    /// </summary>
    [Serialize(StorageRelevancy.User)]
    public Connection Connection
    {
      get { return m_connection; }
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
      return new OptionControl[] { new ServerOptionControl(Connection, true, 0), new BandwidthOptionControl(Bandwidth, true), new AccessCodesOptionControl(AccessCodes, true), new SimplifiedVideoSchemasOptionControl(Video, true, 38280) };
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
