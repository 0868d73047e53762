using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using Siemens.OptiClient.Dlc.Utils;

namespace Siemens.OptiClient.Dlc
{
    /// <summary>
    /// Helper class for the xml documents exchanged with the deployment server: loads a document
    /// from file, reads and writes its workpoint items (Item elements named by their "name"
    /// attribute) and its reason for contact, and gives the result as string or file.
    /// </summary>
    [ComVisible(false)]
    public class XmlTransformer
    {
        private const string c_sItemNode = "Item";
        private const string c_sItemNameAttribute = "name";
        private const string c_sItemIndexAttribute = "index";
        private const string c_sItemListPath = "WorkpointMessage/Message/ItemList";
        private const string c_sReasonForContactPath = "WorkpointMessage/Message/ReasonForContact";

        private string m_sFilename;
        private XmlDocument m_xmlDocument = new XmlDocument();
        private TraceWrapper m_tw = new TraceWrapper("DLCXT");

        /// <summary>
        /// Constructor; the file is read by <see cref="LoadXmlFile"/>.
        /// </summary>
        /// <param name="sFilename">The xml file the document is loaded from.</param>
        /// <exception cref="FileNotFoundException">The file does not exist.</exception>
        public XmlTransformer(string sFilename)
        {
            if (!File.Exists(sFilename))
            {
                throw new FileNotFoundException("Xml file not found", sFilename);
            }
            m_sFilename = sFilename;
        }

        /// <summary>
        /// Loads the document from the file given to the constructor.
        /// </summary>
        /// <returns>The value is true if the file was read as xml.</returns>
        public bool LoadXmlFile()
        {
            try
            {
                m_xmlDocument.Load(m_sFilename);
                return true;
            }
            catch (Exception ex)
            {
                m_tw.TW("LoadXmlFile: " + m_sFilename + " - " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Returns the value of the first item with the given name, null if there is none.
        /// </summary>
        public string GetWpItem(string sItemName)
        {
            XmlElement item = FindItem(sItemName);
            return item == null ? null : item.InnerText;
        }

        /// <summary>
        /// Sets the value of the first item with the given name.
        /// </summary>
        /// <returns>The value is false if there is no such item.</returns>
        public bool SetValueOfItem(string sItemName, string sValue)
        {
            XmlElement item = FindItem(sItemName);
            if (item == null)
            {
                m_tw.TW("SetValueOfItem: no item " + sItemName);
                return false;
            }
            item.InnerText = sValue;
            return true;
        }

        /// <summary>
        /// Adds an empty item with the given name to the item list.
        /// </summary>
        /// <returns>The value is false if the document has no item list.</returns>
        public bool AddWpItem(string sItemName)
        {
            return AddWpItem(sItemName, null, null);
        }

        /// <summary>
        /// Adds an item with the given name, index and value to the item list; a null index or
        /// value is left out.
        /// </summary>
        /// <returns>The value is false if the document has no item list.</returns>
        public bool AddWpItem(string sItemName, string sIndex, string sValue)
        {
            XmlNode itemList = m_xmlDocument.SelectSingleNode(c_sItemListPath);
            if (itemList == null)
            {
                m_tw.TW("AddWpItem: no item list for " + sItemName);
                return false;
            }
            XmlElement item = m_xmlDocument.CreateElement(c_sItemNode);
            item.SetAttribute(c_sItemNameAttribute, sItemName);
            if (sIndex != null)
            {
                item.SetAttribute(c_sItemIndexAttribute, sIndex);
            }
            if (sValue != null)
            {
                item.InnerText = sValue;
            }
            itemList.AppendChild(item);
            return true;
        }

        /// <summary>
        /// Sets an attribute on the first item with the given name.
        /// </summary>
        /// <returns>The value is false if there is no such item.</returns>
        public bool AddAttributeToItem(string sItemName, string sAttributeName, string sAttributeValue)
        {
            XmlElement item = FindItem(sItemName);
            if (item == null)
            {
                m_tw.TW("AddAttributeToItem: no item " + sItemName);
                return false;
            }
            item.SetAttribute(sAttributeName, sAttributeValue);
            return true;
        }

        /// <summary>
        /// Appends an empty element to the node at the given path, e.g. "WorkpointMessage/Message".
        /// </summary>
        public void AddNode(string sParentPath, string sNodeName)
        {
            XmlNode parent = m_xmlDocument.SelectSingleNode(sParentPath);
            if (parent == null)
            {
                m_tw.TW("AddNode: no node " + sParentPath);
                return;
            }
            parent.AppendChild(m_xmlDocument.CreateElement(sNodeName));
        }

        /// <summary>
        /// Sets the action of the reason for contact, the text of its node.
        /// </summary>
        public void SetReasonForContactAction(string sAction)
        {
            XmlElement reasonForContact = GetReasonForContact();
            if (reasonForContact != null)
            {
                reasonForContact.InnerText = sAction;
            }
        }

        /// <summary>
        /// Sets the attribute "status" of the reason for contact.
        /// </summary>
        public void SetReasonForContactStatus(string sStatus)
        {
            XmlElement reasonForContact = GetReasonForContact();
            if (reasonForContact != null)
            {
                reasonForContact.SetAttribute("status", sStatus);
            }
        }

        /// <summary>
        /// Returns the document as xml text, indented if the registry asks for well formatted xml.
        /// </summary>
        public string GetXmlDocAsString()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, GetWriterSettings()))
                {
                    m_xmlDocument.Save(writer);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Writes the document to the given file.
        /// </summary>
        public void SaveContentToFile(string sFilename)
        {
            using (XmlWriter writer = XmlWriter.Create(sFilename, GetWriterSettings()))
            {
                m_xmlDocument.Save(writer);
            }
        }

        private XmlWriterSettings GetWriterSettings()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = RegistryCache.XmlFormatWell;
            return settings;
        }

        private XmlElement GetReasonForContact()
        {
            XmlElement reasonForContact = m_xmlDocument.SelectSingleNode(c_sReasonForContactPath) as XmlElement;
            if (reasonForContact == null)
            {
                m_tw.TW("no node " + c_sReasonForContactPath);
            }
            return reasonForContact;
        }

        private XmlElement FindItem(string sItemName)
        {
            foreach (XmlElement item in m_xmlDocument.GetElementsByTagName(c_sItemNode))
            {
                if (item.GetAttribute(c_sItemNameAttribute) == sItemName)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
