using Siemens.UCSolutions.Sdk.Osc.Communication.Request;

namespace Siemens.Communication.VirtualSipServiceProvider.CallManager
{
    /// <summary>
    /// Internal Interface containing the method for sending call manager controlling <see cref="Siemens.UCSolutions.Sdk.Osc.Communication.Request.Request"/>s.
    /// </summary>
    internal interface ICallManagerDelegate
    {
        /// <summary>
        ///  (Asynchronously) Accept the call if possible.
        /// </summary>
        /// 
        /// <remarks>
        /// The call must not be a conversation. After calling this method <c> GetState </c> should return ConnectingCallState or ConnectedCallState. If the  call is not possible an NotPossibleException will be thrown or an appropriate RequestProcessingException will be delivered to the callback listener.
        /// </remarks>
        /// 
        /// <seealso cref="Siemens.UCSolutions.Sdk.Osc.Client.CallState"/>
        void AcceptCall(RequestParams reqParams);

        /// <summary>
        /// Invokes the given command on call (synchronously).
        /// </summary>
        /// 
        /// <param name="callId">The call Id.</param>
        /// <param name="commandId">The command Id, given in <see cref="Siemens.UCSolutions.Sdk.Osc.Client.ClientAccessCall.getCommands()"/>.</param>
        /// 
        /// <remarks>
        /// A command id can be obtained from the method <see cref="Siemens.UCSolutions.Sdk.Osc.Client.ClientAccessCall.getCommands()"/> and <see cref="Siemens.UCSolutions.Sdk.Osc.Client.ClientAccessCall.isCommandEnabled(CallCommand)"/>.
        /// </remarks>
        /// 
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.ExecutionFailedException"> indicates that the command could not be executed.</exception>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.NotPossibleException">may be thrown if the object is currently not in the required state to perform this action. The callId and commandId are still valid. Calling this method at a later time may be successful.</exception>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.RequestProcessingException">may be thrown in case an asynchronous request was not successfully processed.</exception>
        /// <exception cref="System.ArgumentException">is thrown if the callId or commandId is null or the commandId is empty.</exception>
        void InvokeCallCommand(string callId, string commandId);

        /// <summary>
        /// Adds an event listener to the list of event listeners. Some listeners should not register, if they're not interested in receiving the according indication messages. The Call Manager will collect all listeners and only send indication messages for which a listener is registered.
        /// </summary>
        /// <param name="listener">the <see cref="ICallManagerEventListener"/> instance for call events. The listener must not be null.</param>
        /// <exception cref="System.ArgumentNullException">is thrown if the listener is null.</exception>
        void addCallManagerEventListener(ICallManagerEventListener listener);

        /// <summary>
        /// Removes a previously registered event listener from the list of event listeners.
        /// </summary>
        /// <param name="listener">the <see cref="ICallManagerEventListener"/> instance for call events. The listener should not be null.</param>
        /// <exception cref="System.ArgumentNullException">is thrown if the listener is null.</exception>
        void removeCallManagerEventListener(ICallManagerEventListener listener);
    }
}
