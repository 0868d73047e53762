using Siemens.Diagnostics.Logging;
using Exception = System.Exception;
using DeviceFeature = Siemens.Communication.DeviceFeature;
using DeviceForward = Siemens.Communication.DeviceForward;
using System.Collections.Generic;
using System;
using System.Windows.Forms;
using System.Resources;
using Siemens.Communication;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Plugins;
using Siemens.Runtime;
using Siemens.Platform.VirtualChannel.Communication;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlObjects;
#if CONF
using Siemens.Serialization;
using Siemens.OptiClient.Serialization;
#endif

namespace Elmerio.Softphone.DeviceFeatureManager
{
    [CLSCompliant(false)]
    public abstract class DeviceFeatureManagerRequestProcessor : AbstractRequestProcessor
    {
        protected static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        internal Siemens.Communication.DeviceFeatureManager DeviceFeatureManager
        {
            get { return Softphone.Instance.DeviceFeatureManager; }
        }

        #region AbstractRequestProcessor overrides

        protected override string getServiceIdentifier()
        {
            return "DeviceFeatureManagerRequestProcessor";
        }

        #endregion

        internal static void registerDerivedProcessors()
        {
            try
            {
                AddDeviceForwardRequestProcessor.register();
                CheckedChangedRequestProcessor.register();
                DestinationChangedRequestProcessor.register();
                InvokeDeviceFeatureRequestProcessor.register();
                ModeChangedRequestProcessor.register();
                RemoveDeviceForwardRequestProcessor.register();
            }
            catch (Exception ex)
            {
                if (log.InfoEnabled) { log.Error("Caught an exception while registering all specific DeviceFeatureManager processors, details: ", ex); }
            }
        }
    }

