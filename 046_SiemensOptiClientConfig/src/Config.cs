using System;
using System.IO;
using System.Xml;

namespace Siemens.OptiClient.Config
{
    /// <summary>
    /// Read-only view of the configuration files in the ConfigPath: the master file "__.xml",
    /// the machine file "machine._._.xml" and the default file "_._._.xml", asked in this order;
    /// the first non-empty value of an XPath wins.
    /// </summary>
    public sealed class Config
    {
        private static readonly XmlDocument[] s_arrDocuments = Load();

        private Config()
        {
        }

        /// <summary>
        /// An XPath without a value gives an empty string.
        /// </summary>
        public static string GetString(string sXPath)
        {
            return GetString(sXPath, "");
        }

        public static string GetString(string sXPath, string sDefault)
        {
            foreach (XmlDocument document in s_arrDocuments)
            {
                XmlNode node = document.DocumentElement == null ? null : document.DocumentElement.SelectSingleNode(sXPath);
                if (node != null && node.InnerText.Length > 0)
                {
                    return node.InnerText;
                }
            }
            return sDefault;
        }

        /// <summary>
        /// A value that is no number gives the default.
        /// </summary>
        public static int GetInt32(string sXPath, int iDefault)
        {
            int iValue;
            if (int.TryParse(GetString(sXPath, ""), out iValue))
            {
                return iValue;
            }
            return iDefault;
        }

        private static XmlDocument[] Load()
        {
            string sPath = Siemens.OptiClient.Runtime.Path.ConfigPath;
            string[] arrFiles = new string[] { "__.xml", Siemens.OptiClient.Runtime.Path.MachineName + "._._.xml", "_._._.xml" };
            XmlDocument[] arrDocuments = new XmlDocument[arrFiles.Length];
            for (int i = 0; i < arrFiles.Length; i++)
            {
                arrDocuments[i] = new XmlDocument();
                string sFile = sPath.Length > 0 ? Path.Combine(sPath, arrFiles[i]) : "";
                try
                {
                    if (sFile.Length > 0 && File.Exists(sFile))
                    {
                        arrDocuments[i].Load(sFile);
                    }
                }
                catch (Exception ex)
                {
                    Siemens.Diagnostics.Trace.WriteLine("Config: '" + sFile + "' unreadable: " + ex.Message, "CONFG");
                }
            }
            return arrDocuments;
        }
    }
}
