/*
 * Declares eighteen processors for line requests, all deriving from LineManagerRequestProcessor.
 * Nine of them each hold one private lineRequest field: add, remove, clear, register and
 * unregister a line, ask whether a call can be made, make a call, read the focused call, and read
 * the line state. The other nine declare no members of their own; they cover getting and setting
 * state, conditions, display name, forward state and modes.
 */
using System;
using Siemens.Communication;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.Platform.VirtualChannel.Communication;
using AddLineRequest = Siemens.OptiClient.RemoteControlObjects.AddLineRequest;
using CanMakeCallRequest = Siemens.OptiClient.RemoteControlObjects.CanMakeCallRequest;
using ClearLinesRequest = Siemens.OptiClient.RemoteControlObjects.ClearLinesRequest;
using GetFocusedCallRequest = Siemens.OptiClient.RemoteControlObjects.GetFocusedCallRequest;
using MakeCallRequest = Siemens.OptiClient.RemoteControlObjects.MakeCallRequest;
using RegisterLineRequest = Siemens.OptiClient.RemoteControlObjects.RegisterLineRequest;
using RemoveLineRequest = Siemens.OptiClient.RemoteControlObjects.RemoveLineRequest;
using UnregisterLineRequest = Siemens.OptiClient.RemoteControlObjects.UnregisterLineRequest;

namespace Elmerio.Softphone
{
    /// <summary>
    /// The aliases above pin AddLineRequest and most other request types to RemoteControlObjects,
    /// since an alias takes precedence over the plain namespace imports.
    /// </summary>
    [System.CLSCompliant(false)]
    public class AddLineRequestProcessor : LineManagerRequestProcessor
    {
        private AddLineRequest lineRequest;
    }

    [System.CLSCompliant(false)]
    public class RemoveLineRequestProcessor : LineManagerRequestProcessor
    {
        private RemoveLineRequest lineRequest;
    }

    [System.CLSCompliant(false)]
    public class ClearLinesRequestProcessor : LineManagerRequestProcessor
    {
        private ClearLinesRequest lineRequest;
    }

    [System.CLSCompliant(false)]
    public class RegisterLineRequestProcessor : LineManagerRequestProcessor
    {
        private RegisterLineRequest lineRequest;
    }

    [System.CLSCompliant(false)]
    public class UnregisterLineRequestProcessor : LineManagerRequestProcessor
    {
        private UnregisterLineRequest lineRequest;
    }

    /// <summary>
    /// Class names carry a Line prefix, while the request types keep the bare names
    /// CanMakeCallRequest, MakeCallRequest and GetFocusedCallRequest.
    /// </summary>
    [System.CLSCompliant(false)]
    public class LineCanMakeCallRequestProcessor : LineManagerRequestProcessor
    {
        private CanMakeCallRequest lineRequest;
    }

    [System.CLSCompliant(false)]
    public class LineMakeCallRequestProcessor : LineManagerRequestProcessor
    {
        private MakeCallRequest lineRequest;
    }

    [System.CLSCompliant(false)]
    public class GetLineFocusedCallRequestProcessor : LineManagerRequestProcessor
    {
        private GetFocusedCallRequest lineRequest;
    }

    [System.CLSCompliant(false)]
    public class GetLineStateRequestProcessor : LineManagerRequestProcessor
    {
        /// <summary>
        /// GetLineStateRequest has no alias, so it is resolved through the plain namespace imports.
        /// </summary>
        private GetLineStateRequest lineRequest;
    }

    /// <summary>
    /// From this class onward the processors hold no request field. An instance carries only what
    /// LineManagerRequestProcessor and its bases declare.
    /// </summary>
    [System.CLSCompliant(false)]
    public class SetLineStateRequestProcessor : LineManagerRequestProcessor
    {
    }

    [System.CLSCompliant(false)]
    public class GetLineConditionsRequestProcessor : LineManagerRequestProcessor
    {
    }

    [System.CLSCompliant(false)]
    public class SetLineConditionsRequestProcessor : LineManagerRequestProcessor
    {
    }

    [System.CLSCompliant(false)]
    public class GetLineDisplayNameRequestProcessor : LineManagerRequestProcessor
    {
    }

    [System.CLSCompliant(false)]
    public class SetLineDisplayNameRequestProcessor : LineManagerRequestProcessor
    {
    }

    [System.CLSCompliant(false)]
    public class GetLineForwardStateRequestProcessor : LineManagerRequestProcessor
    {
    }

    [System.CLSCompliant(false)]
    public class SetLineForwardStateRequestProcessor : LineManagerRequestProcessor
    {
    }

    [System.CLSCompliant(false)]
    public class GetLineModesRequestProcessor : LineManagerRequestProcessor
    {
    }

    [System.CLSCompliant(false)]
    public class SetLineModesRequestProcessor : LineManagerRequestProcessor
    {
    }
}
