/*
 * Base class for the User request processors. Derived processors inherit an empty service
 * identifier from it. Its static method calls the register method of six User processors, one
 * after another in a fixed order, and logs any failure through the class's logger.
 */
using System;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.User;
using Siemens.Diagnostics.Logging;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor
{
    /// <summary>
    /// Base for User request processors. It only supplies the service identifier and
    /// registers the processors it knows.
    /// </summary>
    internal abstract class UserRequestProcessor : AbstractRequestProcessor
    {
        /// <summary>
        /// Static so that the static registration method can log without an instance of this
        /// abstract class.
        /// </summary>
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        protected override string getServiceIdentifier()
        {
            // Every derived processor reports this empty identifier unless it overrides the method
            // again.
            return "";
        }

        /// <summary>
        /// Each processor registers in its own try block, so one failure leaves the others
        /// registered.
        /// </summary>
        internal static void registerDerivedProcessors()
        {
            try
            {
                GetCallOutAllowedRequestProcessor.register();
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so a caller of
                // registerDerivedProcessors never learns that a registration failed.
                log.Error("Caught an exception while registering GetCallOutAllowedRequestProcessor, details: ", e);
            }
            try
            {
                GetConferenceInviteHTMLModeRequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering GetConferenceInviteHTMLModeRequestProcessor, details: ", e);
            }
            try
            {
                GetMakeCallFromSoftphoneRequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering GetMakeCallFromSoftphoneRequestProcessor, details: ", e);
            }
            try
            {
                GetSurveyEnableRequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering GetSurveyEnableRequestProcessor, details: ", e);
            }
            try
            {
                // Each block has the same shape, so adding a processor means adding another try
                // block whose log message names it.
                GetIsUCV11RequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering GetIsUCV11RequestProcessor, details: ", e);
            }
            try
            {
                GetWebRtcEnableScreenSharingRequestProcessor.register();
            }
            catch (Exception e)
            {
                // A failure of this last registration is only logged, and the method still returns
                // normally.
                log.Error("Caught an exception while registering GetWebRtcEnableScreenSharingRequestProcessor, details: ", e);
            }
        }
    }
}
