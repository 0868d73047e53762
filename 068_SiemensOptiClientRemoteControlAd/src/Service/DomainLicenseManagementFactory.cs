using System;

namespace Siemens.OptiClient.RemoteControlAdapter.Service
{
  /// <summary>
  /// DomainLicenseManagementFactory
  /// </summary>
  public class DomainLicenseManagementFactory
  {
    /// <summary>
    /// Private constructor
    /// </summary>
    DomainLicenseManagementFactory()
    {
    }

    /// <summary>
    /// Returns an instance of the domain license management class
    /// </summary>
    /// <returns>Returns the instance</returns>
    public static DomainLicenseManagement getInstance()
    {
      // The lock keeps concurrent callers from creating two instances, and it is held through
      // Start, so other callers wait until the instance is started.
      lock (locker)
      {
        //Singleton
        if (INSTANCE == null)
        {
          INSTANCE = new DomainLicenseManagement();
          // Start runs only once, on first creation, so every caller shares one running instance.
          INSTANCE.Start();
        }
        return INSTANCE;
      }
    }

    static DomainLicenseManagement INSTANCE = null;
    static object locker = new Object();
  }
}
