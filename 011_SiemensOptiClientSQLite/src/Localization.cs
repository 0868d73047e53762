/*
 * Supplies each user-visible text of the SQLite provider as a static property. Each property calls
 * Lng.GetString with the SQLiteProvider topic, a key equal to its own property name, and the
 * English text as the last argument. Nothing is cached: every read calls GetString again, so a
 * changed text shows on the next access.
 */
using Siemens.Runtime;

namespace Siemens.OptiClient.SQLite
{
    /// <summary>
    /// The texts of the SQLite provider, from the language file or in English.
    /// </summary>
    internal static class Localization
    {
        /// <summary>
        /// Shared by every lookup below; changing it moves all keys to another topic at once.
        /// </summary>
        private const string Topic = "SQLiteProvider";

        public static string ProviderName
        {
            get { return Lng.GetString(Topic, "ProviderName", "SQLite Directories"); }
        }

        public static string ProviderDescription
        {
            get { return Lng.GetString(Topic, "ProviderDescription", "Searches contacts in SQLite databases."); }
        }

        public static string OptionControlName
        {
            get { return Lng.GetString(Topic, "OptionControlName", "SQLite Directories"); }
        }

        public static string ConfigurationDialogName
        {
            get { return Lng.GetString(Topic, "ConfigurationDialogName", "SQLite Directory"); }
        }

        public static string ServiceName_Sametime
        {
            get { return Lng.GetString(Topic, "ServiceName_Sametime", "Sametime"); }
        }

        public static string ServiceName_Outlook
        {
            get { return Lng.GetString(Topic, "ServiceName_Outlook", "Outlook"); }
        }

        /// <summary>
        /// {0} is the reason, NoDatabaseMessage or NoTableMessage.
        /// </summary>
        public static string DatabaseConnectionFailed
        {
            // A translation must keep {0}; without it the reason is dropped when the text is
            // formatted.
            get { return Lng.GetString(Topic, "DatabaseConnectionFailed", "The database cannot be used: {0}"); }
        }

        public static string DatabaseConnectionPassed
        {
            get { return Lng.GetString(Topic, "DatabaseConnectionPassed", "The database can be used."); }
        }

        public static string NoDatabaseMessage
        {
            // Starts lower-case because it is put after the colon of DatabaseConnectionFailed,
            // giving "The database cannot be used: the file does not exist."
            get { return Lng.GetString(Topic, "NoDatabaseMessage", "the file does not exist."); }
        }

        public static string NoTableMessage
        {
            // Completes the same sentence as NoDatabaseMessage, so it also starts lower-case and
            // ends with a full stop.
            get { return Lng.GetString(Topic, "NoTableMessage", "the file has no contacts, numbers and settings tables."); }
        }

        public static string FileDialogFilter
        {
            // Label and pattern pairs separated by '|', the file dialog Filter format; a
            // translation must keep the patterns and an even number of parts.
            get { return Lng.GetString(Topic, "FileDialogFilter", "SQLite databases (*.db3)|*.db3|All files (*.*)|*.*"); }
        }

        public static string FileDialogTitle
        {
            get { return Lng.GetString(Topic, "FileDialogTitle", "Select database"); }
        }

        public static string FileErrorMessage
        {
            get { return Lng.GetString(Topic, "FileErrorMessage", "The file cannot be used."); }
        }

        public static string RemoveConfirmationMessage
        {
            get { return Lng.GetString(Topic, "RemoveConfirmationMessage", "Remove the selected directories?"); }
        }

        public static string RefreshLastSyncTimeText
        {
            get { return Lng.GetString(Topic, "RefreshLastSyncTimeText", "Click to refresh"); }
        }

        /// <summary>
        /// Follows the window title.
        /// </summary>
        public static string WindowIsNotRunningText
        {
            // Starts lower-case so it reads on from the title, e.g. a title "Contacts" gives
            // "Contacts is not running."
            get { return Lng.GetString(Topic, "WindowIsNotRunningText", "is not running."); }
        }
    }
}
