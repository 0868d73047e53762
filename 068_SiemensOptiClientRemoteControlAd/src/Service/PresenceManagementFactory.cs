using System;

namespace Siemens.OptiClient.RemoteControlAdapter.Service
{
  /// <summary>
  /// PresenceManagementFactory
  /// </summary>
  public class PresenceManagementFactory
  {
    /// <summary>
    /// Private constructor
    /// </summary>
    PresenceManagementFactory()
    {
    }

    /// <summary>
    /// Returns an instance of the presence management class
    /// </summary>
    /// <returns>Returns the instance</returns>
    public static PresenceManagement getInstance()
    {
      // Lock held across creation and Start, so a concurrent caller never receives an instance
      // that has not been started yet.
      lock (locker)
      {
        //Singleton
        if (INSTANCE == null)
        {
          INSTANCE = new PresenceManagement();
          // Called only on first creation; later calls return the same instance.
          INSTANCE.Start();
        }
        return INSTANCE;
      }
    }

    static PresenceManagement INSTANCE = null;
    static object locker = new Object();
  }
}
