using System;
using System.Collections.Generic;
using Microsoft.Win32;

using Siemens.Diagnostics.Logging;

using OCDIAG.Data;

namespace OCDIAG.Utils
{
    /// <summary>
    /// Reads and writes values below one registry hive. Keys are subkey paths without the hive,
    /// e.g. SOFTWARE\Siemens\OpenScape\Trace.
    /// </summary>
    class RegistryUtils
    {
        private static ILogger logger = LoggerFactory.GetCurrentClassLogger();

        private RegistryKey baseKey = null;

        /// <summary>
        /// The hive is named like the members of RegistryHive (see RegistryConst.BASE_*), e.g.
        /// "CurrentUser" or "LocalMachine".
        /// </summary>
        internal RegistryUtils(string hive)
        {
            baseKey = RegistryKey.OpenBaseKey((RegistryHive)Enum.Parse(typeof(RegistryHive), hive, true), RegistryView.Default);
        }

        /// <summary>
        /// Returns the value as text, or null when the key or the value does not exist.
        /// </summary>
        internal string Read(string key, string name)
        {
            try
            {
                using (RegistryKey regKey = baseKey.OpenSubKey(key))
                {
                    if (regKey != null)
                    {
                        return valueToString(regKey.GetValue(name));
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error("unexpected exception during Read " + key + " " + name, e);
            }
            return null;
        }

        /// <summary>
        /// Writes a DWORD value. With create false nothing is written when the key does not exist.
        /// </summary>
        internal void Write(string key, string name, int value, bool create)
        {
            write(key, name, value, RegistryValueKind.DWord, create);
        }

        /// <summary>
        /// Writes a string value. With create false nothing is written when the key does not
        /// exist.
        /// </summary>
        internal void Write(string key, string name, string value, bool create)
        {
            write(key, name, value, RegistryValueKind.String, create);
        }

        /// <summary>
        /// Whether the key holds the named value; with name null, whether the key exists.
        /// </summary>
        internal bool checkIfSubKeyExist(string key, string name)
        {
            try
            {
                using (RegistryKey regKey = baseKey.OpenSubKey(key))
                {
                    return regKey != null && (name == null || regKey.GetValue(name) != null);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// All values below the key and its subkeys, each under its full name, e.g.
        /// "Software\Lotus\Notes\8.0\Path". Empty when the key does not exist.
        /// </summary>
        internal IDictionary<string, string> getListForSubKey(string subKey)
        {
            SortedDictionary<string, string> list = new SortedDictionary<string, string>();
            using (RegistryKey regKey = baseKey.OpenSubKey(subKey))
            {
                if (regKey != null)
                {
                    addValues(regKey, subKey, list);
                }
            }
            return list;
        }

        /// <summary>
        /// The folder of a program as registered under App Paths, or null.
        /// </summary>
        internal string readCurrentVersionAppPath(string exe)
        {
            return Read(RegistryConst.REG_SUB_KEY_CURRENTVERSION_APPPATH + "\\" + exe, "Path");
        }

        /// <summary>
        /// Copies the key with its values and subkeys from the local machine to the current user.
        /// </summary>
        internal static void CopyLocalMachineToCurrentUser(string key)
        {
            using (RegistryKey source = Registry.LocalMachine.OpenSubKey(key))
            {
                if (source != null)
                {
                    using (RegistryKey target = Registry.CurrentUser.CreateSubKey(key))
                    {
                        copyKey(source, target);
                    }
                }
            }
        }

        private void write(string key, string name, object value, RegistryValueKind kind, bool create)
        {
            using (RegistryKey regKey = create ? baseKey.CreateSubKey(key) : baseKey.OpenSubKey(key, true))
            {
                if (regKey != null)
                {
                    regKey.SetValue(name, value, kind);
                    logger.Info("set " + regKey.Name + "\\" + name + " = " + value);
                }
            }
        }

        private static void copyKey(RegistryKey source, RegistryKey target)
        {
            foreach (string name in source.GetValueNames())
            {
                target.SetValue(name, source.GetValue(name), source.GetValueKind(name));
            }
            foreach (string name in source.GetSubKeyNames())
            {
                using (RegistryKey from = source.OpenSubKey(name))
                using (RegistryKey to = target.CreateSubKey(name))
                {
                    copyKey(from, to);
                }
            }
        }

        private static void addValues(RegistryKey regKey, string path, IDictionary<string, string> list)
        {
            foreach (string name in regKey.GetValueNames())
            {
                list[path + "\\" + name] = valueToString(regKey.GetValue(name));
            }
            foreach (string name in regKey.GetSubKeyNames())
            {
                using (RegistryKey sub = regKey.OpenSubKey(name))
                {
                    if (sub != null)
                    {
                        addValues(sub, path + "\\" + name, list);
                    }
                }
            }
        }

        private static string valueToString(object value)
        {
            if (value is string[])
            {
                return String.Join(" ", (string[])value);
            }
            return value == null ? null : value.ToString();
        }
    }
}
