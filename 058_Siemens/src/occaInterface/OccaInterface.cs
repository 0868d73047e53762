namespace occaInterface
{
    using System.Collections.Generic;
    /// <summary>
    /// Contract offered to other applications for contact lookup, conversations and presence.
    /// </summary>
    public interface contactCard
    {
        /// <summary>
        /// Start a conversation (low level interface for starting different conversation modes)
        /// </summary>
        /// <param name="_contact">Contact or Group name</param>
        /// <param name="_mode">Conversation mode (Chat, Conference, Telefone)</param>
        void StartConversation(string _contact, string _mode);

        /// <summary>
        /// Find a contact.
        /// </summary>
        /// <param name="mode">0 = Invalid, 1 = Email address, 2 = Phone number, 3 = first/last name</param>
        /// <param name="searchParameter">Email address, phone number or name of a contact</param>
        /// <param name="contactRef">Returns the contact</param>
        /// <returns>True if contact found, false otherwise.</returns>
        bool FindContact(searchType mode, string searchParameter, ref ContactObject contactRef);

        /// <summary>
        /// Get presence information of a contact.
        /// </summary>
        void GetPresence(string _contact);

        /// <summary>
        /// Sets the presence of the current user in ClientPipe or Lync.
        /// </summary>
        /// <param name="_contact">Contact which is to be set. Defaults to current user</param>
        void SetPresence(string _contact);

        /// <summary>
        /// Subscribes for presence changes of a user.
        /// </summary>
        /// <param name="_userID">User to subscribe for</param>
        void SubscribeForPresence(string _userID);

        /// <summary>
        /// Subscribes for presence changes of several users.
        /// </summary>
        /// <param name="_userIDs">Users to subscribe for</param>
        void SubscribePresenceForAll(string[] _userIDs);

        /// <summary>
        /// To be called when a Client is activated that will use the Publish presence feature. Interfaces or apps using this should not have
        /// values less than 2 (Login state starting)
        /// </summary>
        void SetIMProviderStatus(ApplicationState appState);

        /// <summary>
        /// Returns the applicationname of the app currently hosting the occa.dll.  Potential values (not a complete list)
        /// are WsF, ClientPipe, Lync. Returns Unknown if happens to be something else like a standalone app.
        /// </summary>
        string GetHostApplicationName();

        /// <summary>
        /// Tells OCCA to publish presence on a people's behalf (the purpose of ACL)
        /// </summary>
        void SetACLPresence(bool useACL);

        /// <summary>
        /// This call will make the personal address book the data source for future searches, and perform a find all on the input. 
        /// Calling Find all will set the starting context for future Find-next calls. 
        /// Generically this should be used only if the FindContact fails to find a contact.

        /// The address can be a full or partial name string.  For backwards compatibility, the FindType enum has been added.  
        /// The caller previously found and set the find mode for searching, FindContact() did not find the type of string
        /// </summary>
        /// <param name="address">Text to search for in the PAB</param>
        /// <param name="_contactsCollection">ref the list to find the contact</param>
        bool FindAllPersonalContacts(searchType mode, string address, ref List<ContactObject> _contactsCollection);


    }

    /// <summary>
    /// Numeric values are part of the interface contract; callers may pass them as raw numbers.
    /// </summary>
    public enum searchType
    {
        /// <summary>
        /// Zero marks invalid search arguments, so an uninitialised value is never a valid search.
        /// </summary>
        invalidSearchArguments = 0,
        emailType = 1,
        phoneType = 2,
        nameType = 3,
        notValid = invalidSearchArguments,
        eMail = emailType,
        phoneNumber = phoneType,
        ContactName = nameType,
    }

    /// <summary>
    /// Ordered by lifecycle, so comparisons such as "less than 2" rely on these numbers.
    /// </summary>
    public enum ApplicationState
    {
        APP_NOT_RUNNING = 0,
        APP_STARTING = 1,
        APP_RUNNING = 2
    }
}
