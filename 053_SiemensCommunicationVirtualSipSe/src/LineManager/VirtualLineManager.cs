/*
 * Keeps the platform's line collection in step with the remote-control service. On construction it
 * gets the LineManagerDelegate and registers itself for line events, then adds, removes and
 * updates lines as events arrive. The event type decides the wrapper for an added line:
 * VirtualLine, VirtualKeysetLine, or a VirtualStationLine around a VirtualLine. Update events look
 * up the line by id, and when no line is found they log an error and change nothing. Invoking a
 * line starts an InvokeLineTask, which reports back through this class's TaskExecutionListener
 * callbacks, and those only log.
 */
using Siemens.Collections;
using Siemens.Platform.VirtualChannel.Communication;
using Siemens.Communication.VirtualSipServiceProvider.Tasks;
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;
using System;

namespace Siemens.Communication.VirtualSipServiceProvider.LineManager
{
    class VirtualLineManager : Siemens.Communication.LineManager, ILineManagerEventListener, TaskExecutionListener
    {
        private static Diagnostics.Logging.ILogger log = Diagnostics.Logging.LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// Set only in the constructor; it stays null if getInstance throws.
        /// </summary>
        private LineManagerDelegate lineManager;

        public VirtualLineManager()
        {
            try
            {
                lineManager = Siemens.Communication.VirtualSipServiceProvider.LineManager.LineManagerDelegateFactory.getInstance();
                lineManager.addLineManagerEventListener(this);

            }
            catch (Exception e)
            {
                // Errors from getting the delegate or registering are logged and swallowed, so the
                // manager is still built, possibly with no delegate and no event subscription.
                log.Error("LineManager Factory Error!", e);
            }
        }

        protected override void OnLineInvoked(Line line)
        {
            if (line != null)
            {
                // The task runs before the base notification, and a null line is ignored without
                // reaching the base method.
                new InvokeLineTask(line.Id, this).run();
                base.OnLineInvoked(line);
            }
        }

        #region ILineManagerEventListener
        public void OnLineAdded(Siemens.OptiClient.RemoteControlObjects.LineAddedEvent lineAddedEvent)
        {
            Add(new VirtualLine(lineAddedEvent.LineId, lineAddedEvent.Line));
        }

        public void OnKeysetLineAdded(Siemens.OptiClient.RemoteControlObjects.KeysetLineAddedEvent keysetLineAddedEvent)
        {
            Add(new VirtualKeysetLine(keysetLineAddedEvent.LineId, keysetLineAddedEvent.Line));
        }

        public void OnStationLineAdded(Siemens.OptiClient.RemoteControlObjects.StationLineAddedEvent stationLineAddedEvent)
        {
            // A station line is built by wrapping a new VirtualLine, so the collection holds the
            // VirtualStationLine under the event's line id.
            Add(new VirtualStationLine(new VirtualLine(stationLineAddedEvent.LineId, stationLineAddedEvent.Line)));
        }

        public void OnLineRemoved(Siemens.OptiClient.RemoteControlObjects.LineRemovedEvent lineRemovedEvent)
        {
            // Unlike the update handlers below, this has no lookup check; the indexer's result
            // goes straight to Remove.
            Remove(this[lineRemovedEvent.LineId]);
        }

        public void OnLineStateChanged(Siemens.OptiClient.RemoteControlObjects.LineStateChangedEvent lineStateChangedEvent)
        {
            // The type pattern both finds the line and requires a VirtualLine, because
            // SetLineState is defined there. A missing line and any line of another type both take
            // the error branch.
            if (!(this[lineStateChangedEvent.LineId] is VirtualLine virtualLine))
            {
                log.Error("OnLineStateChanged Error. Cannot find the line <" + lineStateChangedEvent.LineId + ">!");
                return;
            }

            virtualLine.SetLineState(LineStateHelper.ToLineState(lineStateChangedEvent.LineState));
        }

        public void OnLineDisplayNameChanged(Siemens.OptiClient.RemoteControlObjects.LineDisplayNameChangedEvent lineDisplayNameChangedEvent)
        {
            if (!(this[lineDisplayNameChangedEvent.LineId] is VirtualLine virtualLine))
            {
                log.Error("OnLineDisplayNameChanged Error. Cannot find the line <" + lineDisplayNameChangedEvent.LineId + ">!");
                return;
            }

            // SetDisplayName applies the change detection in VirtualLine, so repeating the current
            // name raises no notification.
            virtualLine.SetDisplayName(lineDisplayNameChangedEvent.DisplayName);
        }

        public void OnLineConditionsChanged(Siemens.OptiClient.RemoteControlObjects.LineConditionsChangedEvent lineConditionsChangedEvent)
        {
            // Conditions, LineModes and ForwardState are set through the base Line, so these
            // handlers need only a null check and work for any line type in the collection.
            Line line = this[lineConditionsChangedEvent.LineId];

            if (line == null)
            {
                log.Error("OnLineConditionsChanged Error. Cannot find the line <" + lineConditionsChangedEvent.LineId + ">!");
                return;
            }

            line.Conditions = LineConditionHelper.ToLineConditions(lineConditionsChangedEvent.LineConditions);
        }

        public void OnLineModesChanged(Siemens.OptiClient.RemoteControlObjects.LineModesChangedEvent lineModesChangedEvent)
        {
            Line line = this[lineModesChangedEvent.LineId];

            if (line == null)
            {
                log.Error("OnLineModesChanged Error. Cannot find the line <" + lineModesChangedEvent.LineId + ">!");
                return;
            }

            line.LineModes = LineModeHelper.ToLineModes(lineModesChangedEvent.LineModes);
        }

        public void OnLineForwardStateChanged(Siemens.OptiClient.RemoteControlObjects.LineForwardStateChangedEvent lineForwardStateChangedEvent)
        {
            Line line = this[lineForwardStateChangedEvent.LineId];

            if (line == null)
            {
                log.Error("OnLineForwardStateChanged Error. Cannot find the line <" + lineForwardStateChangedEvent.LineId + ">!");
                return;
            }

            // Forward state is copied as received, with no helper conversion, unlike conditions
            // and modes above.
            line.ForwardState = lineForwardStateChangedEvent.ForwardState;
        }

        #endregion

        /// <summary>
        /// InvokeLineTask outcomes are only logged; a failed invoke is not undone or retried, and
        /// the base notification has already been raised.
        /// </summary>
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
