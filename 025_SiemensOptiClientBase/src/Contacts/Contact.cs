using System;
using System.Collections.Generic;
using System.Drawing;
using Siemens.OptiClient.Plugins;

namespace Siemens.OptiClient.Base.Contacts
{
    /// <summary>
    /// A person or place with names, postal data, custom fields and communication addresses.
    /// Each contact gets a unique Cnt when it is created.
    /// </summary>
    public class Contact
    {
        /// <summary>
        /// Raised when a name or another text field changes.
        /// </summary>
        public event EventHandler TextChanged;

        /// <summary>
        /// Raised after any change of the contact: texts, image, custom fields or addresses.
        /// </summary>
        public event EventHandler Changed;

        public event EventHandler ImageChanged;
        public event CommAddrEventHandler CommAddrAdded;
        public event CommAddrEventHandler CommAddrRemoved;

        private static int s_iCntLast = 0;

        private readonly int m_iCnt;
        private readonly Dictionary<string, string> m_dictTexts = new Dictionary<string, string>();
        private readonly List<CommAddr> m_listCommAddrs = new List<CommAddr>();
        private readonly CustomFieldsManager m_customFields;
        private Image m_image;

        public Contact()
        {
            m_iCnt = System.Threading.Interlocked.Increment(ref s_iCntLast);
            m_customFields = new CustomFieldsManager(m_iCnt);
            m_customFields.ItemChanged += delegate { OnChanged(); };
        }

        /// <summary>
        /// The unique number of this contact within the process.
        /// </summary>
        public int Cnt
        {
            get { return m_iCnt; }
        }

        public string ExternalId { get { return GetText("ExternalId"); } set { SetText("ExternalId", value); } }
        public string ExternalSource { get { return GetText("ExternalSource"); } set { SetText("ExternalSource", value); } }
        public string ExternalData { get { return GetText("ExternalData"); } set { SetText("ExternalData", value); } }

        /// <summary>
        /// The last name.
        /// </summary>
        public string Name { get { return GetText("Name"); } set { SetText("Name", value); } }

        /// <summary>
        /// The same value as Name.
        /// </summary>
        public string LastName { get { return Name; } set { Name = value; } }

        public string FirstName { get { return GetText("FirstName"); } set { SetText("FirstName", value); } }
        public string Address { get { return GetText("Address"); } set { SetText("Address", value); } }
        public string City { get { return GetText("City"); } set { SetText("City", value); } }
        public string Company { get { return GetText("Company"); } set { SetText("Company", value); } }
        public string Country { get { return GetText("Country"); } set { SetText("Country", value); } }
        public string Department { get { return GetText("Department"); } set { SetText("Department", value); } }
        public string HomePage { get { return GetText("HomePage"); } set { SetText("HomePage", value); } }
        public string RoomNumber { get { return GetText("RoomNumber"); } set { SetText("RoomNumber", value); } }
        public string State { get { return GetText("State"); } set { SetText("State", value); } }
        public string ZipCode { get { return GetText("ZipCode"); } set { SetText("ZipCode", value); } }
        public string Notice { get { return GetText("Notice"); } set { SetText("Notice", value); } }

        /// <summary>
        /// First name and name, e.g. "John Doe"; the company when both are empty.
        /// </summary>
        public string FullName
        {
            get
            {
                string sFullName = (FirstName + " " + Name).Trim();
                return sFullName.Length > 0 ? sFullName : Company;
            }
        }

        /// <summary>
        /// The text shown for the contact: the set display name, else FullName.
        /// </summary>
        public string DisplayName
        {
            get
            {
                string sDisplayName = GetText("DisplayName");
                return sDisplayName.Length > 0 ? sDisplayName : FullName;
            }
            set { SetText("DisplayName", value); }
        }

        /// <summary>
        /// The text contacts are sorted by, following ContactManager.SortOrderSetting: "Doe, John"
        /// or "John Doe"; the company when both names are empty.
        /// </summary>
        public string SortName
        {
            get
            {
                string sSortName;
                if (ContactManager.SortOrderSetting == ContactManager.SortOrder.FirstName)
                {
                    sSortName = (FirstName + " " + Name).Trim();
                }
                else if (FirstName.Length > 0 && Name.Length > 0)
                {
                    sSortName = Name + ", " + FirstName;
                }
                else
                {
                    sSortName = (Name + FirstName).Trim();
                }
                return sSortName.Length > 0 ? sSortName : Company;
            }
        }

        public Image Image
        {
            get { return m_image; }
            set
            {
                if (m_image == value)
                {
                    return;
                }
                m_image = value;
                if (ImageChanged != null)
                {
                    ImageChanged(this, EventArgs.Empty);
                }
                OnChanged();
            }
        }

        public CustomFieldsManager CustomFields
        {
            get { return m_customFields; }
        }

        public CommAddr[] CommAddrs
        {
            get
            {
                lock (m_listCommAddrs)
                {
                    return m_listCommAddrs.ToArray();
                }
            }
        }

        /// <summary>
        /// The actions of all connection services for this contact's addresses.
        /// </summary>
        public ConnectionServiceAction[] Actions
        {
            get
            {
                List<ConnectionServiceAction> listActions = new List<ConnectionServiceAction>();
                foreach (ConnectionService service in PluginManager.GetServices<ConnectionService>())
                {
                    ConnectionServiceAction[] actions = service.ConnectionServiceActions(this);
                    if (actions != null)
                    {
                        listActions.AddRange(actions);
                    }
                }
                return listActions.ToArray();
            }
        }

        /// <summary>
        /// Adds the address and makes this contact its owner; an address already held is ignored.
        /// </summary>
        public void AddCommAddr(CommAddr commAddr)
        {
            lock (m_listCommAddrs)
            {
                if (commAddr == null || m_listCommAddrs.Contains(commAddr))
                {
                    return;
                }
                m_listCommAddrs.Add(commAddr);
            }
            commAddr.Contact = this;
            if (CommAddrAdded != null)
            {
                CommAddrAdded(this, new CommAddrEventArgs(commAddr));
            }
            OnChanged();
        }

        public void RemoveCommAddr(CommAddr commAddr)
        {
            lock (m_listCommAddrs)
            {
                if (!m_listCommAddrs.Remove(commAddr))
                {
                    return;
                }
            }
            commAddr.Contact = null;
            if (CommAddrRemoved != null)
            {
                CommAddrRemoved(this, new CommAddrEventArgs(commAddr));
            }
            OnChanged();
        }

        public override string ToString()
        {
            return DisplayName;
        }

        private string GetText(string sField)
        {
            string sText;
            lock (m_dictTexts)
            {
                m_dictTexts.TryGetValue(sField, out sText);
            }
            return sText == null ? "" : sText;
        }

        /// <summary>
        /// Null is stored as an empty text; an unchanged value raises nothing.
        /// </summary>
        private void SetText(string sField, string sText)
        {
            if (sText == null)
            {
                sText = "";
            }
            lock (m_dictTexts)
            {
                string sOld;
                m_dictTexts.TryGetValue(sField, out sOld);
                if (sText == (sOld == null ? "" : sOld))
                {
                    return;
                }
                m_dictTexts[sField] = sText;
            }
            if (TextChanged != null)
            {
                TextChanged(this, EventArgs.Empty);
            }
            OnChanged();
        }

        protected virtual void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }
    }
}
