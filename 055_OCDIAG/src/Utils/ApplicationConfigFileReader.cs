/*
 * Reads typed values from an XML file chosen with setConfigFile, which must be called first. Each
 * lookup reloads the file and uses the part of the key before its last "//" as an XPath to a
 * parent node. It then selects the full key as an element and converts that element's value
 * attribute to the requested type.
 */
using System;
using System.Configuration;
using System.Xml;


namespace OCDIAG.Utils
{
    public class ApplicationConfigFileReader : AppSettingsReader
    {
        XmlNode node;
        string cfgFile;

        public void setConfigFile(string configFile)
        {
            cfgFile = configFile;
        }

        public string getValue(string key)
        {
            return Convert.ToString(getValue(key, typeof(string)));
        }

        public object getValue(string key, Type sType)
        {
            XmlDocument doc = new XmlDocument();
            object val = string.Empty;
            loadDoc(doc);
            // A key without "//" makes Substring throw before the try, so that exception reaches
            // the caller. For example, "/configuration/appSettings//add" gives the parent
            // "/configuration/appSettings".
            string korigiert = key.Substring(0, key.LastIndexOf("//"));

            try
            {
                node = doc.SelectSingleNode(korigiert);

                if (node != null)
                {
                    XmlElement elem = (XmlElement)node.SelectSingleNode(key);

                    if (elem != null)
                    {
                        val = elem.GetAttribute("value");
                    }
                }

                // A missing node or attribute leaves val empty. Conversion errors land in the
                // catch, which returns string.Empty whatever type was asked for.
                if (sType == typeof(string))
                    return Convert.ToString(val);
                else if (sType == typeof(Boolean))
                    if (val.Equals("True") || val.Equals("False"))
                        return Convert.ToBoolean(val);
                    else
                        return false;
                else if (sType == typeof(int))
                    return Convert.ToInt32(val);
                else if (sType == typeof(double))
                    return Convert.ToDouble(val);
                else if (sType == typeof(DateTime))
                    return Convert.ToDateTime(val);

                return Convert.ToString(val);
            }
            catch
            {
                return string.Empty;
            }
        }



        private void loadDoc(XmlDocument doc)
        {
            // With no XmlResolver, external DTDs or entities referenced by the file are not
            // fetched.
            doc.XmlResolver = null;
            doc.Load(cfgFile);
        }     
       
    }
}
