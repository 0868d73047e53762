namespace Siemens.OptiClient.RemoteControlObjects
{
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AudioDeviceRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetAudioControllersRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetAudioWaveGetNumDevsRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetAudioDeviceCollectionRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SipServiceRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AutoAcceptNextCallSipServiceRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SendMessageSipServiceRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(UnRegisterSipServiceRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(RegisterSipServiceRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(UnInitializeSipServiceRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SipServiceProviderParameters))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(InitializeSipServiceRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(CallRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AcceptCallRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(CallCommandRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(InvokeCallCommandRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SoundServiceRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteVoiceRecordingRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(PlayVoiceRecordingRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SetChannelVolumeRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SetAudioSchemaListConfigurationChangedRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(InvokeSoundCommandRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceFeatureRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceForwardModeChangedRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceForwardDestinationChangedRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceFeatureCheckedChangedRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(RemoveDeviceForwardRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AddDeviceForwardRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(InvokeDeviceFeatureRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(LineRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(MakeCallRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(InvokeLineRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SendPingRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ConfigurationRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowRingTonesWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowVideoSchemeWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowAudioSchemeWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(TmwRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetObservationsRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteObservationRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AbstractCreateObservationRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateMediaPresenceBasedObservationRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateUserPresenceBasedObservationRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(UserRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetOwnUserIdRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(FindUserByExternalIdRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(FindUserByExternalSystemRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(FindUserByONSRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(IMRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowIMWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateIMSessionRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(LicenseRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetHlmConfigurationRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetLicenseProfile2Request))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetLicenseProfileRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetLicenseRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(RulesRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SetActiveRuleSetRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetAllRuleSetsRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetActiveRuleSetRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowRulesConfigurationWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(LifecycleRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetLimitedModeServiceStatusRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWebServiceStatusRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetClientsConnectedRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowMessageWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetSWUpdateInfoRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetIndicatorRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetComponentInfoRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(StopOdcRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ConferenceRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowScheduleConferenceWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowCreateAdHocConferenceWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SetWebConnectorUserPropertiesRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWebConnectorUserPropertiesRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetConferencesRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetConferenceRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(StopConferenceRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(StartConference2Request))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(StartConferenceRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SaveConferenceRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteConferenceRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateConferenceRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetConfiguredWebConferenceProviderInstancesRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetAvailableWebConferenceProviderTypesRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(StartAdHocConference2Request))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(StartAdHocConferenceRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowConferenceWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ContactListRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetConnectorsRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetModifiedGroupsRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetModifiedContactsRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetGroupsRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetGroupRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetContactRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteGroupRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ModifyGroupRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AddGroupRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(UpdateContactRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteContactRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ModifyContactRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AddContactRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(FindContactByUserIdRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(FindContactByNameRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(FindContactByNumberRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(FindContactByEmailRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowTeamSettingsWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowTeamWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowContactListWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(JournalRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetNumberOfUnreadMissedCallsRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteJournalRecordsByFilterRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteJournalRecordsRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetJournalRecordsRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SetJournalingRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowJournalWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(EndpointRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetAudioChannelsRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetAudioChannelVolumeRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SetAudioChannelVolumeRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SetDeviceFeatureRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceFeatures2Request))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceFeaturesRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceFeatureRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceCapabilities2Request))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceCapabilitiesRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceCapabilityRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SetCallFeatureRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCallFeatures2Request))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCallFeaturesRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCallFeatureRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCallCapabilities2Request))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCallCapabilityStatusRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(CallPickupGroupRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(DirectCallPickupRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ReleaseCallRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AnswerCallRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(CallControlRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetNumberOfUnhearedVoiceMailsRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(MakeCallFromGivenDeviceRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(MakeCallByNumberRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowVoiceMailConfigurationWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowVoiceMailAccessWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowEMailConfigurationWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowDirectorySearchWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowDirectorySearchWindow2Request))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowCallControlWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(TargetRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowNamedDeviceListsWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetPreferredTargetRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SetPreferredTargetRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetTargetsRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowTargetConfigWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(PresenceRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(DeletePresenceForUserEventFilterRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ModifyPresenceForUserEventFilterRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SetPresenceForUserEventFilterRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetUserPreferenceMaxCallsRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SetUserPreferenceMaxCallsRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetUserPreferenceReciprocateRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SetUserPreferenceReciprocateRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetUserPreferenceSubscriptionRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SetUserPreferenceSubscriptionRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetACLForUserRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetACLForSingleSubscriberRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteACLRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SetACLRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetTransmittedSubscriptionsRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetReceivedSubscriptionsRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(RejectSubscriberRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(BlockSubscriberRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AcceptSubscriberRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(UnsubscribeForSingleUserRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SubscribeForMultipleUserRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SubscribeForSingleUserRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetPresenceInfoForUserRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetPresenceInfo2Request))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetPresenceInfoRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SetTimeZoneRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SetNoteRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SetLocationRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SetPresenceStateRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeploymentModeRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowPresenceLocationWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowStatusTextWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowPresenceConfigurationWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowAccessControlListWindowRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(EscapeRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(APIEscapeRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(BComRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(BComEscapeRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteConnectionEventFilterRequest))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SetConnectionEventFilterRequest))]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
	public class Request {
		
		private int correlationIdField;
		
		public int correlationId {
			get {
				return this.correlationIdField;
			}
			set {
				this.correlationIdField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
	public class AutoAcceptNextCallSipServiceRequest : SipServiceRequest {
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
	public class SendMessageSipServiceRequest : SipServiceRequest {
		
		private int mediaTypesField;
		
		private string commandField;
		
		private string idField;
		
		public int MediaTypes {
			get {
				return this.mediaTypesField;
			}
			set {
				this.mediaTypesField = value;
			}
		}
		
		public string Command {
			get {
				return this.commandField;
			}
			set {
				this.commandField = value;
			}
		}
		
		public string Id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}
	}
}
