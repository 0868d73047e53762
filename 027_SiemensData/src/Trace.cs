/*
 * Routes this library's trace output. With no entry assembly, messages go to
 * System.Diagnostics.Trace and tracing counts as active; otherwise Siemens.Diagnostics.Trace takes
 * them under "DATA_", and its Active flag decides.
 */
namespace Siemens.Data
{
  using System.Reflection;

  internal sealed class Trace
  {
    public static void WriteLine(string message)
    {
      if (Assembly.GetEntryAssembly() == null)
      {
        System.Diagnostics.Trace.WriteLine(message);
      }
      else
      {
        Siemens.Diagnostics.Trace.WriteLine(message, "DATA_");
      }
    }
    
    public static bool IsActive 
    {
        get 
        {
          if (Assembly.GetEntryAssembly() == null)
          {
            return true;
          }
          return Siemens.Diagnostics.Trace.Active;
        }
    }
  }
}
