using System;

namespace Siemens.Communication.VirtualSipServiceProvider.LineManager
{
    internal interface ILineManagerDelegate
    {
        /// <summary>
        /// Invokes a line action of a 'StationLine' and a 'KeySetLine' respectively
        /// </summary>
        /// 
        /// <param name="lineId">the id of the line.</param>
        /// 
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.ExecutionFailedException"> indicates that the command could not be executed.</exception>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.NotPossibleException">may be thrown if the object is currently not in the required state to perform this action.</exception>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.RequestProcessingException">may be thrown in case an asynchronous request was not successfully processed.</exception>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.ParameterException">may be thrown in case of a parameter error.</exception>
        /// <seealso cref="Siemens.UCSolutions.Sdk.Osc.Client.ClientAccessLine"/>
        void InvokeLine(string lineId);

        /// <summary>
        /// Places a call on the given line to destination using the requested media types; the
        /// result is reported through onMakeCall.
        /// </summary>
        void MakeCall(string lineId, string destination, MediaTypes mediaTypes);

        /// <summary>
        /// Adds a line manager event listener to the list of all line manager event listeners.
        /// </summary>
        ///          <param name="listener">the <see cref="ILineManagerEventListener"/> instance for line related events. The listener must not be null.</param>
        ///          <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.ParameterException">may be thrown if the listener is null.</exception>
        void addLineManagerEventListener(ILineManagerEventListener listener);

        /// <summary>
        /// Removes a line manager event listener from the list of all line manager event listeners.
        /// </summary>
        ///          <param name="listener">the <see cref="ILineManagerEventListener"/> instance for line related events. The listener must not be null.</param>
        ///          <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.ParameterException">may be thrown if the listener is null or the listener was not registered.</exception>
        void removeLineManagerEventListener(ILineManagerEventListener listener);
    }
}
