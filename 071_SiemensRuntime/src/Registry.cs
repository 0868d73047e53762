using System;


namespace Siemens.Runtime
{
    /// <summary>
    /// Static wrapper over the Windows registry; every public member catches its own failures and
    /// reports them as a default value, an empty array or false, so callers never see registry
    /// exceptions.
    /// </summary>
    public static class Registry
    {
        public enum RegistryRoots
        {
            LocalMachine,
            CurrentUser,
            ClassesRoot,
            HKEY_LOCAL_MACHINE = LocalMachine
        }


        /// <summary>
        /// Use this class for Read access.
        /// </summary>
        /// <param name="eRegistryRoot">The Registry structure</param>
        /// <param name="sKey">The path to be opened</param>
        /// <param name="sItem">The key item</param>
        /// <param name="sDefault">The default return value</param>
        /// <param name="bAttempt64view">If true and the normal view in not successful also try 64 view</param>
        /// <returns></returns>
        public static string Read( RegistryRoots eRegistryRoot, string sKey, string sItem, string sDefault, bool bAttempt64view = false)
        {
        // The normal view is tried first; in a 32-bit process on 64-bit Windows that view can be
        // redirected, so a value written by a 64-bit program may only show up in the 64-bit view.
        object oReadItemResult = ReadItem(eRegistryRoot, sKey, sItem);

        // A value that exists but is not a string still yields the default here, and the 64-bit
        // view is then not consulted.
        if (oReadItemResult != null)
            return oReadItemResult is string ? (string)oReadItemResult : sDefault;
        // Only reached when the normal view had no value at all, so the 64-bit view is a fallback
        // and never overrides a value found in the normal view.
        if (bAttempt64view)
            {
            oReadItemResult = ReadItem64(eRegistryRoot, sKey, sItem);
            return oReadItemResult is string ? (string)oReadItemResult : sDefault;
            }

        return sDefault;
        }


        /// <summary>
        /// Use this class for Read access.
        /// </summary>
        /// <param name="eRegistryRoot">The Registry structure</param>
        /// <param name="sKey">The path to be opened</param>
        /// <param name="sItem">The key item</param>
        /// <param name="iDefault">The default return value</param>
        /// <param name="bAttempt64view">If true and the normal view in not successful also try 64 view</param>
        /// <returns></returns>
        public static int ReadInt32( RegistryRoots eRegistryRoot, string sKey, string sItem, int iDefault, bool bAttempt64view = false)
        {
        object oReadItemResult = ReadItem(eRegistryRoot, sKey, sItem);

        // Only a DWORD comes back as int; a QWORD or string value of the same name gives the
        // default, with no parsing.
        if (oReadItemResult != null)
            return oReadItemResult is int ? (int)oReadItemResult : iDefault;
        // Same fallback rule as Read: the 64-bit view is tried only when the normal view returned
        // nothing.
        if (bAttempt64view)
            {
            oReadItemResult = ReadItem64(eRegistryRoot, sKey, sItem);
            return oReadItemResult is int ? (int)oReadItemResult : iDefault;
            }
        return iDefault;
        }


        /// <summary>
        /// Read Item with standard access
        /// </summary>
        /// <param name="eRootKey"></param>
        ///  <param name="sKey"></param>
        /// <param name="sItem"></param>
        /// <returns></returns>
        static object ReadItem(RegistryRoots eRootKey, string sKey, string sItem)
        {
            try
            {
                // Forward slashes are accepted as separators so callers can write paths either
                // way; every member here normalizes them the same way.
                sKey = sKey.Replace('/', '\\');
                Microsoft.Win32.RegistryKey oKey;
                switch (eRootKey)
                {
                    case RegistryRoots.CurrentUser:
                        oKey = Microsoft.Win32.Registry.CurrentUser;
                        break;
                    case RegistryRoots.LocalMachine:
                        oKey = Microsoft.Win32.Registry.LocalMachine;
                        break;
                    case RegistryRoots.ClassesRoot:
                        oKey = Microsoft.Win32.Registry.ClassesRoot;
                        break;
                    default:
                        return null;
                }
                // Opened read-only, so a key that the caller may read but not write still returns
                // its value.
                Microsoft.Win32.RegistryKey oSubKey = oKey.OpenSubKey(sKey);
                if (oSubKey == null)
                    return null;
                else return oSubKey.GetValue(sItem, null);
            }
            catch
            { /* do not inform anyone, because this may happen if key is not assigned */ }
            // Reached after any exception, so a missing key, a denied access and a null path all
            // look the same to the caller: null.
            return null;
        }


