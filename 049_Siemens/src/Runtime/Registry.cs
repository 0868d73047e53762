using System;
using Microsoft.Win32;
using Siemens.Diagnostics;

namespace Siemens.Runtime
{
    /// <summary>
    /// Registry access class for cyPHONE. The registry key is passed to every read and write operation.
    /// </summary>
    public static class Registry
    {
        /// <summary>
        /// Enumeration of the possible registry roots.
        /// </summary>
        public enum RegistryRoots
        {
            /// <summary>
            /// HKEY_LOCAL_MACHINE.
            /// </summary>
            LocalMachine,
            /// <summary>
            /// HKEY_CURRENT_USER.
            /// </summary>
            CurrentUser
        }

        /// <summary>
        /// Reads a value as string from a registry.
        /// </summary>
        /// <param name="eRegistryRoot">The root, where to start the search.</param>
        /// <param name="sKey">The key, where the item should be searched.</param>
        /// <param name="sItem">The name of the registry item.</param>
        /// <param name="sDefault">The default value.</param>
        /// <returns>The value of the registry item.</returns>
        public static string Read(RegistryRoots eRegistryRoot, string sKey, string sItem, string sDefault)
        {
            object oValue = ReadItem(eRegistryRoot, sKey, sItem);
            // Values of any other registry type, for example DWORD, give the default and are not
            // converted.
            if (oValue != null && oValue is String)
                return oValue as string;
            else
                return sDefault;
        }

        /// <summary>
        /// Reads a value as Int32 from a registry.
        /// </summary>
        /// <param name="eRegistryRoot">The root, where to start the search.</param>
        /// <param name="sKey">The key, where the item should be searched.</param>
        /// <param name="sItem">The name of the registry item.</param>
        /// <param name="iDefault">The default value.</param>
        /// <returns>The value of the registry item.</returns>
        public static int ReadInt32(RegistryRoots eRegistryRoot, string sKey, string sItem, int iDefault)
        {
            object oValue = ReadItem(eRegistryRoot, sKey, sItem);
            // Only DWORD values come back as Int32. A string such as "5" gives the default.
            if (oValue != null && oValue is Int32)
                return (int)oValue;
            else
                return iDefault;
        }

