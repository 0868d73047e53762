/*
 * Connects the softphone's line manager to the remote-control channel in two directions.
 * LineManagerEventsBridge listens for lines being added and removed, hooks or unhooks five change
 * events on each such line, and publishes a remote-control event built by LineHelper for every
 * change. LineManagerRequestProcessor gives request processors access to the current line manager
 * and registers the derived processors. MakeCallRequestProcessor answers MakeCallRequest by
 * placing a call on the addressed line. The bridge's handlers catch and log their own exceptions,
 * and the request processor stores a reply carrying the request's correlationId on every path
 * through its try.
 */
using Siemens.Communication;
using Exception = System.Exception;
using Line = Siemens.Communication.Line;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Serialization;
using Siemens.Platform.VirtualChannel.Communication;
using Siemens.Platform.VirtualChannel;
using System;
using System.Collections.Concurrent;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Elmerio.Softphone.LineManager;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;

namespace Elmerio.Softphone.LineManager
{
    /// <summary>
    /// Holds the identifier passed to getDelegateException when MakeCallRequestProcessor's outer
    /// catch fires.
    /// </summary>
    internal class LineManagerDelegateExceptions
    {
        internal const String LINEMANAGER_DELEGATE_EXCEPTION = "LineManager.LineManagerDelegateException";
    }


    /// <summary>
    /// Both reference fields are NonSerialized, so a deserialized copy holds null for them and
    /// carries none of the event subscriptions made in the constructor.
    /// </summary>
    [Serializable]
    public class LineManagerEventsBridge : AbstractEventToRemoteControlEventBridge
    {
        #region static members
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();
        #endregion

        #region Attributes
        [NonSerialized]
        private Siemens.Communication.LineManager _lineManager = null;

        [NonSerialized]
        private RemoteControlService _remoteControlService = null;
        #endregion

        #region methods of generic AbstractEventToRemoteControlEventBridge

        /// <summary>
        /// Fixed identifier returned to the base bridge class.
        /// </summary>
        protected override String getServiceIdentifier()
        {
            return "LineManagerEventsBridge";
        }

        #endregion

        #region constructors
        /// <summary>
        /// Subscribes only to LineAdded and LineRemoved; lines already in the manager when the
        /// bridge is built are not hooked here, so only lines later reported through LineAdded get
        /// their change events forwarded. A null lineManager leaves the bridge with no
        /// subscriptions.
        /// </summary>
        public LineManagerEventsBridge(RemoteControlService remoteControlService, Siemens.Communication.LineManager lineManager) : base()
        {
            this._lineManager = lineManager;
            this._remoteControlService = remoteControlService;
            if (this._lineManager != null)
            {
                this._lineManager.LineAdded += LineManager_LineAdded;
                this._lineManager.LineRemoved += LineManager_LineRemoved;
            }
        }

        #endregion

        #region Event Processing - LineManager

        #region LineAdded Event

        private void LineManager_LineAdded(object sender, LineEventArgs e)
        {
            OnLineAdded(e.Line);
        }

        /// <summary>
        /// Hooks the line's events before publishing the added event; an exception anywhere in this
        /// method is logged and does not propagate back to the code raising LineAdded.
        /// </summary>
        private void OnLineAdded(Siemens.Communication.Line line)
        {
            try
            {
                RegisterEvents(line);
                LineEvent lineEvent;
                // IKeyset is tested first, so a line that is both a keyset and a StationLine is
                // announced as a keyset line; a line that is neither gets the generic added event.
                if (line is IKeyset)
                {
                    lineEvent = Siemens.Platform.VirtualChannel.Communication.LineHelper.CreateKeysetLineAddedEvent(line);
                }
                else if (line is StationLine)
                {
                    lineEvent = Siemens.Platform.VirtualChannel.Communication.LineHelper.CreateStationLineAddedEvent(line);
                }
                else
                {
                    lineEvent = Siemens.Platform.VirtualChannel.Communication.LineHelper.CreateLineAddedEvent(line);
                }
                this.publishEvent(lineEvent);
            }
            catch (Exception e)
            {
                log.Error("Unexpected exception processing OnLineAdded Event: " + e?.ToString());
            }
        }

        #endregion

        #region LineRemoved Event

        private void LineManager_LineRemoved(object sender, LineEventArgs e)
        {
            OnLineRemoved(e.Line);
        }

        /// <summary>
        /// Public, so it can be called directly as well as from the LineRemoved handler; it unhooks
        /// the line before publishing, so no further change events for that line are forwarded
        /// after the removal event.
        /// </summary>
        public void OnLineRemoved(Siemens.Communication.Line line)
        {
            try
            {
                UnRegisterEvents(line);
                LineRemovedEvent lineEvent = Siemens.Platform.VirtualChannel.Communication.LineHelper.CreateLineRemovedEvent(line);
                this.publishEvent(lineEvent);
            }
            catch (Exception e)
            {
                log.Error("Unexpected exception processing OnLineRemoved Event: " + e?.ToString());
            }
        }