        /// <summary>
        /// Read Item from 64 bit registry in 32 bit application
        /// </summary>
        /// <param name="eRootKey"></param>
        ///  <param name="sKey"></param>
        /// <param name="sItem"></param>
        /// <returns></returns>
        static object ReadItem64(RegistryRoots eRootKey, string sKey, string sItem)
        {
            try
            {
                sKey = sKey.Replace('/', '\\');
                Microsoft.Win32.RegistryHive eHive;
                switch (eRootKey)
                {
                    case RegistryRoots.CurrentUser:
                        eHive = Microsoft.Win32.RegistryHive.CurrentUser;
                        break;
                    case RegistryRoots.LocalMachine:
                        eHive = Microsoft.Win32.RegistryHive.LocalMachine;
                        break;
                    case RegistryRoots.ClassesRoot:
                        eHive = Microsoft.Win32.RegistryHive.ClassesRoot;
                        break;
                    default:
                        return null;
                }
                // Forces the 64-bit view regardless of the process bitness; in a 64-bit process
                // this reads the same data as ReadItem.
                Microsoft.Win32.RegistryKey oKey = Microsoft.Win32.RegistryKey.OpenBaseKey(eHive, Microsoft.Win32.RegistryView.Registry64);
                if (oKey == null) return null;
                Microsoft.Win32.RegistryKey oSubKey = oKey.OpenSubKey(sKey);
                if (oSubKey == null) return null;
                return oSubKey.GetValue(sItem, null);
            }
            catch
            { /* do not inform anyone, because this may happen if key is not assigned */ }
            return null;
        }


        /// <summary>
        /// Retrives registry value names.
        /// </summary>
        /// <param name="eRegistryRoot"></param>
        /// <param name="sSubKey"></param>
        /// <returns></returns>
        public static string[] GetValueNames(RegistryRoots eRegistryRoot, string sSubKey)
        {
            // Never returns null: an unknown root, a missing key or any exception all give an
            // empty array.
            string[] aValueNames;
            try
            {
                sSubKey = sSubKey.Replace('/', '\\');
                Microsoft.Win32.RegistryKey oKey;
                switch (eRegistryRoot)
                {
                    case RegistryRoots.CurrentUser:
                        oKey = Microsoft.Win32.Registry.CurrentUser;
                        break;
                    case RegistryRoots.LocalMachine:
                        oKey = Microsoft.Win32.Registry.LocalMachine;
                        break;
                    case RegistryRoots.ClassesRoot:
                        oKey = Microsoft.Win32.Registry.ClassesRoot;
                        break;
                    default:
                        return new string[0];
                }
                Microsoft.Win32.RegistryKey oSubKey = oKey.OpenSubKey(sSubKey);
                if (oSubKey == null)
                {
                    return new string[0];
                }
                aValueNames = oSubKey.GetValueNames();
            }
            catch
            {
                aValueNames = new string[0];
            }

            return aValueNames;
        }



        /// <summary>
        /// Use this class for Write access.
        /// </summary>
        /// <param name="eRegistryRoot">The Registry structure</param>
        /// <param name="sKey">The path to be opened</param>
        /// <param name="sItem">The registry KeyItem</param>
        /// <param name="iValue">The value to write into item</param>
        /// <returns>Success</returns>
        public static bool Write(RegistryRoots eRegistryRoot, string sKey, string sItem, int iValue)
        {
            return WriteItem(eRegistryRoot, sKey, sItem, iValue);
        }

        /// <summary>
        /// Use this class for Write access.
        /// </summary>
        /// <param name="eRegistryRoot">The Registry structure</param>
        /// <param name="sKey">The path to be opened</param>
        /// <param name="sItem">The registry KeyItem</param>
        /// <param name="sValue">The string value to write into item</param>
        /// <returns>Success</returns>
        public static bool Write(RegistryRoots eRegistryRoot, string sKey, string sItem, string sValue)
        {
            return WriteItem(eRegistryRoot, sKey, sItem, sValue);
        }


