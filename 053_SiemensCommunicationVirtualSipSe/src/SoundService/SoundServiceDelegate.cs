/*
 * Sends sound-service requests and passes incoming sound-service events on to a single registered
 * listener. The requests cover invoking a sound command, replacing the schema list, querying
 * devices, controllers, schemas or the wave device count, setting a channel volume, and playing or
 * deleting voice recordings. Most public overloads end in a private ...Async method that validates
 * arguments, builds a request object and hands it to sendSoundServiceRequest. Overloads that pass
 * no listener call awaitReply on the returned handle and wait, except GetAudioDeviceCollection(),
 * which does not wait. The listener and subscription fields are shared by
 * addSoundServiceEventListener, removeSoundServiceEventListener and handleEvent.
 */
namespace Siemens.Communication.VirtualSipServiceProvider.SoundService
{
	using System;

	using Siemens.OptiClient.RemoteControlObjects;
	using Siemens.OptiClient.SoundService.Audio;
	using Siemens.Platform.VirtualChannel.Communication;
	using Siemens.UCSolutions.Sdk.Osc.Common;
	using Subscription = Siemens.UCSolutions.Sdk.Osc.Common.Subscription;
	using Siemens.UCSolutions.Sdk.Osc.Communication.Request;

	using Siemens.Diagnostics.Logging;

	internal class SoundServiceDelegate : AbstractDelegate, ISoundServiceDelegate, Siemens.UCSolutions.Sdk.Osc.Common.EventHandler
	{
		/// <summary>
		/// Used only to warn about events that match none of the handled types.
		/// </summary>
		private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

		/// <summary>
		/// Holds at most one listener, so a later addSoundServiceEventListener call replaces the
		/// earlier one.
		/// </summary>
		private ISoundServiceEventListener listener;
		/// <summary>
		/// Each add call subscribes again and overwrites this field, so only the most recent
		/// subscription is kept for removal.
		/// </summary>
		private Subscription subscription;

		/// <summary>
		/// Supplies SoundServiceEvent, the same type that addSoundServiceEventListener passes to
		/// subscribe.
		/// </summary>
		protected override Type getEventGroupType()
		{
			return typeof(SoundServiceEvent);
		}

		/// <summary>
		/// Dispatches on the event's runtime type; the first matching test wins and returns. Events
		/// that arrive while no listener is set are dropped silently. A null event fails every test
		/// and reaches the warning line, where evt.ToString() throws NullReferenceException.
		/// </summary>
		public void handleEvent(Event evt)
		{
			if (this.listener != null)
			{
				if (evt is SoundCommandAvailableChangedEvent)
				{
					listener.OnSoundCommandAvailableChanged(evt as SoundCommandAvailableChangedEvent);
					return;
				}

				if (evt is SoundCommandCheckedChangedEvent)
				{
					listener.OnSoundCommandCheckedChanged(evt as SoundCommandCheckedChangedEvent);
					return;
				}

				if (evt is SoundCommandEnabledChangedEvent)
				{
					listener.OnSoundCommandEnabledChanged(evt as SoundCommandEnabledChangedEvent);
					return;
				}

				if (evt is AudioSchemaActivatedEvent)
				{
					listener.OnAudioSchemaActivated(evt as AudioSchemaActivatedEvent);
					return;
				}

				if (evt is AudioSchemaItemAddedEvent)
				{
					listener.OnAudioSchemaItemAdded(evt as AudioSchemaItemAddedEvent);
					return;
				}

				if (evt is ExistingDevicesChangedEvent)
				{
					listener.OnExistingDevicesChanged(evt as ExistingDevicesChangedEvent);
					return;
				}

				if (evt is SoundcardAddedEvent)
				{
					listener.OnSoundcardAdded(evt as SoundcardAddedEvent);
					return;
				}

				if (evt is ChannelVolumeChangedEvent)
				{
					listener.OnChannelVolumeChanged(evt as ChannelVolumeChangedEvent);
					return;
				}

				log.Warn("Received unknown Event: " + evt.ToString());
			}
		}

		public void addSoundServiceEventListener(ISoundServiceEventListener listener)
		{
			if (listener == null)
				throw new ArgumentNullException("SoundService Listener must not be null.");

			this.listener = listener;
			this.subscription = this.subscribe(typeof(SoundServiceEvent), this);
		}

		/// <summary>
		/// The argument is only checked for null and is never compared with the stored listener, so
		/// any non-null listener clears whichever one is registered. The subscription field keeps
		/// its value afterwards, so a second call passes the same subscription to unsubscribe
		/// again.
		/// </summary>
		public void removeSoundServiceEventListener(ISoundServiceEventListener listener)
		{
			if (listener == null)
				throw new ArgumentNullException("SoundService Listener must not be null.");

			// Clearing the listener before unsubscribing makes handleEvent ignore any event
			// delivered while unsubscribe is still in progress.
			this.listener = null;

			if (this.subscription != null)
				this.unsubscribe(this.subscription);
		}