        #endregion

        #endregion

        #region Event Processing - LineEvents

        /// <summary>
        /// Each line gets the same five handlers; UnRegisterEvents must remove the same set, so the
        /// two lists need to change together.
        /// </summary>
        private void RegisterEvents(Siemens.Communication.Line line)
        {
            line.ConditionsChanged += Line_ConditionsChanged;
            line.DisplayNameChanged += Line_DisplayNameChanged;
            line.ForwardStateChanged += Line_ForwardStateChanged;
            line.LineModesChanged += Line_LineModesChanged;
            line.StateChanged += Line_LineStateChanged;
        }

        private void UnRegisterEvents(Siemens.Communication.Line line)
        {
            line.ConditionsChanged -= Line_ConditionsChanged;
            line.DisplayNameChanged -= Line_DisplayNameChanged;
            line.ForwardStateChanged -= Line_ForwardStateChanged;
            line.LineModesChanged -= Line_LineModesChanged;
            line.StateChanged -= Line_LineStateChanged;
        }

        private void Line_ConditionsChanged(object sender, EventArgs e)
        {
            // A sender that is not a Line is ignored; the same check guards the other four line
            // events.
            if (sender is Siemens.Communication.Line)
                OnConditionsChanged(sender as Siemens.Communication.Line);
        }

        private void OnConditionsChanged(Siemens.Communication.Line line)
        {
            // Each On... method builds one event from the line through LineHelper and publishes
            // it; failures are logged and swallowed so they do not reach the line raising the
            // event.
            try
            {
                LineConditionsChangedEvent lineEvent = Siemens.Platform.VirtualChannel.Communication.LineHelper.CreateLineConditionsChangedEvent(line);
                this.publishEvent(lineEvent);
            }
            catch (Exception e)
            {
                log.Error("Unexpected exception processing OnConditionsChanged Event: " + e?.ToString());
            }
        }

        private void Line_DisplayNameChanged(object sender, EventArgs e)
        {
            if (sender is Siemens.Communication.Line)
                OnDisplayNameChanged(sender as Siemens.Communication.Line);
        }
        private void OnDisplayNameChanged(Siemens.Communication.Line line)
        {
            try
            {
                LineDisplayNameChangedEvent lineEvent = Siemens.Platform.VirtualChannel.Communication.LineHelper.CreateLineDisplayNameChangedEvent(line);
                this.publishEvent(lineEvent);
            }
            catch (Exception e)
            {
                log.Error("Unexpected exception processing OnDisplayNameChanged Event: " + e?.ToString());
            }
        }

        private void Line_ForwardStateChanged(object sender, EventArgs e)
        {
            if (sender is Siemens.Communication.Line)
                OnForwardStateChanged(sender as Siemens.Communication.Line);
        }

        private void OnForwardStateChanged(Siemens.Communication.Line line)
        {
            try
            {
                LineForwardStateChangedEvent lineEvent = Siemens.Platform.VirtualChannel.Communication.LineHelper.CreateLineForwardStateChangedEvent(line);
                this.publishEvent(lineEvent);
            }
            catch (Exception e)
            {
                log.Error("Unexpected exception processing OnForwardStateChanged Event: " + e?.ToString());
            }
        }

        private void Line_LineModesChanged(object sender, EventArgs e)
        {
            if (sender is Siemens.Communication.Line)
                OnLineModesChanged(sender as Siemens.Communication.Line);
        }

        private void OnLineModesChanged(Siemens.Communication.Line line)
        {
            try
            {
                LineModesChangedEvent lineEvent = Siemens.Platform.VirtualChannel.Communication.LineHelper.CreateLineModesChangedEvent(line);
                this.publishEvent(lineEvent);
            }
            catch (Exception e)
            {
                log.Error("Unexpected exception processing OnLineModesChanged Event: " + e?.ToString());
            }
        }

        private void Line_LineStateChanged(object sender, EventArgs e)
        {
            if (sender is Siemens.Communication.Line)
                OnLineStateChanged(sender as Siemens.Communication.Line);
        }

        private void OnLineStateChanged(Siemens.Communication.Line line)
        {
            try
            {
                LineStateChangedEvent lineEvent = Siemens.Platform.VirtualChannel.Communication.LineHelper.CreateLineStateChangedEvent(line);
                this.publishEvent(lineEvent);
            }
            catch (Exception e)
            {
                log.Error("Unexpected exception processing OnLineStateChanged Event: " + e?.ToString());
            }
        }

