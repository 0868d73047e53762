/*
 * Declares the rule set messages. RulesRequest and RulesReply group four requests and their four
 * replies, and each pair shares a stem such as SetActiveRuleSet. No class here declares a member,
 * so each message serializes only what Request or Reply carries. XmlSerializer identifies each
 * message by its XML type name, which it takes from the class name in the shared namespace.
 */
namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// Base of the requests about the forwarding rules.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class RulesRequest : Request { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetActiveRuleSetRequest : RulesRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetAllRuleSetsRequest : RulesRequest { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetActiveRuleSetRequest : RulesRequest { }

    /// <summary>
    /// ShowRulesConfigurationWindowRequest sits directly under RulesRequest, with no separate
    /// window base. Any code that accepts a RulesRequest therefore also accepts it.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowRulesConfigurationWindowRequest : RulesRequest { }

    /// <summary>
    /// Base of the replies to the requests about the forwarding rules.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class RulesReply : Reply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetActiveRuleSetReply : RulesReply { }

    /// <summary>
    /// GetAllRuleSetsReply and GetActiveRuleSetReply are separate siblings, and neither derives
    /// from the other. A type test for one of them never matches the other.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetAllRuleSetsReply : RulesReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetActiveRuleSetReply : RulesReply { }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowRulesConfigurationWindowReply : RulesReply { }
}
