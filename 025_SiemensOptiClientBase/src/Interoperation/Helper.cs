using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.OptiClient.Base.Contacts;

namespace Siemens.OptiClient.Base.Interoperation
{
    /// <summary>
    /// Connects to what was dropped: finds the dropped addresses a connection service can reach
    /// and connects to the one the user picks.
    /// </summary>
    public class Helper
    {
        private readonly Decoder m_decoder;

        public Helper(Decoder decoder)
        {
            m_decoder = decoder;
        }

        /// <summary>
        /// The dropped addresses, and those of the dropped contacts, of the format (any format
        /// for null) that a service of the media type can connect to.
        /// </summary>
        public CommAddr[] GetConnectableCommAddrs(MediaTypes eMediaType, string sFormat)
        {
            List<CommAddr> listCommAddrs = new List<CommAddr>(m_decoder.CommAddrs);
            foreach (Contact contact in m_decoder.ContactsAll)
            {
                listCommAddrs.AddRange(contact.CommAddrs);
            }
            List<CommAddr> listConnectable = new List<CommAddr>();
            foreach (CommAddr commAddr in listCommAddrs)
            {
                if ((sFormat == null || string.Compare(commAddr.Format, sFormat, true) == 0)
                    && ConnectionServiceManager.CanInitConnection(eMediaType, commAddr.QualifiedAddress))
                {
                    listConnectable.Add(commAddr);
                }
            }
            return listConnectable.ToArray();
        }

        /// <summary>
        /// Connects to the one connectable address, or to the one the user picks from a menu at
        /// the mouse when there are several. A line id other than null or empty asks for that
        /// line through the parameter "lineid" of the destination.
        /// </summary>
        public void SelectCommAddrAndConnectTo(Control owner, MediaTypes eMediaType, string sFormat, string sLineId)
        {
            CommAddr[] commAddrs = GetConnectableCommAddrs(eMediaType, sFormat);
            if (commAddrs.Length == 1)
            {
                ConnectTo(commAddrs[0], eMediaType, sLineId);
            }
            else if (commAddrs.Length > 1)
            {
                ContextMenuStrip menu = new ContextMenuStrip();
                foreach (CommAddr commAddr in commAddrs)
                {
                    CommAddr commAddrItem = commAddr;
                    string sText = commAddr.Contact == null ? commAddr.UserValue : commAddr.Contact.DisplayName + " - " + commAddr.Descr + " " + commAddr.UserValue;
                    menu.Items.Add(sText, null, delegate { ConnectTo(commAddrItem, eMediaType, sLineId); });
                }
                menu.Show(owner, owner.PointToClient(Cursor.Position));
            }
        }

        private static void ConnectTo(CommAddr commAddr, MediaTypes eMediaType, string sLineId)
        {
            Siemens.Runtime.Uri uri = new Siemens.Runtime.Uri(commAddr.QualifiedAddress);
            if (!string.IsNullOrEmpty(sLineId))
            {
                uri.SetParam(NodeNames.LineId, sLineId);
            }
            ConnectionServiceManager.InitConnection(eMediaType, uri.FullUri);
        }
    }
}