        #endregion
    }

    /// <summary>
    /// Base for line request processors; derived classes supply ProcessRequest and their own static
    /// register method.
    /// </summary>
    [System.CLSCompliant(false)]
    public abstract class LineManagerRequestProcessor : AbstractRequestProcessor
    {
        #region static members

        protected static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        #endregion

        #region Attributes

        /// <summary>
        /// Read from Softphone.Instance on every access rather than cached, so processors see
        /// whichever line manager it holds at that moment, which may be null.
        /// </summary>
        internal Siemens.Communication.LineManager LineManager
        {
            get
            {
                return Softphone.Instance.LineManager;
            }
        }
        #endregion

        #region methods of abstract class

        protected override String getServiceIdentifier()
        {
            return "LineManagerRequestProcessor";
        }

        #endregion
       
        #region static methods
        /// <summary>
        /// Both registrations share one try, so if the first throws the second is skipped; the
        /// exception is not rethrown and is written with log.Error only when log.InfoEnabled is
        /// true.
        /// </summary>
        internal static void registerDerivedProcessors()
        {
            try
            {
                MakeCallRequestProcessor.register();
                InvokeLineRequestProcessor.register();
            }
            catch (Exception e)
            {
                if (log.InfoEnabled)
                    log.Error("Caught an exception while registering all specific LineManager processors, details: ", e);
            }
        }

        #endregion
    }

    [System.CLSCompliant(false)]
    public class MakeCallRequestProcessor : LineManagerRequestProcessor
    {
        /// <summary>
        /// Hides the base register with new and registers one instance under MakeCallRequest; it is
        /// invoked from registerDerivedProcessors.
        /// </summary>
        internal static new void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(MakeCallRequest), new MakeCallRequestProcessor());
        }

        /// <summary>
        /// The argument is not read; the parameterless overload uses the inherited requestToProcess
        /// field.
        /// </summary>
        public override void ProcessRequest(Request requestToProcess)
        {
            this.ProcessRequest();
        }

        public override void ProcessRequest()
        {
            // A null field or a differently typed request leads to the throw below, and no reply
            // is stored.
            MakeCallRequest request = this.requestToProcess as MakeCallRequest;
            if (request != null)
            {
                String messageInfo = "";
                MakeCallReply replyMessage = new MakeCallReply();
                replyMessage.correlationId = request.correlationId;
                try
                {
                    // False covers a null manager, an unknown LineId, or an exception inside
                    // ExecuteRequest; the message goes out as a service-not-found exception on the
                    // reply.
                    if (!ExecuteRequest(request, ref messageInfo))
                    {
                        replyMessage.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(messageInfo);
                    }
                }
                catch (Exception e)
                {
                    // Reached only for failures outside ExecuteRequest, which catches its own
                    // exceptions.
                    messageInfo = "unexpected exception during handle MakeCallRequest";
                    log.Error(messageInfo, e);
                    replyMessage.exceptionOccured = SDKExceptionFactory.getDelegateException(LineManagerDelegateExceptions.LINEMANAGER_DELEGATE_EXCEPTION, messageInfo);
                } finally
                {
                    // Set on every path through the try, so the sender gets a reply with the
                    // matching correlationId even after a failure.
                    this.responseMessage.Item = replyMessage;
                }
            }
            else
            {
                throw new Exception("There is no vaild request to process");
            }
        }

        /// <summary>
        /// Returns true once MakeCall returns without throwing; nothing else about the call's
        /// outcome is reported back.
        /// </summary>
        bool ExecuteRequest(MakeCallRequest aRequest, ref String errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle MakeCallRequest";
                    return false;
                }
                if (this.LineManager == null)
                {
                    errorMsg = "LineManager object is null during handle MakeCallRequest";
                    return false;
                }
                // An unknown LineId gives null here. No call is placed and the result is false.
                Line line = this.LineManager[aRequest.LineId];
                if (line != null)
                {
                    // The request's media types are converted by MediaTypeHelper.ToMediaTypes; the
                    // destination is passed as received.
                    line.MakeCall(aRequest.destination, Siemens.Platform.VirtualChannel.Communication.MediaTypeHelper.ToMediaTypes(aRequest.mediaTypes));
                }
                else
                {
                    errorMsg = "no line found for the given LineId during handle MakeCallRequest";
                    return false;
                }
            }
            catch (Exception e)
            {
                // e.ToString() includes the stack trace, which is carried to the sender in the
                // reply.
                errorMsg = "unexpected exception during handle MakeCallRequest:" + e?.ToString();
                return false;
            }
            return true;
        }
    }
}