		/// <summary>
		/// Chooses between the two sendRequest overloads. A non-null listener is wrapped in a new
		/// SoundServiceCallbackHandler so replies reach it, while a null listener uses the overload
		/// without a handler. The handle is returned so blocking callers can call awaitReply on it.
		/// </summary>
		private RequestHandle sendSoundServiceRequest(Request req, ISoundServiceCallbackListener listener,
													  RequestParams reqParams)
		{
			RequestHandle ret;
			if (listener != null)
				ret = this.sendRequest(req, new SoundServiceCallbackHandler(listener), reqParams);
			else
				ret = this.sendRequest(req, reqParams);

			return ret;
		}

		#region Invoke SoundCommand Methods

		public void InvokeSoundCommand(string commandId)
		{
			this.InvokeSoundCommand(commandId, new RequestParams());
		}

		/// <summary>
		/// Blocks until the reply arrives, because no listener is given to receive it.
		/// </summary>
		public void InvokeSoundCommand(string commandId, RequestParams reqParams)
		{
			this.InvokeSoundCommandAsync(commandId, null, reqParams).awaitReply();
		}

		/// <summary>
		/// Returns without waiting and discards the handle, so the outcome reaches the caller only
		/// through the listener, if one is given.
		/// </summary>
		public void InvokeSoundCommand(string commandId, ISoundServiceCallbackListener listener, RequestParams reqParams)
		{
			this.InvokeSoundCommandAsync(commandId, listener, reqParams);
		}

		private RequestHandle
			InvokeSoundCommandAsync(string commandId, ISoundServiceCallbackListener listener, RequestParams reqParams)
		{
			// Both null and empty command ids are rejected, with ArgumentNullException in each
			// case, before any request is built.
			if (string.IsNullOrEmpty(commandId))
				throw new ArgumentNullException("CommandId must not be null or empty.");

			var req = new InvokeSoundCommandRequest();
			req.CommandId = commandId;
			return this.sendSoundServiceRequest(req, listener, reqParams);
		}

		#endregion Invoke SoundCommand Methods

		#region SetAudioSchemaListConfigurationChanged Methods

		/// <summary>
		/// Only a non-blocking form exists; with a null listener the reply goes nowhere in this
		/// class.
		/// </summary>
		public void SetAudioSchemaListConfigurationChanged(Schema[] audioSchemas,
														   ISoundServiceCallbackListener listener,
														   RequestParams reqParams)
		{
			this.SetAudioSchemaListConfigurationChangedAsync(audioSchemas, listener, reqParams);
		}

		private RequestHandle SetAudioSchemaListConfigurationChangedAsync(Schema[] audioSchemas,
																		  ISoundServiceCallbackListener listener,
																		  RequestParams reqParams)
		{
			if (audioSchemas == null)
				throw new ArgumentNullException("AudioSchemas must not be null.");

			var req = new SetAudioSchemaListConfigurationChangedRequest();
			req.schemas = SoundServiceHelper.ToRemoteAudioSchemeArray(audioSchemas);
			return this.sendSoundServiceRequest(req, listener, reqParams);
		}

		#endregion SetAudioSchemaListConfigurationChanged Methods

		#region GetAudioDeviceCollection Methods

		/// <summary>
		/// Sends with a null listener and, unlike the other parameterless overloads, returns
		/// without calling awaitReply.
		/// </summary>
		public void GetAudioDeviceCollection()
		{
			this.GetAudioDeviceCollection(null, new RequestParams());
		}

		public void GetAudioDeviceCollection(ISoundServiceCallbackListener listener, RequestParams reqParams)
		{
			this.GetAudioDeviceCollectionAsync(listener, reqParams);
		}

		private RequestHandle GetAudioDeviceCollectionAsync(ISoundServiceCallbackListener listener,
															RequestParams reqParams)
		{
			var req = new GetAudioDeviceCollectionRequest();
			return this.sendSoundServiceRequest(req, listener, reqParams);
		}

		#endregion GetAudioDeviceCollection Methods

		#region GetAudioControllers Methods

		public void GetAudioControllers(ISoundServiceCallbackListener listener, RequestParams reqParams)
		{
			this.GetAudioControllersAsync(listener, reqParams);
		}

		private RequestHandle GetAudioControllersAsync(ISoundServiceCallbackListener listener,
													   RequestParams reqParams)
		{
			var req = new GetAudioControllersRequest();
			return this.sendSoundServiceRequest(req, listener, reqParams);
		}

		#endregion GetAudioControllers Methods

		#region GetAudioSchemas Methods

		/// <summary>
		/// There is no argument to validate, so this goes straight to sendSoundServiceRequest
		/// without a private Async step.
		/// </summary>
		public void GetAudioSchemas(ISoundServiceCallbackListener listener, RequestParams reqParams)
		{
			this.sendSoundServiceRequest(new GetAudioSchemasRequest(), listener, reqParams);
		}

