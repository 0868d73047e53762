using System;
using Siemens.Communication;
using Siemens.OptiClient.Plugins.Providers;
using IServiceProvider = Siemens.Communication.IServiceProvider;

namespace Siemens.OptiClient.SIPFunctional.Device
{
  /// <summary>
  /// The SIP phone as the client's device: its user is the user of the provider's first line,
  /// taken when the provider has registered; it is connected as its plug-in is. Its forwards
  /// and lines are the provider's.
  /// </summary>
  internal class SipDevice : Siemens.OptiClient.DeviceService.DeviceService
  {
    private IServiceProvider m_serviceProvider;

    public SipDevice(Provider provider, IServiceProvider serviceProvider)
      : base(provider, null, null, new SipForwardsManager(serviceProvider.DeviceFeatureManager), new SipLinesManager(serviceProvider.LineManager), null, null, null)
    {
      m_serviceProvider = serviceProvider;
      m_serviceProvider.StateChanged += new EventHandler(ServiceProvider_StateChanged);
      IsConnected = true;
    }

    private void ServiceProvider_StateChanged(object sender, EventArgs e)
    {
      Line[] lines = m_serviceProvider.LineManager.Lines;
      if (m_serviceProvider.State == ServiceProviderState.Registered && lines.Length > 0)
        SetIds(lines[0].UserId, AcdId);
    }
  }
}
