using System;
using Microsoft.Win32;


namespace occaInterface
{
    /// <summary>
    /// Registry names used to register the client as the instant messaging provider for Office
    /// contact cards.
    /// </summary>
    public static class RegistryEntries
    {

        /// <summary>
        /// key used to register Fusion on HKLM to be instant messaging provider
        /// </summary>
        public static readonly String REGKEY_CONTACTCARD_DEFAULT_PATH = "SOFTWARE\\IM Providers";
        public static readonly String REGKEY_CONTACTCARD_DEFAULT_ENTRY = "DefaultIMApp";
        public static readonly String REGKEY_CONTACTCARD_OLKLOG_ENTRY = "OfficePresenceLogging";  // DWORD = 1 = log olk presence changes
        /// <summary>
        /// key used to register Fusion on HKCU to be instant messaging provider
        /// </summary>
        public static readonly String REGKEY_CONTACTCARD_PATH = "SOFTWARE\\IM Providers\\";
        public static readonly String REGKEY_CONTACTCARD_ENTRY = "UpAndRunning";
    }
    /// <summary>
    /// Plain data holder; every property may be null and the primary values need not appear in the
    /// lists.
    /// </summary>
    public class ContactObject
    {
        public String Name { get; set; }
        public String[] NumberList { get; set; }
        public String[] EmailList { get; set; }
        public String[] IMList { get; set; }
        public String Id { get; set; }
        public String PresenceStatus { get; set; }
        public String PrimaryEmail { get; set; }
        public String PrimaryIMaddress { get; set; }
        public String PrimaryNumber { get; set; }
        public String PresenceCustomLocation { get; set; }
    }
}
