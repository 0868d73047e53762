/*
 * Reads four boolean switches from the registry once, on first use of the class, and serves them
 * through read-only properties; the static constructor sets every field, so later registry changes
 * are not seen.
 */
using Siemens.OptiClient.Runtime;

namespace Siemens.OptiClient.Dlc.Utils
{
    internal static class RegistryCache
    {
        static RegistryCache()
        {
            long retValue;

            // Certificate checking stays on unless the stored number differs from 1.
            retValue = Registry.ReadInt32("DlsCertificateCheck", 1);
            m_bCertificateCheck = ((int) retValue == 1);

            string sTmp;
            // new parser - if registry cannot be parsed to int32 it could be string "1"
            sTmp = Registry.Read("DlsHttps", "#");
            // A "#" result is retried as an integer needing exactly 1; otherwise only the string
            // "0" disables HTTPS, so "yes" enables it.
            if (sTmp == "#") // empty value in registry
            {
                retValue = Registry.ReadInt32("DlsHttps", 1);
                m_bUseHttps = ((int) retValue == 1);
            }
            else if (sTmp == "0")
                m_bUseHttps = false;
            else
                m_bUseHttps = true;

            sTmp = Registry.Read("DlcXmlFormatWell", "#");
            // Unlike DlsHttps, only the string "1" or integer 1 turns this on.
            if (sTmp == "#") // empty value in registry
            {
                retValue = Registry.ReadInt32("DlcXmlFormatWell", 0);
                m_bXmlFormatWell = ((int) retValue == 1);
            }
            else if (sTmp == "1")
                m_bXmlFormatWell = true;
            else
                m_bXmlFormatWell = false;

            sTmp = Registry.Read("DlcUseLocalDomain", "#");
            // Same rule as DlcXmlFormatWell: off unless "1" or integer 1.
            if (sTmp == "#") // empty value in registry
            {
                retValue = Registry.ReadInt32("DlcUseLocalDomain", 0);
                m_bUseLocalDomain = ((int) retValue == 1);
            }
            else if (sTmp == "1")
                m_bUseLocalDomain = true;
            else
                m_bUseLocalDomain = false;
        }

        internal static bool CertificateCheck
        {
            get { return m_bCertificateCheck; }
        }

        internal static bool UseHttps
        {
            get { return m_bUseHttps; }
        }

        internal static bool XmlFormatWell
        {
            get { return m_bXmlFormatWell; }
        }

        internal static bool UseLocalDomain
        {
            get { return m_bUseLocalDomain; }
        }

        /// <summary>
        /// The static constructor assigns all four fields on every path, overwriting these
        /// initializers.
        /// </summary>
        private static bool m_bCertificateCheck = true;
        private static bool m_bUseHttps = true;
        private static bool m_bXmlFormatWell = false;
        private static bool m_bUseLocalDomain = false;
    }
}
