/*
 * Holds twelve endpoint switches that cover call answering, pickup, do-not-disturb, second call,
 * silence, camera, mute, recording, second set, audio settings, the external command bar button
 * and video calls. All of them default to true, so an instance from the empty constructor enables
 * every feature. The twelve-argument constructor sets every switch positionally, and no other code
 * here writes them, so each is...Enabled getter returns the construction-time value. ToString
 * lists the switches in constructor order as tab-separated, tag-wrapped text for logging.
 */
namespace Siemens.UCSolutions.Sdk.Osc.Common.Feature
{
    public class EndpointFeatureGroup
    {
        /// <summary>
        /// All twelve fields share one declaration and start true.
        /// </summary>
        private bool answerAndReleaseCall = true, directCallPickup = true, activateDoNotDisturb = true,
            activateSecondCall = true, activateSilence = true, activateCamera = true, activateMute = true,
            activateCallRecord = true, activateSecondSet = true, changeAudioSettings = true, showExternalCommandBarButton = true,
            activateVideoCall = true;

        public EndpointFeatureGroup()
        { }

        /// <summary>
        /// The twelve positional bools are easy to misalign, because a swapped pair still compiles
        /// and silently toggles the wrong feature. FeatureSet passes them in this exact order. Its
        /// configuration value activateCallRecording feeds the activateCallRecord parameter here.
        /// </summary>
        public EndpointFeatureGroup(bool answerAndReleaseCall, bool directCallPickup,
            bool activateDoNotDisturb, bool activateSecondCall, bool activateSilence, bool activateCamera,
            bool activateMute, bool activateCallRecord, bool activateSecondSet,
            bool changeAudioSettings, bool showExternalCommandBarButton, bool activateVideoCall)
        {
            this.answerAndReleaseCall = answerAndReleaseCall;
            this.directCallPickup = directCallPickup;
            this.activateDoNotDisturb = activateDoNotDisturb;
            this.activateSecondCall = activateSecondCall;
            this.activateSilence = activateSilence;
            this.activateCamera = activateCamera;
            this.activateMute = activateMute;
            this.activateCallRecord = activateCallRecord;
            this.activateSecondSet = activateSecondSet;
            this.changeAudioSettings = changeAudioSettings;
            this.showExternalCommandBarButton = showExternalCommandBarButton;
            this.activateVideoCall = activateVideoCall;

        }

        public bool isAnswerAndReleaseCallEnabled()
        {
            return answerAndReleaseCall;
        }

        public bool isDirectCallPickupEnabled()
        {
            return directCallPickup;
        }

        public bool isActivateDoNotDisturbEnabled()
        {
            return activateDoNotDisturb;
        }

        public bool isActivateSecondCallEnabled()
        {
            return activateSecondCall;
        }

        public bool isActivateSilenceEnabled()
        {
            return activateSilence;
        }

        public bool isActivateCameraEnabled()
        {
            return activateCamera;
        }

        public bool isActivateMuteEnabled()
        {
            return activateMute;
        }

        public bool isActivateCallRecordEnabled()
        {
            return activateCallRecord;
        }

        public bool isActivateSecondSetEnabled()
        {
            return activateSecondSet;
        }

        public bool isChangeAudioSettingsEnabled()
        {
            return changeAudioSettings;
        }

        /// <summary>
        /// The lowercase 's' after "is" is part of the public name, so callers must spell it
        /// exactly this way.
        /// </summary>
        public bool isshowExternalCommandBarButtonEnabled()
        {
            return showExternalCommandBarButton;
        }

        public bool isActivateVideoCallEnabled()
        {
            return activateVideoCall;
        }

        public override string ToString()
        {
            // The tags appear in the same order as the constructor parameters. Each value prints
            // as True or False, and the only line break is the trailing newline.
            return "\t<EndpointFeatureGroup>" +
                        "\t\t<AnswerAndReleaseCall>" + answerAndReleaseCall.ToString() + "</AnswerAndReleaseCall>" +
                        "\t\t<DirectCallPickup>" + directCallPickup.ToString() + "</DirectCallPickup>" +
                        "\t\t<ActivateDoNotDisturb>" + activateDoNotDisturb.ToString() + "</ActivateDoNotDisturb>" +
                        "\t\t<ActivateSecondCall>" + activateSecondCall.ToString() + "</ActivateSecondCall>" +
                        "\t\t<ActivateSilence>" + activateSilence.ToString() + "</ActivateSilence>" +
                        "\t\t<ActivateCamera>" + activateCamera.ToString() + "</ActivateCamera>" +
                        "\t\t<ActivateMute>" + activateMute.ToString() + "</ActivateMute>" +
                        "\t\t<ActivateCallRecord>" + activateCallRecord.ToString() + "</ActivateCallRecord>" +
                        "\t\t<ActivateSecondSet>" + activateSecondSet.ToString() + "</ActivateSecondSet>" +
                        "\t\t<ChangeAudioSettings>" + changeAudioSettings.ToString() + "</ChangeAudioSettings>" +
                        "\t\t<ShowExternalCommandBarButton>" + showExternalCommandBarButton.ToString() + "</ShowExternalCommandBarButton>" +
                        "\t\t<ActivateVideoCall>" + activateVideoCall.ToString() + "</ActivateVideoCall>" +
                    "\t</EndpointFeatureGroup>\n";
        }
    }
}
