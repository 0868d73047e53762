/*
 * Holds the SIP bandwidth settings as a tree of objects: Bandwidth owns one BandwidthAudio and one
 * BandwidthVideo, each owning its codec list. The nested objects are created with their owner and
 * exposed by getters only, so their contents change but the instances stay. Defaults are 1024
 * kBit/s each way, audio G711, G722, G729 with packet length 0 and jitter buffer 60, and video
 * H264 then H263. SIPFunctionalParameters.Check clears a codec priority that repeats a higher one.
 */
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.SIPFunctional.Params
{
  /// <summary>
  /// The bandwidth the SIP phone may use (kBit/s) and its audio and video codecs.
  /// </summary>
  public class Bandwidth
  {
    /// <summary>
    /// Both directions start at 1024 kBit/s.
    /// </summary>
    private int m_iDownload = 1024;
    private int m_iUpload = 1024;
    /// <summary>
    /// False until set, so a stored Download value is not taken as chosen on the page unless this
    /// says so.
    /// </summary>
    private bool m_bDownloadBandwidthValueUpgraded;
    private bool m_bUploadBandwidthValueUpgraded;
    /// <summary>
    /// Never replaced, since Audio has no setter.
    /// </summary>
    private BandwidthAudio m_audio = new BandwidthAudio();
    private BandwidthVideo m_video = new BandwidthVideo();

    [Serialize(StorageRelevancy.User)]
    public int Download
    {
      get { return m_iDownload; }
      set { m_iDownload = value; }
    }

    [Serialize(StorageRelevancy.User)]
    public int Upload
    {
      get { return m_iUpload; }
      set { m_iUpload = value; }
    }

    /// <summary>
    /// Set once Download holds a value chosen on the bandwidth page.
    /// </summary>
    [Serialize(StorageRelevancy.User)]
    public bool DownloadBandwidthValueUpgraded
    {
      get { return m_bDownloadBandwidthValueUpgraded; }
      set { m_bDownloadBandwidthValueUpgraded = value; }
    }

    /// <summary>
    /// Set once Upload holds a value chosen on the bandwidth page.
    /// </summary>
    [Serialize(StorageRelevancy.User)]
    public bool UploadBandwidthValueUpgraded
    {
      get { return m_bUploadBandwidthValueUpgraded; }
      set { m_bUploadBandwidthValueUpgraded = value; }
    }

    [Serialize(StorageRelevancy.User)]
    public BandwidthAudio Audio
    {
      get { return m_audio; }
    }

    [Serialize(StorageRelevancy.User)]
    public BandwidthVideo Video
    {
      get { return m_video; }
    }
  }

  public class BandwidthAudio
  {
    private CodecsAudio m_codecs = new CodecsAudio();

    [Serialize(StorageRelevancy.User)]
    public CodecsAudio Codecs
    {
      get { return m_codecs; }
    }
  }

  public class BandwidthVideo
  {
    private CodecsVideo m_codecs = new CodecsVideo();

    [Serialize(StorageRelevancy.User)]
    public CodecsVideo Codecs
    {
      get { return m_codecs; }
    }
  }

  /// <summary>
  /// The audio codecs in three priorities, the packet length (ms, 0 for automatic) and the jitter
  /// buffer (ms).
  /// </summary>
  public class CodecsAudio
  {
    public enum CodecTypes
    {
      /// <summary>
      /// None marks an empty priority; Check sets Second or Third to None when it repeats a higher
      /// one, e.g. G711, G711, G722 becomes G711, None, G722.
      /// </summary>
      None = 0,
      G711,
      G722,
      G729
    }

    /// <summary>
    /// The three defaults differ, so Check leaves them as they are.
    /// </summary>
    private CodecTypes m_eFirst = CodecTypes.G711;
    private CodecTypes m_eSecond = CodecTypes.G722;
    private CodecTypes m_eThird = CodecTypes.G729;
    private int m_iPacketLength = 0;
    private int m_iJitterBuffer = 60;

    [Serialize(StorageRelevancy.User)]
    public CodecTypes First
    {
      get { return m_eFirst; }
      set { m_eFirst = value; }
    }

    [Serialize(StorageRelevancy.User)]
    public CodecTypes Second
    {
      get { return m_eSecond; }
      set { m_eSecond = value; }
    }

    [Serialize(StorageRelevancy.User)]
    public CodecTypes Third
    {
      get { return m_eThird; }
      set { m_eThird = value; }
    }

    [Serialize(StorageRelevancy.User)]
    public int PacketLength
    {
      get { return m_iPacketLength; }
      set { m_iPacketLength = value; }
    }

    [Serialize(StorageRelevancy.User)]
    public int JitterBuffer
    {
      get { return m_iJitterBuffer; }
      set { m_iJitterBuffer = value; }
    }
  }

  /// <summary>
  /// The video codecs in two priorities.
  /// </summary>
  public class CodecsVideo
  {
    public enum CodecTypes
    {
      /// <summary>
      /// Check sets Second to None when it equals First, e.g. H264, H264 becomes H264, None.
      /// </summary>
      None = 0,
      H263,
      H264
    }

    /// <summary>
    /// Distinct defaults, left unchanged by Check.
    /// </summary>
    private CodecTypes m_eFirst = CodecTypes.H264;
    private CodecTypes m_eSecond = CodecTypes.H263;

    [Serialize(StorageRelevancy.User)]
    public CodecTypes First
    {
      get { return m_eFirst; }
      set { m_eFirst = value; }
    }

    [Serialize(StorageRelevancy.User)]
    public CodecTypes Second
    {
      get { return m_eSecond; }
      set { m_eSecond = value; }
    }
  }
}
