/*
 * Wraps a VirtualLine as a platform StationLine, passing it to the StationLine base. Its
 * TaskExecutionListener callbacks only log: failures as errors, stops with their attempt count as
 * warnings, and successes with their result at debug level.
 */
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;
using System;

namespace Siemens.Communication.VirtualSipServiceProvider.LineManager
{
    class VirtualStationLine : StationLine, TaskExecutionListener
    {
        private static Diagnostics.Logging.ILogger log = Diagnostics.Logging.LoggerFactory.GetCurrentClassLogger();
        public VirtualStationLine(VirtualLine virtualLine) : base(virtualLine) { }


        public void onExecutionFailed(Exception e)
        {
            log.Error("onExecutionFailed", e);
        }

        public void onExecutionStopped(int attempts)
        {
            log.Warn("onExecutionStopped, attempts=" + attempts);
        }

        public void onExecutionSucceeded(object result)
        {
            log.Debug("onExecutionSucceeded, result=" + result);
        }
    }
}
