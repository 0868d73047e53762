/*
 * Builds the complete set of feature switches from an optional configuration object and hands each
 * group out through its getter. A null configuration gives every group its built-in defaults and
 * logs that choice. A non-null configuration copies each field of its sections, positionally, into
 * the matching group constructor, keeps the configuration object and logs the resulting set at
 * debug level. Only that kept object backs getApplicationProperty, so with a null configuration
 * that lookup always returns null. The groups are created once in the constructor and are never
 * replaced.
 */
using OpenScape.Logger;
using System;
namespace Siemens.UCSolutions.Sdk.Osc.Common.Feature
{
    public class FeatureSet
    {
        /// <summary>
        /// One logger is shared by every FeatureSet instance.
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;

        private PearlFeatureGroup pearl;
        private CallControlFeatureGroup callControl;
        private ConferenceFeatureGroup conference;
        private ContactFeatureGroup contact;
        private EndpointFeatureGroup endpoint;
        private InstantMessagingFeatureGroup im;
        private JournalFeatureGroup journal;
        private PresenceFeatureGroup presence;
        private RulesFeatureGroup rules;
        private TargetFeatureGroup target;
        private TellMeWhenFeatureGroup tmw;
        /// <summary>
        /// Stays null when the constructor got no configuration; getApplicationProperty checks for
        /// that.
        /// </summary>
        private SdkFeatureConfiguration featureConfig;

        public FeatureSet(SdkFeatureConfiguration featureConfig)
        {
            // With no configuration, each group keeps its own field defaults, for example every
            // call-control switch true and noConferenceInRightClick false.
            if (featureConfig == null)
            { 
                pearl = new PearlFeatureGroup();
                callControl = new CallControlFeatureGroup();
                conference = new ConferenceFeatureGroup();
                contact = new ContactFeatureGroup();
                endpoint = new EndpointFeatureGroup();
                im = new InstantMessagingFeatureGroup();
                journal = new JournalFeatureGroup();
                presence = new PresenceFeatureGroup();
                rules = new RulesFeatureGroup();
                target = new TargetFeatureGroup();
                tmw = new TellMeWhenFeatureGroup();
                log.info("Using default Feature Set.");
            }
            else
            {
                // Every configuration section is dereferenced without a null check, so a non-null
                // configuration whose section property is null throws here. The arguments follow
                // each group constructor's parameter order, not the order of that group's fields.
                pearl = new PearlFeatureGroup(
                    featureConfig.pearl.showPearl,
                    featureConfig.pearl.showInfo,
                    featureConfig.pearl.showHelp,
                    featureConfig.pearl.showUpdate,
                    featureConfig.pearl.showErrorWarning);

                // The configuration names showVoiceMailAccess and showDirectorySearch feed the
                // constructor's voice-mail-access-window and directory-search-window parameters.
                callControl = new CallControlFeatureGroup(
                    featureConfig.callControl.showCallControlWindow,
                    featureConfig.callControl.showCallCommandWindow,  
                    featureConfig.callControl.voiceMailIndicator,
                    featureConfig.callControl.showVoiceMailAccess,
                    featureConfig.callControl.showDirectorySearch);

                conference = new ConferenceFeatureGroup(
                    featureConfig.conference.showConferenceWindow,
                    featureConfig.conference.startAdHocConference,
                    featureConfig.conference.createConference,
                    featureConfig.conference.noConferenceInRightClick);

                contact = new ContactFeatureGroup(
                    featureConfig.contact.showContactListWindow,
                    featureConfig.contact.showTeamWindow);

                endpoint = new EndpointFeatureGroup(
                    featureConfig.endpoint.answerAndReleaseCall,
                    featureConfig.endpoint.directCallPickup,
                    featureConfig.endpoint.activateDoNotDisturb,
                    featureConfig.endpoint.activateSecondCall,
                    featureConfig.endpoint.activateSilence,
                    featureConfig.endpoint.activateCamera,
                    featureConfig.endpoint.activateMute,
                    featureConfig.endpoint.activateCallRecording,
                    featureConfig.endpoint.activateSecondSet,
                    featureConfig.endpoint.changeAudioSettings,
                    featureConfig.endpoint.showExternalCommandBarButton,
                    featureConfig.endpoint.activateVideoCall); 

                im = new InstantMessagingFeatureGroup(
                    featureConfig.instantMessaging.createIMSession,
                    featureConfig.instantMessaging.alwaysChatable,
                    featureConfig.instantMessaging.noChatInRightClick);

                journal = new JournalFeatureGroup(
                    featureConfig.journal.showJournalWindow,
                    featureConfig.journal.journalIndicator,
                    featureConfig.journal.getJournalRecords);

                // Ten presence values are passed positionally, so their order has to match the
                // PresenceFeatureGroup constructor exactly.
                presence = new PresenceFeatureGroup(
                    featureConfig.presence.showAccessControlListWindow,
                    featureConfig.presence.showPresenceSettingsWindow,
                    featureConfig.presence.setLocation,
                    featureConfig.presence.setNote,
                    featureConfig.presence.setTimeZone,
                    featureConfig.presence.setPresenceState,
                    featureConfig.presence.showProfiles,
                    featureConfig.presence.showCallCommand,
                    featureConfig.presence.showCallCommandText,
                    featureConfig.presence.showCallCommandTextValue);

                rules = new RulesFeatureGroup(
                    featureConfig.rules.showRulesConfiguartion,
                    featureConfig.rules.setRules);

                target = new TargetFeatureGroup(
                    featureConfig.target.showTargetConfigurationWindow,
                    featureConfig.target.setPreferredTarget);

                tmw = new TellMeWhenFeatureGroup(
                    featureConfig.tellMeWhen.createObservation);

                // The configuration is stored only in this branch, which is what lets
                // getApplicationProperty find application entries.
                this.featureConfig = featureConfig;
                log.info("Using configured Feature Set.");
                // ToString concatenates every group's text, so this debug entry shows the full
                // effective feature set.
                log.debug(ToString());
            }
        }