		#endregion GetAudioSchemas Methods

		#region GetAudioWaveGetNumDevs Methods

		public void GetAudioWaveGetNumDevs(ISoundServiceCallbackListener listener, RequestParams reqParams)
		{
			this.GetAudioWaveGetNumDevsAsync(listener, reqParams);
		}

		private RequestHandle GetAudioWaveGetNumDevsAsync(ISoundServiceCallbackListener listener,
														  RequestParams reqParams)
		{
			var req = new GetAudioWaveGetNumDevsRequest();
			return this.sendSoundServiceRequest(req, listener, reqParams);
		}

		#endregion GetAudioWaveGetNumDevs Methods

		#region SetChannelVolume Methods

		/// <summary>
		/// Uses default RequestParams and, through the next overload, waits for the reply.
		/// </summary>
		public void SetChannelVolume(Channel audioChannel)
		{
			this.SetChannelVolume(audioChannel, new RequestParams());
		}

		public void SetChannelVolume(Channel audioChannel, RequestParams reqParams)
		{
			this.SetChannelVolumeAsync(audioChannel, null, reqParams).awaitReply();
		}

		public void SetChannelVolume(Channel audioChannel, ISoundServiceCallbackListener listener,
									 RequestParams reqParams)
		{
			this.SetChannelVolumeAsync(audioChannel, listener, reqParams);
		}

		private RequestHandle SetChannelVolumeAsync(Channel audioChannel, ISoundServiceCallbackListener listener,
													RequestParams reqParams)
		{
			// Only the channel's type and volume go into the request, so other Channel state such
			// as Mute is not sent.
			if (audioChannel == null)
				throw new ArgumentNullException("AudioChannel must not be null.");

			var req = new SetChannelVolumeRequest();
			// The channel type is mapped to the remote representation by SoundServiceHelper, while
			// Volume is copied unchanged with no range check here.
			req.ChannelType = SoundServiceHelper.ToRemoteChannelType(audioChannel.ChannelType);
			req.Volume = audioChannel.Volume;
			return this.sendSoundServiceRequest(req, listener, reqParams);
		}

		#endregion SetChannelVolume Methods

		#region Playback VoiceRecording Methods

		public void PlayVoiceRecording(string filename)
		{
			this.PlayVoiceRecording(filename, new RequestParams());
		}

		public void PlayVoiceRecording(string filename, RequestParams reqParams)
		{
			this.PlayVoiceRecordingAsync(filename, null, reqParams).awaitReply();
		}

		public void PlayVoiceRecording(string filename, ISoundServiceCallbackListener listener, RequestParams reqParams)
		{
			this.PlayVoiceRecordingAsync(filename, listener, reqParams);
		}

		private RequestHandle PlayVoiceRecordingAsync(string filename, ISoundServiceCallbackListener listener,
													  RequestParams reqParams)
		{
			if (String.IsNullOrEmpty(filename))
				throw new ArgumentNullException("Filename must not be null or empty.");

			var req = new PlayVoiceRecordingRequest();
			req.Filename = filename;
			return this.sendSoundServiceRequest(req, listener, reqParams);
		}

		#endregion Playback VoiceRecording Methods

		#region Delete VoiceRecordingMethods

		public void DeleteVoiceRecording(string filename)
		{
			this.DeleteVoiceRecording(filename, new RequestParams());
		}

		public void DeleteVoiceRecording(string filename, RequestParams reqParams)
		{
			this.DeleteVoiceRecordingAsync(filename, null, reqParams).awaitReply();
		}

		public void DeleteVoiceRecording(string filename, ISoundServiceCallbackListener listener, RequestParams reqParams)
		{
			this.DeleteVoiceRecordingAsync(filename, listener, reqParams);
		}

		private RequestHandle DeleteVoiceRecordingAsync(string filename, ISoundServiceCallbackListener listener,
														RequestParams reqParams)
		{
			// As with playback, an empty file name is rejected just like a null one.
			if (String.IsNullOrEmpty(filename))
				throw new ArgumentNullException("Filename must not be null or empty.");

			var req = new DeleteVoiceRecordingRequest();
			req.Filename = filename;
			return this.sendSoundServiceRequest(req, listener, reqParams);
		}

		#endregion Delete VoiceRecording Methods
	}

	/// <summary>
	/// Holds no state and cannot be constructed. getInstance casts whatever AbstractDelegateFactory
	/// returns for the SoundServiceDelegate type, so any other returned type would throw
	/// InvalidCastException.
	/// </summary>
	internal class SoundServiceDelegateFactory
	{
		public static SoundServiceDelegate getInstance()
		{
			return (SoundServiceDelegate)AbstractDelegateFactory.getInstance(typeof(SoundServiceDelegate));
		}

		private SoundServiceDelegateFactory()
		{
		}
	}
}
