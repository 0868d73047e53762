/*
 * Defines the XML-serializable events pushed to a client, arranged as a tree under Event. Category
 * bases cover calls, lines, device features, the sound service, the SIP service and recovery,
 * alongside ConfigurationEvent. CallEvent, LineEvent and DeviceFeatureEvent add the id of the
 * object concerned, and the concrete events add the changed values, the added object, or nothing
 * at all. Event's XmlInclude list names every category type, and each concrete event here is
 * listed on its direct base, so a serializer built for Event can map the whole tree. XmlSerializer
 * rejects two types with one name in one XML namespace, so class names must stay unique.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// Base of the events a client receives without asking.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LineEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceFeatureEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SoundServiceEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SipServiceEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecoveryManagerEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConfigurationEvent))]
    public class Event { }

    /// <summary>
    /// Base of the events about one call.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallAddedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallCommandEnabledChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallCommandInvokedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallCommandsChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallDestinationURIChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallIdChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallMediaHandlerChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallMediaHandlerMediaDirectionsChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallMediaHandlerSecureChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallMediaTypesChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallModesChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallRemoteURIChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallRemovedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallStateChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallVideoCallAcceptedChangedEvent))]
    public class CallEvent : Event {
        /// <summary>
        /// Lower case, unlike LineId and DeviceFeatureId on the sibling bases; the XML element
        /// takes this exact spelling, so a peer must match it case for case.
        /// </summary>
        public string callId { get; set; }
    }

    /// <summary>
    /// Base of the events about one line.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(KeysetLineAddedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LineAddedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LineConditionsChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LineDisplayNameChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LineForwardStateChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LineModesChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LineRemovedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LineStateChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StationLineAddedEvent))]
    public class LineEvent : Event {
        /// <summary>
        /// A null LineId is left out of the XML, and reading a line event without the element
        /// leaves it null.
        /// </summary>
        public string LineId { get; set; }
    }

    /// <summary>
    /// Base of the events about one device feature.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActionGroupPickupAcceptedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActionGroupPickupAddedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActionGroupPickupChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceActionAddedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceFeatureAddedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceFeatureCheckedChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceFeatureDescriptionChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceFeatureEnabledChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceFeatureRemovedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceFeatureTextChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceForwardAddedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceForwardDestinationChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceForwardModeChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceIndicationAddedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceStateAddedEvent))]
    public class DeviceFeatureEvent : Event {
        /// <summary>
        /// The added events below also carry a whole feature object with its own Id; nothing here
        /// keeps that Id equal to DeviceFeatureId.
        /// </summary>
        public string DeviceFeatureId { get; set; }
    }

    /// <summary>
    /// Base of the events of the sound service.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AudioSchemaActivatedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AudioSchemaItemAddedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChannelVolumeChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExistingDevicesChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SoundCommandAvailableChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SoundCommandCheckedChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SoundCommandEnabledChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SoundcardAddedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VoiceRecordingStartedEvent))]
    public class SoundServiceEvent : Event { }

    /// <summary>
    /// Base of the events of the softphone's SIP service.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SendMessageSipServiceEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SipServiceProviderStateChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SipServiceProviderStateTextChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SipServiceProviderUserStateChangedEvent))]
    public class SipServiceEvent : Event { }

    /// <summary>
    /// Base of the events about the recovery of the connection.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class RecoveryManagerEvent : Event { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CallAddedEvent : CallEvent {
        /// <summary>
        /// Carries the whole new call next to the inherited callId; the two travel as separate
        /// elements, and no code here ties them together.
        /// </summary>
        public Call call { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CallCommandEnabledChangedEvent : CallEvent {
        public string commandId { get; set; }
        /// <summary>
        /// Carries two ids, callId from the base and commandId here, plus one bool; a false Enabled
        /// is written out just like a true one.
        /// </summary>
        public bool Enabled { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CallCommandInvokedEvent : CallEvent {
        /// <summary>
        /// Carries the same two ids as the enabled-change event and nothing else.
        /// </summary>
        public string commandId { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CallCommandsChangedEvent : CallEvent {
        /// <summary>
        /// commands is sent as an array: null leaves it out of the XML, while an empty array writes
        /// an empty element and reads back as empty.
        /// </summary>
        public CallCommand[] commands { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CallDestinationURIChangedEvent : CallEvent {
        /// <summary>
        /// DestinationUri and RemoteUri in CallRemoteURIChangedEvent have different element names,
        /// so each URI change arrives as its own event type.
        /// </summary>
        public Uri DestinationUri { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CallIdChangedEvent : CallEvent {
        /// <summary>
        /// newid is a second, separate id string next to the inherited callId; each is null when
        /// its element is absent from the XML.
        /// </summary>
        public string newid { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CallMediaHandlerChangedEvent : CallEvent {
        /// <summary>
        /// mediaHandler is an array, written as one wrapper element with an item per handler; a
        /// null array leaves the element out.
        /// </summary>
        public MediaHandler[] mediaHandler { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CallMediaHandlerMediaDirectionsChangedEvent : CallEvent {
        public MediaHandlerType Type { get; set; }
        /// <summary>
        /// Type and MediaDirections travel together; MediaDirections is a plain int that is checked
        /// against no range here and reads back as 0 when its element is missing.
        /// </summary>
        public int MediaDirections { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CallMediaHandlerSecureChangedEvent : CallEvent {
        public MediaHandlerType Type { get; set; }
        /// <summary>
        /// Has the same Type member as the directions event, with a bool Secure that is always
        /// written and reads back as false when missing.
        /// </summary>
        public bool Secure { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CallMediaTypesChangedEvent : CallEvent {
        /// <summary>
        /// mediaTypes is an array of the MediaTypes type; SendMessageSipServiceEvent further down
        /// uses the same word for an int property instead.
        /// </summary>
        public MediaTypes[] mediaTypes { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CallModesChangedEvent : CallEvent {
        /// <summary>
        /// modes is a single value, not an array, unlike mediaTypes above.
        /// </summary>
        public CallModes modes { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CallRemoteURIChangedEvent : CallEvent {
        public Uri RemoteUri { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CallRemovedEvent : CallEvent { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CallStateChangedEvent : CallEvent {
        /// <summary>
        /// state is the only member this event adds; the call it applies to is named by the
        /// inherited callId.
        /// </summary>
        public CallState state { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CallVideoCallAcceptedChangedEvent : CallEvent {
        /// <summary>
        /// videoCallAccepted is a bool, so false is written explicitly; description is a free
        /// string sent beside it and omitted when null.
        /// </summary>
        public bool videoCallAccepted { get; set; }
        public string description { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class KeysetLineAddedEvent : LineEvent {
        /// <summary>
        /// Keyset, plain and station line additions each carry a Line, so only the event type, not
        /// the payload, tells the three kinds of addition apart.
        /// </summary>
        public Line Line { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class LineAddedEvent : LineEvent {
        public Line Line { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class LineConditionsChangedEvent : LineEvent {
        /// <summary>
        /// LineConditions and LineState are plain strings; these classes check them against no set
        /// of allowed values.
        /// </summary>
        public string LineConditions { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class LineDisplayNameChangedEvent : LineEvent {
        public string DisplayName { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class LineForwardStateChangedEvent : LineEvent {
        /// <summary>
        /// ForwardState is a bool, so a missing element and an explicit false both read back as
        /// false.
        /// </summary>
        public bool ForwardState { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class LineModesChangedEvent : LineEvent {
        /// <summary>
        /// The property shares its name with its type, LineModes; inside this class the name means
        /// the property when used as a value and the type when used in a type position.
        /// </summary>
        public LineModes LineModes { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class LineRemovedEvent : LineEvent { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class LineStateChangedEvent : LineEvent {
        public string LineState { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class StationLineAddedEvent : LineEvent {
        public Line Line { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ActionGroupPickupAcceptedEvent : DeviceFeatureEvent {
        /// <summary>
        /// Carries the accepted call next to the inherited DeviceFeatureId, so this one event names
        /// both a feature and a call.
        /// </summary>
        public Call Call { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ActionGroupPickupAddedEvent : DeviceFeatureEvent {
        /// <summary>
        /// The Added and Changed events both send the whole ActionGroupPickup rather than just the
        /// fields that changed, so a receiver can replace its copy outright.
        /// </summary>
        public ActionGroupPickup ActionGroupPickup { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ActionGroupPickupChangedEvent : DeviceFeatureEvent {
        public ActionGroupPickup ActionGroupPickup { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceActionAddedEvent : DeviceFeatureEvent {
        /// <summary>
        /// The added events each carry the feature under its exact type: DeviceAction here, and
        /// DeviceFeature, DeviceForward, DeviceIndication and DeviceState below.
        /// </summary>
        public DeviceAction DeviceAction { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceFeatureAddedEvent : DeviceFeatureEvent {
        /// <summary>
        /// DeviceFeature lists its subclasses in XmlInclude, so this member can also hold a
        /// forward, action, indication or state, which is written with an xsi:type naming the
        /// derived class.
        /// </summary>
        public DeviceFeature DeviceFeature { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceFeatureCheckedChangedEvent : DeviceFeatureEvent {
        /// <summary>
        /// These four change events each carry one DeviceFeature property under the same name and
        /// type: Checked, Description, Enabled and Text.
        /// </summary>
        public bool Checked { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceFeatureDescriptionChangedEvent : DeviceFeatureEvent {
        public string Description { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceFeatureEnabledChangedEvent : DeviceFeatureEvent {
        public bool Enabled { get; set; }
    }

    /// <summary>
    /// Carries only the inherited DeviceFeatureId.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceFeatureRemovedEvent : DeviceFeatureEvent { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceFeatureTextChangedEvent : DeviceFeatureEvent {
        public string Text { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceForwardAddedEvent : DeviceFeatureEvent {
        /// <summary>
        /// Carries the whole DeviceForward, so Destination, Mode and NoAnswerTime arrive together
        /// here, while later changes to Destination or Mode come as their own events below.
        /// </summary>
        public DeviceForward DeviceForward { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceForwardDestinationChangedEvent : DeviceFeatureEvent {
        /// <summary>
        /// Destination and Mode are strings with the same names as on DeviceForward, and each is
        /// sent in its own event.
        /// </summary>
        public string Destination { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceForwardModeChangedEvent : DeviceFeatureEvent {
        public string Mode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceIndicationAddedEvent : DeviceFeatureEvent {
        public DeviceIndication DeviceIndication { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeviceStateAddedEvent : DeviceFeatureEvent {
        public DeviceState DeviceState { get; set; }
    }

    /// <summary>
    /// Most sound service events carry no data of their own; only ExistingDevicesChangedEvent and
    /// VoiceRecordingStartedEvent below add members.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AudioSchemaActivatedEvent : SoundServiceEvent { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AudioSchemaItemAddedEvent : SoundServiceEvent { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ChannelVolumeChangedEvent : SoundServiceEvent { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ExistingDevicesChangedEvent : SoundServiceEvent {
        /// <summary>
        /// audiodevices is an array of Audio_Device: null leaves it out of the XML, while an empty
        /// array is written as an empty element and reads back as empty.
        /// </summary>
        public Audio_Device[] audiodevices { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SoundCommandAvailableChangedEvent : SoundServiceEvent { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SoundCommandCheckedChangedEvent : SoundServiceEvent { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SoundCommandEnabledChangedEvent : SoundServiceEvent { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SoundcardAddedEvent : SoundServiceEvent { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class VoiceRecordingStartedEvent : SoundServiceEvent {
        /// <summary>
        /// Filename is a plain string; nothing here checks it or resolves it as a path.
        /// </summary>
        public string Filename { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SendMessageSipServiceEvent : SipServiceEvent {
        /// <summary>
        /// MediaTypes here is an int, not the MediaTypes type used by CallMediaTypesChangedEvent;
        /// inside this class the name used as a value means this property, and it reads back as 0
        /// when its element is missing.
        /// </summary>
        public int MediaTypes { get; set; }
        public string Command { get; set; }
        public string Id { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipServiceProviderStateChangedEvent : SipServiceEvent {
        /// <summary>
        /// State has its own type, while the two events below send state as plain strings.
        /// </summary>
        public ServiceProviderState State { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipServiceProviderStateTextChangedEvent : SipServiceEvent {
        public string StateText { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SipServiceProviderUserStateChangedEvent : SipServiceEvent {
        public string UserState { get; set; }
    }

    /// <summary>
    /// Tells a client that a plug-in configuration changed or that a PUT of it was handled.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ConfigurationEvent : Event {
        /// <summary>
        /// pluginConfiguration travels as a plain string rather than as nested XML, so any markup
        /// inside it is escaped by the serializer when written.
        /// </summary>
        public string pluginName { get; set; }
        public string pluginConfiguration { get; set; }
        /// <summary>
        /// Both flags are plain bools, so the XML always holds them, and a reader cannot tell a
        /// missing flag from false; nothing here sets putSucceeded from replyingToPUT or ties the
        /// two together.
        /// </summary>
        public bool replyingToPUT { get; set; }
        public bool putSucceeded { get; set; }
    }
}
