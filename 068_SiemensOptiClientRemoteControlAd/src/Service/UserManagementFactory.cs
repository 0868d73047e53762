using System;

namespace Siemens.OptiClient.RemoteControlAdapter.Service
{
  /// <summary>
  /// UserManagementFactory
  /// </summary>
  public class UserManagementFactory
  {
    /// <summary>
    /// Private constructor
    /// </summary>
    UserManagementFactory()
    {
    }

    /// <summary>
    /// Returns an instance of the user management class
    /// </summary>
    /// <returns>Returns the instance</returns>
    public static UserManagement getInstance()
    {
      // Serializes first creation so only one instance exists; callers block while Start runs.
      lock ( locker )
      {
        //Singleton
        if (INSTANCE == null)
        {
          INSTANCE = new UserManagement();
          // Start happens once here, not on later calls.
          INSTANCE.Start();
        }
        return INSTANCE;
      }
    }

    static UserManagement INSTANCE = null;
    static object locker = new Object();
  }
}
