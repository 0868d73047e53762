/*
 * Bundles one Layer2 and one Layer3 object, both created together with the Qos instance and
 * exposed read-only. Changes therefore go into the nested objects in place, and their OS version
 * checks run when a Qos is built.
 */
using Siemens.OptiClient;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Serialization;

using Siemens.Runtime;

namespace Siemens.OptiClient.PhoneProviderUtils.Param
{
  public class Qos
  {
    private Layer2            m_paramLayer2   = new Layer2();
    private Layer3            m_paramLayer3   = new Layer3();
    
    public Qos()
    {
    }


    
    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]
    public Layer2 Layer2
    {
      get { return m_paramLayer2; }
    }

    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]
    public Layer3 Layer3
    {
      get { return m_paramLayer3; }
    }
  }
}
