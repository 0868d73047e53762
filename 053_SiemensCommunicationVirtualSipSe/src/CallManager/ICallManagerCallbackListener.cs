using Siemens.UCSolutions.Sdk.Osc.Common;
using Siemens.UCSolutions.Sdk.Osc.Common.Exception;

namespace Siemens.Communication.VirtualSipServiceProvider.CallManager
{
    /// <summary>
    /// Indicates that a class supports the <see cref="ICallManagerDelegate"/> callback method mechanism.
    /// </summary>
    public interface ICallManagerCallbackListener : CommonCallbackListener
    {
        // Commands

        /// <summary>
        /// This is called when the AcceptCall command has been executed.
        /// </summary>
        /// <param name="result"><see cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.ExecutionResult"/> of the method</param>
        /// <param name="context">additional context, given by the user in the <see cref="Siemens.UCSolutions.Sdk.Osc.Common.RequestParams"/> instance at the beginning of the asynchronous call.</param>
        void onAcceptCall(ExecutionResult result, object context);

        /// <summary>
        /// This is called when the MakeCall command has been executed.
        /// </summary>
        /// <param name="result"><see cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.ExecutionResult"/> of the method</param>
        /// <param name="context">additional context, given by the user in the <see cref="Siemens.UCSolutions.Sdk.Osc.Common.RequestParams"/> instance at the beginning of the asynchronous call.</param>
        void onMakeCall(ExecutionResult result, object context);

        /// <summary>
        /// This is called when the InvokeCallCommand command has been executed.
        /// </summary>
        /// <param name="result"><see cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.ExecutionResult"/> of the method</param>
        /// <param name="context">additional context, given by the user in the <see cref="Siemens.UCSolutions.Sdk.Osc.Common.RequestParams"/> instance at the beginning of the asynchronous call.</param>
        void onInvokeCallCommand(ExecutionResult result, object context);

    }
}
