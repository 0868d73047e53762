/*
 * Builds the XML reply for a "ReadItems" request by wrapping an XmlTransformer that loads a file
 * and marks the action. Callers then add items, failed items or attributes and read the result
 * with GetContent. Each item-writing method first creates one ItemList node under
 * WorkpointMessage/Message, tracked by a shared flag.
 */
using System.IO;
using System.Runtime.InteropServices;

namespace Siemens.OptiClient.Dlc
{
    [ComVisible(false)]
    public class ReadItemReplyDocument
    {
        public ReadItemReplyDocument(string sFilename)
        {
            m_sFilename = sFilename;
            
            try
            {
                m_XmlTransformer = new XmlTransformer(m_sFilename);
                
            }
            catch (FileNotFoundException)
            {
                // The exception propagates unchanged, so no instance is constructed.
                throw;
            }

            m_XmlTransformer.LoadXmlFile();
            m_XmlTransformer.SetReasonForContactAction("ReadItems");
        }

        public string GetContent()
        {
            return m_XmlTransformer.GetXmlDocAsString();
        }

        public void SetErrorItem(string itemName)
        {
            if (!m_ItemListExists)
            {
                m_XmlTransformer.AddNode("WorkpointMessage/Message", "ItemList");
                m_ItemListExists = true;
            }

            // Reuses an existing item so the failed status lands on it instead of a duplicate.
            if(m_XmlTransformer.GetWpItem(itemName) == null)
            {
                m_XmlTransformer.AddWpItem(itemName);
            }
            
            m_XmlTransformer.AddAttributeToItem(itemName, "status", "failed");
        }

        public bool AddItem(string itemName, string itemValue)
        {
            return AddItem(itemName, itemValue, null);
        }

        public bool AddItem(string itemName, string itemValue, string itemIndex)
        {
            if(!m_ItemListExists)
            {
                m_XmlTransformer.AddNode("WorkpointMessage/Message", "ItemList");
                m_ItemListExists = true;
            }

            // The &= operator does not short-circuit, so both calls below still run when the first
            // fails, and the result is false if either fails.
            bool bSuccess = true;
            if(itemIndex != null)
            {
                bSuccess &= m_XmlTransformer.AddWpItem(itemName, itemIndex, itemValue);

            }
            else
            {
                bSuccess &= m_XmlTransformer.AddWpItem(itemName);
                bSuccess &= m_XmlTransformer.SetValueOfItem(itemName, itemValue);
            }
            return bSuccess;
        }

        public bool AddAttributeToItem(string itemName, string attributeName, string attributeValue)
        {
            bool bSuccess = false;
            // Unlike the add methods, this does not create the ItemList first.
            bSuccess = m_XmlTransformer.AddAttributeToItem(itemName, attributeName, attributeValue);
            return bSuccess;

        }

        string m_sFilename = null;
        XmlTransformer m_XmlTransformer = null;
        /// <summary>
        /// Set once by the first SetErrorItem or AddItem call.
        /// </summary>
        bool m_ItemListExists = false;
    }
}
