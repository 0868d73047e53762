/*
 * Searches a Notes address database through configured views and turns every row it gets back into
 * a Contact. Name and number queries choose a view name from configuration and run through
 * DoSearch, then PerformViewSearch. That path uses a static session shared by all instances, a
 * per-instance database and a per-instance cache of view folders, and it runs each search under a
 * static lock. Each returned field set is mapped onto a Contact by way of the attribute mapping.
 * The class also answers XML mapping requests by checking server, database and form against
 * configuration, and it supplies the stored password. DisposeSession releases the shared session,
 * while Dispose releases only this instance's folders and database.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Threading;
using System.Xml;

using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.DirectoryService;
using Siemens.Runtime;

using Dalvoro.LotusNotes.Directory;
using String = System.String;
using Siemens.OptiClient.Plugins;

namespace Siemens.OptiClient.NotesDirectory
{
    class NotesDirectoryService : DirectoryService.DirectoryService
    {
        #region Constructor
        public NotesDirectoryService(NotesDirectoryProvider dir, paramNotesDirectory param)
            : base(dir, "NotesDirectoryService", "NotesDirectoryService", true)
        {
            // The parameters must be stored before the next line, because the directory is
            // registered with the ConfigId and DisplayName that those parameters supply.
            _paramNotes = param;
            AddDirectory(_paramNotes.GetDirectoryServiceInfo().ConfigId, _paramNotes.GetDirectoryServiceInfo().DisplayName);

            // The provider is used later for the session parameters, for the password and for
            // reporting every search and session exception.
            _provider = dir;

            // Builds the list of field names each view search asks for. It holds one entry per
            // distinct mapped name among the displayable criteria.
            List<string> requiredFields = new List<string>();
            foreach (Criterions criterion in CriterionCollection.Displayable)
            {
                string value;
                if (_paramNotes.AttributeMapping.TryGetValue(criterion, out value))
                {
                    // Only the text before the first "|" is used as the field name, so a mapping
                    // of "Phone|Ext" asks for "Phone". CreateContactFromSearchResult cuts the
                    // mapping the same way, so its lookups match the fields requested here.
                    if (value.Contains("|"))
                        value = value.Substring(0, value.IndexOf("|"));

                    // Two criteria mapped to the same field name add that name only once.
                    if (!requiredFields.Contains(value))
                        requiredFields.Add(value);
                }
            }

            _requiredFields = requiredFields.ToArray();
            IsLicensed = true;
        }
        #endregion Constructor

        #region Dispose
        /// <summary>
        /// View folders are disposed before the database they were opened from. The static session
        /// is not touched here and is released only through DisposeSession.
        /// </summary>
        protected override void Dispose(bool calledFromCode)
        {
            foreach (KeyValuePair<string, ViewFolder> kp in _viewFolderList)
            {
                if (kp.Value != null)
                    kp.Value.Dispose();
            }
            // The dictionary is cleared so that no disposed folder stays in the cache.
            _viewFolderList.Clear();

            if (_database != null)
            {
                _database.Dispose();
                _database = null;
            }

            base.Dispose(calledFromCode);
        }
        #endregion Dispose

        #region DirectoryService
        public override string ConfigId
        {
            // A configuration named "Main" gives "LN-Main". SetExternalSource stamps this value on
            // every returned contact.
            get { return string.Format("LN-{0}", _paramNotes.ConfigurationName); }
        }

        public String DisplayName
        {
            get { return _paramNotes.ConfigurationName; }
        }

        public override System.Drawing.Image Image
        {
            get { return ImageResource.GetImage("notes.png"); }
        }

        public bool SupportsContactUI
        {
            get { return false; }
        }

        public System.Collections.Generic.IEnumerable<Criterions> GetSupportedSearchCriterionTypes()
        {
            // Name, first name and full name are always offered; number search is added only when
            // a number view is configured.
            CriterionCollection types = new CriterionCollection(new Criterions[] { Criterions.FullName, Criterions.FirstName, Criterions.Name });

            if (SupportsLookup)
                types.Add(Criterions.SearchNumber);

            return types;
        }

        /// <summary>
        /// Overwrites the "LotusNotes" source that CreateContactFromSearchResult set. With ConfigId
        /// "LN-Main" the source becomes "LN-Main". Only when the configuration name contains
        /// "webdir:" is the old source kept after "&amp;", for example
        /// "LN-webdir:x&amp;LotusNotes".
        /// </summary>
        protected void SetExternalSource(IEnumerable<Contact> contacts)
        {
            foreach (Contact contact in contacts)
            {
                contact.ExternalSource = (ConfigId.Contains("webdir:") ? ConfigId + "&" + contact.ExternalSource : ConfigId);
            }
        }

        public System.Collections.Generic.IEnumerable<Criterions> GetSupportedSearchResultCriterionTypes()
        {
            // Only criteria that are both displayable and present in the attribute mapping are
            // reported as result fields.
            return CriterionCollection.Displayable.Intersection(new CriterionCollection(_paramNotes.AttributeMapping));
        }

        public bool SupportsSearch
        {
            // True when either the view alias or the view name for name resolution is set.
            // GetViewNameFromConfig prefers the alias when both are set.
            get
            {
                T.W("SupportsSearch");

                if (string.IsNullOrEmpty(_paramNotes.ViewAliasNameResolution) && string.IsNullOrEmpty(_paramNotes.ViewNameNameResolution))
                    return (false);
                else
                    return (true);
            }
        }

        public override IList<Contact> Search(SearchCriterionCollection searchCriteria)
        {
            T.W(String.Format("Search: searchCriteria <{0}> ", searchCriteria));
            List<Contact> result = new List<Contact>();
            // A criterion counts as given only if its key is present and its value is neither null
            // nor empty.
            bool existFullName = false;
            if (searchCriteria.ContainsKey(Criterions.FullName))
            {
                if (!string.IsNullOrEmpty(searchCriteria[Criterions.FullName]))
                    existFullName = true;
            }
            bool existFirstName = false;
            if (searchCriteria.ContainsKey(Criterions.FirstName))
            {
                if (!string.IsNullOrEmpty(searchCriteria[Criterions.FirstName]))
                    existFirstName = true;
            }
            bool existLastName = false;
            if (searchCriteria.ContainsKey(Criterions.Name))
            {
                if (!string.IsNullOrEmpty(searchCriteria[Criterions.Name]))
                    existLastName = true;
            }
            // Only one name search runs. Full name wins; otherwise first and last name are joined
            // with a space, so "X" and "Y" give "X Y"; otherwise whichever single name is given is
            // used. With no name at all, no name search runs.
            string searchString = null;
            if (existFullName)
            {
                searchString = searchCriteria[Criterions.FullName];
            }
            else if (existFirstName && existLastName)
            {
                searchString = searchCriteria[Criterions.FirstName] + " " + searchCriteria[Criterions.Name];
            }
            else if (existLastName)
            {
                searchString = searchCriteria[Criterions.Name];
            }
            else if (existFirstName)
            {
                searchString = searchCriteria[Criterions.FirstName];
            }

            if (searchString != null)
                result.AddRange(DoSearch(searchString, SearchStrategyType.View, SearchTermType.Name));

            // The number search runs in addition to the name search, and its contacts are appended
            // after the name hits.
            if (SupportsLookup)
            {
                if (searchCriteria.ContainsKey(Criterions.SearchNumber))
                {
                    if (!string.IsNullOrEmpty(searchCriteria[Criterions.SearchNumber]))
                    {
                        // The voice connection service turns the entered number into international
                        // form. The leading "+" is then dropped before it is used as the view key.
                        string number = Siemens.OptiClient.Base.ConnectionServiceManager.GetConnectionService(MediaTypes.Voice).ToInternational("tel", searchCriteria[Criterions.SearchNumber]);

                        // #Quickfix Lookup/Search darf keine '+' zeichen beinhalten
                        if (number.StartsWith("+"))
                            number = number.Substring(1);

                        result.AddRange(DoSearch(number, SearchStrategyType.View, SearchTermType.Number));
                    }
                }
            }
            SetExternalSource(result);
            return result;
        }

        /// <summary>
        /// Same name rules as Search, with two extra cases checked first: a MainPhone criterion and
        /// an Or operation.
        /// </summary>
        protected override IList<Contact> SearchOnDirectory(SearchCriteria searchCriteria, Siemens.OptiClient.DirectoryService.Directory directory)
        {
            T.W(String.Format("Search: searchCriteria <{0}> ", searchCriteria));
            List<Contact> result = new List<Contact>();
            bool existFullName = false;
            if (searchCriteria.ContainsKey(Criterions.FullName))
            {
                if (!string.IsNullOrEmpty(searchCriteria[Criterions.FullName]))
                    existFullName = true;
            }
            bool existFirstName = false;
            if (searchCriteria.ContainsKey(Criterions.FirstName))
            {
                if (!string.IsNullOrEmpty(searchCriteria[Criterions.FirstName]))
                    existFirstName = true;
            }
            bool existLastName = false;
            if (searchCriteria.ContainsKey(Criterions.Name))
            {
                if (!string.IsNullOrEmpty(searchCriteria[Criterions.Name]))
                    existLastName = true;
            }
            string searchString = null;

            // The MainPhone value is searched unchanged, with no international conversion or "+"
            // removal. Because this branch does not return, any name criteria are then searched as
            // well and their hits are appended.
            if (searchCriteria.ContainsKey(Criterions.MainPhone))
            {
                string number = searchCriteria[Criterions.MainPhone];
                result.AddRange(DoSearch(number, SearchStrategyType.View, SearchTermType.Number));
            }
            else if (searchCriteria.Operation == Operation.Or)
            {
                // search first name and last name separately; both go to the one name view, so
                // a term given for both is searched once
                searchString = searchCriteria[Criterions.FirstName];
                // For an Or request, first name and last name each become a separate name-view
                // search instead of one combined string. This branch returns before the
                // combined-name logic below.
                result.AddRange(DoSearch(searchString, SearchStrategyType.View, SearchTermType.Name));
                // When both criteria hold the same text, the second search would return the same
                // rows, so it is skipped.
                if (searchCriteria[Criterions.Name] != searchString)
                {
                    searchString = searchCriteria[Criterions.Name];
                    result.AddRange(DoSearch(searchString, SearchStrategyType.View, SearchTermType.Name));
                }
                SetExternalSource(result);
                return result;
            }

            if (existFullName)
            {
                searchString = searchCriteria[Criterions.FullName];
            }
            else if (existFirstName && existLastName)
            {
                searchString = searchCriteria[Criterions.FirstName] + " " + searchCriteria[Criterions.Name];
            }
            else if (existLastName)
            {
                searchString = searchCriteria[Criterions.Name];
            }
            else if (existFirstName)
            {
                searchString = searchCriteria[Criterions.FirstName];
            }

            if (searchString != null)
                result.AddRange(DoSearch(searchString, SearchStrategyType.View, SearchTermType.Name));

            SetExternalSource(result);
            return result;
        }

        //ASC #34316 - Search by contactfilter from other plugin - not implemented in Notesdir. plugin
        public override Siemens.OptiClient.Base.Contacts.Contact[] Search(Siemens.OptiClient.Base.Contacts.Contact contactFilter)
        {
            return null;
        }

        /// <summary>
        /// True when either the view alias or the view name for number resolution is set, which is
        /// the same rule SupportsSearch applies to name views.
        /// </summary>
        public override bool SupportsLookup
        {
            get
            {
                T.W("SupportsLookup");

                if (string.IsNullOrEmpty(_paramNotes.ViewAliasNumberResolution) && string.IsNullOrEmpty(_paramNotes.ViewNameNumberResolution))
                    return (false);
                else
                    return (true);
            }
        }

        /// <summary>
        /// Searches the number view with the "+" removed, then keeps only contacts that have a
        /// communication address whose international value equals the original argument. For
        /// "+4989123" the view is searched with "4989123", and a contact is kept only if one of its
        /// addresses has the international value "+4989123".
        /// </summary>
        public override IList<Contact> Lookup(string internationalNumber)
        {
            T.W(string.Format("Lookup: internationalNumber <{0}> ", internationalNumber));
            // #Quickfix Lookup/Search darf keine '+' zeichen beinhalten
            string searchNumber = internationalNumber;
            if (internationalNumber.StartsWith("+"))
                searchNumber = internationalNumber.Substring(1);

            IList<Siemens.OptiClient.Base.Contacts.Contact> listContacts = DoSearch(searchNumber, SearchStrategyType.View, SearchTermType.Number);
            List<Contact> result = new List<Contact>();

            //Suche auf anderen Ausdruck und merken welcher Kontakt den gesuchten Ausdruck enthält.
            foreach (Contact con in listContacts)
            {
                foreach (CommAddr com in con.CommAddrs)
                {
                    if (com.InternationalValue == internationalNumber)
                    {
                        result.Add(con);
                        // One matching address is enough, so the contact is added once and the
                        // remaining addresses are skipped.
                        break;
                    }
                }
            }
            SetExternalSource(result);
            return result;
        }
        #endregion DirectoryService

        #region IMappingService

        /// <summary>
        /// Accepts a request only when the root element's Type child has exactly the text "NOTES".
        /// The comparison is case-sensitive.
        /// </summary>
        public bool SupportsMapping(string xml)
        {
            T.W(string.Format("SupportsMapping: xml <{0}> ", xml));

            try
            {
                XmlDocument xmldoc = new XmlDocument();
                // With no resolver set, external entities and DTDs named in the request are not
                // fetched while parsing.
                xmldoc.XmlResolver = null;
                xmldoc.LoadXml(xml);
                XmlNode root = xmldoc.DocumentElement;



                // Only the root element of the document is checked. If it has no <Type> element, an
                // ArgumentException is thrown; it is not caught here, since only XmlException is
                // caught. Malformed XML is logged and returns false.
                if (root["Type"] != null)
                {
                    if ("NOTES" == root["Type"].InnerText)
                        return (true);
                }
                else
                    throw new ArgumentException("No valid mapping request - <Type> not found");
            }
            

            catch (XmlException ex)
            {
                T.W("Data is not valid XML: " + ex.Message);
            }
            return false;
        }

        public string Mapping(string xmlMappingRequest)
        {
            T.W(string.Format("Mapping: xmlMappingRequest <{0}> ", xmlMappingRequest));
            // If an element is missing, or the XML fails to parse, its value stays empty. An empty
            // value then fails the comparisons below unless the configured value is empty too.
            string server = "";
            string databaseFileName = "";
            string formName = "";

            #region Format
            //<MappingRequest>
            //  <ServerName>server1</ServerName>
            //  <DatabaseFileName>subfolder/names.nsf</DatabaseFileName>
            //  <FormName>Person</FormName>
            //</MappingRequest>
            #endregion Format

            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.LoadXml(xmlMappingRequest);
                
                // Only direct children of the root element are read. When an element name repeats,
                // the last occurrence wins.
                XmlNodeList nodes = xmldoc.DocumentElement.ChildNodes;
                foreach (XmlNode node in nodes)
                {
                    if (node.Name == "ServerName")
                    {
                        // This node is the Server-Node itself
                        server = node.InnerText;
                    }
                    else if (node.Name == "DatabaseFileName")
                    {
                        databaseFileName = node.InnerText;
                    }
                    else if (node.Name == "FormName")
                    {
                        formName = node.InnerText;
                    }
                }
            }
            catch (XmlException ex)
            {
                T.W("Data is not valid XML: " + ex.Message);
            }

            // If the databaseFileName and formName are not the same as sent in the XML then return nothing.
            if (_paramNotes.UseServerDatabase)
            {
                // get the configured server names
                char[] charSeparators = { ',' };
                List<string> serverList;
                serverList = new List<string>();
                string additionalNames = _paramNotes.AdditionalServerList;
                if (additionalNames != null)
                {
                    string[] tokens;
                    // AdditionalServerList is split on commas, and empty entries are dropped.
                    // Entries are not trimmed, so "a, b" yields "a" and " b".
                    tokens = additionalNames.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
                    serverList.AddRange(tokens);
                }
                // The main server is always added, so the list holds at least one name even when
                // no additional servers are configured.
                serverList.Add(_paramNotes.ServerName);
                // to avoid errors because of different cases
                serverList = serverList.ConvertAll<string>(s => s.ToLowerInvariant());

                // All three comparisons ignore case. For example, "Names.NSF" in the request
                // matches a configured "names.nsf". Any mismatch yields null instead of mapping
                // XML.
                if (!serverList.Contains(server.ToLowerInvariant()) ||
                    _paramNotes.DatabaseName.ToLowerInvariant() != databaseFileName.ToLowerInvariant() ||
                    GetFormNameFromConfig().ToLowerInvariant() != formName.ToLowerInvariant())
                {
                    return (null);
                }
            }
            else
            {
                if (_paramNotes.DatabaseName.ToLowerInvariant() != databaseFileName.ToLowerInvariant() ||
                    GetFormNameFromConfig().ToLowerInvariant() != formName.ToLowerInvariant())
                {
                    return (null);
                }
            }

            return (CreateMappingXml());
        }
        #endregion IMappingService

        #region IAuthenticationService
        public bool SupportsPassword
        {
            get
            {
                T.W("SupportsPassword");
                return (true);
            }
        }

        /// <summary>
        /// The password is decrypted when strong passwords are enabled; otherwise it is decoded
        /// from Base64.
        /// </summary>
        public string Password
        {
            get
            {
                T.W("Password");
                if (_provider.Parameters.UseStrongPassword)
                    return LotusNotesPasswordEncryptor.DecryptLotusNotesPassword(_provider.Parameters.Password);
                else
                    return Siemens.Runtime.Convert.FromBase64(_provider.Parameters.Password);
            }
        }
        #endregion IAuthenticationService

        #region PluginService
        /// <summary>
        /// Clears the shared session under the same lock that searches use, so it is not disposed
        /// while a search holds the lock. The next GetSession call opens a new session.
        /// </summary>
        internal static void DisposeSession()
        {
            T.W("DisposeSession");
            lock (_sessionLock)
            {
                if (_session != null)
                {
                    _session.Dispose();
                    _session = null;
                }
            }
        }
        #endregion PluginService

        #region Private Methods
        /// <summary>
        /// Writes one element per mapping entry, named after the criterion. The full configured
        /// value is written, including any text after "|". A single FullName entry mapped to
        /// "FullName" produces
        /// "&lt;MappingInfo&gt;&lt;FullName&gt;FullName&lt;/FullName&gt;&lt;/MappingInfo&gt;".
        /// </summary>
        private string CreateMappingXml()
        {
            T.W("CreateMappingXml");
            String result = @"<MappingInfo>";

            // Filling M-Table and mapping
            foreach (KeyValuePair<Criterions, String> item in _paramNotes.AttributeMapping)
            {   // first an open tag
                result += "<" + item.Key + ">";
                result += item.Value;
                // ende tag
                result += "</" + item.Key + ">";
            }
            result += @"</MappingInfo>";

            T.W(string.Format("CreateMappingXml returns: xml <{0}> ", result));
            return (result);
        }

        /// <summary>
        /// Resolves the view for the term type, runs the view search and turns each returned field
        /// set into one Contact, keeping the order of the rows.
        /// </summary>
        private IList<Contact> DoSearch(string searchKey, SearchStrategyType strategyType, SearchTermType termType)
        {
            T.W(string.Format("DoSearch: searchKey <{0}> strategyType <{1}> termType <{2}>", searchKey, strategyType, termType));
            NameValueCollection[] searchResult = null;

            List<Contact> result = new List<Contact>();
            if (strategyType == SearchStrategyType.View)
            {
                string viewName = GetViewNameFromConfig(termType);

                // When no view is configured for this term type, the result is an empty list and
                // the session is never opened.
                if (string.IsNullOrEmpty(viewName))
                {
                    // no view name found, so return an empty result
                    return (result);
                }
                searchResult = PerformViewSearch(searchKey, viewName);
            }
            if (strategyType == SearchStrategyType.Database)
            {
                throw new NotImplementedException("Database search not implemented yet");
            }

            // Write number of found entries to log file
            if (searchResult != null)
            {
                T.W(string.Format("DoSearch<{0}>: Results found <{1}>", searchKey, searchResult.Length));
            }

            // PerformViewSearch returns an empty array rather than null on failure, so in that
            // case the loop simply adds nothing.
            if (searchResult != null)
            {
                foreach (NameValueCollection nvc in searchResult)
                {
                    Contact crntContact = CreateContactFromSearchResult(nvc);
                    result.Add(crntContact);
                }
            }
            return (result);

        }

        enum SearchStrategyType { View, Database };
        enum SearchTermType { Number, Name };

        /// <summary>
        /// The alias is preferred over the view name. If both are empty, the empty or null value is
        /// returned, and DoSearch treats that as "no view".
        /// </summary>
        private string GetViewNameFromConfig(SearchTermType termType)
        {
            T.W(string.Format("GetViewNameFromConfig: termType <{0}>", termType));
            string viewName;
            switch (termType)
            {
                case SearchTermType.Name:
                    if (!string.IsNullOrEmpty(_paramNotes.ViewAliasNameResolution))
                        viewName = _paramNotes.ViewAliasNameResolution;
                    else
                        viewName = _paramNotes.ViewNameNameResolution;
                    break;
                case SearchTermType.Number:
                    if (!string.IsNullOrEmpty(_paramNotes.ViewAliasNumberResolution))
                        viewName = _paramNotes.ViewAliasNumberResolution;
                    else
                        viewName = _paramNotes.ViewNameNumberResolution;
                    break;
                default:
                    throw new System.ArgumentException("unknown SearchTermType", "termType");
            }
            T.W(string.Format("GetViewNameFromConfig returns: viewName <{0}> ", viewName));
            return (viewName);
        }

        /// <summary>
        /// Same preference as for views: a non-empty form alias wins over the form name. Mapping
        /// compares the result case-insensitively.
        /// </summary>
        private string GetFormNameFromConfig()
        {
            T.W("GetFormNameFromConfig");
            string formName;
            if (!String.IsNullOrEmpty(_paramNotes.FormAlias))
                formName = _paramNotes.FormAlias;
            else
                formName = _paramNotes.FormName;
            T.W(string.Format("GetFormNameFromConfig returns: formName <{0}> ", formName));
            return (formName);
        }
        #endregion Private Methods

        public override String Id
        {
            get { return "LotusNotesDirectoryProvider"; }
        }
        public override String Text
        {
            get { return "Lotus Notes Directory"; }
        }

        /// <summary>
        /// Builds a Contact from one row of search results, keyed by field name. Each displayable
        /// criterion that has a non-empty mapping is read with the same "|" truncation used for
        /// _requiredFields. Criteria whose field is missing or empty in the row are skipped.
        /// </summary>
        Contact CreateContactFromSearchResult(NameValueCollection searchResult)
        {
            T.W("CreateContactFromSearchResult");
            Contact con = new Contact();
            con.ExternalSource = "LotusNotes";
            // The document's note id tells two people of one search apart.
            con.ExternalId = searchResult["NoteID"];

            // map all display allowed fields
            foreach (Criterions criterion in CriterionCollection.Displayable)
            {
                string tag;
                if (!_paramNotes.AttributeMapping.TryGetValue(criterion, out tag) || (string.IsNullOrEmpty(tag)))
                    continue;

                if (tag.Contains("|"))
                    tag = tag.Substring(0, tag.IndexOf("|"));

                string value = searchResult[tag];

                if (string.IsNullOrEmpty(value))
                    continue;

                switch (criterion)
                {
                    case Criterions.FullName:
                        {
                            // The full name is split into first name and last name. Name and
                            // FirstName criteria write the same properties, so whichever criterion
                            // comes later in the Displayable order has the final value.
                            ContactHelper.ExtractNameParts(value, out string firstName, out string name);
                            con.FirstName = firstName;
                            con.Name = name;
                            break;
                        }
                    case Criterions.Name:
                        {
                            con.Name = value;                            
                        }
                        break;
                    case Criterions.FirstName:
                        {
                            con.FirstName = value;
                            break;
                        }
                    case Criterions.City:
                        {
                            con.City = value;
                            break;
                        }
                    case Criterions.Zip:
                        {
                            con.ZipCode = value;
                            break;
                        }
                    case Criterions.Street:
                        {
                            con.Address = value;
                            break;
                        }
                    case Criterions.State:
                        {
                            con.State = value;
                            break;
                        }
                    case Criterions.Country:
                        {
                            con.Country = value;
                            break;
                        }
                    case Criterions.Company:
                        {
                            con.Company = value;
                            break;
                        }
                    case Criterions.Department:
                        {
                            con.Department = value;
                            break;
                        }
                    case Criterions.Notice:
                        {
                            con.Notice = value;
                            break;
                        }
                    case Criterions.RoomNumber:
                        {
                            con.RoomNumber = value;
                            break;
                        }
                    case Criterions.Homepage:
                        {
                            con.HomePage = value;
                            break;
                        }
                    case Criterions.MainPhone:
                    case Criterions.OtherPhone:
                    case Criterions.Fax:
                    case Criterions.Home:
                    case Criterions.OfficeFax:
                    case Criterions.OfficePhone:
                    case Criterions.HomeFax:
                    case Criterions.Mobile:
                    case Criterions.Pager:
                    case Criterions.ISDN:
                    case Criterions.Telex:
                    case Criterions.Other:
                    case Criterions.CallbackPhone:
                    case Criterions.CarPhone:
                    case Criterions.AssistantPhone:
                        {
                            // Every phone-type criterion becomes a phone-number communication
                            // address, and the column name derived from the criterion tells the
                            // addresses apart. Lookup later compares the InternationalValue of
                            // these addresses with the searched number.
                            con.AddCommAddr(new CommAddr(-1, -1, ColumnNames.GetColumnName(criterion), value, string.Empty, CommAddr.PredefinedFormats.PhoneNumber));
                            break;
                        }
                    case Criterions.Email:
                        {
                            // For e-mail, the value is passed in both string positions, with mail
                            // format.
                            con.AddCommAddr(new CommAddr(-1, -1, ColumnNames.GetColumnName(criterion), value, value, CommAddr.PredefinedFormats.Mail));
                            break;
                        }
                    default:
                        {

                            break;
                        }
                }
            }
            T.W(string.Format("CreateContactFromSearchResult: Created contact for FullName <{0}> ", con.FullName));
            return con;
        }

        /// <summary>
        /// perform a view search
        /// </summary>
        /// <param name="searchKey">search string</param>
        /// <param name="viewName">view to search in</param>
        /// <returns>search result</returns>
        /// <remarks>
        /// Only one search can be processed at the same time.
        /// This is done by locking the Lotus Notes session.
        /// </remarks>
        NameValueCollection[] PerformViewSearch(string searchKey, string viewName)
        {
            // When no session can be opened, no search runs and an empty array is returned. Every
            // exception from the search is reported to the provider, logged, and likewise turned
            // into an empty array.
            T.W(string.Format("PerformViewSearch: searchKey <{0}> viewName <{1}> ", searchKey, viewName));
            // The session is fetched before taking the lock. GetSession takes the same lock only
            // when it has to create the session.
            Session session = GetSession();
            if (session != null)
            {
                try
                {
                    // The static lock serialises searches across all instances. Opening the
                    // database and view folder inside GetViewFolder also happens under it.
                    lock (_sessionLock)
                    {
                        T.W(string.Format("PerformViewSearch<{0}> <{1}>: in lock before search", searchKey, viewName));
                        return GetViewFolder(viewName).Search(searchKey, _requiredFields);
                    }
                }
                catch (GetDatabaseNotesException nEx)
                {
                    _provider.ReportServiceException(nEx, this);
                    T.W(string.Format("PerformViewSearch: GetDatabaseNotesException code <{0}> message <{1}> databasePath<{2}> dominoServer<{3}>", nEx.LnStatus, nEx.Message, nEx.DatabasePath, nEx.DominoServer));
                }
                catch (GetViewFolderNotesException nEx)
                {
                    _provider.ReportServiceException(nEx, this);
                    T.W(string.Format("PerformViewSearch: GetViewFolderNotesException code <{0}> message <{1}> view<{2}>", nEx.LnStatus, nEx.Message, nEx.ViewName));
                }
                catch (NotesException nEx)
                {
                    _provider.ReportServiceException(nEx, this);
                    T.W(string.Format("PerformViewSearch: NotesException code <{0}> message <{1}>", nEx.LnStatus, nEx.Message));
                }
                catch (Exception ex)
                {
                    _provider.ReportServiceException(ex, this);
                    T.W(string.Format("PerformViewSearch: Exception message <{0}>", ex.Message));
                }
            }

            return new NameValueCollection[0];
        }

        /// <summary>
        /// get the active Lotus Notes session
        /// </summary>
        /// <returns>Lotus Notes Session</returns>
        Session GetSession()
        {
            T.W(string.Format("GetSession: provider <{0}> ", _provider));
            // Double-checked creation: the field is tested again inside the lock, so two
            // concurrent callers cannot both open a session.
            if (_session == null)
            {
                lock (_sessionLock)
                {
                    if (_session == null)
                    {
                        try
                        {
                            NotesDirectoryParameters nParams = (NotesDirectoryParameters)_provider.Parameter;

                            // A custom ini path is passed only when configured; otherwise the
                            // session is created with null.
                            var session = nParams.UseCustomNotesIniPath
                                ? new Session(nParams.NotesIniPath)
                                : new Session(null);

                            // The barrier keeps the fully built session from being published to
                            // the static field before its construction finishes, because other
                            // threads read the field without the lock.
                            Thread.MemoryBarrier();
                            _session = session;
                        }
                        catch (NotesException ex)
                        {
                            T.W(string.Format("GetSession: NotesException code <{0}> message <{1}>", ex.LnStatus, ex.Message));
                            _provider.ReportServiceException(ex, this);
                        }
                        catch (Exception ex)
                        {
                            T.W("GetSession: Exception while opening session: " + ex.Message);
                            _provider.ReportServiceException(ex, this);
                        }
                    }
                }
            }
            return _session;
        }

        /// <summary>
        /// get the Lotus Notes database
        /// </summary>
        /// <returns>database</returns>
        Database GetDatabase()
        {
            T.W(string.Format("GetDatabase: server<{0}> database<{1}>", (_paramNotes.UseServerDatabase ? _paramNotes.ServerName : "local"), _paramNotes.DatabaseName));
            // The database is opened once per instance and reused. The server name is passed only
            // for server databases; a local database gets null.
            if (_database == null)
                _database = Database.GetDatabase(_paramNotes.DatabaseName, (_paramNotes.UseServerDatabase ? _paramNotes.ServerName : null));
            return _database;
        }

        /// <summary>
        /// get a view folder for searching
        /// </summary>
        /// <param name="viewName">view name</param>
        /// <returns>view folder</returns>
        ViewFolder GetViewFolder(string viewName)
        {
            T.W(string.Format("GetViewFolder: viewName <{0}> ", viewName));
            ViewFolder viewFolder;
            // A view folder is opened once per view name and cached. A cached null entry is
            // treated as missing and opened again.
            if (!_viewFolderList.TryGetValue(viewName, out viewFolder) || viewFolder == null)
            {
                viewFolder = GetDatabase().GetViewFolder(viewName);
                _viewFolderList[viewName] = viewFolder;
            }
            return viewFolder;
        }

        #region Private Field

        /// <summary>
        /// Static, so every instance shares one session. It is created lazily by GetSession and
        /// cleared only by DisposeSession.
        /// </summary>
        private static Session _session;
        /// <summary>
        /// Distinct field names derived from the attribute mapping in the constructor; every view
        /// search requests them.
        /// </summary>
        private readonly string[] _requiredFields;
        /// <summary>
        /// Static lock that guards session creation, session disposal and every view search.
        /// </summary>
        private static readonly object _sessionLock = new object();
        /// <summary>
        /// Cache of view folders keyed by view name. Dispose disposes the folders and clears the
        /// cache.
        /// </summary>
        private readonly Dictionary<string, ViewFolder> _viewFolderList = new Dictionary<string, ViewFolder>();
        private readonly paramNotesDirectory _paramNotes;
        private readonly NotesDirectoryProvider _provider;
        /// <summary>
        /// Opened lazily by GetDatabase and released in Dispose.
        /// </summary>
        private Database _database;

        #endregion
    }
}
