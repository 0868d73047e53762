using System;
using Siemens.Runtime;

namespace Siemens.OptiClient.Base
{
    /// <summary>
    /// A communication address of a contact, e.g. a business phone number or a mail address. It
    /// holds the value as the user entered it and its international form; as a Uri its Address is
    /// the international value, or the user value while there is none.
    /// </summary>
    public class CommAddr : Siemens.Runtime.Uri
    {
        /// <summary>
        /// The usages the client knows; Usage holds their names, e.g. "Business".
        /// </summary>
        public enum PredefinedUsages
        {
            Business,
            Business2,
            BusinessEMail,
            FaxBusiness,
            MobileBusiness,
            Sip,
            InstantMessage,
            OLAlias
        }

        /// <summary>
        /// The formats of the predefined address kinds.
        /// </summary>
        public static class PredefinedFormats
        {
            public const string PhoneNumber = "tel";
            public const string Mail = "mailto";
        }

        public event EventHandler<CommAddrEventArgs> UserValueChanged;
        public event CommAddrEventHandler StatusChanged;

        private static readonly string s_sLngTopic = "CommAddr";
        private static int s_iCntLast = 0;

        private readonly int m_iCnt;
        private string m_sUserValue = "";
        private string m_sInternationalValue = "";
        private string m_sUsage = "";
        private string m_sDescr = "";
        private Contacts.Contact m_contact;
        private readonly PresenceStatus m_status = new PresenceStatus();

        /// <summary>
        /// An address parsed like a Uri, e.g. ("alice", "sip", "example.com"); user and
        /// international value are both the resulting address.
        /// </summary>
        public CommAddr(string sAddress, string sFormat, string sDefaultDomain)
        :   this(-1, -1, "", null, null, sAddress, sFormat, sDefaultDomain)
        {
        }

        /// <summary>
        /// An address with its values, e.g. (-1, -1, "Phone", "089 722 12345", "+498972212345",
        /// "tel"). A negative iCnt gives a new number; iCntContact names the contact in
        /// ContactManager that gets the address, -1 for none.
        /// </summary>
        public CommAddr(int iCnt, int iCntContact, string sDescr, string sUserValue, string sInternationalValue, string sFormat)
        :   this(iCnt, iCntContact, sDescr, sUserValue, sInternationalValue, string.IsNullOrEmpty(sInternationalValue) ? sUserValue : sInternationalValue, sFormat, "")
        {
        }

        private CommAddr(int iCnt, int iCntContact, string sDescr, string sUserValue, string sInternationalValue, string sAddress, string sFormat, string sDefaultDomain)
        :   base(sAddress, sFormat, sDefaultDomain)
        {
            m_iCnt = iCnt >= 0 ? iCnt : System.Threading.Interlocked.Increment(ref s_iCntLast);
            m_sDescr = sDescr == null ? "" : sDescr;
            m_sUserValue = sUserValue == null ? base.Address : sUserValue;
            m_sInternationalValue = sInternationalValue == null ? base.Address : sInternationalValue;
            m_status.Changed += Status_Changed;

            if (iCntContact >= 0)
            {
                Contacts.Contact contact = Contacts.ContactManager.Contacts.GetItem(iCntContact);
                if (contact != null)
                {
                    contact.AddCommAddr(this);
                }
            }
        }

        public int Cnt
        {
            get { return m_iCnt; }
        }

        /// <summary>
        /// The international value, or the user value while there is none.
        /// </summary>
        public override string Address
        {
            get { return m_sInternationalValue.Length > 0 ? m_sInternationalValue : m_sUserValue; }
        }

        /// <summary>
        /// Format and address, e.g. "tel:+498972212345".
        /// </summary>
        public string QualifiedAddress
        {
            get { return Format.Length > 0 ? Format + ":" + Address : Address; }
        }

