/*
 * Replaces the audio schema list with the one described in a remote-control request. For each
 * incoming AudioScheme, ExecuteRequest looks for an existing schema with the same Text, ignoring
 * case. A match is updated in place with the requested controller and four soundcards and then
 * reused. An unmatched entry is converted by SoundServiceHelper.ToAudioScheme. The collected list
 * goes to AudioManager.SetSchemaArrayList, and ProcessRequest turns the outcome into a reply with
 * the request's correlationId, as the other SoundService processors do.
 */
using System;
using Exception = System.Exception;
using System.Collections.Generic;

using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;

using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.SoundService.Audio;
using Siemens.OptiClient.Serialization;
using Siemens.Platform.VirtualChannel.Communication;

namespace Elmerio.Softphone.SoundService
{
    internal class SetAudioSchemaListConfigurationChangedRequestProcessor : SoundServiceRequestProcessor
    {
        internal static void register()
        {

            RequestProcessorFactory.registerProcessor(typeof(SetAudioSchemaListConfigurationChangedRequest), new SetAudioSchemaListConfigurationChangedRequestProcessor());

        }

        #region IRequestProcessor Members

        /// <summary>
        /// The argument is not passed on. The parameterless overload reads the inherited
        /// requestToProcess member, so that member must be set first.
        /// </summary>
        public override void ProcessRequest(Request requestToProcess)
        {
            ProcessRequest();
        }

        public override void ProcessRequest()
        {
            SetAudioSchemaListConfigurationChangedRequest setAudioSchemasRequest = requestToProcess as SetAudioSchemaListConfigurationChangedRequest;

            if (setAudioSchemasRequest != null)
            {
                string errMsg = "";
                SetAudioSchemaListConfigurationChangedReply setAudioSchemasReply = new SetAudioSchemaListConfigurationChangedReply();
                setAudioSchemasReply.correlationId = setAudioSchemasRequest.correlationId; 
                try
                {
                    // A false return means a precondition failed or an exception was caught inside
                    // ExecuteRequest; errMsg then becomes a service-not-found exception in the
                    // reply.
                    if (ExecuteRequest(setAudioSchemasRequest, ref errMsg) == false)
                    {
                        setAudioSchemasReply.exceptionOccured = Siemens.OptiClient.RemoteControlAdapter.Utils.Exception.SDKExceptionFactory.getSDKServiceNotFoundException(errMsg);
                    }
                }
                catch (Exception ex)
                {
                    errMsg = "unexpected exception during handle SetChannelVolumeRequest";
                    log.Error(errMsg, ex);
                    setAudioSchemasReply.exceptionOccured = Siemens.OptiClient.RemoteControlAdapter.Utils.Exception.SDKExceptionFactory.getDelegateException(SoundServiceDelegateExceptions.SOUNDSERVICE_DELEGATE_EXCEPTION, errMsg);
                }
                finally
                {
                    // Because this runs in finally, the reply is stored whether execution
                    // succeeded, returned false or threw.
                    responseMessage.Item = setAudioSchemasReply;
                } 
            }
            else
            {
                throw new Exception("There is no vaild request to process");
            }
        }

        private bool ExecuteRequest(SetAudioSchemaListConfigurationChangedRequest aRequest, ref string errorMsg)
        {
            bool result = true;
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle SetAudioSchemaListConfigurationChangedRequest";
                    return false;
                }

                if (SoundService == null)
                {
                    errorMsg = "SoundService object is null during handle SetAudioSchemaListConfigurationChangedRequest";
                    return false;
                }

                // The list is built fresh, so it holds only the schemas named in the request, in
                // request order. Existing schemas the request does not name are not added to it.
                // If schemas is null, an empty list is passed on.
                Siemens.OptiClient.Serialization.List<Schema> schemaList = new Siemens.OptiClient.Serialization.List<Schema>();
                if (aRequest.schemas != null)
                {

                    foreach (AudioScheme auScheme in aRequest.schemas)
                    {
                        // Null entries are skipped without reporting an error.
                        if (auScheme == null)
                        {
                            continue;
                        }

                        // newScheme stays true unless the inner search finds a match. soundCard is
                        // reused for each of the four slot lookups below.
                        bool newScheme = true;
                        Soundcard soundCard = null;
                        foreach (Schema item in SoundService.AudioManager.Schemas)
                        {
                            Schema schema = item as Schema;
                            // Text is compared case-insensitively, so a requested "Headset"
                            // updates an existing "headset" schema, and that existing object goes
                            // into the list rather than a new one.
                            if ((schema != null) && (string.Compare(auScheme.Text, schema.Text, true) == 0))
                            {
                                newScheme = false;
                                // If no controller is found under the given name, the schema keeps
                                // its current controller.
                                IController controller = SoundService.AudioManager.GetController(auScheme.ControllerName);
                                if (controller != null)
                                {
                                    schema.ChangeTo(controller);
                                }

                                // A soundcard missing from the request passes null to
                                // ChangeToSetParam for that slot. What a failed GetSoundCard
                                // lookup returns is up to AudioManager.
                                soundCard = (auScheme.VoiceInSoundcard != null) ? SoundService.AudioManager.GetSoundCard(auScheme.VoiceInSoundcard.Text) : null;
                                schema.ChangeToSetParam(schema.VoiceInSoundcard, soundCard);

                                soundCard = (auScheme.VoiceOutSoundcard != null) ? SoundService.AudioManager.GetSoundCard(auScheme.VoiceOutSoundcard.Text) : null;
                                schema.ChangeToSetParam(schema.VoiceOutSoundcard, soundCard);

                                soundCard = (auScheme.SecondSetSoundcard != null) ? SoundService.AudioManager.GetSoundCard(auScheme.SecondSetSoundcard.Text) : null;
                                schema.ChangeToSetParam(schema.SecondsetSoundcard, soundCard);

                                soundCard = (auScheme.RingerSoundcard != null) ? SoundService.AudioManager.GetSoundCard(auScheme.RingerSoundcard.Text) : null;
                                schema.ChangeToSetParam(schema.RingerSoundcard, soundCard);

                                schemaList.Add(schema);
                                // The search stops at the first match, so if several existing
                                // schemas share a Text, only the first is updated. A Text repeated
                                // in the request matches the same existing schema each time and
                                // adds it to the list again.
                                break;
                            }
                        }

                        if (newScheme == true)
                        {
                            // Unmatched entries become new Schema objects converted from the
                            // remote description.
                            Schema schema = SoundServiceHelper.ToAudioScheme(auScheme);
                            schemaList.Add(schema);
                        }

                    }
                }
                // If this call or an earlier step throws, the catch below reports failure. By
                // then, matched schemas may already have been changed in place.
                SoundService.AudioManager.SetSchemaArrayList(schemaList, false, true);
            }
            catch (Exception ex)
            { 
                // ex.ToString() adds the exception type and stack trace to the message returned in
                // the reply.
                errorMsg = "unexpected exception during handle SetAudioSchemaListConfigurationChangedRequest:" + ex?.ToString();
                return false;
            }
            return result;
        }

        #endregion
    } 
}
