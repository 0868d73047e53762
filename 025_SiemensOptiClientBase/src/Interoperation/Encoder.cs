/*
 * Builds one XML document whose root element records the source type as an attribute. Each Add
 * appends one child element, chosen by the item's runtime type, and writes its values as the text
 * of sub-elements. A contact embeds its addresses, and each address stores its own Cnt and the Cnt
 * of its contact. Add returns the encoder so that calls can be chained, and ToXml gives the
 * current document as text at any time.
 */
using System.Xml;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.Base.Interoperation
{
    /// <summary>
    /// Writes contacts, groups, addresses, connections and commands as the XML text that drag and
    /// drop passes between parts; Decoder reads it back.
    /// </summary>
    public class Encoder
    {
        private readonly XmlDocument m_doc = new XmlDocument();

        public Encoder(SourceTypes eSourceType)
        {
            // The root must exist before any Add, because each branch appends under
            // DocumentElement.
            m_doc.AppendChild(m_doc.CreateElement(NodeNames.Root));
            m_doc.DocumentElement.SetAttribute(NodeNames.SourceType, eSourceType.ToString());
        }

        /// <summary>
        /// Adds a Contact, Group, CommAddr, Connection or Command; any other object is added as
        /// a command whose id is its text.
        /// </summary>
        public Encoder Add(object item)
        {
            XmlElement root = m_doc.DocumentElement;
            // The types are tested in this order and the first match wins; any other non-null item
            // falls through to the command branch, and null adds nothing.
            if (item is Contact)
            {
                Contact contact = (Contact)item;
                XmlElement node = Append(root, NodeNames.Contact, null);
                // The Cnt is written as decimal text so the reader can parse it back and find the
                // contact of the contact list.
                Append(node, NodeNames.Cnt, contact.Cnt.ToString());
                Append(node, NodeNames.Name, contact.Name);
                Append(node, NodeNames.FirstName, contact.FirstName);
                Append(node, NodeNames.Company, contact.Company);
                Append(node, NodeNames.Department, contact.Department);
                Append(node, NodeNames.ExternalSource, contact.ExternalSource);
                Append(node, NodeNames.ExternalId, contact.ExternalId);
                foreach (CommAddr commAddr in contact.CommAddrs)
                {
                    AppendCommAddr(node, commAddr);
                }
            }
            else if (item is Group)
            {
                XmlElement node = Append(root, NodeNames.Group, null);
                Append(node, NodeNames.Cnt, ((Group)item).Cnt.ToString());
                Append(node, NodeNames.Name, ((Group)item).Name);
            }
            else if (item is CommAddr)
            {
                AppendCommAddr(root, (CommAddr)item);
            }
            else if (item is Connection)
            {
                XmlElement node = Append(root, NodeNames.Connection, null);
                Append(node, NodeNames.Guid, ((Connection)item).Guid.ToString());
                // Only an AudioConnection adds line id and line text; any other Connection gets
                // just its Guid.
                Audio.AudioConnection call = item as Audio.AudioConnection;
                if (call != null)
                {
                    Append(node, NodeNames.LineId, call.LineId);
                    Append(node, NodeNames.LineText, call.LineText);
                }
            }
            else if (item != null)
            {
                // For an item that is not a Command, Id is its ToString and ManagerId is "", e.g.
                // the string "Hold" gives Id "Hold".
                Command command = item as Command;
                XmlElement node = Append(root, NodeNames.Command, null);
                Append(node, NodeNames.Id, command != null ? command.Id : item.ToString());
                Append(node, NodeNames.ManagerId, command != null ? command.ManagerId : "");
            }
            return this;
        }

        public string ToXml()
        {
            // No declaration node is ever appended, so the text starts directly with the root
            // element.
            return m_doc.OuterXml;
        }

        private void AppendCommAddr(XmlElement parent, CommAddr commAddr)
        {
            XmlElement node = Append(parent, NodeNames.CommAddr, null);
            Append(node, NodeNames.Cnt, commAddr.Cnt.ToString());
            // -1 marks an address that belongs to no contact.
            Append(node, NodeNames.CntContact, commAddr.Contact == null ? "-1" : commAddr.Contact.Cnt.ToString());
            Append(node, NodeNames.Format, commAddr.Format);
            Append(node, NodeNames.UserValue, commAddr.UserValue);
            Append(node, NodeNames.InternationalValue, commAddr.InternationalValue);
            Append(node, NodeNames.Descr, commAddr.Descr);
            Append(node, NodeNames.Usage, commAddr.Usage);
        }

        /// <summary>
        /// With null text the element gets no text, which is how the container elements are made;
        /// it is appended before it is returned, so callers can nest into it.
        /// </summary>
        private XmlElement Append(XmlElement parent, string sName, string sText)
        {
            XmlElement node = m_doc.CreateElement(sName);
            if (sText != null)
            {
                node.InnerText = sText;
            }
            parent.AppendChild(node);
            return node;
        }
    }
}
