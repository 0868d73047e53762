/*
 * Gives every sound-service reply callback and the fault callback an empty virtual body. An
 * instance can therefore be passed wherever a callback listener is required, and all replies and
 * faults are ignored. A subclass can override only the callbacks it cares about.
 */
namespace Siemens.Communication.VirtualSipServiceProvider.SoundService
{
	using Siemens.UCSolutions.Sdk.Osc.Common;
	using Siemens.UCSolutions.Sdk.Osc.Common.Exception;

	internal class SoundServiceCallbackListenerImpl : ISoundServiceCallbackListener, CommonCallbackListener
	{
		public virtual void onInvokeSoundCommand(ExecutionResult result, object reply)
		{
		}

		public virtual void onChangeChannelVolume(ExecutionResult result, object reply)
		{
		}

		public virtual void onGetAudioDeviceCollection(ExecutionResult result, object reply)
		{
		}

		public virtual void onGetAudioWaveGetNumDevs(ExecutionResult result, object reply)
		{
		}

		public virtual void onGetAudioControllers(ExecutionResult result, object reply)
		{
		}

		public virtual void onGetAudioSchemas(ExecutionResult result, object reply)
		{
		}

		public virtual void onSetAudioSchemaListConfigurationChanged(ExecutionResult result, object reply)
		{
		}

		public virtual void onPlayVoiceRecording(ExecutionResult result, object reply)
		{
		}

		public virtual void onDeleteVoiceRecording(ExecutionResult result, object reply)
		{
		}

		/// <summary>
		/// Exceptions reported for a request are dropped here as well, so an override is the only
		/// way to see them.
		/// </summary>
		public virtual void onFault(System.Exception exception, object context)
		{
		}
	}
}
