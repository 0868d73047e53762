using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Siemens.OptiClient.RemoteControlObjects {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowVideoSchemeWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateAppShareReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowIMWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateIMSessionReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LicenseReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetHlmConfigurationReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetLicenseProfile2Reply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetLicenseProfileReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetLicenseReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RulesReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetActiveRuleSetReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetAllRuleSetsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetActiveRuleSetReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowRulesConfigurationWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LifecycleReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetLimitedModeServiceStatusReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWebServiceStatusReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetClientsConnectedReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowMessageWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetSWUpdateInfoReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetIndicatorReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetComponentInfoReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StopOdcReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConferenceReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowScheduleConferenceWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowCreateAdHocConferenceWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetWebConnectorUserPropertiesReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWebConnectorUserPropertiesReplyt))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetConferencesReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetConferenceReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StopConferenceReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StartConference2Reply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StartConferenceReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SaveConferenceReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteConferenceReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateConferenceReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetConfiguredWebConferenceProviderInstancesReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetAvailableWebConferenceProviderTypesReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StartAdHocConference2Reply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StartAdHocConferenceReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowConferenceWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContactListReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetConnectorsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetModifiedGroupsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetModifiedContactsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetGroupsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetGroupReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetContactReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteGroupReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModifyGroupReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddGroupReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UpdateContactReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteContactReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModifyContactReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddContactReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindContactByUserIdReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCachedContactListReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindContactByNameReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindContactByNumberReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindContactByEmailReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowTeamSettingsWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowTeamWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowContactListWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(JournalReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetNumberOfUnreadMissedCallsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteJournalRecordsByFilterReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteJournalRecordsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetJournalRecordsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetJournalingReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClearJournalWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowJournalWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EndpointReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetAudioChannelsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetAudioChannelVolumeReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetAudioChannelVolumeReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetDeviceFeatureReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceFeatures2Reply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceFeaturesReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceFeatureReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceCapabilities2Reply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceCapabilitiesReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceCapabilityReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetCallFeatureReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCallFeatures2Reply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCallFeaturesReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCallFeatureReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCallCapabilities2Reply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCallCapabilityStatusReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallPickupGroupReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DirectCallPickupReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReleaseCallReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnswerCallReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallControlReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetNumberOfUnhearedVoiceMailsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MakeCallFromGivenDeviceReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MakeCallByNumberReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowVoiceMailConfigurationWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowVoiceMailAccessWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowEMailConfigurationWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowDirectorySearchWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowCallControlWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TargetReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowNamedDeviceListsWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetPreferredTargetReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetPreferredTargetReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetTargetsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowTargetConfigWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PresenceReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeletePresenceForUserEventFilterReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModifyPresenceForUserEventFilterReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetPresenceForUserEventFilterReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetUserPreferenceMaxCallsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetUserPreferenceMaxCallsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetUserPreferenceReciprocateReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetUserPreferenceReciprocateReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetUserPreferenceSubscriptionReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetUserPreferenceSubscriptionReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetACLForUserReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetACLForSingleSubscriberReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteACLReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetACLReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetTransmittedSubscriptionsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetReceivedSubscriptionsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RejectSubscriberReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindUserByONSReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AcceptSubscriberReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnsubscribeForSingleUserReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubscribeForMultipleUserReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubscribeForSingleUserReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetPresenceInfoForUserReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetPresenceInfo2Reply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetPresenceInfoReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetTimeZoneReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetNoteReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetLocationReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetPresenceStateReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeploymentModeReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowPresenceLocationWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowStatusTextWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowPresenceConfigurationWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowAccessControlListWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EscapeReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(APIEscapeReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BComReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BComEscapeReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteConnectionEventFilterReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetConnectionEventFilterReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ErrorReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BlockSubscriberReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IMReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConfigurationReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowRingTonesWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWebClientAddressReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowAudioSchemeWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TmwReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetObservationsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteObservationReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateObservationReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetOwnUserIdReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindUserByExternalIdReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindUserByExternalSystemReply))]
    public class Reply {
        
        private int correlationIdField;
        
        private System.Exception exceptionOccuredField;
        
        /// <remarks/>
        public int correlationId {
            get {
                return this.correlationIdField;
            }
            set {
                this.correlationIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Exception exceptionOccured {
            get {
                return this.exceptionOccuredField;
            }
            set {
                this.exceptionOccuredField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowRingTonesWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowVideoSchemeWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowAudioSchemeWindowReply))]
    public class ConfigurationReply : Reply {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowRingTonesWindowReply : ConfigurationReply {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowVideoSchemeWindowReply : ConfigurationReply {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowAudioSchemeWindowReply : ConfigurationReply {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetObservationsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteObservationReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateObservationReply))]
    public class TmwReply : Reply {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteObservationReply : TmwReply {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindUserByONSReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetOwnUserIdReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindUserByExternalIdReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindUserByExternalSystemReply))]
    public class UserReply : Reply {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetOwnUserIdReply : UserReply {
        
        private string userIdField;
        
        /// <remarks/>
        public string userId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowIMWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateIMSessionReply))]
    public class IMReply : Reply {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowIMWindowReply : IMReply {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CreateIMSessionReply : IMReply {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetHlmConfigurationReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetLicenseProfile2Reply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetLicenseProfileReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetLicenseReply))]
    public class LicenseReply : Reply {
    }
}