    [CLSCompliant(false)]
    public class InvokeDeviceFeatureRequestProcessor : DeviceFeatureManagerRequestProcessor
    {
        #region Construction

        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(InvokeDeviceFeatureRequest), new InvokeDeviceFeatureRequestProcessor());
        }

        #endregion

        #region RequestProcessor overrides

        public override void ProcessRequest(Request requestToProcess)
        {
            ProcessRequest();
        }

        public override void ProcessRequest()
        {
            var updatRequest = requestToProcess as InvokeDeviceFeatureRequest;
            if (updatRequest != null)
            {
                string errorMsg = "";
                InvokeDeviceFeatureReply reply = new InvokeDeviceFeatureReply();
                reply.correlationId = updatRequest.correlationId;

                try
                {
                    if (!ExecuteRequest(updatRequest, ref errorMsg))
                    {
                        reply.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(errorMsg);
                    }
                }
                catch (Exception ex)
                {
                    errorMsg = "unexpected exception during handle InvokeDeviceFeatureRequest";
                    DeviceFeatureManagerRequestProcessor.log.Error(errorMsg, ex);
                    reply.exceptionOccured = SDKExceptionFactory.getDelegateException("DeviceFeatureManager.DeviceFeatureManagerDelegateException", errorMsg);
                }
                finally
                {
                    responseMessage.Item = reply;
                }
            }
            else
            {
                throw new Exception("There is no vaild request to process");
            }
        }

        private bool ExecuteRequest(InvokeDeviceFeatureRequest aRequest, ref string errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle InvokeDeviceFeatureRequest";
                    return false;
                }

                if (DeviceFeatureManager == null)
                {
                    errorMsg = "DeviceFeatureManager object is null during handle InvokeDeviceFeatureRequest";
                    return false;
                }

                DeviceFeature feature = DeviceFeatureManager[aRequest.FeatureId];
                if (feature != null)
                {
                    if (aRequest.Parameters != null)
                    {
                        for (int nLoop = 0; nLoop < aRequest.Parameters.Length && nLoop < feature.Parameters.Length; nLoop++)
                        {
                            feature.Parameters[nLoop].Value = aRequest.Parameters[nLoop].Value;
                        }
                    }

                    feature.Invoke();
                }
            }
            catch (Exception ex)
            {
                errorMsg = "unexpected exception during handle InvokeDeviceFeatureRequest:" + ex;
                return false;
            }

            return true;
        }

        #endregion
    }

    [CLSCompliant(false)]
    public class ModeChangedRequestProcessor : DeviceFeatureManagerRequestProcessor
    {
        #region Construction

        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(DeviceForwardModeChangedRequest), new ModeChangedRequestProcessor());
        }

        #endregion

        #region RequestProcessor overrides

        public override void ProcessRequest(Request requestToProcess)
        {
            ProcessRequest();
        }

        public override void ProcessRequest()
        {
            var updatRequest = requestToProcess as DeviceForwardModeChangedRequest;
            if (updatRequest != null)
            {
                string errorMsg = "";
                DeviceForwardModeChangedReply reply = new DeviceForwardModeChangedReply();
                reply.correlationId = updatRequest.correlationId;

                try
                {
                    if (!ExecuteRequest(updatRequest, ref errorMsg))
                    {
                        reply.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(errorMsg);
                    }
                }
                catch (Exception ex)
                {
                    errorMsg = "unexpected exception during handle DeviceForwardModeChangedRequest";
                    DeviceFeatureManagerRequestProcessor.log.Error(errorMsg, ex);
                    reply.exceptionOccured = SDKExceptionFactory.getDelegateException("DeviceFeatureManager.DeviceFeatureManagerDelegateException", errorMsg);
                }
                finally
                {
                    responseMessage.Item = reply;
                }
            }
            else
            {
                throw new Exception("There is no vaild request to process");
            }
        }

        private bool ExecuteRequest(DeviceForwardModeChangedRequest aRequest, ref string errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle DeviceForwardModeChangedRequest";
                    return false;
                }

                if (DeviceFeatureManager == null)
                {
                    errorMsg = "DeviceFeatureManager object is null during handle DeviceForwardModeChangedRequest";
                    return false;
                }

                DeviceForward feature = DeviceFeatureManager[aRequest.FeatureId] as DeviceForward;
                if (feature != null)
                {
                    feature.Mode = DeviceForwardModeHelper.ToDeviceForwardMode(aRequest.Mode);
                }
            }
            catch (Exception ex)
            {
                errorMsg = "unexpected exception during handle DeviceForwardModeChangedRequest:" + ex;
                return false;
            }

            return true;
        }

        #endregion
    }

    [CLSCompliant(false)]
    public class RemoveDeviceForwardRequestProcessor : DeviceFeatureManagerRequestProcessor
    {
        #region Construction

        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(RemoveDeviceForwardRequest), new RemoveDeviceForwardRequestProcessor());
        }

        #endregion

        #region RequestProcessor overrides

        public override void ProcessRequest(Request requestToProcess)
        {
            ProcessRequest();
        }

        public override void ProcessRequest()
        {
            var updatRequest = requestToProcess as RemoveDeviceForwardRequest;
            if (updatRequest != null)
            {
                string errorMsg = "";
                RemoveDeviceForwardReply reply = new RemoveDeviceForwardReply();
                reply.correlationId = updatRequest.correlationId;

                try
                {
                    if (!ExecuteRequest(updatRequest, ref errorMsg))
                    {
                        reply.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(errorMsg);
                    }
                }
                catch (Exception ex)
                {
                    errorMsg = "unexpected exception during handle RemoveDeviceForwardRequest";
                    DeviceFeatureManagerRequestProcessor.log.Error(errorMsg, ex);
                    reply.exceptionOccured = SDKExceptionFactory.getDelegateException("DeviceFeatureManager.DeviceFeatureManagerDelegateException", errorMsg);
                }
                finally
                {
                    responseMessage.Item = reply;
                }
            }
            else
            {
                throw new Exception("There is no vaild request to process");
            }
        }

        private bool ExecuteRequest(RemoveDeviceForwardRequest aRequest, ref string errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle RemoveDeviceForwardRequest";
                    return false;
                }

                if (DeviceFeatureManager == null)
                {
                    errorMsg = "DeviceFeatureManager object is null during handle RemoveDeviceForwardRequest";
                    return false;
                }

                DeviceFeatureManager.Remove(DeviceFeatureManager[aRequest.FeatureId]);
            }
            catch (Exception ex)
            {
                errorMsg = "unexpected exception during handle RemoveDeviceForwardRequest:" + ex;
                return false;
            }

            return true;
        }

        #endregion
    }
}
