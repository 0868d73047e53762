/*
 * Handles three remote-control requests that change device features: adding a device forward,
 * setting a feature's checked flag, and changing a forward's destination. Each processor class
 * registers one instance with RequestProcessorFactory under its request type. ProcessRequest casts
 * the held request and builds the matching reply carrying the request's correlationId. It then
 * runs ExecuteRequest and stores the reply in responseMessage.Item, turning a false result or an
 * exception into an exception object on the reply. The three classes share this flow and differ
 * only in request type and in the change made.
 */
using Siemens.Diagnostics.Logging;
using Exception = System.Exception;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.Platform.VirtualChannel.Communication;
using System;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;

namespace Elmerio.Softphone.DeviceFeatureManager
{
    /// <summary>
    /// Holds the identifier passed to SDKExceptionFactory.getDelegateException when a processor's
    /// outer catch fires.
    /// </summary>
    internal class DeviceFeatureManagerDelegateExceptions
    {
        internal const String DEVICEFEATUREMANAGER_DELEGATE_EXCEPTION = "DeviceFeatureManager.DeviceFeatureManagerDelegateException";
    }

    /// <summary>
    /// Processes AddDeviceForwardRequest by converting the carried forward and adding it to the
    /// device feature manager.
    /// </summary>
    [System.CLSCompliant(false)]
    public class AddDeviceForwardRequestProcessor : DeviceFeatureManagerRequestProcessor
    {
        /// <summary>
        /// Hides the base register with new and registers one instance created here, so per-request
        /// data lives in the inherited fields of that instance.
        /// </summary>
        internal static new void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(AddDeviceForwardRequest), new AddDeviceForwardRequestProcessor());
        }

        /// <summary>
        /// The argument is not read; the work goes through the parameterless overload, which uses
        /// the inherited requestToProcess field.
        /// </summary>
        public override void ProcessRequest(Request requestToProcess)
        {
            this.ProcessRequest();
        }

        public override void ProcessRequest()
        {
            // A null field or a request of another type gives null here and leads to the throw
            // below, with no reply stored.
            AddDeviceForwardRequest request = this.requestToProcess as AddDeviceForwardRequest;
            if (request != null)
            {
                String messageInfo = "";
                AddDeviceForwardReply replyMessage = new AddDeviceForwardReply();
                // Copying correlationId lets the sender match this reply to its request.
                replyMessage.correlationId = request.correlationId;
                try
                {
                    // A false result means a null check failed or ExecuteRequest caught an
                    // exception; its message is carried on the reply as a service-not-found
                    // exception.
                    if (!ExecuteRequest(request, ref messageInfo))
                    {
                        replyMessage.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(messageInfo);
                    }
                }
                catch (Exception e)
                {
                    // ExecuteRequest catches its own exceptions, so this branch covers failures
                    // outside it, such as in building the reply's exception.
                    messageInfo = "unexpected exception during handle AddDeviceForwardRequest";
                    log.Error(messageInfo, e);
                    replyMessage.exceptionOccured = SDKExceptionFactory.getDelegateException(DeviceFeatureManagerDelegateExceptions.DEVICEFEATUREMANAGER_DELEGATE_EXCEPTION, messageInfo);
                } finally
                {
                    // Runs on every path through the try, so the reply is stored whether the work
                    // succeeded, returned false, or threw.
                    this.responseMessage.Item = replyMessage;
                }
            }
            else
            {
                throw new Exception("There is no vaild request to process");
            }
        }

        /// <summary>
        /// Returns true once the forward is added; returns false with errorMsg set when the request
        /// or manager is null or any step throws, and lets no exception escape.
        /// </summary>
        bool ExecuteRequest(AddDeviceForwardRequest aRequest, ref String errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle AddDeviceForwardRequest";
                    return false;
                }
                if (this.DeviceFeatureManager == null)
                {
                    errorMsg = "DeviceFeatureManager object is null during handle AddDeviceForwardRequest";
                    return false;
                }
                // The request's forward is converted by DeviceFeatureHelper.ToDeviceForward before
                // the manager receives it.
                Siemens.Communication.DeviceForward deviceForward = DeviceFeatureHelper.ToDeviceForward(aRequest.DeviceForward);
                this.DeviceFeatureManager.Add(deviceForward);
            }
            catch (Exception e)
            {
                // The message includes e.ToString(), so the stack trace travels to the sender in
                // the reply.
                errorMsg = "unexpected exception during handle AddDeviceForwardRequest:" + e?.ToString();
                return false;
            }
            return true;
        }
    }
    
    /// <summary>
    /// Processes DeviceFeatureCheckedChangedRequest by setting Checked on the feature with the
    /// given FeatureId.
    /// </summary>
    [System.CLSCompliant(false)]
    public class CheckedChangedRequestProcessor : DeviceFeatureManagerRequestProcessor
    {
        internal static new void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(DeviceFeatureCheckedChangedRequest), new CheckedChangedRequestProcessor());
        }

        public override void ProcessRequest(Request requestToProcess)
        {
            this.ProcessRequest();
        }

        public override void ProcessRequest()
        {
            DeviceFeatureCheckedChangedRequest request = this.requestToProcess as DeviceFeatureCheckedChangedRequest;
            if (request != null)
            {
                String messageInfo = "";
                DeviceFeatureCheckedChangedReply replyMessage = new DeviceFeatureCheckedChangedReply();
                replyMessage.correlationId = request.correlationId;
                try
                {
                    if (!ExecuteRequest(request, ref messageInfo))
                    {
                        replyMessage.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(messageInfo);
                    }
                }
                catch (Exception e)
                {
                    messageInfo = "unexpected exception during handle DeviceFeatureCheckedChangedRequest";
                    log.Error(messageInfo, e);
                    replyMessage.exceptionOccured = SDKExceptionFactory.getDelegateException(DeviceFeatureManagerDelegateExceptions.DEVICEFEATUREMANAGER_DELEGATE_EXCEPTION, messageInfo);
                } finally
                {
                    this.responseMessage.Item = replyMessage;
                }
            }
            else
            {
                throw new Exception("There is no vaild request to process");
            }
        }

        bool ExecuteRequest(DeviceFeatureCheckedChangedRequest aRequest, ref String errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle DeviceFeatureCheckedChangedRequest";
                    return false;
                }
                if (this.DeviceFeatureManager == null)
                {
                    errorMsg = "DeviceFeatureManager object is null during handle DeviceFeatureCheckedChangedRequest";
                    return false;
                }
                // If the lookup yields null, nothing is changed and the method still returns true,
                // so the sender gets a reply with no exception.
                Siemens.Communication.DeviceFeature feature = this.DeviceFeatureManager[aRequest.FeatureId];
                if (feature != null)
                {
                    feature.Checked = aRequest.Checked;
                }
            }
            catch (Exception e)
            {
                // As in the other processors, the full exception text is placed in the message
                // returned on the reply.
                errorMsg = "unexpected exception during handle DeviceFeatureCheckedChangedRequest:" + e?.ToString();
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Processes DeviceForwardDestinationChangedRequest by setting Destination on the device
    /// forward with the given FeatureId.
    /// </summary>
    [System.CLSCompliant(false)]
    public class DestinationChangedRequestProcessor : DeviceFeatureManagerRequestProcessor
    {
        internal static new void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(DeviceForwardDestinationChangedRequest), new DestinationChangedRequestProcessor());
        }

        public override void ProcessRequest(Request requestToProcess)
        {
            this.ProcessRequest();
        }

        public override void ProcessRequest()
        {
            DeviceForwardDestinationChangedRequest request = this.requestToProcess as DeviceForwardDestinationChangedRequest;
            if (request != null)
            {
                String messageInfo = "";
                DeviceForwardDestinationChangedReply replyMessage = new DeviceForwardDestinationChangedReply();
                replyMessage.correlationId = request.correlationId;
                try
                {
                    if (!ExecuteRequest(request, ref messageInfo))
                    {
                        replyMessage.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(messageInfo);
                    }
                }
                catch (Exception e)
                {
                    messageInfo = "unexpected exception during handle DeviceForwardDestinationChangedRequest";
                    log.Error(messageInfo, e);
                    replyMessage.exceptionOccured = SDKExceptionFactory.getDelegateException(DeviceFeatureManagerDelegateExceptions.DEVICEFEATUREMANAGER_DELEGATE_EXCEPTION, messageInfo);
                } finally
                {
                    this.responseMessage.Item = replyMessage;
                }
            }
            else
            {
                throw new Exception("There is no vaild request to process");
            }
        }

        bool ExecuteRequest(DeviceForwardDestinationChangedRequest aRequest, ref String errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle DeviceForwardDestinationChangedRequest";
                    return false;
                }
                if (this.DeviceFeatureManager == null)
                {
                    errorMsg = "DeviceFeatureManager object is null during handle DeviceForwardDestinationChangedRequest";
                    return false;
                }
                // The as cast gives null both for a missing feature and for a feature that is not
                // a DeviceForward; either way nothing changes and the result is still true.
                Siemens.Communication.DeviceForward deviceForward = this.DeviceFeatureManager[aRequest.FeatureId] as Siemens.Communication.DeviceForward;
                if (deviceForward != null)
                {
                    deviceForward.Destination = aRequest.Destination;
                }
            }
            catch (Exception e)
            {
                errorMsg = "unexpected exception during handle DeviceForwardDestinationChangedRequest:" + e?.ToString();
                return false;
            }
            return true;
        }
    }
}
