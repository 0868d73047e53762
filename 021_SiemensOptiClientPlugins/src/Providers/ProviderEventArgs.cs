/*
 * Event data wrapping one Provider reference, set in the constructor and exposed read-only so
 * handlers can reach the provider concerned.
 */
namespace Siemens.OptiClient.Plugins.Providers
{
  using System;
  using Siemens.OptiClient.Plugins.Providers;

  public class ProviderEventArgs: EventArgs
  {

    private Provider m_provider;

    public ProviderEventArgs(Provider provider)
    {
      m_provider = provider;
    }

    public Provider Provider
    { 
      get 
      { 
        return m_provider; 
      }
    }
  }
}
