/*
 * Serves contact searches and phone-number lookups from an SQLite database file through the
 * directory-service base class, and reports when that file changes. The constructor registers one
 * directory, records the file's last-write time and starts a repeating timer whose interval comes
 * from the registry. Each tick reloads the parameters' data and raises OnChanged when the time
 * stamp differs from the stored one. Search and SearchOnDirectory build a LIKE query over the
 * contacts table, passing terms through the connector's rot47 when the database is hashed. Each
 * matching row's xml column is parsed by xml2Contact into a Contact. Showing a contact either
 * opens it in Outlook through late-bound COM or hands it to the parameters object.
 */
using System.Drawing;
using System;
using System.Data;
using System.Xml;
using System.Collections.Generic;

using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins;
using System.Text;
using System.IO;

namespace Siemens.OptiClient.SQLite
{
    /// <summary>
    /// Provides directory access via SQLite
    /// </summary>
    public class SQLiteDirectoryService : DirectoryService.DirectoryService
    {
        /// <summary>
        /// Shared by every search, the timer and most properties; it supplies the database path,
        /// hashing flag, version, capabilities and display settings.
        /// </summary>
        private readonly SQLiteDirectoryServiceParameters _serviceParameters;
        /// <summary>
        /// Culture-formatted last-write time of the database file, or empty when it could not be
        /// read; each timer tick compares it with a fresh reading to detect changes.
        /// </summary>
        private string _lastWriteTime = string.Empty;
        /// <summary>
        /// Check interval in seconds, used when the registry value is missing or cannot be parsed.
        /// </summary>
        private int _iDBChangedTimerDefault = 15;

        /// <summary>
        /// Initializes a new instance of the <see cref="SQLiteDirectoryService"/> class.
        /// </summary>
        /// <param name="provider">The provider</param>
        /// <param name="serviceParameters">The service parameters</param>
        public SQLiteDirectoryService(Provider provider, SQLiteDirectoryServiceParameters serviceParameters)
            : base(provider, "SQLiteDirectoryService", "SQLiteDirectoryService", true)
        {
            _serviceParameters = serviceParameters;
            // Registers the single directory this service answers for, keyed by the parameters'
            // config id.
            this.AddDirectory(_serviceParameters.GetDirectoryServiceInfo().ConfigId, _serviceParameters.GetDirectoryServiceInfo().DisplayName);
            // Taken before the timer starts, so the first tick reports a change only if the file
            // was modified after construction.
            _lastWriteTime = GetLastWriteTime(_serviceParameters.DB_File);
            this.IsLicensed = true;

            // The timer repeats because AutoReset defaults to true, and it raises Elapsed on a
            // thread-pool thread, so the handler can run while a search is in progress.
            System.Timers.Timer timerDBChanged = new System.Timers.Timer(GetDBChangedTimer());
            timerDBChanged.Elapsed += new System.Timers.ElapsedEventHandler(TimerDBChanged_Elapsed);
            timerDBChanged.Start();
        }

        /// <summary>
        /// Returns the change-check interval in milliseconds: the HKLM value
        /// SQLiteDbChangedCheckRate in seconds, else 15, raised to at least 10. For example, a
        /// stored 5 gives 10000, a missing value gives 15000 and 30 gives 30000.
        /// </summary>
        private int GetDBChangedTimer()
        {
            int iDBChangedTime = _iDBChangedTimerDefault;
            try
            {
                const string sKeyName = "Software\\Siemens\\OpenScape";
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(sKeyName))
                {
                    if (key != null && key.GetValue("SQLiteDbChangedCheckRate") != null)
                    {
                        // A value that is not an integer makes int.Parse throw; the empty catch
                        // then leaves the default in place.
                        iDBChangedTime = int.Parse(key.GetValue("SQLiteDbChangedCheckRate").ToString());
                    }
                }
            }
            catch { }
            if (iDBChangedTime < 10) //does not make sense to do it in less then 10s
            {
                iDBChangedTime = 10;
            } 

