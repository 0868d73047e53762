/*
 * Presents a remote-control line as a platform Line. Each property reads and writes the wrapped
 * remote line directly, and helper classes convert state, modes, conditions and media types
 * between the two enum sets. The DisplayName, State, LineModes and Conditions setters skip equal
 * values and raise the matching change notification; the other setters write without notifying.
 * The line manager pushes remote state and display name changes in through SetLineState and
 * SetDisplayName. As a TaskExecutionListener, the line receives the results of its own call tasks
 * and only logs them.
 */
using Siemens.Collections;
using Siemens.Platform.VirtualChannel.Communication;
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;
using System;

namespace Siemens.Communication.VirtualSipServiceProvider.LineManager
{
    internal class VirtualLine : Line, TaskExecutionListener
    {
        private static Diagnostics.Logging.ILogger log = Diagnostics.Logging.LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// Backs every property overridden here; the base class receives only the id.
        /// </summary>
        private Siemens.OptiClient.RemoteControlObjects.Line _remoteLine;

        public VirtualLine(string id, Siemens.OptiClient.RemoteControlObjects.Line remoteLine)
            : base(id)
        {
            _remoteLine = remoteLine;
        }

        public override bool IsPrivate
        {
            get { return _remoteLine.IsPrivate; }
            protected set { _remoteLine.IsPrivate = value; }
        }

        public override string UserId
        {
            get
            {
                // Falls back to the line id when the remote UserId is null or empty, so a line
                // created with id L1 and no user id reports L1.
                if (!string.IsNullOrEmpty(_remoteLine.UserId))
                {
                    return _remoteLine.UserId;
                }
                return Id;
            }
            protected set { _remoteLine.UserId = value; }
        }

        public override string OnsId
        {
            get { return _remoteLine.OnsId; }
            protected set { _remoteLine.OnsId = value; }
        }

        public override string DisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(_remoteLine.DisplayName))
                {
                    return _remoteLine.DisplayName;
                }
                // The fallback reads base.UserId, which skips the UserId override above, including
                // its fallback to the remote UserId or Id.
                return base.UserId;
            }
            protected set
            {
                if (_remoteLine.DisplayName == value)
                {
                    return;
                }

                _remoteLine.DisplayName = value;

                OnDisplayNameChanged();
            }
        }

        public override string Description
        {
            get { return _remoteLine.Description; }
            protected set { _remoteLine.Description = value; }
        }
        public override LineState State
        {
            get { return LineStateHelper.ToLineState(_remoteLine.State); }
            protected set
            {
                // The comparison uses the converted getter, so two remote states that map to the
                // same LineState count as no change and raise no notification.
                if (State == value)
                {
                    return;
                }

                _remoteLine.State = LineStateHelper.ToRemoteLineState(value);

                OnStateChanged();
            }
        }

        public override string StateText
        {
            get { return _remoteLine.StateText; }
            protected set { _remoteLine.StateText = value; }
        }

        public override LineModes LineModes
        {
            get { return LineModeHelper.ToLineModes(_remoteLine.LineModes); }
            set
            {
                // Like State, modes are compared after conversion, and the notification fires only
                // on a real change in the platform value.
                if (LineModes == value)
                    return;

                _remoteLine.LineModes = LineModeHelper.ToRemoteLineModes(value);

                OnLineModesChanged();
            }
        }

        public override LineConditions Conditions
        {
            get { return LineConditionHelper.ToLineConditions(_remoteLine.LineConditions); }
            set
            {
                if (Conditions == value)
                    return;

                _remoteLine.LineConditions = LineConditionHelper.ToRemoteLineConditions(value);

                OnConditionsChanged();
            }
        }

        public override MediaTypes SupportedMediaTypes
        {
            get { return MediaTypeHelper.ToMediaTypes(_remoteLine.SupportedMediaTypes); }
            protected set { _remoteLine.SupportedMediaTypes = MediaTypeHelper.ToRemoteMediaTypes(value); }
        }

        public override string[] SupportedProtocols
        {
            get
            {
                if (_remoteLine.SupportedProtocols == null)
                {
                    // A missing protocol list becomes an empty array, so callers can always
                    // iterate the result.
                    return new string[0];
                }
                else
                {
                    return _remoteLine.SupportedProtocols;
                }
            }
            protected set { _remoteLine.SupportedProtocols = value; }
        }

        public override bool MakeCall(string destination, MediaTypes mediaTypes)
        {
            // Runs a MakeCallTask with this line as its execution listener. The method returns
            // true whatever the task's outcome, and the outcome reaches only the logging callbacks
            // below.
            new Tasks.MakeCallTask(this.Id, destination, mediaTypes, this).run();
            return true;
        }

        internal void SetLineState(LineState lineState)
        {
            // Goes through the State setter, so a state event that repeats the current state
            // raises no StateChanged notification.
            State = lineState;
        }

        internal void SetDisplayName(string displayName)
        {
            // The DisplayName setter is protected, so the manager uses this internal method; equal
            // names again raise no notification.
            DisplayName = displayName;
        }

        /// <summary>
        /// Task outcome callbacks: failures log as errors, stops as warnings with the attempt
        /// count, and successes at debug level; none changes the line.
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