        /// <summary>
        /// Use this class for Delete access.
        /// </summary>
        /// <param name="eRegistryRoot">The Registry structure</param>
        /// <param name="sKey">The path to be opened</param>
        /// <param name="sItem">The key item</param>
        /// <returns></returns>
        public static bool Delete(RegistryRoots eRegistryRoot, string sKey, string sItem)
        {
            // Returns true only if the value was actually deleted; a missing value makes
            // DeleteValue throw, which ends up as false.
            try
            {
                sKey = sKey.Replace('/', '\\');
                Microsoft.Win32.RegistryKey oKey;
                switch (eRegistryRoot)
                {
                    case RegistryRoots.CurrentUser:
                        oKey = Microsoft.Win32.Registry.CurrentUser;
                        break;
                    case RegistryRoots.LocalMachine:
                        oKey = Microsoft.Win32.Registry.LocalMachine;
                        break;
                    case RegistryRoots.ClassesRoot:
                        oKey = Microsoft.Win32.Registry.ClassesRoot;
                        break;
                    default:
                        return false;
                }
                // If the key is missing it is created before the delete, so a Delete call can
                // leave an empty key behind.
                Microsoft.Win32.RegistryKey oSubKey = oKey.OpenSubKey(sKey, true);
                if (oSubKey == null)
                    oSubKey = oKey.CreateSubKey(sKey);
                if (oSubKey != null)
                {
                    // DeleteValue without the throw flag throws when the value does not exist, so
                    // deleting twice returns false the second time.
                    oSubKey.DeleteValue(sItem);
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Write Item
        /// </summary>
        /// <param name="eRootKey"></param>
        ///  <param name="sKey"></param>
        /// <param name="sItem"></param>
        /// <param name="oValue"></param>
        /// <returns></returns>
        static bool WriteItem(RegistryRoots eRootKey, string sKey, string sItem, object oValue)
        {
            // Common writer for both Write overloads; the runtime type of oValue decides the
            // registry kind, so an int is stored as a DWORD and a string as a string value.
            try
            {
                sKey = sKey.Replace('/', '\\');
                Microsoft.Win32.RegistryKey oKey;
                switch (eRootKey)
                {
                    case RegistryRoots.CurrentUser:
                        oKey = Microsoft.Win32.Registry.CurrentUser;
                        break;
                    case RegistryRoots.LocalMachine:
                        oKey = Microsoft.Win32.Registry.LocalMachine;
                        break;
                    case RegistryRoots.ClassesRoot:
                        oKey = Microsoft.Win32.Registry.ClassesRoot;
                        break;
                    default:
                        return false;
                }
                // Opened writable first; CreateSubKey follows only when the key is absent, and it
                // also creates any missing parent keys.
                Microsoft.Win32.RegistryKey oSubKey = oKey.OpenSubKey(sKey, true);
                if (oSubKey == null)
                    oSubKey = oKey.CreateSubKey(sKey);
                if (oSubKey != null)
                {
                    oSubKey.SetValue(sItem, oValue);
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                // Access denied, an invalid path or a null argument all end up here as false
                // rather than an exception.
                return false;
            }
        }
        


        /// <summary>
        /// Test if key in Registry can be written
        /// </summary>
        /// <param name="eRegistryRoot">The Registry structure</param>
        /// <param name="sKey">The path to be opened</param>
        public static bool IsRegistryWritable(RegistryRoots eRegistryRoot, string sKey)
        {
            // Probes by really writing a DWORD named "IsRegistryWritable" and removing it again;
            // if the key was missing, the write creates it and the key stays.
            bool bIsWritable = false;

            try
            {
                bIsWritable = Write(eRegistryRoot, sKey, "IsRegistryWritable", 0);
                // The delete result is ignored, because writability depends only on whether the
                // write succeeded.
                Delete(eRegistryRoot, sKey, "IsRegistryWritable");
            }
            catch
            {
                bIsWritable = false;
            }

            return bIsWritable;
        }   // IsRegistryWritable

    }
}
