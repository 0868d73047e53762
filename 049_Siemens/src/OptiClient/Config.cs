/*
 * Reads settings by XPath from a stack of configuration datasets and returns the first non-empty
 * value in a fixed layer order, or a caller default when no layer has one. The static constructor
 * loads files from the configured folder and builds a two-way key mapping table. File names come
 * from GetFileName, built from machine, user and location parts. Setters pick a layer from three
 * flags, write the value and save that layer. All state is static and shared by the whole process.
 */
using System;
using System.IO;

using Siemens.OptiClient;
using Siemens.Diagnostics;
using System.Collections;

namespace Siemens.OptiClient
{
    /// <summary>
    /// Static view of layered XML configuration files. Only the Master, Default and
    /// Machine files are ever loaded; the other layers hold only what the setters put there.
    /// </summary>
    public sealed class Config
    {
        private static ConfDataset  m_dsMaster    = new ConfDataset("Master");
        private static ConfDataset  m_dsDefault   = new ConfDataset("Default");
        private static ConfDataset  m_dsLoc       = new ConfDataset("Location");
        private static ConfDataset  m_dsLocMach   = new ConfDataset("LocationMachine");
        private static ConfDataset  m_dsLocUser   = new ConfDataset("LocationUser");
        private static ConfDataset  m_dsLocUserMach = new ConfDataset("LocationUserMachine");
        private static ConfDataset  m_dsUser      = new ConfDataset("User");
        private static ConfDataset  m_dsMach      = new ConfDataset("Machine");
        private static ConfDataset  m_dsUserMach  = new ConfDataset("UserMachine");
        private static ConfDataset  m_dsExtern    = new ConfDataset("Extern");


        /// <summary>
        /// Stays empty when no configuration folder is set.
        /// </summary>
        private static string m_sPath       = "";
        private static string m_sUser       = "_";
        private static string m_sLoc        = "_";
        private static string m_sMach       = "_";


        /// <summary>
        /// Both tables store keys and values lowercased and are rebuilt by CreateDlMappingTable.
        /// </summary>
        private static Hashtable m_colhtDlsKeys  = new Hashtable();     // DLS-Datenkey  -> OC-Datenkey
        private static Hashtable m_colhtOcKeys   = new Hashtable();     // OC-Datenkey   -> DLS-Datenkey





        /// <summary>
        /// Runs once, on first use of Config. When the configured path is empty, nothing is loaded,
        /// no mapping is built and the machine name stays "_".
        /// </summary>
        static Config()
        {
            string sPath = Runtime.Path.ConfigPath;
            if (sPath.Length > 0)
            {
                m_sPath = sPath;
                m_dsMaster.Load(Path.Combine(m_sPath, "__.xml"));
                // GetFileName with no parts gives "_._._.xml", the default layer's file.
                m_dsDefault.Load(Path.Combine(m_sPath, GetFileName(null, null, null)));

                m_sMach = Runtime.Path.MachineName;
                m_dsMach.Load(Path.Combine(m_sPath, GetFileName(null, null, m_sMach)));
                
                CreateDlMappingTable();
            }
        }


        public static string GetString(string XPath, string DefaultString)
        {
            return GetItem(XPath, DefaultString);
        }
        /// <summary>
        /// The setters write into the layer the three flags name and save that layer's file; a
        /// layer that was never loaded has no file, so its value only lasts for this run.
        /// </summary>
        public static bool SetString(string XPath, string StringValue,  bool CurrentLocation, bool CurrentUser, bool CurrentMachine)
        {
            // The three flags pick one of eight layers. For example, location false, user false
            // and machine true select the Machine layer, and all three false select Default.
            ConfDataset ds = CurrentLocation
                ? (CurrentUser ? (CurrentMachine ? m_dsLocUserMach : m_dsLocUser) : (CurrentMachine ? m_dsLocMach : m_dsLoc))
                : (CurrentUser ? (CurrentMachine ? m_dsUserMach : m_dsUser) : (CurrentMachine ? m_dsMach : m_dsDefault));
            // Save runs only when SetItem succeeded, and true is returned only when both succeed.
            return ds.SetItem(XPath, StringValue) && ds.Save();
        }
        /// <summary>
        /// A stored value that is no boolean counts as missing.
        /// </summary>
        public static bool GetBoolean(string XPath, bool DefaultBoolean)
        {
            bool bValue;
            // bool.TryParse accepts "True" or "false" in any letter case. A stored value such as
            // "1" or "yes" fails to parse and yields the default.
            return bool.TryParse(GetItem(XPath, DefaultBoolean.ToString()), out bValue) ? bValue : DefaultBoolean;
        }
        public static bool SetBoolean(string XPath, bool BooleanValue,  bool CurrentLocation, bool CurrentUser, bool CurrentMachine)
        {
            return SetString(XPath, BooleanValue.ToString(), CurrentLocation, CurrentUser, CurrentMachine);
        }



