/*
 * Holds one named configuration as an XML document in memory, which is loaded from and saved to a
 * file, and reads and writes values addressed by slash-separated paths. Every path first goes
 * through CheckXPath, which puts the root element name in front of it. SelectSingleNode then looks
 * the path up, and SetItem builds any missing elements along it through XmlCreateNode. Save()
 * writes to the file name last given to Load. Exceptions are passed to Failure.DoException and
 * come back as false or "" results instead of being thrown.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Text;
using Siemens.Diagnostics;

namespace Siemens.OptiClient
{
    public sealed class ConfDataset
    {
        /// <summary>
        /// Replaced by a new empty document when Load finds no file; otherwise Load loads the file
        /// into it.
        /// </summary>
        private XmlDocument m_domConfig;
        //Configurations-File Changed
        private bool m_bChanged;
        //Configurations-Dataset Name
        private string m_sName = "";
        //Configurations-File Name
        private string m_sFileName = "";
        //Parent-Name of the XML-File
        private string m_sRoot = "";

        /// <summary>
        /// A new XmlDocument has no children, so the root is always created here as
        /// "configuration". sName is only used in Load's log messages.
        /// </summary>
        public ConfDataset(string sName)
        {
            m_domConfig = new XmlDocument();
            m_sName = sName;
            //set the XML-Root name
            XmlNode root = m_domConfig.FirstChild;
            if (root == null)
            {
                m_sRoot = m_domConfig.AppendChild(m_domConfig.CreateElement("configuration")).Name;
            }
            else
            {
                m_sRoot = root.Name;
            }
            m_bChanged = false;
        }

        //Load the Configurations-File
        public bool Load(string sFileName)
        {
            m_sFileName = sFileName;
            try
            {
                if (File.Exists(m_sFileName))
                {
                    T.W("Loading " + m_sFileName + " for " + m_sName, "CONFG");
                    m_domConfig.Load(m_sFileName);
                    T.W(m_sFileName + " for " + m_sName + " loaded", "CONFG");
                }
                else
                {
                    T.W(m_sFileName + " for " + m_sName + " does not exist", "CONFG");
                    // A missing file is not an error: the configuration starts empty and Load
                    // still returns true.
                    m_domConfig = new XmlDocument();
                }
                //set the XML-Root name
                XmlNode root = m_domConfig.DocumentElement;
                // The root name comes from the loaded file's document element, so CheckXPath puts
                // whatever name the file uses in front of every path.
                if (root == null)
                {
                    m_sRoot = m_domConfig.AppendChild(m_domConfig.CreateElement("configuration")).Name;
                }
                else
                {
                    m_sRoot = root.Name;
                }
                m_bChanged = false;
                return true;
            }
            catch (System.Exception sysExc)
            {
                Failure.DoException(sysExc, sFileName);
                return false;
            }
        }
        //Save the Configurations-File
        public bool Save()
        {
            return Save(m_sFileName);
        }

        //Save the Configurations-File to the selected FileName
        public bool Save(string sFileName)
        {
            try
            {
                // The path becomes "configuration/startup/readonly", and only the exact text
                // "True" blocks writing; "true" or "yes" still saves. A blocked save still reports
                // true.
                if (GetItem("Startup/Readonly") == bool.TrueString)
                {
                    return true;
                }
                m_domConfig.Save(sFileName);
                return true;
            }
            catch (System.Exception exc)
            {
                Failure.DoException(exc, sFileName);
                return false;
            }
        }

        //InnerText of the ConfFile
        public string GetXmlText()
        {
            return m_domConfig.InnerXml;
        }

        /// <summary>
        /// When the node is missing, the ref argument is left as it was, so a caller's default
        /// value survives and false is returned.
        /// </summary>
        public bool ReadItem(string sPath, ref string StringReference)
        {
            try
            {
                sPath = CheckXPath(sPath);
                System.Xml.XmlNode xnode = m_domConfig.SelectSingleNode(sPath);
                if (xnode == null)
                {
                    return false;
                }
                StringReference = xnode.InnerText;
                return true;
            }
            catch (System.Exception exc)
            {
                Failure.DoException(exc, sPath);
                return false;
            }
        }

        //Get the value of a selected item
        public string GetItem(string sPath)
        {
            try
            {
                sPath = CheckXPath(sPath);
                System.Xml.XmlNode xnode = m_domConfig.SelectSingleNode(sPath);
                if (xnode == null)
                {
                    // A missing node, an empty value and an exception all give "", so callers
                    // cannot tell them apart; ReadItem can.
                    return "";
                }
                return xnode.InnerText;
            }
            catch (System.Exception exc)
            {
                Failure.DoException(exc, sPath);
                return "";
            }
        }

        public string GetSubKeys(string sPath)
        {
            try
            {
                sPath = CheckXPath(sPath);
                XmlNode xnode = m_domConfig.SelectSingleNode(sPath);
                if (xnode == null)
                {
                    return null;
                }
                System.Collections.ArrayList SubKeyNames = new System.Collections.ArrayList();
                foreach (XmlNode xmlSubNode in xnode.ChildNodes)
                {
                    SubKeyNames.Add(xmlSubNode.Name.ToString());
                }
                return null;
            }
            catch (System.Exception exc)
            {
                Failure.DoException(exc, sPath);
                return "";
            }
        }

        //Set the value of a selected item
        public bool SetItem(string sPath, string sValue)
        {
            try
            {
                sPath = CheckXPath(sPath);
                XmlNode node = m_domConfig.SelectSingleNode(sPath);
                if (node == null)
                {
                    // Builds every missing element along the path, not just the last one.
                    node = XmlCreateNode(sPath);
                }
                if (node == null)
                {
                    T.W("Can not create Node '" + sPath + "' in Config-XML-Document", "CONFG");
                }
                else
                {
                    // Setting InnerText replaces any child elements of the node with a single text
                    // value.
                    node.InnerText = sValue;
                    m_bChanged = true;
                }
                // Also true when the node could not be created; false comes only from an
                // exception.
                return true;
            }
            catch (System.Exception exc)
            {
                Failure.DoException(exc, sPath + " = " + sValue);
                return false;
            }
        }
        //Create a new node
        private XmlNode XmlCreateNode(string XPath)
        {
            // For "configuration/startup/readonly/": the prefixes "configuration",
            // "configuration/startup" and "configuration/startup/readonly" are looked up in turn,
            // and each missing one is created as the segment "startup" or "readonly" under the
            // node found or created before it.
            int iPos0, i_pos1;
            string sNodeName;
            XmlNode XN;
            XmlNode XN0 = null;

            if (!XPath.EndsWith("/"))
            {
                XPath += "/";
            }
            iPos0 = 1;
            i_pos1 = XPath.IndexOf("/");

            // A trailing slash is added above, so the last segment is also closed by a slash and
            // handled in the loop.
            while (i_pos1 > 0)
            {
                sNodeName = XPath.Substring(0, i_pos1);
                XN = m_domConfig.SelectSingleNode(sNodeName);
                if (XN == null)
                {
                    // Cuts out only the current segment. With iPos0 15 and i_pos1 21, this gives
                    // Substring(14, 7) = "startup".
                    sNodeName = XPath.Substring(iPos0 - 1, i_pos1 - iPos0 + 1);
                    XmlElement e = m_domConfig.CreateElement(sNodeName);
                    // XN0 starts null, so the first segment must already exist. The root prefix
                    // added by CheckXPath provides it.
                    XN0 = XN0.AppendChild(e);
                }
                else
                {
                    XN0 = XN;
                }
                // This skips the slash and the segment's first character, so IndexOf finds the
                // next slash even for one-character names. Past the closing slash there is none.
                iPos0 = i_pos1 + 2;
                i_pos1 = iPos0 > XPath.Length ? -1 : XPath.IndexOf("/", iPos0);
            }
            return XN0;
        }

        private string CheckXPath(string sXPath)
        {
            StringBuilder sb = new StringBuilder(m_sRoot);
            sb.Append("/");
            sb.Append(sXPath);
            sb.Replace(" ", "_");
            // "Startup/Last Mode" becomes "configuration/startup/last_mode". Lowercasing makes
            // lookups ignore case and stores new element names in lowercase.
            return sb.ToString().ToLower();
        }
    }
}
