/*
 * Defines the single log category string that the adapter's loggers share.
 */
using Siemens.Diagnostics.Logging;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils
{
  public class LogCategory
  {
    public const string CATEGORY = "ACCAI";
  }
}
