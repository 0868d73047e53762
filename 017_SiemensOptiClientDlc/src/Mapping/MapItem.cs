using System.Runtime.InteropServices;

namespace Siemens.OptiClient.Dlc.Mapping
{
    /// <summary>
    /// One mapped item: a local name and the name of the item on the deployment server.
    /// </summary>
    [ComVisible(false)]
    public class MapItem
    {
        private string m_sName;
        private string m_sDlsName;

        public MapItem(string sName, string sDlsName)
        {
            m_sName = sName;
            m_sDlsName = sDlsName;
        }

        public string Name
        {
            get { return m_sName; }
        }

        public string DlsName
        {
            get { return m_sDlsName; }
        }
    }
}