        /// <summary>
        /// Each getter returns the single instance built in the constructor, so repeated calls
        /// yield the same object.
        /// </summary>
        public PearlFeatureGroup getPearl()
        {
            return pearl;
        }

        public CallControlFeatureGroup getCallControl()
        {
            return callControl;
        }

        public ConferenceFeatureGroup getConference()
        {
            return conference;
        }

        public ContactFeatureGroup getContact()
        {
            return contact;
        }

        public EndpointFeatureGroup getEndpoint()
        {
            return endpoint;
        }

        public InstantMessagingFeatureGroup getInstantMessaging()
        {
            return im;
        }

        public JournalFeatureGroup getJournal()
        {
            return journal;
        }

        public PresenceFeatureGroup getPresence()
        {
            return presence;
        }

        public RulesFeatureGroup getRules()
        {
            return rules;
        }

        public TargetFeatureGroup getTarget()
        {
            return target;
        }

        public TellMeWhenFeatureGroup getTellMeWhen()
        {
            return tmw;
        }

        public override string ToString()
        {
            // The result is the text of each group between FeatureSet tags. Each group ends with
            // its own newline, so every group prints on a separate line.
            return "<FeatureSet>\n" +
                    pearl.ToString() +
                    callControl.ToString() +
                    conference.ToString() +
                    contact.ToString() +
                    endpoint.ToString() +
                    im.ToString() +
                    journal.ToString() +
                    presence.ToString() +
                    rules.ToString() +
                    target.ToString() +
                    tmw.ToString() +
                    presence.ToString() +
                    "</FeatureSet>\n";
        }

        /// <summary>
        /// The key is validated before the application name, so a call with both arguments empty
        /// reports the key. A null argument raises ArgumentNullException and an empty one raises
        /// ArgumentException.
        /// </summary>
        public String getApplicationProperty(String application, String key)
        {
            if (String.IsNullOrEmpty(key))
            {
                if (key == null)
                {
                    throw new ArgumentNullException("Property Key must not be null.");
                }

                throw new ArgumentException("Property Key must not be empty.");
            }

            if (String.IsNullOrEmpty(application))
            {
                if (application == null)
                {
                    throw new ArgumentNullException("Application name must not be null.");
                }

                throw new ArgumentException("Application Name must not be empty.");
            }

            // With no stored configuration, or no application entries, the method falls through
            // and returns null.
            if (featureConfig != null && featureConfig.applicationConfigurations != null)
            {
                // The search is a linear scan, and both names are compared with case-sensitive
                // string Equals. If several entries share an application name, a later one is
                // searched when an earlier one lacks the key. For example, a lookup of ("A", "k")
                // against entries A{x}, A{k=v} returns v. Every entry must have a non-null
                // applicationName and applicationProperty array, or the scan throws.
                for (int i = 0; i < featureConfig.applicationConfigurations.Length; i++)
                {
                    if (featureConfig.applicationConfigurations[i].applicationName.Equals(application))
                    {
                        for (int j = 0; j < featureConfig.applicationConfigurations[i].applicationProperty.Length; j++)
                        {
                            if (featureConfig.applicationConfigurations[i].applicationProperty[j].key.Equals(key))
                            {
                                // The first matching key wins, so a later duplicate key in the
                                // same entry is never returned.
                                return featureConfig.applicationConfigurations[i].applicationProperty[j].value;
                            }
                        }
                    }
                }
            }
            // Returning null means "not found", which callers cannot tell apart from a property
            // whose stored value is null.
            return null;
        }
    }
}
