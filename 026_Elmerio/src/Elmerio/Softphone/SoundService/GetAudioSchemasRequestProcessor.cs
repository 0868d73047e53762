/*
 * Answers a remote-control request for the sound service's audio schemas. register maps the
 * GetAudioSchemasRequest type to one shared processor instance. ProcessRequest takes the stored
 * requestToProcess, builds a reply with the same correlation id, and lets ExecuteRequest fill it.
 * ExecuteRequest checks the service chain, turns each Schema into a remote AudioScheme stamped
 * with this machine's name, and reports failure as false plus a message. Failures become an
 * exception object on the reply, which is always placed into responseMessage.
 */
using System;
using System.Collections;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.SoundService.Audio;
using Siemens.OptiClient.Runtime;
using Siemens.Platform.VirtualChannel.Communication;

namespace Elmerio.Softphone.SoundService {
	internal class GetAudioSchemasRequestProcessor : SoundServiceRequestProcessor {
		internal static void register() {
			Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.RequestProcessorFactory.registerProcessor(typeof(Siemens.OptiClient.RemoteControlObjects.GetAudioSchemasRequest), new GetAudioSchemasRequestProcessor());
		}

		/// <summary>
		/// The argument is not read; the work uses the instance's requestToProcess field.
		/// </summary>
		public override void ProcessRequest(Siemens.OptiClient.RemoteControlObjects.Request requestToProcess) {
			ProcessRequest();
		}

		public override void ProcessRequest() {
			// The as-cast yields null for a missing request or one of another type, which leads to
			// the throw below.
			Siemens.OptiClient.RemoteControlObjects.GetAudioSchemasRequest theGetAudioSchemasRequest = this.requestToProcess as Siemens.OptiClient.RemoteControlObjects.GetAudioSchemasRequest;
			if (theGetAudioSchemasRequest != null) {
				string str = "";
				Siemens.OptiClient.RemoteControlObjects.GetAudioSchemasReply theGetAudioSchemasReply = new Siemens.OptiClient.RemoteControlObjects.GetAudioSchemasReply();
				// The correlation id is copied so the caller can match this reply to its request.
				theGetAudioSchemasReply.correlationId = theGetAudioSchemasRequest.correlationId;
				try {
					bool flag = this.ExecuteRequest(theGetAudioSchemasRequest, ref theGetAudioSchemasReply, ref str);
					if (!flag) {
						// A false result is reported as a service-not-found exception carrying the
						// collected errorMsg.
						theGetAudioSchemasReply.exceptionOccured = Siemens.OptiClient.RemoteControlAdapter.Utils.Exception.SDKExceptionFactory.getSDKServiceNotFoundException(str);
					}
				} catch (System.Exception ex) {
					str = "unexpected exception during handle GetAudioDeviceCollectionRequest";
					SoundServiceRequestProcessor.log.Error(str, ex);
					theGetAudioSchemasReply.exceptionOccured = Siemens.OptiClient.RemoteControlAdapter.Utils.Exception.SDKExceptionFactory.getDelegateException("SoundService.SoundServiceDelegateException", str);
				} finally {
					// Runs on both the success and the caught-exception paths, so a reply is
					// always set here.
					this.responseMessage.Item = theGetAudioSchemasReply;
				}
			} else {
				throw new System.Exception("There is no vaild request to process");
			}
		}

		private bool ExecuteRequest(Siemens.OptiClient.RemoteControlObjects.GetAudioSchemasRequest aRequest, ref Siemens.OptiClient.RemoteControlObjects.GetAudioSchemasReply aReply, ref string errorMsg) {
			try {
				if (aRequest == null) {
					errorMsg = "received a null aRequest object during handle GetAudioSchemasRequest";
					return false;
				}
				if (this.SoundService == null) {
					errorMsg = "SoundService object is null during handle GetAudioSchemasRequest";
					return false;
				}
				if (this.SoundService.AudioManager == null) {
					errorMsg = "SoundService.AudioManager object is null during handle GetAudioSchemasRequest";
					return false;
				}
				ArrayList aRemoteAudioSchemaArray = new ArrayList();
				// Entries that are not Schema objects are skipped without error.
				foreach (object obj in this.SoundService.AudioManager.Schemas) {
					Siemens.OptiClient.SoundService.Audio.Schema schema = obj as Siemens.OptiClient.SoundService.Audio.Schema;
					if (schema != null) {
						schema.Machine = Siemens.OptiClient.Runtime.Path.MachineName;
						object o = Siemens.Platform.VirtualChannel.Communication.SoundServiceHelper.ToRemoteAudioScheme(schema);
						aRemoteAudioSchemaArray.Add(o);
					}
				}
				// An empty schema list gives an empty array. A converted object that is not an
				// AudioScheme makes this cast throw, which the catch turns into false.
				aReply.schemas = (Siemens.OptiClient.RemoteControlObjects.AudioScheme[])aRemoteAudioSchemaArray.ToArray(typeof(Siemens.OptiClient.RemoteControlObjects.AudioScheme));
			} catch (System.Exception ex) {
				// The exception text goes into the message, so the caller's catch only sees
				// exceptions thrown outside this method.
				errorMsg = "unexpected exception during handle GetAudioSchemasRequest:" + ex;
				return false;
			}
			return true;
		}
	}
}
