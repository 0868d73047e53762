using Siemens.Communication;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;

namespace Siemens.OptiClient.Communication
{
  /// <summary>
  /// The video of a telephony provider: the provider that sends and shows the video of its
  /// calls.
  /// </summary>
  public class VideoService : Service
  {
    protected IVideoServiceProvider _videoServiceProvider;

    public VideoService(Provider provider, bool bIsConnected)
      : base(provider, "VideoService", "VideoService", bIsConnected)
    {
    }

    public virtual IVideoServiceProvider VideoServiceProvider
    {
      get { return _videoServiceProvider; }
      set { _videoServiceProvider = value; }
    }
  }
}
