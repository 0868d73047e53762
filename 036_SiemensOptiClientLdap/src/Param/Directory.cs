/*
 * Holds the settings of one LDAP directory: server, port, SSL flag, user, password, search base,
 * result size limit, phone prefix, display text, and a column map from internal contact-field keys
 * to directory attribute names. The constructor fills the map in two passes. CreateColumns maps
 * each key to itself, then SetColumnsForLdap(true) overwrites every key with its default attribute
 * or an empty string and adds adspath. Each public property carries
 * Serialize(StorageRelevancy.Client). The directory service reads the column map to choose which
 * attributes to load and to build its search filters.
 */
using System;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Ldap.Param
{

    /// <summary>
    /// Represents the directory properties
    /// </summary>
    public class Directory
    {
        bool m_bSsl = false;
        /// <summary>
        /// Internal key to attribute name; an empty attribute name marks a field that the search
        /// does not load.
        /// </summary>
        Serialization.Dictionary<String> m_keyedobjectcollectionColumns = new Serialization.Dictionary<String>();
        String m_sId = "";
        String m_sDescription = "";
        String m_sText = "";
        String m_sServer = "";
        /// <summary>
        /// Default LDAP port 389; GetEntry uses this value as given, whether or not Ssl is set.
        /// </summary>
        Int32 m_iPort = 389;
        /// <summary>
        /// Maximum number of contacts returned; the search asks the server for one more to detect
        /// overflow.
        /// </summary>
        Int32 m_iSizeLimit = 50;
        String m_sUser = "";
        /// <summary>
        /// Kept in the encoded form that GetEntry passes through FromBase64 before binding.
        /// </summary>
        String m_sPassword = "";
        String m_sSearchBase = "";
        String m_sPrefix = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="Directory"/> class.
        /// </summary>
        public Directory()
        {
            // Keys must exist before SetColumnsForLdap runs; called with true, it then replaces
            // every self-mapping with the default attribute.
            CreateColumns();
            SetColumnsForLdap(true);
        }

        /// <summary>
        /// Registers each known field key mapped to itself; keys already present, for example from
        /// a stored map, are left alone.
        /// </summary>
        internal void CreateColumns()
        {
            CreateColumn("displayname");
            CreateColumn("surname");
            CreateColumn("givenname2");
            CreateColumn("firstname");
            CreateColumn("title");

            CreateColumn("city");
            CreateColumn("postalcode");
            CreateColumn("postaladdress");
            CreateColumn("country");
            CreateColumn("state");

            CreateColumn("company");
            CreateColumn("department");
            CreateColumn("comment");
            CreateColumn("mail");
            CreateColumn("mail2");
            CreateColumn("mail3");

            CreateColumn("assistant");
            CreateColumn("business");
            CreateColumn("business2");
            CreateColumn("callback");
            CreateColumn("carphone");
            CreateColumn("companyphone");
            CreateColumn("privatephone");
            CreateColumn("privatephone2");
            CreateColumn("mobile");
            CreateColumn("otherphone");
            CreateColumn("pager");
            CreateColumn("primary");
            CreateColumn("radio");

            CreateColumn("fax");
            CreateColumn("privatefax");
            CreateColumn("isdn");
            CreateColumn("otherfax");
            CreateColumn("telex");

            CreateColumn("roomnumber");
            CreateColumn("costlocation");
            CreateColumn("url");
            CreateColumn("orglocation");
            CreateColumn("datasource");
            CreateColumn("sip");
            CreateColumn("instantmessage");
        }

        private void CreateColumn(string sKey)
        {
            // Guards against a duplicate key, so calling CreateColumns again is harmless.
            if (!m_keyedobjectcollectionColumns.Contains(sKey))
            {
                m_keyedobjectcollectionColumns.Add(sKey, sKey);
            }
        }

        /// <summary>
        /// Sets the columns used for LDAP.
        /// </summary>
        /// <param name="bOverWrite">if set to <c>true</c> [b over write].</param>
        public void SetColumnsForLdap(bool bOverWrite)
        {
            SetColumn(bOverWrite, "business", "telephoneNumber");
            SetColumn(bOverWrite, "city", "localityNational");
            SetColumn(bOverWrite, "company", "o");
            SetColumn(bOverWrite, "costlocation", "costlocation");
            SetColumn(bOverWrite, "country", "countrynamenational");
            SetColumn(bOverWrite, "department", "department");
            SetColumn(bOverWrite, "displayname", "cn");
            SetColumn(bOverWrite, "fax", "faxnumber");
            SetColumn(bOverWrite, "firstname", "givenName");
            SetColumn(bOverWrite, "mail", "mail");
            SetColumn(bOverWrite, "mobile", "mobile");
            SetColumn(bOverWrite, "orglocation", "l");
            SetColumn(bOverWrite, "postaladdress", "street");
            SetColumn(bOverWrite, "postalcode", "postalCode");
            SetColumn(bOverWrite, "roomnumber", "roomnumber");
            SetColumn(bOverWrite, "state", "st");
            SetColumn(bOverWrite, "surname", "sn");
            SetColumn(bOverWrite, "telex", "telexNumber");
            SetColumn(bOverWrite, "title", "personalTitle");
            // adspath is not created by CreateColumns, so it enters the map through SetColumn's
            // add branch whatever bOverWrite is.
            SetColumn(bOverWrite, "adspath", "adspath");
            //Not Loaded in LDAP - Beginn

            SetColumn(bOverWrite, "givenname2", "");
            // Keys mapped to an empty string are skipped in PropertiesToLoad, so these fields stay
            // empty until a configuration assigns them an attribute.
            SetColumn(bOverWrite, "comment", "");
            SetColumn(bOverWrite, "mail2", "");
            SetColumn(bOverWrite, "mail3", "");

            SetColumn(bOverWrite, "assistant", "");
            SetColumn(bOverWrite, "business2", "");
            SetColumn(bOverWrite, "callback", "");
            SetColumn(bOverWrite, "carphone", "");
            SetColumn(bOverWrite, "companyphone", "");
            SetColumn(bOverWrite, "privatephone", "");
            SetColumn(bOverWrite, "privatephone2", "");
            SetColumn(bOverWrite, "otherphone", "");
            SetColumn(bOverWrite, "pager", "");
            SetColumn(bOverWrite, "primary", "");
            SetColumn(bOverWrite, "radio", "");

            SetColumn(bOverWrite, "privatefax", "");
            SetColumn(bOverWrite, "isdn", "");
            SetColumn(bOverWrite, "otherfax", "");

            SetColumn(bOverWrite, "url", "");
            SetColumn(bOverWrite, "datasource", "");
            SetColumn(bOverWrite, "sip", "");
            SetColumn(bOverWrite, "instantmessage", "");
            //Not Loaded in LDAP - End
        }

        /// <summary>
        /// Existing keys change only when bOverWrite is true; missing keys are always added, so the
        /// map ends up containing sKey in either case.
        /// </summary>
        internal void SetColumn(bool bOverWrite, string sKey, string sText)
        {
            if (m_keyedobjectcollectionColumns.Contains(sKey))
            {
                if (bOverWrite)
                {
                    m_keyedobjectcollectionColumns[sKey] = sText;
                }
            }
            else
            {
                m_keyedobjectcollectionColumns.Add(sKey, sText);
            }
        }


        /// <summary>
        /// Gets/sets the id of the directory
        /// </summary>
        [Serialize(StorageRelevancy.Client)]
        public String Id
        {
            get
            {
                return m_sId;
            }
            set
            {
                m_sId = value;
            }
        }

        /// <summary>
        /// Gets/sets the description of the directory
        /// </summary>
        [Serialize(StorageRelevancy.Client)]
        public String Description
        {
            get
            {
                return m_sDescription;
            }
            set
            {
                m_sDescription = value;
                // Setting Description also replaces Text, so the display text follows the
                // description.
                m_sText = m_sDescription;
            }
        }
        /// <summary>
        /// Gets/sets the text of the directory
        /// </summary>
        [Serialize(StorageRelevancy.Client)]
        public String Text
        {
            get
            {
                return m_sText;
            }
            set
            {
                m_sText = value;
                // Description changes only when Text is set to empty, in which case it is cleared
                // too; a non-empty Text leaves Description as it was.
                if (m_sText == String.Empty)
                {
                    m_sDescription = m_sText;
                }
            }
        }


        /// <summary>
        /// Gets/sets the server of the directory
        /// </summary>
        [Serialize(StorageRelevancy.Client)]
        public String Server
        {
            get
            {
                return m_sServer;
            }
            set
            {
                m_sServer = value;
            }
        }
        /// <summary>
        /// Gets/sets the port of the directory
        /// </summary>
        [Serialize(StorageRelevancy.Client)]
        public Int32 Port
        {
            get
            {
                return m_iPort;
            }
            set
            {
                m_iPort = value;
            }
        }
        /// <summary>
        /// Gets/sets the user of the directory
        /// </summary>
        [Serialize(StorageRelevancy.Client)]
        public String User
        {
            get
            {
                return m_sUser;
            }
            set
            {
                m_sUser = value;
            }
        }

        /// <summary>
        /// Gets/sets the password of the directory
        /// </summary>
        [Serialize(StorageRelevancy.Client)]
        public String Password
        {
            get
            {
                return m_sPassword;
            }
            set
            {
                m_sPassword = value;
            }
        }
        /// <summary>
        /// Gets/sets the limit of a search on directory
        /// </summary>
        [Serialize(StorageRelevancy.Client)]
        public Int32 SizeLimit
        {
            get
            {
                return m_iSizeLimit;
            }
            // The search requests SizeLimit + 1 entries and trims the extra one, so this is the
            // largest result count a caller sees.
            set
            {
                m_iSizeLimit = value;
            }
        }
        /// <summary>
        /// Gets/sets the search base of the directory
        /// </summary>
        [Serialize(StorageRelevancy.Client)]
        public String Searchbase
        {
            get
            {
                return m_sSearchBase;
            }
            // GetEntry appends this to the server path, adding "/" when the trimmed value does not
            // already start with one.
            set
            {
                m_sSearchBase = value;
            }
        }

        /// <summary>
        /// Gets/sets the prefix of a telephone entry
        /// </summary>
        [Serialize(StorageRelevancy.Client)]
        public String Prefix
        {
            get
            {
                return m_sPrefix;
            }
            // Prepended to business, business2 and fax values before E.164 reduction; mobile
            // numbers do not get it.
            set
            {
                m_sPrefix = value;
            }
        }

        /// <summary>
        /// Gets/sets the columns of the directory
        /// </summary>
        [Serialize(StorageRelevancy.Client)]
        public Serialization.Dictionary<String> Columns
        {
            get
            {
                return m_keyedobjectcollectionColumns;
            }
            // Replaces the whole map; the service builds its reverse map only when Param is
            // assigned, so a new map takes effect in result mapping after the next assignment.
            set
            {
                m_keyedobjectcollectionColumns = value;
            }
        }
        /// <summary>
        /// Gets/sets the ssl
        /// </summary>
        [Serialize(StorageRelevancy.Client)]
        public bool Ssl
        {
            get
            {
                return m_bSsl;
            }
            // Selects SecureSocketsLayer authentication in GetEntry when true and None otherwise.
            set
            {
                m_bSsl = value;
            }
        }
        /// <summary>
        /// Returns the string representation of this object
        /// </summary>
        /// <returns>The text</returns>
        public override string ToString()
        {
            // Returns the display text, so a directory shows up by its Text wherever it is
            // converted to a string.
            return m_sText;
        }
    }

}
