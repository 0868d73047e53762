/*
 * Declares the messages for tell-me-when observations: listing, deleting and creating them.
 * Creation is split by what is watched, media presence or user presence. Both create types derive
 * from AbstractCreateObservationRequest, so code can handle either one as a create request. The
 * replies for listing and creating derive from TmwReply, and none of these messages declares
 * fields.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// Base of the requests about tell-me-when observations.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class TmwRequest : Request { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetObservationsRequest : TmwRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class DeleteObservationRequest : TmwRequest { }

    /// <summary>
    /// Base of the requests that create an observation.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class AbstractCreateObservationRequest : TmwRequest { }

    /// <summary>
    /// Differs from the user-presence variant only by its type name, which is what the receiver
    /// sees.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CreateMediaPresenceBasedObservationRequest : AbstractCreateObservationRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CreateUserPresenceBasedObservationRequest : AbstractCreateObservationRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetObservationsReply : TmwReply { }

    /// <summary>
    /// One reply type serves both create request types.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class CreateObservationReply : TmwReply { }
}