            if(Siemens.Diagnostics.Trace.Active)
                TW("SQLiteDbChangedCheckRate = {0} seconds", iDBChangedTime);

            // System.Timers.Timer takes milliseconds, so the seconds value is scaled only after it
            // has been traced.
            iDBChangedTime *= 1000;
            return iDBChangedTime;
        }

        /// <summary>
        /// Any exception from the file API yields an empty string, which then compares as its own
        /// value in the change check. The default DateTime.ToString format has no fractional
        /// seconds, so two writes within the same second compare equal.
        /// </summary>
        private string GetLastWriteTime(string sPath)
        {
            string sLastWriteTime = string.Empty;
            try
            {
                sLastWriteTime = System.IO.File.GetLastWriteTime(sPath).ToString();
            }
            catch
            {
                sLastWriteTime = string.Empty;
            }
            return sLastWriteTime;
        }

        /// <summary>
        /// Reloads the parameters' data on every tick, whether or not the file changed, and only
        /// then compares the file's time stamp with the stored one.
        /// </summary>
        private void TimerDBChanged_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Without parameters there is no file path to watch.
            if (_serviceParameters == null) return;
            _serviceParameters.LoadDataFromDB();
            if (_lastWriteTime != GetLastWriteTime(_serviceParameters.DB_File))
            {
                if (Siemens.Diagnostics.Trace.Active)
                    TW("SQLiteDirectoryService database has been changed({0})", _lastWriteTime);
                // The stamp is read again rather than reused, so it reflects the file at this
                // moment. Storing it before OnChanged keeps the next tick from reporting the same
                // change.
                _lastWriteTime = GetLastWriteTime(_serviceParameters.DB_File);
                OnChanged();
            }
        }

        internal void Init()
        {
        }


        #region refactor

        /// <summary>
        /// True whenever a ShowContact setting is configured, whatever its value.
        /// </summary>
        public bool SupportsContactUI
        {
            get
            {
                if (!string.IsNullOrEmpty(_serviceParameters.ShowContact)) return true;
                return false;
            }
        }

        /// <summary>
        /// With ShowContact set to "Outlook", the entry id is cut out of externalID between the
        /// first '=' and the first '&amp;'. Any other setting hands the whole externalID to the
        /// parameters' ViewContact.
        /// </summary>
        public void ShowContactUI(string externalID)
        {
            if (!string.IsNullOrEmpty(_serviceParameters.ShowContact) && _serviceParameters.ShowContact.Equals("Outlook"))
            {
                int iStart = externalID.IndexOf('=') + 1;
                int iEnd = externalID.IndexOf('&');
                // Example: "id=ABC123&x=1" gives iStart 3, iEnd 9 and length 6, so the entry id is
                // "ABC123". The '&' must follow the '='; otherwise the length is negative and
                // Substring throws.
                int iLength = iEnd - iStart;
                string sContactEntryID = externalID.Substring(externalID.IndexOf('=') + 1, iLength);

                openContact(sContactEntryID);
            }
            else
            {
                _serviceParameters.ViewContact(externalID);
            }
        }
        /// <summary>
        /// Opens the contact in Outlook by late binding through reflection: create
        /// Outlook.Application, get the MAPI namespace, fetch the item by entry id and display it.
        /// Any failure is caught and only traced, including a null type when the ProgID is not
        /// registered.
        /// </summary>
        public void openContact(string entryId) {
        	    
			try
			{
			    if(Siemens.Diagnostics.Trace.Active)
			        Siemens.Diagnostics.Trace.WriteLine("Open Contact --> EntryId: ", entryId);
                                Type t = Type.GetTypeFromProgID("Outlook.Application");
                                object objApp = Activator.CreateInstance(t);
                                Type acType1 = objApp.GetType();
			
			    object objNS = acType1.InvokeMember("GetNamespace",
			                      System.Reflection.BindingFlags.GetProperty,
			                      null, objApp, new object[] {"MAPI"});
			
			    Type acType2 = objNS.GetType();
			
			    object objItem = acType2.InvokeMember("GetItemFromID",
			                      System.Reflection.BindingFlags.InvokeMethod,
			                      null, objNS, new object[] {entryId});
			
			    Type acType3 = objItem.GetType();
			    // The true argument is passed as Display's modal flag.
			    acType3.InvokeMember("Display",
			                      System.Reflection.BindingFlags.InvokeMethod,
			                      null, objItem, new object[] {true});
			} 
			catch (Exception ex)
			{
			    if(Siemens.Diagnostics.Trace.Active)
    			    Siemens.Diagnostics.Trace.WriteLine("Open Contact Error: ", ex.Message);
			}
        	return;
        }

        public bool SupportsSearch
        {
            get { return true; }
        }

        /// <summary>
        /// Searches the specified contact with the specified contact filter
        /// </summary>
        /// <param name="contactFilter">The contact filter.</param>
        /// <returns></returns>
        public override Contact[] Search(Contact contactFilter)
        {
            return null;
        }

        /// <summary>
        /// Requests a list of contacts, with concern to the given criterias.
        /// </summary>
        /// <param name="searchCriteria">The search criterias.</param>
        /// <returns>A list of contacts or an empty list.</returns>
        public override IList<Contact> Search(SearchCriterionCollection searchCriteria)
        {
            // An empty list, never null, comes back when either table is missing or no criterion
            // produced a condition.
            IList<Contact> result = new List<Contact>();
            SQLiteDBConnector oDbCon = new SQLiteDBConnector(_serviceParameters.DB_File);

            // The string ends in "where" until a condition is appended; later steps use that
            // suffix to tell whether any condition was added.
            string sSelect = "select * from contacts where";
            string sOper = " ";

            //Wenn die Tabels noch nich da sind, direkt raus...
            if (!oDbCon.hasTable("contacts") || !oDbCon.hasTable("numbers"))
                return result;

            // Conditions from all criteria are joined with " and "; this overload has no OR path.
            foreach (SearchCriterion oCrit in searchCriteria)
            {
                // Each term is lower-cased, its non-ASCII characters turned into &#N; references,
                // passed through rot47 when the database is hashed, '_' escaped with a backslash
                // for LIKE, and single quotes doubled. For example, "o_neil's" becomes
                // "o\_neil''s" on an unhashed database.
                string sTerm = oCrit.Term.ToLower();
                sTerm = StringToHtmlCode(sTerm);

                string sSearchValue = (_serviceParameters.IsHashed ? oDbCon.rot47(sTerm) : sTerm);
                sSearchValue = EscapeWildcard(sSearchValue, '_', '\\');
                sSearchValue = EscapeSqlLiteral(sSearchValue);
                switch (oCrit.CriterionType)
                {
                    case Criterions.PhoneNumber:

                        // With a version configured, the normalized number column is tried first
                        // and the raw number column only if that finds nothing. When both are
                        // empty, this criterion adds no condition.
                        if (_serviceParameters.Version != null && _serviceParameters.Version.Length > 0)
                        {
                            //zuerst mit E164 normalisiert testen
                            string select = "Select uid from numbers where numberNormalized like '%" + sSearchValue + "' escape '\\'";
                            // The single leading '%' makes this a suffix match: a term of "123"
                            // matches any stored number ending in 123.
                            DataTable dt = oDbCon.getDataTable(select);
                            if (dt.Rows.Count > 0)
                            {
                                // Matching uids are inlined as a quoted list built by GetUidList,
                                // giving for example uid in ('a','b').
                                sSelect += sOper + "uid in (" + GetUidList(dt) + ")";
                            }
                            else
                            {
                                //dann direkt...
                                select = "Select uid from numbers where number like '%" + sSearchValue + "' escape '\\'";
                                dt = oDbCon.getDataTable(select);
                                if (dt.Rows.Count > 0)
                                {
                                    sSelect += sOper + "uid in (" + GetUidList(dt) + ")";
                                }
                            }
                        }
                        else //normaler Suchdienst
                        {
                            // Without a version, only the raw number column is searched.
                            string select = "select uid from numbers where number like '%" + sSearchValue + "' escape '\\'";
                            DataTable dt = oDbCon.getDataTable(select);
                            if (dt.Rows.Count > 0)
                            {
                                sSelect += sOper + "uid in (" + GetUidList(dt) + ")";
                            }
                            else
                            {
                                // When nothing matched, the same match is still added as a
                                // subquery, so the phone criterion constrains the final query
                                // instead of being dropped.
                                sSelect += sOper + "uid in ( select uid from numbers where number like '%" + sSearchValue + "' escape '\\')";
                            }
                        }
                        break;
                    case Criterions.FirstName:
                        // Text criteria have '%' on both sides and so match anywhere in the
                        // column; for example, "ann" matches "joanna".
                        sSelect += sOper + "firstname like '%" + sSearchValue + "%' escape '\\'";
                        break;
                    case Criterions.LastName:
                        sSelect += sOper + "lastname like '%" + sSearchValue + "%' escape '\\'";
                        break;
                    case Criterions.DisplayName:
                        sSelect += sOper + "fullname like '%" + sSearchValue + "%' escape '\\'";
                        break;
                    case Criterions.JobTitle:
                        sSelect += sOper + "title like '%" + sSearchValue + "%' escape '\\'";
                        break;
                    case Criterions.Company:
                        sSelect += sOper + "company like '%" + sSearchValue + "%' escape '\\'";
                        break;
                    case Criterions.Address:
                        sSelect += sOper + "address like '%" + sSearchValue + "%' escape '\\'";
                        break;
                    case Criterions.OfficeRoom:
                        sSelect += sOper + "location like '%" + sSearchValue + "%' escape '\\'";
                        break;
                    case Criterions.Email1:
                        sSelect += sOper + "mail like '%" + sSearchValue + "%' escape '\\'";
                        break;
                    case Criterions.City:
                        sSelect += sOper + "city like '%" + sSearchValue + "%' escape '\\'";
                        break;
                    case Criterions.Country:
                        sSelect += sOper + "country like '%" + sSearchValue + "%' escape '\\'";
                        break;
                    case Criterions.State:
                        sSelect += sOper + "state like '%" + sSearchValue + "%' escape '\\'";
                        break;
                    case Criterions.ZipCode:
                        sSelect += sOper + "zipcode like '%" + sSearchValue + "%' escape '\\'";
                        break;
                    // These criteria add no condition, so sOper stays as it is and a following
                    // criterion is joined correctly.
                    case Criterions.SIP:
                    case Criterions.Email2:
                    case Criterions.OfficeBuilding:
                        break;
                }
                // Set after the first condition so it follows "where" with a space and all later
                // ones with " and ".
                if (!sSelect.EndsWith("where"))
                    sOper = " and ";
            }

            // No criterion added a condition, so the incomplete "select * from contacts where" is
            // never run and the empty list is returned.
            if (sSelect.EndsWith("where"))
                return result;

            //Datenbank abfragen
            DataTable tbl = oDbCon.getDataTable(sSelect);
            if (tbl.Rows.Count > 0)
            {
                foreach (DataRow drow in tbl.Rows)
                {
                    // The xml column holds the whole contact. On a hashed database it goes through
                    // the same rot47 call as the search terms before parsing, and a row with
                    // malformed XML makes LoadXml throw out of this method.
                    result.Add(xml2Contact((_serviceParameters.IsHashed ? oDbCon.rot47((string)drow["xml"]) : (string)drow["xml"])));
                }
            }

            return result;
        }

        /// <summary>
        /// Handles only first and last name; other criteria are ignored. A value of "*" adds no
        /// condition, and when neither name adds one the query has no where clause and returns
        /// every contact.
        /// </summary>
        protected override IList<Contact> SearchOnDirectory(SearchCriteria searchCriteria, Siemens.OptiClient.DirectoryService.Directory directory)
        {
            List<Contact> result = new List<Contact>();
            SQLiteDBConnector oDbCon = new SQLiteDBConnector(_serviceParameters.DB_File);
            string sSelect = "select * from contacts ";
            string sOper = " ";
            // Records whether "where" has been written, so the last-name condition knows whether
            // to open the clause or join with sOper.
            bool isstartet = false;

            if (oDbCon.hasTable("contacts") && oDbCon.hasTable("numbers"))
            {
                if (searchCriteria.ContainsKey(Criterions.FirstName))
                {
                    // Unlike Search, the term is URL-encoded before lower-casing, so "Anna Maria"
                    // is matched as "anna+maria"; the "*" check below uses the raw value.
                    string sFirstname = StringToHtmlCode(GetEncodedString(searchCriteria[Criterions.FirstName]).ToLower());
                    if (!searchCriteria[Criterions.FirstName].Equals("*"))
                    {
                        isstartet = true;
                        sFirstname = EscapeWildcard(_serviceParameters.IsHashed ? oDbCon.rot47(sFirstname) : sFirstname, '_', '\\');
                        sFirstname = EscapeSqlLiteral(sFirstname);
            
                        // sOper is still a single space here, so the first condition follows
                        // "where" directly.
                        sSelect = sSelect + " where " + sOper + "firstname like '%" + sFirstname + "%' escape '\\'";
                    }
                }
                // The join operator follows the criteria's Operation: And gives " and ", and
                // anything else gives " or ".
                if (searchCriteria.Operation == Operation.And)
                    sOper = " and ";
                else
                    sOper = " or ";

                if (searchCriteria.ContainsKey(Criterions.LastName))
                {
                    var sLastname = StringToHtmlCode(GetEncodedString(searchCriteria[Criterions.LastName]).ToLower());
                    if (!searchCriteria[Criterions.LastName].Equals("*"))
                    {

                        sLastname = EscapeWildcard(_serviceParameters.IsHashed ? oDbCon.rot47(sLastname) : sLastname, '_', '\\');
                        sLastname = EscapeSqlLiteral(sLastname);
                        if((isstartet)){
            	            sSelect = sSelect + sOper +"lastname like '%" + sLastname + "%' escape '\\'";
                        }else{
                            sSelect = sSelect + " where lastname like '%" + sLastname + "%' escape '\\'";
                        }
                    }
                }
            }

            //Datenbank abfragen
            DataTable tbl = oDbCon.getDataTable(sSelect);
            if (tbl.Rows.Count > 0)
            {
                foreach (DataRow drow in tbl.Rows)
                {
                    result.Add(xml2Contact((_serviceParameters.IsHashed ? oDbCon.rot47((string)drow["xml"]) : (string)drow["xml"])));
                }
            }

            return result;
        }

        /// <summary>
        /// Characters up to 127 are left unchanged. Each UTF-16 code unit above 127 is written
        /// separately, so a character outside the Basic Multilingual Plane becomes two references.
        /// </summary>
        private string StringToHtmlCode(string word)
        {
            StringBuilder sb = new StringBuilder();

            foreach (char c in word)
            {
                // Characters above 127 become decimal references, e.g. 'ü' (252) becomes "&#252;".
                if (c > 127) sb.Append(string.Format("&#{0};", (int)c));
                else sb.Append(c);
            }
            return sb.ToString();
        }
        /// <summary>
        /// HttpUtility.UrlEncode writes spaces as '+' and other unsafe characters as %XX of their
        /// UTF-8 bytes, so the result is plain ASCII.
        /// </summary>
        private string GetEncodedString(string sString)
        {
            var sResult = System.Web.HttpUtility.UrlEncode(sString);
            return sResult;
        }

        private string GetEncodedStringEx(string sString)
        {
            char[] ascii = Encoding.GetEncoding(850).GetChars(Encoding.UTF8.GetBytes(sString.ToLower()));
            string iso = new string(ascii);
            return iso;
        }

        /// <summary>
        /// When ConfigId contains "webdir:", it is prefixed with '&amp;' to each contact's existing
        /// ExternalSource; for example, "webdir:x" and "42" give "webdir:x&amp;42". Otherwise
        /// ExternalSource is replaced by ConfigId, and the contacts are modified in place.
        /// </summary>
        protected void SetExternalSource(IEnumerable<Contact> contacts)
        {
            foreach (Contact contact in contacts)
            {
                contact.ExternalSource = ConfigId.Contains("webdir:") ? ConfigId + "&" + contact.ExternalSource : ConfigId;
            }
        }

        /// <summary>
        /// Builds a new CriterionCollection from the parameters' searchCapabilities on each call.
        /// </summary>
        public IEnumerable<Criterions> GetSupportedSearchCriterionTypes()
        {
            CriterionCollection crits = new CriterionCollection(_serviceParameters.searchCapabilities);
            return crits;
        }

        /// <summary>
        /// Same as the method above, but built from searchResultCapabilities.
        /// </summary>
        public IEnumerable<Criterions> GetSupportedSearchResultCriterionTypes()
        {
            CriterionCollection crits = new CriterionCollection(_serviceParameters.searchResultCapabilities);
            return crits;
        }

        #endregion

        public override string Id
        {
            get { return "MicrosoftOutlookProvider"; }
        }

        public override bool SupportsLookup
        {
            get { return true; }
        }

        /// <summary>
        /// Falls back to a fixed label only when no parameters were supplied.
        /// </summary>
        public override string Text
        {
            get
            {
                if (_serviceParameters != null)
                    return _serviceParameters.Name;
                return "Microsoft Outlook Directory";
            }
        }

        /// <summary>
        /// Requests a contact list, with concern to the given international number.
        /// </summary>
        /// <param name="internationalNumber">The international number.</param>
        /// <returns>
        /// A list of contacts or an empty list.
        /// </returns>
        public override IList<Contact> Lookup(string internationalNumber)
        {
            // A lookup is a Search with one PhoneNumber criterion, so it uses the suffix matching
            // there and returns an empty list when nothing matches.
            SearchCriterionCollection coll = new SearchCriterionCollection();
            coll.Add(Criterions.PhoneNumber, internationalNumber);
            return Search(coll);
        }

        public SQLiteDirectoryServiceParameters ServiceParameters
        {
            get { return _serviceParameters; }
        }

        #region properties for changing service parameters
        public event EventHandler<SQLiteDirectoryServiceCollectionEventArgs> ServiceChanged;

        /// <summary>
        /// Wraps the given parameters in SQLiteDirectoryServiceCollectionEventArgs for
        /// ServiceChanged handlers; with no subscribers it does nothing.
        /// </summary>
        public void OnServiceChanged(SQLiteDirectoryServiceParameters param)
        {
            if (ServiceChanged != null)
                ServiceChanged(this, new SQLiteDirectoryServiceCollectionEventArgs(param));
        }
        #endregion


        /// <summary>
        /// This is the same value that xml2Contact stores as each contact's ExternalSource, which
        /// ties results back to this directory.
        /// </summary>
        public override string ConfigId
        {
            get
            {
                return _serviceParameters.ExternalSource;
            }
        }

        public string DisplayName
        {
            get
            {
                return _serviceParameters.Name;
            }
        }

        public override Image Image
        {
            get
            {
                return _serviceParameters.Icon;
            }
        }

        /// <summary>
        /// Reads the direct children of the root contact element and matches their names
        /// case-insensitively. Scalar fields are URL-decoded, while commaddr sub-values are taken
        /// as written. Both street and address set Address, so whichever comes later wins, and
        /// unknown elements are ignored.
        /// </summary>
        private Contact xml2Contact(string xml)
        {
            Contact result = new Contact();
            result.ExternalSource = _serviceParameters.ExternalSource;

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlNodeList cList = doc.SelectNodes("contact/*");

            foreach (XmlNode n in cList)
            {
                switch (n.Name.ToLower())
                {
                    case "externalid":
                        result.ExternalId = System.Web.HttpUtility.UrlDecode(n.InnerText);
                        break;
                    case "firstname":
                        result.FirstName = System.Web.HttpUtility.UrlDecode(n.InnerText);
                        break;
                    case "lastname":
                        result.Name = System.Web.HttpUtility.UrlDecode(n.InnerText);
                        break;
                    case "street":
                        result.Address = System.Web.HttpUtility.UrlDecode(n.InnerText);
                        break;
                    case "address":
                        result.Address = System.Web.HttpUtility.UrlDecode(n.InnerText);
                        break;
                    case "city":
                        result.City = System.Web.HttpUtility.UrlDecode(n.InnerText);
                        break;
                    case "company":
                        result.Company = System.Web.HttpUtility.UrlDecode(n.InnerText);
                        break;
                    case "country":
                        result.Country = System.Web.HttpUtility.UrlDecode(n.InnerText);
                        break;
                    case "department":
                        result.Department = System.Web.HttpUtility.UrlDecode(n.InnerText);
                        break;
                    case "homepage":
                        result.HomePage = System.Web.HttpUtility.UrlDecode(n.InnerText);
                        break;
                    case "roomnumber":
                        result.RoomNumber = System.Web.HttpUtility.UrlDecode(n.InnerText);
                        break;
                    case "state":
                        result.State = System.Web.HttpUtility.UrlDecode(n.InnerText);
                        break;
                    case "zipcode":
                        result.ZipCode = System.Web.HttpUtility.UrlDecode(n.InnerText);
                        break;
                    case "commaddr":
                        if (n.HasChildNodes)
                        {
                            string sDescr = string.Empty;
                            string sUserval = string.Empty;
                            string sInterval = string.Empty;
                            string sFormat = string.Empty;
                            string sType = string.Empty;
                            // Each commaddr yields one CommAddr; any sub-element it lacks stays an
                            // empty string.
                            XmlNodeList dList = n.ChildNodes;
                            foreach (XmlNode d in dList)
                            {
                                switch (d.Name.ToLower())
                                {
                                    case "descr":
                                        sDescr = d.InnerText;
                                        break;
                                    case "uservalue":
                                        sUserval = d.InnerText;
                                        break;
                                    case "internationalvalue":
                                        sInterval = d.InnerText;
                                        break;
                                    case "format":
                                        sFormat = d.InnerText;
                                        break;
                                    case "type":
                                        // The descr text is the label for a type code not listed
                                        // below, so it takes effect only when descr comes before
                                        // type in the XML. For example, type 14 gives the Mobile
                                        // column name, while type 99 keeps the description.
                                        sType = sDescr;
                                        switch (d.InnerText)
                                        {
                                            case "10":
                                                sType = Siemens.OptiClient.DirectoryService.ColumnNames.GetColumnName(OptiClient.DirectoryService.Criterions.Work);       //Work
                                                break;
                                            case "11":
                                                sType = Siemens.OptiClient.DirectoryService.ColumnNames.GetColumnName(OptiClient.DirectoryService.Criterions.Home);       //Home
                                                break;
                                            case "12":
                                                sType = Siemens.OptiClient.DirectoryService.ColumnNames.GetColumnName(OptiClient.DirectoryService.Criterions.Fax);        //Fax
                                                break;
                                            case "13":
                                                sType = Siemens.OptiClient.DirectoryService.ColumnNames.GetColumnName(OptiClient.DirectoryService.Criterions.Custom1);     //Custom1
                                                break;
                                            case "14":
                                                sType = Siemens.OptiClient.DirectoryService.ColumnNames.GetColumnName(OptiClient.DirectoryService.Criterions.Mobile);     //Cellular
                                                break;
                                            case "15":
                                                sType = Siemens.OptiClient.DirectoryService.ColumnNames.GetColumnName(OptiClient.DirectoryService.Criterions.Custom2);    //Custom2
                                                break;
                                            case "16":
                                                sType = Siemens.OptiClient.DirectoryService.ColumnNames.GetColumnName(OptiClient.DirectoryService.Criterions.HomeFax);   //HomeFax
                                                break;
                                            case "17":
                                                sType = Siemens.OptiClient.DirectoryService.ColumnNames.GetColumnName(OptiClient.DirectoryService.Criterions.BusinessFax);   //BusinessFax
                                                break;
                                            case "18":
                                                sType = Siemens.OptiClient.DirectoryService.ColumnNames.GetColumnName(OptiClient.DirectoryService.Criterions.OtherFax);   //otherFax
                                                break;
                                            case "19":
                                                sType = Siemens.OptiClient.DirectoryService.ColumnNames.GetColumnName(OptiClient.DirectoryService.Criterions.Custom3);    //Custom3
                                                break;
                                            case "20":
                                                sType = Siemens.OptiClient.DirectoryService.ColumnNames.GetColumnName(OptiClient.DirectoryService.Criterions.Personal);   //Personal
                                                break;
                                            case "21":
                                                sType = Siemens.OptiClient.DirectoryService.ColumnNames.GetColumnName(OptiClient.DirectoryService.Criterions.MobileFax); //mobileFax
                                                break;
                                            case "22":
                                                sType = Siemens.OptiClient.DirectoryService.ColumnNames.GetColumnName(OptiClient.DirectoryService.Criterions.Email1);   //Email1
                                                break;
                                            case "23":
                                                sType = Siemens.OptiClient.DirectoryService.ColumnNames.GetColumnName(OptiClient.DirectoryService.Criterions.Custom1);   //Custom1
                                                break;
                                        }
                                        break;
                                }
                            }
                            result.AddCommAddr(new CommAddr(-1, -1, sType, sUserval, sInterval, sFormat));
                        }
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Puts escapeChar before each occurrence of charToEscape, so "a_b" becomes "a\_b" with '_'
        /// and '\\'; null or empty input gives an empty string. The matching escape '\\' clause in
        /// each LIKE makes the underscore literal.
        /// </summary>
        private string EscapeWildcard(string stringToEscape, char charToEscape, char escapeChar)
        {
            string retString = string.Empty;
            if (!string.IsNullOrEmpty(stringToEscape))
            {
                foreach (var c in stringToEscape.ToCharArray())
                {
                    if (c == charToEscape)
                        retString += escapeChar;
                    retString += c;
                }
            }
            return retString;
        }

        /// <summary>
        /// The uids of the rows as a quoted SQL list, e.g. "'a','b'".
        /// </summary>
        private string GetUidList(DataTable dt)
        {
            List<string> uids = new List<string>();
            foreach (DataRow drow in dt.Rows)
            {
                // Each uid is quote-escaped as well; the cast requires the uid column to hold
                // strings.
                uids.Add("'" + EscapeSqlLiteral((string)drow["uid"]) + "'");
            }
            return string.Join(",", uids.ToArray());
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal; for example,
        /// O'Neil becomes O''Neil. Null and empty input come back unchanged.
        /// </summary>
        private string EscapeSqlLiteral(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Writes under the "SQLDS" category; callers check Trace.Active first, so the formatting
        /// is skipped when tracing is off.
        /// </summary>
        private void TW(string format, params object[] args) {
            Siemens.Diagnostics.Trace.WriteLine(String.Format(format, args), "SQLDS");
        }
    }
}
