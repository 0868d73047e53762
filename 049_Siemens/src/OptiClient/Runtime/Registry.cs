using System;
using SR = Siemens.Runtime;

namespace Siemens.OptiClient.Runtime
{
    /// <summary>
    /// Registry access class for openClient. The registry path used for all write and read operations is Path.RegistryPath.
    /// </summary>
    public static class Registry
    {
        // the Read functions are wrapper to the Siemens library


        /// <summary>
        /// Reads a value in the registry under the key \LocalMachine\Path\sItem and
        /// returns the value as a string. If the entry does not exist, the default value
        /// sDefault is returned.
        /// </summary>
        /// <param name="sItem">Name of the registry item</param>
        /// <param name="sDefault">Default value</param>
        /// <returns>Value of the registry item</returns>
        public static string Read(string sItem, string sDefault)
        {
            // A null sub path reads directly under Path.RegistryPath in HKEY_LOCAL_MACHINE.
            return Read(null, sItem, sDefault);
        }

        /// <summary>
        /// Reads a value in the registry under the key \LocalMachine\Path\sSubPath\sItem and
        /// returns the value as a string. If the entry does not exist, the default value
        /// sDefault is returned.
        /// </summary>
        /// <param name="sSubPath">Name of the subkey to openClient key</param>
        /// <param name="sItem">Name of the registry item</param>
        /// <param name="sDefault">Default value</param>
        /// <returns>Value of the registry item</returns>
        public static string Read(string sSubPath, string sItem, string sDefault)
        {
            // Null or empty sub paths avoid producing a key with a trailing backslash.
            if (string.IsNullOrEmpty(sSubPath))
                return SR.Registry.Read(SR.Registry.RegistryRoots.LocalMachine, Path.RegistryPath, sItem, sDefault);
            // Example: RegistryPath "Software\Siemens\openScape" with sSubPath "Audio" reads
            // "Software\Siemens\openScape\Audio".
            return SR.Registry.Read(SR.Registry.RegistryRoots.LocalMachine, Path.RegistryPath + "\\" + sSubPath, sItem, sDefault);
        }

        /// <summary>
        /// Reads a value in the registry under the key \LocalMachine\Path\sItem and
        /// returns the value as an int. If the entry does not exist, the default value
        /// sDefault is returned.
        /// </summary>
        /// <param name="sItem">Name of the registry item</param>
        /// <param name="iDefault">Default value</param>
        /// <returns>Value of the registry item</returns>
        public static int ReadInt32(string sItem, int iDefault)
        {
            return ReadInt32(null, sItem, iDefault);
        }

        /// <summary>
        /// Reads a value in the registry under the key \LocalMachine\Path\sSubPath\sItem and
        /// returns the value as an int. If the entry does not exist, the default value
        /// sDefault is returned.
        /// </summary>
        /// <param name="sSubPath">Name of the subkey to openClient key</param>
        /// <param name="sItem">Name of the registry item</param>
        /// <param name="iDefault">Default value</param>
        /// <returns>Value of the registry item</returns>
        public static int ReadInt32(string sSubPath, string sItem, int iDefault)
        {
            if (string.IsNullOrEmpty(sSubPath))
                return SR.Registry.ReadInt32(SR.Registry.RegistryRoots.LocalMachine, Path.RegistryPath, sItem, iDefault);
            return SR.Registry.ReadInt32(SR.Registry.RegistryRoots.LocalMachine, Path.RegistryPath + "\\" + sSubPath, sItem, iDefault);
        }

        /// <summary>
        /// Reads all value names in the registry under the key \LocalMachine\Path\sSubKey and
        /// returns the value names as string array. If the entry does not exist, an empty string
        /// array is returned.
        /// </summary>
        /// <returns>String array with value names</returns>
        public static string[] GetValueNames(string sSubKey)
        {
            // Missing keys or read errors give an empty array, never null.
            if (string.IsNullOrEmpty(sSubKey))
                return SR.Registry.GetValueNames(SR.Registry.RegistryRoots.LocalMachine, Path.RegistryPath);
            return SR.Registry.GetValueNames(SR.Registry.RegistryRoots.LocalMachine, Path.RegistryPath + "\\" + sSubKey);
        }
    }
}
