/*
 * Declares one processor class for each call-level remote-control request. These cover clearing,
 * accepting, adding and removing calls; getting or setting a call's state, modes, destination URI,
 * media types and remote URI; reading its media handler and commands; and adding or removing a
 * command. Each class derives from CallManager.CallManagerRequestProcessor and holds exactly one
 * private field, typed as the request it is named after. No class here declares a constructor or
 * method.
 */
using System;
using Siemens.Communication;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.Platform.VirtualChannel.Communication;
using AcceptCallRequest = Siemens.OptiClient.RemoteControlObjects.AcceptCallRequest;
using ClearCallsRequest = Siemens.OptiClient.RemoteControlObjects.ClearCallsRequest;
using Reply = Siemens.OptiClient.RemoteControlObjects.Reply;

namespace Elmerio.Softphone
{
    /// <summary>
    /// CLSCompliant(false) stops the compiler from warning that the class derives from or exposes
    /// types that are not CLS-compliant. Every class in this file carries the same attribute.
    /// </summary>
    [System.CLSCompliant(false)]
    public class ClearCallsRequestProcessor : CallManager.CallManagerRequestProcessor
    {
        /// <summary>
        /// ClearCallsRequest resolves through the using alias to the RemoteControlObjects type. An
        /// alias takes precedence over a same-named type in the namespaces brought in by plain
        /// using directives, and AcceptCallRequest below is resolved the same way.
        /// </summary>
        private ClearCallsRequest callRequest;
    }

    [System.CLSCompliant(false)]
    public class AcceptCallRequestProcessor : CallManager.CallManagerRequestProcessor
    {
        private AcceptCallRequest callRequest;
    }

    [System.CLSCompliant(false)]
    public class AddCallRequestProcessor : CallManager.CallManagerRequestProcessor
    {
        /// <summary>
        /// AddCallRequest has no alias, so it is found through the plain namespace imports. The
        /// same holds for the request types of the processors that follow.
        /// </summary>
        private AddCallRequest callRequest;
    }

    [System.CLSCompliant(false)]
    public class RemoveCallRequestProcessor : CallManager.CallManagerRequestProcessor
    {
        private RemoveCallRequest callRequest;
    }

    [System.CLSCompliant(false)]
    public class GetCallStateRequestProcessor : CallManager.CallManagerRequestProcessor
    {
        private GetCallStateRequest callRequest;
    }

    [System.CLSCompliant(false)]
    public class SetCallStateRequestProcessor : CallManager.CallManagerRequestProcessor
    {
        private SetCallStateRequest callRequest;
    }

    [System.CLSCompliant(false)]
    public class GetCallModesRequestProcessor : CallManager.CallManagerRequestProcessor
    {
        private GetCallModesRequest callRequest;
    }

    [System.CLSCompliant(false)]
    public class SetCallModesRequestProcessor : CallManager.CallManagerRequestProcessor
    {
        private SetCallModesRequest callRequest;
    }

    [System.CLSCompliant(false)]
    public class GetCallDestinationURIRequestProcessor : CallManager.CallManagerRequestProcessor
    {
        private GetCallDestinationURIRequest callRequest;
    }

    [System.CLSCompliant(false)]
    public class SetCallDestinationURIRequestProcessor : CallManager.CallManagerRequestProcessor
    {
        private SetCallDestinationURIRequest callRequest;
    }

    [System.CLSCompliant(false)]
    public class GetCallMediaHandlerRequestProcessor : CallManager.CallManagerRequestProcessor
    {
        private GetCallMediaHandlerRequest callRequest;
    }

    [System.CLSCompliant(false)]
    public class GetCallMediaTypesRequestProcessor : CallManager.CallManagerRequestProcessor
    {
        private GetCallMediaTypesRequest callRequest;
    }

    [System.CLSCompliant(false)]
    public class SetCallMediaTypesRequestProcessor : CallManager.CallManagerRequestProcessor
    {
        private SetCallMediaTypesRequest callRequest;
    }

    [System.CLSCompliant(false)]
    public class GetCallRemoteURIRequestProcessor : CallManager.CallManagerRequestProcessor
    {
        private GetCallRemoteURIRequest callRequest;
    }

    [System.CLSCompliant(false)]
    public class SetCallRemoteURIRequestProcessor : CallManager.CallManagerRequestProcessor
    {
        private SetCallRemoteURIRequest callRequest;
    }

    [System.CLSCompliant(false)]
    public class GetCallCommandsRequestProcessor : CallManager.CallManagerRequestProcessor
    {
        /// <summary>
        /// The field is private, so only code inside this class can read or set it; subclasses
        /// cannot reach it.
        /// </summary>
        private GetCallCommandsRequest callRequest;
    }

    [System.CLSCompliant(false)]
    public class AddCallCommandRequestProcessor : CallManager.CallManagerRequestProcessor
    {
        /// <summary>
        /// The two command processors name their field commandRequest instead of callRequest. This
        /// one is typed as the add-command request.
        /// </summary>
        private AddCallCommandRequest commandRequest;
    }

    [System.CLSCompliant(false)]
    public class RemoveCallCommandRequestProcessor : CallManager.CallManagerRequestProcessor
    {
        /// <summary>
        /// Holds the remove-command request, the counterpart of the field in
        /// AddCallCommandRequestProcessor.
        /// </summary>
        private RemoveCallCommandRequest commandRequest;
    }
}
