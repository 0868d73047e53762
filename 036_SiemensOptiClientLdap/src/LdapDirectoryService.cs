/*
 * Runs contact searches against an LDAP directory through System.DirectoryServices and turns each
 * returned entry into a Contact. Param must be set before any search. Setting it stores the
 * directory settings, registers a status item with the owning provider the first time, builds the
 * reverse map from attribute names to internal column keys, and registers the directory.
 * SearchOnDirectory gets a bound entry from GetEntry and a filter from GetFilter. It then runs a
 * subtree search that asks for one entry more than the configured limit, and maps every result
 * property through the reverse map. A COM failure during the search goes to HandleError, which
 * marks the status item Down; a search that returns marks it Active again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Runtime.InteropServices;
using System.Text;
using Siemens.Diagnostics;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Ldap.Param;
using Siemens.OptiClient.PhoneProviderUtils;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Runtime;

namespace Siemens.OptiClient.Ldap
{
    /// <summary>
    /// Represents the ldap directory service
    /// </summary>
    public class LdapDirectoryService: DirectoryService.DirectoryService
    {
        /// <summary>
        /// HRESULT values compared with COMException.ErrorCode in HandleError; unchecked lets a hex
        /// literal with the high bit set be stored in a signed Int32.
        /// </summary>
        private const Int32 E_SERVER_NOT_OPERATIONAL = unchecked((Int32)0x8007203A);
        private const Int32 E_OPERATIONS_ERROR = unchecked((Int32)0x80072020);
        /// <summary>
        /// Directory settings supplied through Param; null until Param is first assigned, and read
        /// by every search, by GetEntry, GetFilter and HandleError.
        /// </summary>
        private Param.Directory m_param;

        /// <summary>
        /// Owning provider; the status item is registered with it once, from the Param setter.
        /// </summary>
        private readonly LdapProvider m_provider;

        /// <summary>
        /// Status item for this directory, created on the first Param assignment; searches set it
        /// Active and HandleError sets it Down.
        /// </summary>
        private InfoItem m_InfoItem;
        /// <summary>
        /// Enables the extra per-search, per-result and per-property trace lines, which are written
        /// only while Trace.Active is also true; set from the LDAPEnhTrace registry value in the
        /// constructor.
        /// </summary>
        private Boolean m_bEnhanceTrace = false;


        /// <summary>
        /// Gets/ sets the <see cref="Param.Directory">LdapDirectory</see>
        /// </summary>
        public Param.Directory Param
        {
            get
            {
                return m_param;
            }
            set
            {
                m_param = value;
                //create the componentInfoItem
                if (m_InfoItem == null)
                {
                    // Label is the fixed Id, " - " and the directory text; with Text "Corporate"
                    // it reads "LdapDirectoryService - Corporate".
                    m_InfoItem = new InfoItem(Id + " - " + Param.Text, ComponentStates.Active, "", "");
                    m_provider.AddInfoItem(m_InfoItem);
                }

                //build the inverse column list
                foreach(string column in m_param.Columns.Keys)
                {
                    // Maps each directory attribute name, lower-cased, back to its internal column
                    // key, so result property names can be switched on. Of two columns mapped to
                    // the same attribute (or to none) the later one is kept.
                    m_InverseColumns[m_param.Columns[column].ToLower()] = column;
                }

                // Runs on every assignment, not only the first, registering the directory under
                // the fixed Id with the current display text.
                AddDirectory(Id, m_param.Text);
            }
        }

        /// <summary>
        /// Sets/gets the directory text
        /// </summary>
        public override string Text
        {
            get
            {
                return m_param.Text;
            }
        }
        /// <summary>
        /// Returns identifier of ldap plugin
        /// </summary>
        public override string Id
        {
            get
            {
                // Constant identifier; it also becomes ExternalSource of every contact built from
                // an adspath value and the prefix of the status item label.
                return "LdapDirectoryService";
            }
        }
        /// <summary>
        /// Reverse of m_param.Columns, keyed by lower-cased attribute name and filled only in the
        /// Param setter; nothing shown clears it, so entries from an earlier Param stay unless a
        /// later one overwrites the same attribute.
        /// </summary>
        Serialization.Dictionary<String> m_InverseColumns = new Serialization.Dictionary<String>();

        /// <summary>
        /// Initializes a new instance of the Siemens.OptiClient.Ldap.LdapDirectoryService class
        /// </summary>
        /// <param name="provider">The owner of this instance</param>
        public LdapDirectoryService(LdapProvider provider)
            : base(provider, "ContactDirectoryService", "ContactDirectoryService", true)
        {
            m_provider = provider;
            // The registry value LDAPDirectorySearchTimeout replaces ThreadAbortTimeout, with the
            // inherited current value passed as the fallback.
            ThreadAbortTimeout = Registry.ReadInt32("LDAPDirectorySearchTimeout", ThreadAbortTimeout);
            // Only a stored value of exactly 1 turns enhanced tracing on; any other value or a
            // missing one leaves it off.
            m_bEnhanceTrace = Registry.ReadInt32("LDAPEnhTrace", 0) == 1 ? true : false;
        }


        /// <summary>
        /// Searches contacts on the directory with the specified search criteria.
        /// </summary>
        /// <param name="searchCriteria">Represents the SearchCriteria</param>
        /// <param name="directory"></param>
        /// <returns>The list of the <see cref="Siemens.OptiClient.Base.Contacts.Contact">Contact's</see></returns>
        protected override IList<Contact> SearchOnDirectory(SearchCriteria searchCriteria, DirectoryService.Directory directory)
        {
            try
            {
                // Filled one contact per search result; returned as is unless the size limit was
                // exceeded.
                IList<Contact> contactsFound = new List<Contact>();

                //Open a searcher
                DirectorySearcher searcher = new DirectorySearcher(GetEntry());
                // GetFilter throws ArgumentException for an unsupported criterion; the outer catch
                // traces it and the method returns an empty array.
                searcher.Filter = GetFilter(searchCriteria);
                if (Trace.Active)
                {
                    Trace.WriteLine("FilterText = '" + searcher.Filter + "'" + (m_bEnhanceTrace ? ", EnhanceTrace=on" : ""), "LDAP");
                }

                searcher.CacheResults = false;
                // One extra entry is requested to detect overflow: with SizeLimit 50 up to 51
                // entries come back, 51 > 50 sets IsSizeLimitExceeded, and the surplus contact is
                // removed before returning.
                searcher.SizeLimit = m_param.SizeLimit + 1;
                searcher.SearchScope = SearchScope.Subtree;

                //add the properties, we need to fetch
                foreach (string prop in m_param.Columns.Values)
                {
                    // Columns mapped to an empty attribute name are not requested, so those
                    // contact fields stay empty.
                    if (!String.IsNullOrEmpty(prop))
                    {
                        searcher.PropertiesToLoad.Add(prop);
                    }
                }
                if (m_bEnhanceTrace && Trace.Active)
                {
                    StringBuilder sb = new StringBuilder("PropertiesToLoad Sum: ", 50);
                    sb.Append(searcher.PropertiesToLoad.Count.ToString());
                    sb.Append(", Props: ");
                    foreach (String ss in searcher.PropertiesToLoad)
                    {
                        sb.Append(ss);
                        sb.Append(", ");
                    }
                    Trace.WriteLine(sb.ToString(), "LDAP");
                }

                // Declared outside the try so the mapping block and its finally can use and
                // dispose it.
                SearchResultCollection aSearchResults = null;
                //get the resultset  
                IsSizeLimitExceeded = false;

                // Only COM errors from FindAll are turned into a status change; they return an
                // empty array with IsSizeLimitExceeded already reset to false.
                try
                {
                    if (this.m_bEnhanceTrace && Trace.Active)
                    {
                        Trace.WriteLine("Start search", "LDAP");
                    }



                    // The returned SearchResultCollection holds unmanaged resources and is
                    // disposed in the finally block below.
                    aSearchResults = searcher.FindAll();
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    HandleError(ex);
                    return new Contact[0];
                }

                try
                {
                // The server answered, so a status item left Down by an earlier failure goes back
                // to Active.
                m_InfoItem.ChangeTo(ComponentStates.Active);

                //check, if the SizeLimit was exceeded
                if (aSearchResults.Count > m_param.SizeLimit)
                {
                    // Read by callers of the base service; the matching trim of contactsFound
                    // happens after the finally block.
                    IsSizeLimitExceeded = true;
                }

                if (this.m_bEnhanceTrace && Trace.Active)
                {
                    if (aSearchResults != null)
                    {
                        Trace.WriteLine("Found: " + aSearchResults.Count.ToString() + ", SizeLimit: " + Param.SizeLimit.ToString(), "LDAP");
                    }
                    else
                    {
                        Trace.WriteLine("asearchresults == null", "LDAP");
                    }
                }

                //Iterate all elements found by the query
                foreach (SearchResult searchResult in aSearchResults)
                {
                    // Each result becomes exactly one Contact, even when none of its properties
                    // matches a known column.
                    ResultPropertyCollection searchResultProperties = searchResult.Properties;
                    Contact newContact = new Contact();

                    if (this.m_bEnhanceTrace && Trace.Active)
                    {
                        Trace.WriteLine("resultproperties.Count: " + searchResultProperties.Count.ToString() + ", Path: " + searchResult.Path, "LDAP");
                    }

                    //iterate all property names
                    foreach (String sPropertyName in searchResultProperties.PropertyNames)
                    {
                        // Reset for every property so values of one attribute never leak into the
                        // next.
                        String sPropertyValue = "";
                        String sPhoneNumberE164 = string.Empty;
                        CommAddr tmpCommAddr = null;

                        // combine all property values of the current property name into an aggregate string object
                        foreach (Object propertyValue in searchResultProperties[sPropertyName])
                        {
                            // Multi-valued attributes are joined without a separator: values "123"
                            // and "456" become "123456".
                            sPropertyValue += propertyValue.ToString();
                        }


                        if (this.m_bEnhanceTrace && Trace.Active)
                        {
                            Trace.WriteLine(" PropertyNames: " + sPropertyName + " InternColumn: " +
                                m_InverseColumns[sPropertyName] + " Value: " + sPropertyValue, "LDAP");
                        }


                        // The attribute name is translated back to the internal column key; keys
                        // with no case here, such as displayname or title, fall to default and are
                        // dropped.
                        switch (m_InverseColumns[sPropertyName])
                        {
                            case ("adspath"):
                                // The adspath value identifies the entry, and ExternalSource ties
                                // the contact back to this service.
                                newContact.ExternalId = sPropertyValue;
                                newContact.ExternalSource = Id;
                                break;

                            case ("business"):
                                tmpCommAddr = new CommAddr("", "tel", "");


                                // The prefix is applied before E.164 reduction, so both the
                                // reduced number and UserValue include it: prefix "0" and stored
                                // "1234" give UserValue "01234".
                                if (!String.IsNullOrEmpty((Param.Prefix)))
                                {
                                    // prefix the phone number
                                    sPropertyValue = Param.Prefix + sPropertyValue;
                                }

                                // InternationalValue is set only when the reduced number starts
                                // with '+'; otherwise only UserValue carries the number.
                                sPhoneNumberE164 = E164Convert.Reduce(sPropertyValue);
                                // ensure, that all phone number variations are converted into a real e.164 phone number

                                if (sPhoneNumberE164.StartsWith("+"))
                                {
                                    // all valid interantional phone numbers must start with a '+'
                                    tmpCommAddr.InternationalValue = sPhoneNumberE164;
                                }

                                tmpCommAddr.UserValue = sPropertyValue;

                                // this is the encoding used for predefined usages
                                tmpCommAddr.Usage = CommAddr.PredefinedUsages.Business.ToString();
                                // Usage holds the enum name while Descr holds the matching
                                // predefined description, so the address is recognised as the
                                // Business number.
                                tmpCommAddr.Descr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.Business);
                                newContact.AddCommAddr(tmpCommAddr);
                                break;
                            // now take a look, whether the directory entry references a business2 number
                            case ("business2"):
                                // Same handling as business, including the prefix, but filed under
                                // Business2; reached only when the column map assigns business2 an
                                // attribute, since its default is empty.
                                tmpCommAddr = new CommAddr("", "tel", "");
                                if (!String.IsNullOrEmpty((Param.Prefix)))
                                {
                                    // prefix the phone number
                                    sPropertyValue = Param.Prefix + sPropertyValue;
                                }

                                sPhoneNumberE164 = E164Convert.Reduce(sPropertyValue);
                                // ensure, that all phone number variations are converted into a real e.164 phone number

                                if (sPhoneNumberE164.StartsWith("+"))
                                {
                                    // all valid interantional phone numbers must start with a '+'
                                    tmpCommAddr.InternationalValue = sPhoneNumberE164;
                                }

                                tmpCommAddr.UserValue = sPropertyValue;

                                tmpCommAddr.Usage = CommAddr.PredefinedUsages.Business2.ToString();
                                tmpCommAddr.Descr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.Business2);
                                newContact.AddCommAddr(tmpCommAddr);
                                break;
                            case ("fax"):
                                // Fax numbers get the same prefix and E.164 treatment, filed under
                                // FaxBusiness.
                                tmpCommAddr = new CommAddr("", "tel", "");
                                if (!String.IsNullOrEmpty((Param.Prefix)))
                                {
                                    // prefix the phone number
                                    sPropertyValue = Param.Prefix + sPropertyValue;
                                }

                                sPhoneNumberE164 = E164Convert.Reduce(sPropertyValue);
                                // ensure, that all phone number variations are converted into a real e.164 phone number

                                if (sPhoneNumberE164.StartsWith("+"))
                                {
                                    // all valid interantional phone numbers must start with a '+'
                                    tmpCommAddr.InternationalValue = sPhoneNumberE164;
                                }

                                tmpCommAddr.UserValue = sPropertyValue;

                                tmpCommAddr.Usage = CommAddr.PredefinedUsages.FaxBusiness.ToString();
                                tmpCommAddr.Descr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.FaxBusiness);
                                newContact.AddCommAddr(tmpCommAddr);
                                break;
                            case ("city"):
                                // Plain text fields are copied verbatim, with multiple values
                                // already joined.
                                newContact.City = sPropertyValue;
                                break;
                            case ("company"):
                                newContact.Company = sPropertyValue;
                                break;
                            case ("country"):
                                newContact.Country = sPropertyValue;
                                break;
                            case ("url"):
                                newContact.HomePage = sPropertyValue;
                                break;
                            case ("state"):
                                newContact.State = sPropertyValue;
                                break;
                            case ("postalcode"):
                                newContact.ZipCode = sPropertyValue;
                                break;
                            case ("department"):
                                newContact.Department = sPropertyValue;
                                break;
                            case ("roomnumber"):
                                newContact.RoomNumber = sPropertyValue;
                                break;
                            case ("firstname"):
                                newContact.FirstName = sPropertyValue;
                                break;
                            case ("mail"):
                                // Mail addresses get neither prefix nor reduction; the raw value
                                // is used for both InternationalValue and UserValue.
                                tmpCommAddr = new CommAddr("", "mailto", "");
                                tmpCommAddr.InternationalValue = sPropertyValue;
                                tmpCommAddr.UserValue = sPropertyValue;
                                // this is the encoding used for predefined usages
                                tmpCommAddr.Usage = CommAddr.PredefinedUsages.BusinessEMail.ToString();
                                tmpCommAddr.Descr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.BusinessEMail);
                                newContact.AddCommAddr(tmpCommAddr);
                                break;
                            case ("mobile"):
                                // Unlike business, business2 and fax, mobile numbers are not given
                                // Param.Prefix before reduction.
                                tmpCommAddr = new CommAddr("", "tel", "");

                                sPhoneNumberE164 = E164Convert.Reduce(sPropertyValue);
                                // ensure, that all phone number variations are converted into a real e.164 phone number

                                if (sPhoneNumberE164.StartsWith("+"))
                                {
                                    // all valid interantional phone numbers must start with a '+'
                                    tmpCommAddr.InternationalValue = sPhoneNumberE164;
                                }

                                tmpCommAddr.UserValue = sPropertyValue;

                                // this is the encoding used for predefined usages
                                tmpCommAddr.Usage = CommAddr.PredefinedUsages.MobileBusiness.ToString();
                                tmpCommAddr.Descr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.MobileBusiness);
                                newContact.AddCommAddr(tmpCommAddr);
                                break;
                            case ("sip"):
                                // SIP addresses are stored raw under the "sip" format, with no
                                // prefix or number reduction.
                                tmpCommAddr = new CommAddr("", "sip", "");
                                tmpCommAddr.InternationalValue = sPropertyValue;
                                tmpCommAddr.UserValue = sPropertyValue;

                                // this is the encoding used for predefined usages
                                tmpCommAddr.Usage = CommAddr.PredefinedUsages.Sip.ToString();
                                tmpCommAddr.Descr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.Sip);
                                newContact.AddCommAddr(tmpCommAddr);
                                break;
                            case ("instantmessage"):
                                // Instant message addresses use an empty format, so they carry no
                                // scheme.
                                tmpCommAddr = new CommAddr("", "", "");
                                tmpCommAddr.InternationalValue = sPropertyValue;
                                tmpCommAddr.UserValue = sPropertyValue;

                                // this is the encoding used for predefined usages
                                tmpCommAddr.Usage = CommAddr.PredefinedUsages.InstantMessage.ToString();
                                tmpCommAddr.Descr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.InstantMessage);
                                newContact.AddCommAddr(tmpCommAddr);
                                break;
                            case ("postaladdress"):
                                newContact.Address = sPropertyValue;
                                break;
                            case ("surname"):
                                newContact.Name = sPropertyValue;
                                break;
                            default:
                                break;

                        }
                    }
                    // Dumps the finished contact, including every communication address as usage,
                    // format and address.
                    if (this.m_bEnhanceTrace && Trace.Active)
                    {
                        Trace.WriteLine("Contact: " + newContact.ToString(), "LDAP");

                        StringBuilder sb = new StringBuilder("ContactData: ", 250);
                        sb.Append("Name: ");
                        sb.Append(newContact.FullName);
                        sb.Append(", Address: ");
                        sb.Append(newContact.Address);
                        sb.Append(", ZipCode: ");
                        sb.Append(newContact.ZipCode);
                        sb.Append(", City: ");
                        sb.Append(newContact.City);
                        sb.Append(", Country: ");
                        sb.Append(newContact.Country);
                        sb.Append(", Department: ");
                        sb.Append(newContact.Department);
                        sb.Append(", RoomNumber: ");
                        sb.Append(newContact.RoomNumber);
                        sb.Append(", Company: ");
                        sb.Append(newContact.Company);
                        foreach (CommAddr adr in newContact.CommAddrs)
                        {
                            sb.Append(", ComAdr: ");
                            sb.Append(adr.Usage);
                            sb.Append(":");
                            sb.Append(adr.Format);
                            sb.Append(": ");
                            sb.Append(adr.Address);
                        }

                        Trace.WriteLine(sb.ToString(), "LDAP");
                    }

                    // Added unconditionally, so the list count always equals the number of results
                    // processed.
                    contactsFound.Add(newContact);
                }
                }
                finally
                {
                    // Runs even if mapping throws, so the result collection is disposed before the
                    // outer catch traces the error.
                    aSearchResults.Dispose();
                }

                if (IsSizeLimitExceeded)
                {
                    // Drops the surplus entry requested by SizeLimit + 1: with 51 contacts and a
                    // limit of 50, index 50 is removed, leaving 50.
                    contactsFound.RemoveAt(contactsFound.Count - 1);
                }

                return contactsFound;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a null Param or an unsupported criterion, is only
                // traced; the caller gets an empty array.
                if (Trace.Active)
                {
                    Trace.WriteLine("SearchOnDirectory - " + ex.Message, "LDAP");
                }
            }
            return new Contact[0];
        }


        /// <summary>
        /// Gets a array of contacts
        /// </summary>
        /// <param name="contactFilter">the filter</param>
        /// <returns>An array of contacts</returns>
        public override Contact[] Search(Contact contactFilter)
        {
            return new Contact[0];
        }

        private DirectoryEntry GetEntry()
        {
            String sServer = "LDAP://" + m_param.Server + ":" + m_param.Port.ToString();
            if (!String.IsNullOrEmpty(m_param.Searchbase))
            {
                // The leading-slash test uses the trimmed search base, but the untrimmed text is
                // what gets appended.
                if (!m_param.Searchbase.Trim().StartsWith("/"))
                {
                    sServer += "/";
                }
                sServer += m_param.Searchbase;
            }

            DirectoryEntry entry = new DirectoryEntry(sServer);

            // Credentials are attached only when a user name is configured; the stored password is
            // passed through FromBase64 first, so Password must hold that encoded form.
            if (!String.IsNullOrEmpty(m_param.User))
            {
                entry.Username = m_param.User;
                entry.Password = Siemens.Runtime.Convert.FromBase64(m_param.Password);
            }
            // only set the Authentication Type to None since Secure
            // might cause a problem in the future; the connection is
            // encrypted with SSL when the directory is configured for it
            entry.AuthenticationType = m_param.Ssl
                ? AuthenticationTypes.SecureSocketsLayer
                : AuthenticationTypes.None;

            return entry;
        }


        /// <summary>
        /// Example: Operation.And with FirstName "ab" and Name "cd" gives
        /// (&amp;(objectclass=*)(&amp;(givenName=ab*)(sn=cd*))); any other operation uses "|" in
        /// place of the inner "&amp;". The terms follow the order of searchCriteria.Keys.
        /// </summary>
        private String GetFilter(SearchCriteria searchCriteria)
        {
            String sFilter = "&(objectclass=*)(";

            String operation = string.Empty;

            if (searchCriteria.Operation == Operation.And)
            {
                operation = "&";
            }
            else
            {
                operation = "|";
            }

            sFilter += operation;

            foreach (Criterions criterion in searchCriteria.Keys)
            {
                // Steps run in order: trim, strip every user '*', then escape; each term therefore
                // matches as a prefix only, through the single '*' appended below.
                String filterCriteria = EscapeFilterValue(searchCriteria[criterion].Trim().Replace("*", ""));

                switch (criterion)
                {
                    case Criterions.FirstName:
                        {
                            // The attribute comes from the column map, so remapping firstname or
                            // surname changes both the filter and the loaded properties.
                            String sColumn = m_param.Columns["firstname"];
                            sFilter = sFilter + "(" + sColumn + "=" + filterCriteria + "*)";
                            break;
                        }

                    case Criterions.Name:
                        {
                            String sColumn = m_param.Columns["surname"];
                            sFilter = sFilter + "(" + sColumn + "=" + filterCriteria + "*)";
                            break;
                        }
                    default:
                        {
                            String strMessage = "GetFilter recognized unsupported criteria - The Search is canceled !";

                            if (Trace.Active)
                                Trace.WriteLine(strMessage, "LDAP");
                            // Throwing cancels the whole search; SearchOnDirectory catches it and
                            // returns an empty array.
                            throw new ArgumentException();
                        }
                }

            }
            // The outer parentheses and the closing of the inner operator group are added here,
            // once all terms have been appended.
            return "(" + sFilter + "))";
        }


        /// <summary>
        /// Escapes filter metacharacters as backslash and two hex digits, as LDAP string filters
        /// require; "a(b)" becomes "a\28b\29". The backslash is replaced first, so escapes added
        /// for the later characters are not escaped again.
        /// </summary>
        private static String EscapeFilterValue(String value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return value;
            }
            return value.Replace("\\", "\\5c").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
        }


        /// <summary>
        /// Each branch, default included, sets the status item Down with the COM message and a hint
        /// naming the directory text; the trace lines then log message, server, port and error
        /// code.
        /// </summary>
        void HandleError(COMException ex)
        {
            switch (ex.ErrorCode)
            {
                case E_OPERATIONS_ERROR:
                    m_InfoItem.ChangeTo(ComponentStates.Down, ex.Message,
                        "Please check LDAP Directory [" + Param.Text + "] configuration.");
                    break;

                case E_SERVER_NOT_OPERATIONAL:
                    m_InfoItem.ChangeTo(ComponentStates.Down, ex.Message,
                        "Please check LDAP Directory [" + Param.Text + "] configuration.");
                    break;

                default:
                    m_InfoItem.ChangeTo(ComponentStates.Down, ex.Message,
                        "Please check LDAP Directory [" + Param.Text + "] configuration.");
                    break;
            }
            if (Trace.Active)
            {
                Trace.WriteLine("HandleError - Message : " + ex.Message, "LDAP");
                Trace.WriteLine("HandleError - Server : " + Param.Server + ":" + Param.Port, "LDAP");
                Trace.WriteLine("HandleError - ErrorCode : " + ex.ErrorCode.ToString(), "LDAP");
            }
        }

    }

}
