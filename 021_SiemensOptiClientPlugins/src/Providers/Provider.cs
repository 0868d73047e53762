namespace Siemens.OptiClient.Plugins.Providers
{
  using System.Collections.Generic;
  using Siemens.OptiClient.Serialization;
  using Siemens.OptiClient.Plugins.Services;
  
  /// <summary>
  /// This is an abstract base class for the BaseProvider type.
  /// Inherit from BaseProvider when you need an OptiClient plug-in which has a service like DirectoryService or TapiService.
  /// A BaseProvider has not to be SystemPlugin but can.
  /// </summary>
  
  public abstract class Provider: Plugin
  {
    /// <summary>
    /// Internal, so code in this assembly can set it directly without the protected setter.
    /// </summary>
    internal string m_sLin = "";

    /// <summary>
    /// Constructor: The Constructor uses the base constructor.
    /// </summary>
    /// <param name="param">Parameters object as a reference. </param>
    /// <see cref="Plugin"/>
    public Provider(Parameter param)
      : base(param)
    {
    }
    
    /// <summary>
    /// The default yields no services; providers override this to expose theirs. Enumeration is
    /// lazy.
    /// </summary>
    public virtual IEnumerable<Service> GetServices()
    {
      yield break;
    }

    public string Lin
    {
      get { return m_sLin; }
      protected set { m_sLin = value; }
    }
 }
}