        /// <summary>
        /// The value as the user entered or sees it, e.g. "089 722 12345".
        /// </summary>
        public string UserValue
        {
            get { return m_sUserValue; }
            set
            {
                value = value == null ? "" : value;
                if (m_sUserValue == value)
                {
                    return;
                }
                m_sUserValue = value;
                if (UserValueChanged != null)
                {
                    UserValueChanged(this, new CommAddrEventArgs(this));
                }
                Contacts.ContactManager.CommAddrs.OnUpdated(this);
            }
        }

        /// <summary>
        /// The international form of the value, e.g. "+498972212345"; empty when unknown.
        /// </summary>
        public string InternationalValue
        {
            get { return m_sInternationalValue; }
            set
            {
                value = value == null ? "" : value;
                if (m_sInternationalValue == value)
                {
                    return;
                }
                m_sInternationalValue = value;
                Contacts.ContactManager.CommAddrs.OnUpdated(this);
            }
        }

        /// <summary>
        /// What the address is for, e.g. "Business" (the name of a PredefinedUsages value) or a
        /// text of the user's own.
        /// </summary>
        public string Usage
        {
            get { return m_sUsage; }
            set
            {
                m_sUsage = value == null ? "" : value;
                Contacts.ContactManager.CommAddrs.OnUpdated(this);
            }
        }

        /// <summary>
        /// The description shown with the address; without one, the text of a predefined Usage.
        /// </summary>
        public string Descr
        {
            get
            {
                if (m_sDescr.Length == 0 && Enum.IsDefined(typeof(PredefinedUsages), m_sUsage))
                {
                    return GetPredefinedDescription((PredefinedUsages)Enum.Parse(typeof(PredefinedUsages), m_sUsage));
                }
                return m_sDescr;
            }
            set
            {
                m_sDescr = value == null ? "" : value;
                Contacts.ContactManager.CommAddrs.OnUpdated(this);
            }
        }

        /// <summary>
        /// The contact that holds the address; null for a free address.
        /// </summary>
        public Contacts.Contact Contact
        {
            get { return m_contact; }
            internal set { m_contact = value; }
        }

        /// <summary>
        /// The presence status of the address; StatusChanged follows every change of it.
        /// </summary>
        public PresenceStatus Status
        {
            get { return m_status; }
        }

        public bool IsPhoneAddress()
        {
            return Format == PredefinedFormats.PhoneNumber;
        }

        /// <summary>
        /// The text shown for a predefined usage, e.g. "Business" for PredefinedUsages.Business.
        /// </summary>
        public static string GetPredefinedDescription(PredefinedUsages eUsage)
        {
            switch (eUsage)
            {
                case PredefinedUsages.Business:
                    return Lng.GetString(s_sLngTopic, "Business", "Business");
                case PredefinedUsages.Business2:
                    return Lng.GetString(s_sLngTopic, "Business2", "Business 2");
                case PredefinedUsages.BusinessEMail:
                    return Lng.GetString(s_sLngTopic, "BusinessEMail", "E-mail");
                case PredefinedUsages.FaxBusiness:
                    return Lng.GetString(s_sLngTopic, "FaxBusiness", "Fax");
                case PredefinedUsages.MobileBusiness:
                    return Lng.GetString(s_sLngTopic, "MobileBusiness", "Mobile");
                case PredefinedUsages.Sip:
                    return Lng.GetString(s_sLngTopic, "Sip", "SIP");
                case PredefinedUsages.InstantMessage:
                    return Lng.GetString(s_sLngTopic, "InstantMessage", "Instant message");
                default:
                    return Lng.GetString(s_sLngTopic, "OLAlias", "Alias");
            }
        }

        public override string ToString()
        {
            return QualifiedAddress;
        }

        private void Status_Changed(object sender, EventArgs e)
        {
            if (StatusChanged != null)
            {
                StatusChanged(this, new CommAddrEventArgs(this));
            }
        }
    }

    /// <summary>
    /// Carries the address that was added, removed or changed.
    /// </summary>
    public class CommAddrEventArgs : EventArgs
    {
        private readonly CommAddr m_commAddr;

        public CommAddrEventArgs(CommAddr commAddr)
        {
            m_commAddr = commAddr;
        }

        public CommAddr CommAddr
        {
            get { return m_commAddr; }
        }
    }
}
