using System;
using Siemens.Runtime;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Forms;

namespace Siemens.OptiClient.Communication.SipServiceProvider
{
  /// <summary>
  /// An attribute that is used to enrich the SIP service provider
  /// with additional information.
  /// Will be read by the Plugin-Manager to show the service provider in the list of plugins.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public class SipServiceProviderDescriptionAttribute : PluginDescriptionAttribute
  {
    /// <summary>
    /// Initializes a new instance of the SipServiceProviderDescriptionAttribute class.
    /// </summary>
    public SipServiceProviderDescriptionAttribute()
    {
      // Each lookup uses the "SipServiceProvider" section with an English fallback, so the plugin
      // list still shows a name and description when no localized text exists.
      Name = Lng.GetString("SipServiceProvider", "Name", "SIP-ServiceProvider");
      Description = Lng.GetString("SipServiceProvider", "Description", "A service provider for SIP communications.");
      // The image is loaded once in the constructor and again on each GetImage call, both from the
      // same resource name.
      Image = OptiClientSchema.LoadImage("sg_SSIPServiceProvider_24x24_32");
    }

    /// <summary>
    /// Gets the image that is representing the service provider.
    /// </summary>
    /// <returns>The loaded image.</returns>
    protected override Image GetImage()
    {
      return OptiClientSchema.LoadImage("sg_SSIPServiceProvider_24x24_32");
    }
  }
}