        #region Helper functions
        /// <summary>
        /// An empty stored value counts as missing, so it also leads to the default.
        /// </summary>
        private static string GetItem(string sPath, string sDefault)
        {
            string sValue = GetItem(sPath);
            T.W("GetItem for '" + sPath + "' with default = '" + sDefault + "'", "CONFG");
            if (sValue.Length > 0)
            {
                T.W("'" + sPath + "' not found in all config-files", "CONFG");
                return sValue;
            }
            T.W("'" + sPath + "' not found in all config-files - using default = " + sDefault, "CONFG");
            return sDefault;
        }
        /// <summary>
        /// Checks the layers in the order Master, Location, Machine, LocationMachine, User,
        /// UserMachine, LocationUser, LocationUserMachine, Default, and returns the first non-empty
        /// value. Each else branch traces and returns the value read in the step before it.
        /// </summary>
        private static string GetItem(string sPath)
        {
            string sValue = "";
            if (sValue.Length == 0) sValue = m_dsMaster.GetItem(sPath);
            if (sValue.Length == 0) sValue = m_dsLoc.GetItem(sPath);
            else
            {
                T.W("'" + sPath + "' = '" + sValue + "' found in Master-Config", "CONFG");
                return sValue;
            }
            if (sValue.Length == 0) sValue = m_dsMach.GetItem(sPath);
            else
            {
                T.W("'" + sPath + "' = '" + sValue + "' found in Location-Config", "CONFG");
                return sValue;
            }
            if (sValue.Length == 0) sValue = m_dsLocMach.GetItem(sPath);
            else
            {
                T.W("'" + sPath + "' = '" + sValue + "' found in Machine-Config", "CONFG");
                return sValue;
            }
            if (sValue.Length == 0) sValue = m_dsUser.GetItem(sPath);
            else
            {
                T.W("'" + sPath + "' = '" + sValue + "' found in Machine-Location-Config", "CONFG");
                return sValue;
            }
            if (sValue.Length == 0) sValue = m_dsUserMach.GetItem(sPath);
            else
            {
                T.W("'" + sPath + "' = '" + sValue + "' found in User-Machine-Config", "CONFG");
                return sValue;
            }
            if (sValue.Length == 0) sValue = m_dsLocUser.GetItem(sPath);
            else
            {
                T.W("'" + sPath + "' = '" + sValue + "' found in Location-User-Config", "CONFG");
                return sValue;
            }
            if (sValue.Length == 0) sValue = m_dsLocUserMach.GetItem(sPath);
            else
            {
                T.W("'" + sPath + "' = '" + sValue + "' found in Location-User-Machine-Config", "CONFG");
                return sValue;
            }
            if (sValue.Length == 0) sValue = m_dsDefault.GetItem(sPath);
            else
            {
                T.W("'" + sPath + "' = '" + sValue + "' found in Machine-User-Config", "CONFG");
                return sValue;
            }
            if (sValue.Length > 0)
            {
                T.W("'" + sPath + "' = '" + sValue + "' found in Default-Config", "CONFG");
                return sValue;
            }
            return sValue;
        }

        /// <summary>
        /// Parts are joined as machine.user.location.xml, with "_" for each null part. Machine "M"
        /// alone gives "M._._.xml".
        /// </summary>
        private static string GetFileName(string sLocationId, string sUserId, string sMachineId)
        {
            string sFileName = "";
            if (sMachineId == null) sFileName += "_."; else sFileName += sMachineId + ".";
            if (sUserId == null) sFileName += "_."; else sFileName += sUserId + ".";
            if (sLocationId == null) sFileName += "_."; else sFileName += sLocationId + ".";
            sFileName += "xml";

            return sFileName;
        }
        #endregion


        #region Dls-Konfiguration
        /// <summary>
        /// Die OptiClient-Config und DLS-Config unterscheiden sich durch die verwendeten Keys darin.
        /// Um dennoch eine gemeinsame Nutzung der Werte zu ermöglichen,
        /// muss der OC-Config Key einmal manuell abgebildet werden.
        /// </summary>
        private static void CreateDlMappingTable()
        {
            // Clearing first makes a repeated call rebuild the tables instead of adding to them.
            m_colhtOcKeys.Clear();
            m_colhtDlsKeys.Clear();
            MappingItemInsert("HiPathProvider/Connection/IpAddr", "Dls/Bla/Suels");
        }
        private static void MappingItemInsert(string sOcKey, string sDlsKey)
        {
            // The first mapping for a key is kept. Each pair is entered in both directions, so
            // either key finds the other.
            if (!m_colhtDlsKeys.ContainsKey(sDlsKey))
                m_colhtDlsKeys.Add(sDlsKey.ToLower(), sOcKey.ToLower());
            if (!m_colhtOcKeys.ContainsKey(sOcKey))
                m_colhtOcKeys.Add(sOcKey.ToLower(), sDlsKey.ToLower());
        }
        #endregion
    }
}