        /// <summary>
        /// Reads a value from a registry.
        /// </summary>
        /// <param name="eRegistryRoot">The root, where to start the search.</param>
        /// <param name="sKey">The key, where the item should be searched.</param>
        /// <param name="sItem">The name of the registry item.</param>
        /// <returns>The value of the item or null.</returns>
        private static object ReadItem(RegistryRoots eRegistryRoot, string sKey, string sItem)
        {
            // Do not use Failure; some registry keys do not exist by default, which would cause coredumps.
            try
            {
                // Forward slashes in key paths are accepted and converted. A null key throws here
                // and is turned into null by the catch.
                sKey = sKey.Replace('/', '\\');
                RegistryKey oRegistryKey;
                switch (eRegistryRoot)
                {
                    case RegistryRoots.CurrentUser:
                        oRegistryKey = Microsoft.Win32.Registry.CurrentUser;
                        break;
                    case RegistryRoots.LocalMachine:
                        oRegistryKey = Microsoft.Win32.Registry.LocalMachine;
                        break;
                    default:
                        return null;
                }
                // open key read only
                RegistryKey oSubKey = oRegistryKey.OpenSubKey(sKey);
                if (oSubKey == null)
                    return null;
                return oSubKey.GetValue(sItem , null);
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Gets all item names in the given sub key.
        /// </summary>
        /// <param name="eRegistryRoot">The root, where to start the search.</param>
        /// <param name="sSubKey">The key, where the item should be searched.</param>
        /// <returns>An array with all key items.</returns>
        public static string[] GetValueNames(RegistryRoots eRegistryRoot, string sSubKey)
        {
            string[] aValueNames;

            try
            {
                sSubKey = sSubKey.Replace('/', '\\');
                RegistryKey oRegistryKey;
                switch (eRegistryRoot)
                {
                    case RegistryRoots.CurrentUser:
                        oRegistryKey = Microsoft.Win32.Registry.CurrentUser;
                        break;
                    case RegistryRoots.LocalMachine:
                        oRegistryKey = Microsoft.Win32.Registry.LocalMachine;
                        break;
                    default:
                        return new string[] { };
                }
                // open key read only
                RegistryKey oSubKey = oRegistryKey.OpenSubKey(sSubKey);
                // A missing key makes oSubKey null. The resulting exception is turned into an
                // empty array by the catch.
                aValueNames = oSubKey.GetValueNames();
            }
            catch
            {
                // Ignore all errors in case of old systems
                aValueNames = new string[] { };
            }
            return aValueNames;
        }


        /// <summary>
        /// Writes a value as int to a registry.
        /// </summary>
        /// <param name="eRegistryRoot">The root, where to create the the item.</param>
        /// <param name="sKey">The key, where the item should be created.</param>
        /// <param name="sItem">The name of the registry item.</param>
        /// <param name="iValue">The value of the item.</param>
        /// <returns>True, if success.</returns>
        public static bool Write(RegistryRoots eRegistryRoot, string sKey, string sItem, int iValue)
        {
            return WriteItem(eRegistryRoot, sKey, sItem, iValue);
        }



        /// <summary>
        /// Writes a value as string to a registry.
        /// </summary>
        /// <param name="eRegistryRoot">The root, where to create the the item.</param>
        /// <param name="sKey">The key, where the item should be created.</param>
        /// <param name="sItem">The name of the registry item.</param>
        /// <param name="sValue">The value of the item.</param>
        /// <returns>True, if success.</returns>
        public static bool Write(RegistryRoots eRegistryRoot, string sKey, string sItem, string sValue)
        {
            return WriteItem(eRegistryRoot, sKey, sItem, sValue);
        }



        /// <summary>
        /// Deletes a value in a registry.
        /// </summary>
        /// <param name="eRegistryRoot">The root, where to create the item.</param>
        /// <param name="sKey">The key, where the item should be created.</param>
        /// <param name="sItem">The name of the registry item.</param>
        /// <returns>True, if success.</returns>
        public static bool Delete(RegistryRoots eRegistryRoot, string sKey, string sItem)
        {
            // Do not use Failure; some registry keys do not exist by default, which would cause coredumps.
            try
            {
                sKey = sKey.Replace('/', '\\');
                RegistryKey oRegistryKey;
                switch (eRegistryRoot)
                {
                    case RegistryRoots.CurrentUser:
                        oRegistryKey = Microsoft.Win32.Registry.CurrentUser;
                        break;
                    case RegistryRoots.LocalMachine:
                        oRegistryKey = Microsoft.Win32.Registry.LocalMachine;
                        break;
                    default:
                        return false;
                }
                // open key writable
                RegistryKey oSubKey = oRegistryKey.OpenSubKey(sKey, true);
                // A missing key is created even for a delete, so Delete can leave an empty key
                // behind.
                if (oSubKey == null)
                    oSubKey = oRegistryKey.CreateSubKey(sKey);
                if (oSubKey != null)
                {
                    // DeleteValue throws when the value does not exist, so deleting a missing
                    // value returns false.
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
        /// Writes a value to a registry.
        /// </summary>
        /// <param name="eRegistryRoot">The root, where to create the item.</param>
        /// <param name="sKey">The key, where the item should be created.</param>
        /// <param name="sItem">The name of the registry item.</param>
        /// <param name="oValue">The value of the item.</param>
        /// <returns>True, if success.</returns>
        private static bool WriteItem(RegistryRoots eRegistryRoot, string sKey, string sItem, object oValue)
        {
            // Do not use Failure; some registry keys do not exist by default, which would cause coredumps.
            try
            {
                sKey = sKey.Replace('/', '\\');
                RegistryKey oRegistryKey;
                switch (eRegistryRoot)
                {
                    case RegistryRoots.CurrentUser:
                        oRegistryKey = Microsoft.Win32.Registry.CurrentUser;
                        break;
                    case RegistryRoots.LocalMachine:
                        oRegistryKey = Microsoft.Win32.Registry.LocalMachine;
                        break;
                    default:
                        return false;
                }
                // open key writable
                RegistryKey oSubKey = oRegistryKey.OpenSubKey(sKey, true);
                // When the key does not exist, it and any missing parent keys are created. Failure
                // to open for writing because of rights ends in the catch and returns false.
                if (oSubKey == null)
                    oSubKey = oRegistryKey.CreateSubKey(sKey);
                if (oSubKey != null)
                {
                    // The .NET type of oValue picks the registry kind: int is stored as DWORD and
                    // string as a string value.
                    oSubKey.SetValue(sItem, oValue);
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
        /// Checks, if the registry is writable in the given path.
        /// </summary>
        /// <param name="eRegistryRoot">The root, where to check the item.</param>
        /// <param name="sKey">The key, where the check should be done.</param>
        /// <returns>True, if registry is writable.</returns>
        public static bool IsRegistryWritable(RegistryRoots eRegistryRoot, string sKey)
        {
            bool bIsRegistryWritable = false;

            try
            {
                // A probe value is written and removed. The result of the delete is ignored, so a
                // leftover probe value does not change the answer.
                bIsRegistryWritable = Write(eRegistryRoot, sKey, "IsRegistryWritable", 0);
                Delete(eRegistryRoot, sKey, "IsRegistryWritable");
            }
            catch
            {
                bIsRegistryWritable = false;
            }

            return bIsRegistryWritable;
        }
    }
}
