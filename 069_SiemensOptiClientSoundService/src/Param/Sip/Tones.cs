/*
 * Holds the SIP tone settings: a country code with a fixed default and two file paths that default
 * to empty strings. Only Country carries the Serialize attribute, with Profile relevancy.
 */
using System;

using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.SoundService.Param.Sip
{
    public class Tones
    {
        private string m_sCountry = "IM";
        private String m_sFilePath = "";
        private String m_sMohFilePath = "";

        public Tones() { }

        [Serialize(StorageRelevancy.Profile)]
        public string Country 
        {
            get { return m_sCountry; }
            set { m_sCountry = value; }
        }

        public String FilePath {
            get { return m_sFilePath; }
            set { m_sFilePath = value; }
        }

        public String MohFilePath {
            get { return m_sMohFilePath; }
            set { m_sMohFilePath = value; }
        }
    }
}
