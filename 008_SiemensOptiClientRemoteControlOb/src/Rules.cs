namespace Siemens.OptiClient.RemoteControlObjects
{
    /// <summary>
    /// Base of the requests about the forwarding rules.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetActiveRuleSetRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetAllRuleSetsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetActiveRuleSetRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowRulesConfigurationWindowRequest))]
    public class RulesRequest : Request {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetActiveRuleSetRequest : RulesRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetAllRuleSetsRequest : RulesRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetActiveRuleSetRequest : RulesRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowRulesConfigurationWindowRequest : RulesRequest {
    }

    /// <summary>
    /// Base of the replies to the requests about the forwarding rules.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetActiveRuleSetReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetAllRuleSetsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetActiveRuleSetReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowRulesConfigurationWindowReply))]
    public class RulesReply : Reply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SetActiveRuleSetReply : RulesReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetAllRuleSetsReply : RulesReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class GetActiveRuleSetReply : RulesReply {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ShowRulesConfigurationWindowReply : RulesReply {
    }
}
