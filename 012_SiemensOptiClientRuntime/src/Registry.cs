/*
 * Reads settings from the local-machine registry hive, under the path that Path.RegistryPath
 * supplies, by forwarding each call to the Siemens.Runtime registry helper. Callers may name a
 * sub-key relative to that path; null or empty selects the base key itself.
 */
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Runtime.ExceptionServices;
using SR = Siemens.Runtime;

namespace Siemens.OptiClient.Runtime
{
    public static class Registry
    {
        #region Private Fields


        /// <summary>
        /// Value name read by ReadAddInsVersion, looked up under Path.RegistryPathAddIns instead of
        /// the base registry path.
        /// </summary>
        private static string m_sRegistryAddInsVersion = "BundleVersionNumber";

        #endregion

        #region Public Properties


        public static string RegistryPath
        {
            get => Path.RegistryPath;
        }


        #endregion

        #region Public Methods



        public static string Read(string sItem, string sDefault)
            => Read(null, sItem, sDefault);

        /// <summary>
        /// A sub-path is appended after a backslash, so "Options" reads from RegistryPath\Options.
        /// The caller's default is passed to the helper unchanged.
        /// </summary>
        public static string Read(string sSubPath, string sItem, string sDefault)
        {
            if (string.IsNullOrEmpty(sSubPath))
            {
                return SR.Registry.Read(SR.Registry.RegistryRoots.LocalMachine, Path.RegistryPath, sItem, sDefault, false);
            }
            else
            {
                return SR.Registry.Read(SR.Registry.RegistryRoots.LocalMachine, Path.RegistryPath + @"\" + sSubPath, sItem, sDefault, false);
            }
        }


        public static string ReadAddInsVersion()
        {
            // Unlike Read, the caller cannot choose a default here; string.Empty is always passed.
            return SR.Registry.Read(SR.Registry.RegistryRoots.LocalMachine, Path.RegistryPathAddIns, m_sRegistryAddInsVersion, string.Empty, false);
        }


        public static int ReadInt32(string sItem, int iDefault)
            => ReadInt32(null, sItem, iDefault);

        /// <summary>
        /// Chooses the key the same way as Read, but calls the helper's Int32 reader.
        /// </summary>
        public static int ReadInt32(string sSubPath, string sItem, int iDefault)
        {
            if (string.IsNullOrEmpty(sSubPath))
            {
                return SR.Registry.ReadInt32(SR.Registry.RegistryRoots.LocalMachine, Path.RegistryPath, sItem, iDefault, false);
            }
            else
            {
                return SR.Registry.ReadInt32(SR.Registry.RegistryRoots.LocalMachine, Path.RegistryPath + @"\" + sSubPath, sItem, iDefault, false);
            }
        }

        /// <summary>
        /// Lists the value names of the base key when sSubKey is null or empty, otherwise those of
        /// the backslash-joined sub-key.
        /// </summary>
        public static string[] GetValueNames(string sSubKey)
        {
            if (string.IsNullOrEmpty(sSubKey))
            {
                return SR.Registry.GetValueNames(SR.Registry.RegistryRoots.LocalMachine, Path.RegistryPath);
            }
            else
            {
                return SR.Registry.GetValueNames(SR.Registry.RegistryRoots.LocalMachine, Path.RegistryPath + @"\" + sSubKey);
            }
        }

        #endregion
    }
}
