/*
 * Thin wrapper over the shared diagnostics trace for this namespace: single-string writes are
 * tagged with the fixed "PLGIN" category, and Active and IsActive both report whether tracing is
 * on.
 */
namespace Siemens.OptiClient.Plugins
{
  using System;

  internal sealed class Trace
  {
    private static void WriteLine(string message, params object[] args)
    {
      Siemens.Diagnostics.Trace.WriteLine(String.Format(message,args), "PLGIN");
    }

    public static void WriteLine(string sMessage)
    {
      Siemens.Diagnostics.Trace.WriteLine(sMessage, "PLGIN");
    }

    /// <summary>
    /// Outside callers passing two strings land here, so the second string is used as the category
    /// rather than as a format argument.
    /// </summary>
    public static void WriteLine(string sMessage, string sCategory)
    {
      Siemens.Diagnostics.Trace.WriteLine(sMessage, sCategory);
    }

    public static bool Active
    {
      get
      {
        return Siemens.Diagnostics.Trace.Active;
      }
    }

    public static bool IsActive
    {
      get
      {
        return Siemens.Diagnostics.Trace.Active;
      }
    }

    private static void Write(string message, params object[] args)
    {
      Siemens.Diagnostics.Trace.WriteLine(String.Format(message, args), "PLGIN");
    }
  }
}
