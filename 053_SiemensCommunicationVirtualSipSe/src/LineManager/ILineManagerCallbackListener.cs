using Siemens.UCSolutions.Sdk.Osc.Common;
using Siemens.UCSolutions.Sdk.Osc.Common.Exception;

namespace Siemens.Communication.VirtualSipServiceProvider.LineManager
{
    /// <summary>
    /// Indicates that a class supports the <see cref="ILineManagerDelegate"/> callback method mechanism.
    /// </summary>
    public interface ILineManagerCallbackListener : CommonCallbackListener
    {
        /// <summary>
        /// This is called when the MakeCall command has been executed.
        /// </summary>
        /// <param name="result"><see cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.ExecutionResult"/> of the method</param>
        /// <param name="context">additional context, given by the user in the <see cref="RequestParams"/> instance at the beginning of the asynchronous call.</param>
        void onMakeCall(ExecutionResult result, object context);

        /// <summary>
        /// This is called when an InvokeLine command has been executed.
        /// </summary>
        /// <param name="result"><see cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.ExecutionResult"/> of the method</param>
        /// <param name="context">additional context, given by the user in the <see cref="RequestParams"/> instance at the beginning of the asynchronous call.</param>
        /// <remarks>Please see <see cref="Siemens.UCSolutions.Sdk.Osc.Client.ClientAccessLine"/> for further information about invoking 'StationLine' and 'KeySetLine' respectively</remarks>
        void onInvokeLine(ExecutionResult result, object context);
    }
}
