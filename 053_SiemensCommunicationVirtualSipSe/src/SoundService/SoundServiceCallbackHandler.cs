/*
 * Routes the completion of a sound service request to the listener given at construction, choosing
 * the callback by the runtime type of the reply. onResult logs the outcome, casts the base class's
 * listener field to ISoundServiceCallbackListener, passes the result and the untyped reply to the
 * one matching callback, and then clears the listener reference, so each handler instance delivers
 * a single reply.
 */
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.UCSolutions.Sdk.Osc.Common;
using Siemens.UCSolutions.Sdk.Osc.Common.Exception;

namespace Siemens.Communication.VirtualSipServiceProvider.SoundService
{
	/// <summary>
	/// <c>Callback Handler</c> for Sound service interface.
	/// </summary>
	internal sealed class SoundServiceCallbackHandler : AbstractCallbackHandler
	{
		/// <summary>
		/// <c>Logger</c> for this class.
		/// </summary>
		private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

		internal SoundServiceCallbackHandler(ISoundServiceCallbackListener listener)
			: base(listener)
		{
		}

		public sealed override void onResult(ExecutionResult result, Reply reply, object context)
		{
			if (log.InfoEnabled)
			{
				// The interpolated message is built only when info logging is on.
				log.Info($"[{result.isSuccessful()}], Reply:{reply}");
			}

			var callbackListener = (ISoundServiceCallbackListener)listener;

            // The type tests run in order and the first match wins; every branch passes the reply
            // itself as the callback's second argument.
            if (reply is InvokeSoundCommandReply)
            {
                callbackListener.onInvokeSoundCommand(result, reply);
            }
            else if (reply is SetChannelVolumeReply)
            {
                callbackListener.onChangeChannelVolume(result, reply);
            }
            else if (reply is GetAudioDeviceCollectionReply)
            {
                callbackListener.onGetAudioDeviceCollection(result, reply);
            }
            else if (reply is GetAudioWaveGetNumDevsReply)
            {
                callbackListener.onGetAudioWaveGetNumDevs(result, reply);
            }
            else if (reply is GetAudioControllersReply)
            {
                callbackListener.onGetAudioControllers(result, reply);
            }
            else if (reply is GetAudioSchemasReply)
            {
                callbackListener.onGetAudioSchemas(result, reply);
            }
            else
            {
				// Replies of any other type reach this warning, and so does a null reply, which
				// fails every type test; for null, the ToString call throws
				// NullReferenceException.
				log.Warn("Received unknown Reply: " + reply.ToString());
            }

			// Cleared on every path, including the unknown-reply warning. A second onResult on the
			// same instance casts null, and any matching branch then throws when it calls the
			// listener.
			listener = null;
		}
	}
}
