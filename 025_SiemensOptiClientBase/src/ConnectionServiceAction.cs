using System;
using System.Collections.Generic;
using System.Drawing;

namespace Siemens.OptiClient.Base
{
    /// <summary>
    /// An action a connection service offers for an address of a contact, e.g. "Send mail to
    /// john@example.com", shown as a menu item (ConnectionServiceActionMenuItem).
    /// </summary>
    public class ConnectionServiceAction
    {
        public event EventHandler Invoked;
        public event EventHandler Popup;
        public event EventHandler TextChanged;
        public event EventHandler CheckedChanged;
        public event EventHandler EnabledChanged;

        private readonly CommAddr m_commAddr;
        private string m_sText;
        private bool m_bChecked;
        private bool m_bEnabled = true;
        private Image m_image;

        public ConnectionServiceAction(CommAddr commAddr, string sText, Image image)
        {
            m_commAddr = commAddr;
            m_sText = sText == null ? "" : sText;
            m_image = image;
        }

        /// <summary>
        /// The address the action is for; null for an action without address.
        /// </summary>
        public CommAddr CommAddr
        {
            get { return m_commAddr; }
        }

        public Image Image
        {
            get { return m_image; }
        }

        public string Text
        {
            get { return m_sText; }
            set
            {
                value = value == null ? "" : value;
                if (m_sText == value)
                {
                    return;
                }
                m_sText = value;
                Raise(TextChanged);
            }
        }

        public bool Checked
        {
            get { return m_bChecked; }
            set
            {
                if (m_bChecked == value)
                {
                    return;
                }
                m_bChecked = value;
                Raise(CheckedChanged);
            }
        }

        public bool Enabled
        {
            get { return m_bEnabled; }
            set
            {
                if (m_bEnabled == value)
                {
                    return;
                }
                m_bEnabled = value;
                Raise(EnabledChanged);
            }
        }

        /// <summary>
        /// Runs the action: raises Invoked, whose handler does the work. A disabled action does
        /// nothing.
        /// </summary>
        public void Invoke()
        {
            if (m_bEnabled)
            {
                Raise(Invoked);
            }
        }

        /// <summary>
        /// Raises Popup before the action is shown, so its owner can update it.
        /// </summary>
        public void PerformPopup()
        {
            Raise(Popup);
        }

        public override string ToString()
        {
            return m_sText;
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The addresses of one format of a contact, e.g. its "mailto" addresses, and the actions a
    /// connection service offers for them.
    /// </summary>
    public class CommAddrConnectionServiceProperties
    {
        private readonly string m_sFormat;
        private readonly Contacts.Contact m_contact;

        public CommAddrConnectionServiceProperties(string sFormat, Contacts.Contact contact)
        {
            m_sFormat = sFormat;
            m_contact = contact;
        }

        /// <summary>
        /// The contact's addresses of the format (any case, e.g. "MAILTO").
        /// </summary>
        public CommAddr[] CommAddrs
        {
            get
            {
                List<CommAddr> listCommAddrs = new List<CommAddr>();
                if (m_contact != null)
                {
                    foreach (CommAddr commAddr in m_contact.CommAddrs)
                    {
                        if (string.Compare(commAddr.Format, m_sFormat, true) == 0)
                        {
                            listCommAddrs.Add(commAddr);
                        }
                    }
                }
                return listCommAddrs.ToArray();
            }
        }

        /// <summary>
        /// One action per address of sFormat, e.g. "Send john@example.com (E-Mail)" for text
        /// "Send" and label "E-Mail"; the address's description replaces the label when it has
        /// one. Invoking an action calls handlerInvoked.
        /// </summary>
        public ConnectionServiceAction[] CreateConnectionServiceActions(string sFormat, string sText, string sLabel, Bitmap image, EventHandler handlerInvoked)
        {
            List<ConnectionServiceAction> listActions = new List<ConnectionServiceAction>();
            foreach (CommAddr commAddr in new CommAddrConnectionServiceProperties(sFormat, m_contact).CommAddrs)
            {
                string sDescr = commAddr.Descr.Length > 0 ? commAddr.Descr : sLabel;
                ConnectionServiceAction action = new ConnectionServiceAction(commAddr, sText + " " + commAddr.UserValue + " (" + sDescr + ")", image);
                if (handlerInvoked != null)
                {
                    action.Invoked += handlerInvoked;
                }
                listActions.Add(action);
            }
            return listActions.ToArray();
        }
    }
}
