/*
 * Reads and writes the add-in's entries in the current user's registry. Both writes depend on the
 * host name set through SetHostAppName and do nothing while it is null or empty, so SetHostAppName
 * must be called before them. The switch getters work independently of the host name: each reads
 * one DWORD value from the default-provider key.
 */
using System;
using Microsoft.Win32;
using occaInterface;

namespace fenlaVik
{
    /// <summary>
    /// The add-in's entries under HKCU "IM Providers": the host application that provides
    /// presence, Office's default IM provider and its state, and the add-in's diagnosis switches
    /// (DWORD values, 0 when absent).
    /// </summary>
    public static class registry
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("Registry");
        /// <summary>
        /// Static and shared by all callers. It stays null until SetHostAppName is called.
        /// </summary>
        private static string _hostAppName = null;

        public static void SetHostAppName(string hostAppName)
        {
            _hostAppName = hostAppName;
        }

        /// <summary>
        /// Makes the host application the provider Office asks for presence.
        /// </summary>
        public static void SetDefaultIMProvider()
        {
            if (string.IsNullOrEmpty(_hostAppName))
                return;
            log.Debug("Default IM provider: " + _hostAppName);
            // CreateSubKey opens the key or creates it, so the write also succeeds on a first run
            // when the key does not exist yet.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryEntries.REGKEY_CONTACTCARD_DEFAULT_PATH))
            {
                key.SetValue(RegistryEntries.REGKEY_CONTACTCARD_DEFAULT_ENTRY, _hostAppName);
            }
        }

        public static void SetIMProviderStatusStarting()
        {
            if (string.IsNullOrEmpty(_hostAppName))
                return;
            // Each host name gets its own subkey, made by appending the name to the provider path.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryEntries.REGKEY_CONTACTCARD_PATH + _hostAppName))
            {
                // The enum is stored as its integer value, written as a DWORD.
                key.SetValue(RegistryEntries.REGKEY_CONTACTCARD_ENTRY, (int)ApplicationState.APP_STARTING, RegistryValueKind.DWord);
            }
        }

        public static int getDumpLdapProperties()
        {
            return getSwitch("DumpLdapProperties");
        }

        public static int getDumpContacts()
        {
            return getSwitch("DumpContacts");
        }

        public static int getPersonalUCContacts()
        {
            return getSwitch("PersonalUCContacts");
        }

        public static int getPresenceSubscription()
        {
            return getSwitch("PresenceSubscription");
        }

        private static int getSwitch(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryEntries.REGKEY_CONTACTCARD_DEFAULT_PATH))
            {
                // A missing key and a missing value both yield 0. Convert.ToInt32 turns the stored
                // DWORD into an int, and it would also accept a numeric string value such as "1".
                return key == null ? 0 : Convert.ToInt32(key.GetValue(name, 0));
            }
        }
    }
}
