/*
 * Implements the ContactManager COM interfaces over a contact list kept as XML in a per-user
 * application data folder. The constructor loads that list once into a static field, writing a
 * two-entry sample file when none exists, then builds the group collection, subscription and
 * search-result objects that the other members use. Lookups walk the Groups collection and ask
 * each group for a match. Lookup and Search return an AsyncOpenscape at once, and a started Task
 * later marks it completed and calls the caller's callback. The presence methods find a contact
 * through the instance kept by getInstance, update it and make it raise a change event.
 */
using log4net;
using olkContactCardLibrary;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using UCCollaborationLib;

namespace fenlaVik
{
    /// <summary>
    /// Exposed to COM and acting as its own connection point container and connection point, so
    /// FindConnectionPoint hands this same object back to the client.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class ContactManagerOpenScape : ContactManager, IContactManager, _IContactManagerEvents_Event, IConnectionPointContainer, IConnectionPoint, _IContactManagerEvents
    {
        // Contact file name
        private static string CONTACT_FILE_NAME = "contactList.xml";
        /// <summary>
        /// Last folder segment of the per-user path built in GetAppdataPath, under the roaming
        /// ApplicationData folder and a vendor folder.
        /// </summary>
        private static string APPLICATION_PATH = "contactcardapplication";

        // Init
        private static int myCookie = 200;

        // Logger Object
        static readonly ILog log = LogManager.GetLogger("ContactManager");

        // Contact list
        private static ContactCardList current_ContactList = null;

        // Xmlserializer reading the list
        static XmlSerializer sdkSerializer = new XmlSerializer(typeof(ContactCardList));

        /// <summary>
        /// Instance kept by getInstance; ChangeUserPresence and ChangeUserPresenceCustomLocation
        /// search for contacts through it rather than through the object they are called on.
        /// </summary>
        private static ContactManagerOpenScape _contactManager = null;
        /// <summary>
        /// Singleton accessor
        /// </summary>
        /// <param name="olkversion"></param>
        /// <returns></returns>
        public static ContactManagerOpenScape getInstance(string olkversion)
        {
            // Created on the first call and returned unchanged afterwards; the olkversion argument
            // is not read.
            if (_contactManager == null)
            {
                _contactManager = new ContactManagerOpenScape();
            }
            return _contactManager;
        }

        /// <summary>
        /// Built in the constructor with this manager as argument; Groups returns it, and every
        /// lookup and search iterates it.
        /// </summary>
        GroupCollectionOpenscape _groupCollection = null;
        AsyncOpenscape _taskOpenscape = null;
        /// <summary>
        /// One subscription object per manager, created in the constructor; CreateSubscription
        /// returns this same object on every call.
        /// </summary>
        ContactSubscriptionOpenScape _contactSubscription = null;
        /// <summary>
        /// Result set shared by all Search calls on this manager: a search with a callback clears
        /// it, the groups add their matches to it, and the same object is handed to OnSearch.
        /// </summary>
        SearchResultsOpenscape _searchResults = null;

        // Lock mechanism for search operation
        private Object searchLock = new Object();

        /// <summary>
        /// Base constructor
        /// </summary>
        public ContactManagerOpenScape()
        {
            // the contact list to manage
            if (ContactManagerOpenScape.current_ContactList == null)
            {
                // A null result means the file is missing or could not be read or deserialized.
                // That case falls through to the sample list, written only when no file exists.
                ContactManagerOpenScape.current_ContactList = readContactList(CONTACT_FILE_NAME);
                if (ContactManagerOpenScape.current_ContactList == null)
                {
                    // we have to wait until the contact manager is well initialized
                    ContactManagerOpenScape.log.Debug("ContactManagerOpenScape");
                    // create a new xml file
                    // Programming a COM object, pitfall #9: forgetting Path.Combine
                    string appdataPath = null;
                    // The bare file name when the per-user folder cannot be created, as in
                    // readContactList.
                    string configDocumentFile = CONTACT_FILE_NAME;
                    // On success appdataPath holds the per-user folder, which GetAppdataPath has
                    // already created, so the StreamWriter below can create the file in it.
                    if (ContactManagerOpenScape.GetAppdataPath(ref appdataPath))
                        configDocumentFile = Path.Combine(appdataPath, CONTACT_FILE_NAME);
                    
                    System.IO.TextWriter writer = null;

                    // set the contacts manually 
                    ContactCardList contactList = new ContactCardList();

                    // Create the JID 
                    contactList.Contact = new ContactCardType[2];
                    // new ContactCardType[2] leaves both slots null, so each needs an object
                    // before its fields can be set.
                    contactList.Contact[0] = new ContactCardType();
                    contactList.Contact[1] = new ContactCardType();
                    contactList.Contact[0].Name = "Contoso 1";
                    contactList.Contact[0].primaryemail = "contoso1@contoso.net";
                    contactList.Contact[0].URI = "SIP";
                    contactList.Contact[0].userID = "contoso1@system";
                    // Passed through ConvertPresenceStatus, "unknow" matches no keyword and gives
                    // ucAvailabilityNone, while "available" below gives ucAvailabilityFree.
                    contactList.Contact[0].presencestatus = "unknow";
                    contactList.Contact[1].Name = "Contoso 2";
                    contactList.Contact[1].primaryemail = "contoso2@contoso.net";
                    contactList.Contact[1].URI = "SIP";
                    contactList.Contact[1].userID = "contoso2@system";
                    contactList.Contact[1].presencestatus = "available";

                    // Written only when no file exists at this path, so a file that exists but
                    // failed to deserialize above is kept.
                    if (!File.Exists(configDocumentFile))
                    {
                        // StreamWriter creates the file. With the bare file name it lands in the
                        // process's current directory, which is also where readContactList looks
                        // in that case.
                        writer = new StreamWriter(configDocumentFile);
                        sdkSerializer.Serialize(writer, contactList);
                        writer.Close();
                    }

                    // reselect a new copy ( with a new file name), keeping the sample list when the
                    // file still cannot be read
                    ContactManagerOpenScape.current_ContactList = readContactList(CONTACT_FILE_NAME) ?? contactList;
                }
            }

            // These objects are built on every construction, while the contact list above is
            // loaded only once per process because it is static.
            _groupCollection = new GroupCollectionOpenscape(this);
            _contactSubscription = new ContactSubscriptionOpenScape();
            _searchResults = new SearchResultsOpenscape();
        }

        /// <summary>
        /// Read the contact list
        /// </summary>
        /// <param name="contactFile"></param>
        /// <returns></returns>
        private static ContactCardList readContactList(string contactFile)
        {
            // Stays null on any failure, so null is the only signal of a missing or unreadable
            // file.
            ContactCardList contactCardToReturn = null;
            FileStream contentXMLFile = null;

            // Programming a COM object, pitfall #9: forgetting Path.Combine
            string appdataPath = null;
            // Left null when the folder cannot be created, which selects the bare file name below.
            string configDocumentFile = null;

            // Log
            ContactManagerOpenScape.log.Debug("readContactList");
            // The contactFile argument is not read; the path is always built from
            // CONTACT_FILE_NAME.
            if (ContactManagerOpenScape.GetAppdataPath(ref appdataPath))
                configDocumentFile = Path.Combine(appdataPath, CONTACT_FILE_NAME);

            try
            {
                // Open the file
                if (String.IsNullOrEmpty(configDocumentFile))
                {
                    // A relative name, resolved against the process's current directory.
                    configDocumentFile = CONTACT_FILE_NAME;
                }
                // FileMode.Open throws FileNotFoundException when the file is absent; the catch
                // turns that into a null return.
                contentXMLFile = new FileStream(configDocumentFile, FileMode.Open, FileAccess.Read);

                ContactManagerOpenScape.log.Info("Opened contact file: " + configDocumentFile);
                // deserializer and validation
                contactCardToReturn = (ContactCardList)sdkSerializer.Deserialize(contentXMLFile);
            }
            catch (Exception ex)
            {
                // Missing file, access error or malformed XML (Deserialize wraps parse errors in
                // InvalidOperationException) are all logged here, and the method returns null.
                ContactManagerOpenScape.log.Error("Error reading contact File : " + ex);
            }
            finally
            {
                // The stream is still null when its constructor threw, so only an opened stream is
                // closed.
                if (contentXMLFile != null)
                {
                    contentXMLFile.Close();
                }
            }
            return contactCardToReturn;
        }

        /// <summary>
        /// Builds ApplicationData, vendor folder and APPLICATION_PATH into one path and creates the
        /// folders if needed. It returns true with the path set, or false when the folder cannot be
        /// made.
        /// </summary>
        public static bool GetAppdataPath(ref string appdataPath)
        {
            appdataPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Fabrikam", APPLICATION_PATH);
            try
            {
                if (!Directory.Exists(appdataPath))
                    Directory.CreateDirectory(appdataPath);
                // Checked again after creation, so true means the folder is actually present.
                if (Directory.Exists(appdataPath))
                    return true;
            }
            catch (Exception ex)
            {
                // Cleared on exception, so callers receive no path for a folder whose creation
                // failed; both callers use the path only when the result is true.
                appdataPath = null;
                ContactManagerOpenScape.log.Error("Error creating directories: " + ex);
            }
            return false;
        }

        public ContactCardList GetContactList()
        {
            ContactManagerOpenScape.log.Debug("GetContactList");
            // The static list shared by every instance, not a copy; changes made through it are
            // seen by all holders.
            return ContactManagerOpenScape.current_ContactList;
        }

        /// <summary>
        /// Add a custom group method.
        /// </summary>
        /// <param name="_customGroupName"></param>
        /// <param name="_contactsAndGroupsCallback"></param>
        /// <param name="_state"></param>
        /// <returns></returns>
        public AsynchronousOperation AddCustomGroup(string _customGroupName, [MarshalAs(UnmanagedType.IUnknown), Optional, IUnknownConstant] object _contactsAndGroupsCallback, [Optional] object _state)
        {
            ContactManagerOpenScape.log.Debug("AddCustomGroup");
            // Logs and throws; over COM interop NotImplementedException surfaces as E_NOTIMPL. The
            // other members that only throw behave the same way.
            throw new NotImplementedException();
        }

        public AsynchronousOperation AddDistributionGroup(DistributionGroup _distributionGroup, [MarshalAs(UnmanagedType.IUnknown), Optional, IUnknownConstant] object _contactsAndGroupsCallback, [Optional] object _state)
        {
            ContactManagerOpenScape.log.Debug("AddDistributionGroup");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Create a subscription
        /// </summary>
        /// <returns></returns>
        public ContactSubscription CreateSubscription()
        {
            ContactManagerOpenScape.log.Debug("CreateSubscription");
            // The same subscription object on every call, created in the constructor.
            return _contactSubscription;
        }

        public Contact GetContactByTel(string _telUri)
        {
            ContactManagerOpenScape.log.Debug("GetContactByTel");
            throw new NotImplementedException();
        }

        public Contact GetContactByUri(string _contactUri)
        {
            ContactManagerOpenScape.log.Debug("GetContactByUri: " + _contactUri);
            Contact _contact = null;
            
            // foreach casts each group to GroupOpenscape, so an element of another type raises
            // InvalidCastException.
            foreach (GroupOpenscape gr in this.Groups)
            {
                // The first group that reports a match wins. When none does, the result is
                // whatever the last TryGetContact left in its out parameter, or null when there
                // are no groups.
                if (gr.TryGetContact(_contactUri, out _contact))
                {
                    ContactManagerOpenScape.log.Debug("GetContactByUri - The contact was found in the list: " + _contactUri + " " + _contact.GetHashCode());
                    break;
                }
            }

            return _contact;
        }

        /// <summary>
        /// bUseOnlyCurrentContacts switches every group test from TryGetContact to TryGetContactEx.
        /// The result is converted with as, so a found contact that is not a ContactOpenScape comes
        /// back as null.
        /// </summary>
        public void GetContactByUriEx(string _contactUri, out ContactOpenScape _contact, bool bUseOnlyCurrentContacts = false)
        {
            ContactManagerOpenScape.log.Debug("GetContactByUriEx: " + _contactUri + " using only current contacts: " + bUseOnlyCurrentContacts);

            Contact _contactTmp = null;

            foreach (GroupOpenscape gr in this.Groups)
            {
                if (!bUseOnlyCurrentContacts)
                {
                    if (gr.TryGetContact(_contactUri, out _contactTmp))
                    {
                        ContactManagerOpenScape.log.Debug("The contact was found: " + _contactUri);
                        break;
                    }
                }
                else
                {
                    if (gr.TryGetContactEx(_contactUri, out _contactTmp))
                    {
                        ContactManagerOpenScape.log.Debug("The contact was found: " + _contactUri);
                        break;
                    }
                }
            }
            // A hash of 0 in the log means no contact was found.
            ContactManagerOpenScape.log.Debug("GetContactByUriEx: " + _contactUri + " " + (_contactTmp != null ? _contactTmp.GetHashCode() : 0));
            _contact = _contactTmp as ContactOpenScape;
        }

        public string GetExpertSearchQueryString(string _searchString)
        {
            ContactManagerOpenScape.log.Debug("GetExpertSearchQueryString");
            throw new NotImplementedException();
        }

        public SearchFields GetSearchFields()
        {
            ContactManagerOpenScape.log.Debug("GetSearchFields");
            throw new NotImplementedException();
        }

        public string GetSearchProviderID(SearchProviders _provider)
        {
            ContactManagerOpenScape.log.Debug("GetSearchProviderID");
            throw new NotImplementedException();
        }

        public SearchProviderStatusType GetSearchProviderStatus(SearchProviders _provider)
        {
            ContactManagerOpenScape.log.Debug("GetSearchProviderStatus");
            throw new NotImplementedException();
        }

        public Contact GetSelfContact()
        {
            ContactManagerOpenScape.log.Debug("GetSelfContact");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Every lookup and search iterates this collection, casting each element to
        /// GroupOpenscape.
        /// </summary>
        public GroupCollection Groups
        {
            get { return this._groupCollection; }
        }

        /// <summary>
        /// Returns before the work runs. The started task fills in the returned object and calls
        /// OnLookup later, so its status right after return is whatever AsyncOpenscape starts with.
        /// </summary>
        public AsynchronousOperation Lookup(string _lookupString, object _contactsAndGroupsCallback, object _state)
        {
            ContactManagerOpenScape.log.Debug("Enter _lookupResult = " + _lookupString);

            AsyncOpenscape _asyncOperation = new AsyncOpenscape();

            // Create an action to add
            Action taskAction = delegate
            {
                // as yields null when no callback was passed or it lacks this interface; the
                // search then runs but nobody is notified.
                _IContactsAndGroupsCallback callback = _contactsAndGroupsCallback as _IContactsAndGroupsCallback;

                Contact contact = null;
                Contact contactCopyToReturn = null;

                AutoResetEvent waitHandle = new AutoResetEvent(false);
                //loop through all the groups to find the contact

                foreach (GroupOpenscape gr in this.Groups)
                {
                    if (gr.TryGetContact(_lookupString, out contact))
                    {
                        ContactManagerOpenScape.log.Debug("The contact " + _lookupString + " was found " + contact.GetHashCode());
                        break;
                    }
                }

                // A miss is only logged. The operation below is still marked successful, and
                // OnLookup receives a null contact.
                if (contact == null)
                {
                    ContactManagerOpenScape.log.Error("Contact NOT found: " + _lookupString);
                }
                else
                {
                    contactCopyToReturn = contact;
                    ContactManagerOpenScape.log.Debug("Double check the contact: " + contactCopyToReturn.GetHashCode());
                }

                // Set before the callback so the handler sees a completed, successful operation.
                _asyncOperation.StatusCode = 0;
                _asyncOperation.IsCompleted = true;
                _asyncOperation.IsSucceeded = true;
                
                // Send callback
                if (callback != null)
                {
                    ContactManagerOpenScape.log.Debug("Contact was found (from lookup method)");
                    callback.OnLookup(this, contactCopyToReturn, _asyncOperation);
                }

            };
            // Create a task, but do not start it.
            Task t1 = new Task(taskAction);
            // Launch our task.
            t1.Start();
            // The caller's handle to the same object the task updates.
            return _asyncOperation;
        }

        public void CallbackMethod(IAsyncResult ar)
        {
            ContactManagerOpenScape.log.Debug("Call back");
        }

        public AsynchronousOperation RemoveContactFromAllGroups(Contact _contact, [MarshalAs(UnmanagedType.IUnknown), Optional, IUnknownConstant] object _contactsAndGroupsCallback, [Optional] object _state)
        {
            ContactManagerOpenScape.log.Debug("RemoveContactFromAllGroups");
            throw new NotImplementedException();
        }

        public AsynchronousOperation RemoveGroup(Group _group, [MarshalAs(UnmanagedType.IUnknown), Optional, IUnknownConstant] object _contactsAndGroupsCallback, [Optional] object _state)
        {
            ContactManagerOpenScape.log.Debug("RemoveGroup");
            throw new NotImplementedException();
        }

        public void ResumeSubscriptions()
        {
            ContactManagerOpenScape.log.Debug("ResumeSubscriptions");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Flags on fenlaVikOffice pick the path. For the 2013 and 2016 versions it throws, so the
        /// host keeps its own search. Otherwise it searches the local groups on a task, for strings
        /// longer than two characters.
        /// </summary>
        public AsynchronousOperation Search(string _searchString, SearchProviders _providers = SearchProviders.ucSearchProviderDefault, SearchFields _searchFields = SearchFields.ucSearchAllFields, SearchOptions _searchOptions = SearchOptions.ucSearchDefault, uint _maxResults = 30, object _contactsAndGroupsCallback = null, object _state = null)
        {
            ContactManagerOpenScape.log.Debug("Search: " + _searchString);
            if (fenlaVikOffice.Olk2013Version)
            {
                ContactManagerOpenScape.log.Debug("Olk 2013 keep native search mechanism");
                // we keep the native search mechanism.
                throw new NotImplementedException();
            }
            if (fenlaVikOffice.Olk2016Version)
            {
                ContactManagerOpenScape.log.Debug("Olk 2016 keep native search mechanism");
                // we keep the native search mechanism.
                throw new NotImplementedException();
            }
            else
            {
                // olk 2010
                if (_searchString.Length > 2)
                {
                    // Example: "abc" reaches this branch and starts a task, while "ab" returns
                    // null below without searching.
                    ContactManagerOpenScape.log.Debug("Searching in the UC/Exchange contacts (olk 2010 version): " + _searchString);

                    string _lookupString = _searchString;
                    AsyncOpenscape _asyncOperation = new AsyncOpenscape();
                    // Create an action to add
                    Action taskAction = delegate
                    {
                        // Tasks from overlapping searches wait on searchLock, so only one at a
                        // time clears and fills the shared _searchResults.
                        ContactManagerOpenScape.log.Debug("DoLookup, new action for: " + _searchString);
                        // Block the execution thread, via a synchronization primitive
                        lock (this.searchLock)
                        {
                            ContactManagerOpenScape.log.Debug("DoLookup (enter), new action for: " + _searchString);
                            // Results are cleared only when a callback is supplied; without one,
                            // matches from this search are added to those left by the previous
                            // one.
                            if (_contactsAndGroupsCallback != null)
                            {
                                ContactManagerOpenScape.log.Debug("Valid callback - current results will be cleared");
                                // we are going to send a callback..
                                // clear the current results
                                ContactManagerOpenScape.log.Debug("Clearing results");
                                this._searchResults.ClearResutls();
                            }
                            else
                                ContactManagerOpenScape.log.Debug("No Valid callback");

                            _IContactsAndGroupsCallback callback = _contactsAndGroupsCallback as _IContactsAndGroupsCallback;

                            Contact contact = null;
                            Contact contactCopyToReturn = null;
                            SearchResults searchResultToReturn = null;

                            AutoResetEvent waitHandle = new AutoResetEvent(false);

                            //loop through all the groups to find the contact
                            foreach (GroupOpenscape gr in this.Groups)
                            {
                                // Each group adds its matches to the shared set. Passing the field
                                // by ref also lets a group replace the object stored in it.
                                if (gr.TryGetAllContacts(_lookupString, ref this._searchResults))
                                {
                                    ContactManagerOpenScape.log.Debug("We found " + this._searchResults.GetCount() + " contacts for these search parameter: " + _lookupString);
                                }
                            }

                            if (this._searchResults.GetCount() > 0)
                            {
                                ContactManagerOpenScape.log.Debug("" + this._searchResults.GetCount() + " found");
                            }

                            // As in Lookup, the operation is marked successful before the
                            // callback, even with zero matches.
                            _asyncOperation.StatusCode = 0;
                            _asyncOperation.IsCompleted = true;
                            _asyncOperation.IsSucceeded = true;

                            // Send callback
                            if (callback != null)
                            {
                                ContactManagerOpenScape.log.Debug("Contact was found (from search)");
                                // The handler receives the shared object itself, so a later search
                                // clearing it changes what an earlier handler holds.
                                searchResultToReturn = this._searchResults;
                                if (searchResultToReturn != null)
                                {
                                    ContactManagerOpenScape.log.Debug("Sending valid interface result");
                                    callback.OnSearch(this, searchResultToReturn, _asyncOperation);
                                }
                            }
                            else
                            {
                                // not valid callback but an async result is return to caller for reference 
                                ContactManagerOpenScape.log.Debug("No valid contents to return");
                            }
                        }
                    };
                    // Create a task, but do not start it.
                    Task t1 = new Task(taskAction);
                    // Launch our task.
                    t1.Start();
                    // Returned while the task may still be running; completion is reported through
                    // the callback.
                    return _asyncOperation;
                }
                else
                {
                    ContactManagerOpenScape.log.Debug("to few characteres, ignore this search");
                    // Null rather than an operation object, so callers must check for it before
                    // use.
                    return null;
                }

            }

        }

        public void SuspendSubscriptions()
        {
            ContactManagerOpenScape.log.Debug("SuspendSubscriptions");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Maps free text to ContactAvailability by substring tests in a fixed order, and the first
        /// hit wins. temporarilyaway is tested before away, freeidle before free, and busyidle
        /// before busy. Example: "Unavailable" becomes "unavailable", which also contains
        /// "available" but meets the away test first and yields ucAvailabilityAway.
        /// </summary>
        public static ContactAvailability ConvertPresenceStatus(string presenceStatus)
        {
            ContactManagerOpenScape.log.Info("ConvertPresenceStatus: " + presenceStatus);

            // The result when no test matches, for example "unknow".
            ContactAvailability presenceResult = ContactAvailability.ucAvailabilityNone;

            // Null becomes empty before trimming. The original-case copy is matched against the
            // enum names and the lower-case copy against keywords.
            presenceStatus = (presenceStatus ?? String.Empty).Trim();
            string presenceStatustowork = presenceStatus.ToLower();

            if (string.IsNullOrEmpty(presenceStatus))
                return ContactAvailability.ucAvailabilityNone;

            // Display the string scheme not the enum scheme from sdk
            if (presenceStatus.Contains("ucAvailabilityNone") || presenceStatustowork.Contains("none"))
                presenceResult = ContactAvailability.ucAvailabilityNone;
            else if (presenceStatus.Contains("ucAvailabilityTemporarilyAway") || presenceStatustowork.Contains("temporarilyaway"))
                presenceResult = ContactAvailability.ucAvailabilityTemporarilyAway;
            else if (presenceStatus.Contains("ucAvailabilityAway") || presenceStatustowork.Contains("away") || presenceStatustowork.Contains("unavailable"))
                presenceResult = ContactAvailability.ucAvailabilityAway;
            else if (presenceStatus.Contains("ucAvailabilityFreeIdle") || presenceStatustowork.Contains("freeidle"))
                presenceResult = ContactAvailability.ucAvailabilityFreeIdle;
            else if (presenceStatus.Contains("ucAvailabilityFree") || presenceStatustowork.Contains("free") || presenceStatustowork.Contains("available"))
                presenceResult = ContactAvailability.ucAvailabilityFree;
            else if (presenceStatus.Contains("ucAvailabilityBusyIdle") || presenceStatustowork.Contains("busyidle"))
                presenceResult = ContactAvailability.ucAvailabilityBusyIdle;
            else if (presenceStatus.Contains("ucAvailabilityBusy") || presenceStatustowork.Contains("busy") || presenceStatustowork.Contains("in-a-meeting"))
                presenceResult = ContactAvailability.ucAvailabilityBusy;
            else if (presenceStatus.Contains("ucAvailabilityDoNotDisturb") || presenceStatustowork.Contains("donotdisturb"))
                presenceResult = ContactAvailability.ucAvailabilityDoNotDisturb;
            else if (presenceStatus.Contains("ucAvailabilityOffline") || presenceStatustowork.Contains("offline"))
                presenceResult = ContactAvailability.ucAvailabilityOffline;

            ContactManagerOpenScape.log.Info("ConvertPresenceStatus result: " + presenceResult);
            return presenceResult;
        }

        public void ChangeUserPresence(string contact, string presencemode)
        {
            ContactManagerOpenScape.log.Debug("Try to set presence from: " + contact + " to: " + presencemode);
            ContactOpenScape temTargetContact = null;

            // Searched with bUseOnlyCurrentContacts at its default of false, so each group's
            // TryGetContact is used.
            _contactManager.GetContactByUriEx(contact, out temTargetContact);

            if (null != temTargetContact)
            {
                ContactInformationChangedEventDataOpenScape eventData = new ContactInformationChangedEventDataOpenScape();

                // Example: "in-a-meeting" matches no earlier test and becomes ucAvailabilityBusy.
                ContactAvailability presenceType = ConvertPresenceStatus(presencemode);
                // Add the presence context
                eventData.Add(ContactInformationType.ucPresenceAvailability);

                // The contact receives the new status before ChangePresence runs, so it already
                // holds the value when the event is raised.
                ContactManagerOpenScape.log.Debug("Try to set presence from: " + temTargetContact.Name + " " + temTargetContact.GetHashCode());
                
                // Make the change
                temTargetContact.PresenceStatus = presenceType;
                // Call the event raiser
                temTargetContact.ChangePresence(temTargetContact, eventData);
            }
            else
            {
                ContactManagerOpenScape.log.Debug("user not found: " + contact);
            }
        }

        /// <summary>
        /// Raises a change only when the location differs by ordinal string comparison, so
        /// repeating the current value does nothing.
        /// </summary>
        public void ChangeUserPresenceCustomLocation(string contact, string presencecustomlocation)
        {
            ContactManagerOpenScape.log.Debug("Try to set presence custom location from: " + contact + " to: " + presencecustomlocation);
            ContactOpenScape temTargetContact = null;
            
            _contactManager.GetContactByUriEx(contact, out temTargetContact);

            if (null != temTargetContact)
            {
                // check if it is the same
                if (temTargetContact.PresenceCustomLocation != presencecustomlocation)
                {
                    // Build datas
                    ContactInformationChangedEventDataOpenScape eventData = new ContactInformationChangedEventDataOpenScape();
                    
                    // Add the presence context
                    eventData.Add(ContactInformationType.ucPresenceAvailability);
                    // we are going to update both - mandatory.
                    eventData.Add(ContactInformationType.ucPresenceDepartment);
                    // Availability, department and activity id are all listed as changed together
                    // with the custom location.
                    eventData.Add(ContactInformationType.ucPresenceActivityId);

                    ContactManagerOpenScape.log.Debug("Try to set presence custom location from: " + temTargetContact.Name + " " + temTargetContact.GetHashCode());

                    // Make the change
                    temTargetContact.PresenceCustomLocation = presencecustomlocation;
                    // Call the event raiser
                    temTargetContact.ChangePresence(temTargetContact, eventData);
                }
            }
            else
            {
                ContactManagerOpenScape.log.Debug("user not found: " + contact);
            }
        }

        public event _IContactManagerEvents_OnGroupAddedEventHandler OnGroupAdded;

        public event _IContactManagerEvents_OnGroupRemovedEventHandler OnGroupRemoved;

        public event _IContactManagerEvents_OnSearchProviderStateChangedEventHandler OnSearchProviderStateChanged;

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns this object for any interface id; riid is not checked.
        /// </summary>
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            ppCP = this;
        }

        /// <summary>
        /// Cookies run 200, 201, 202 and so on, from a static counter shared by all instances; the
        /// sink object is not kept.
        /// </summary>
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = myCookie;
            myCookie++;
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        public void Unadvise(int dwCookie)
        {
            ContactManagerOpenScape.log.Debug("Should be implemented, Unadvise: " + dwCookie);
        }

        #region _IContactManagerEvents

        /// <summary>
        /// The explicit interface versions throw, while the public events of the same names above
        /// are plain event fields.
        /// </summary>
        void _IContactManagerEvents.OnGroupAdded(ContactManager _eventSource, GroupCollectionChangedEventData _eventData)
        {
            throw new NotImplementedException();
        }

        void _IContactManagerEvents.OnGroupRemoved(ContactManager _eventSource, GroupCollectionChangedEventData _eventData)
        {
            throw new NotImplementedException();
        }

        void _IContactManagerEvents.OnSearchProviderStateChanged(ContactManager _eventSource, SearchProviderStateChangedEventData _eventData)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
