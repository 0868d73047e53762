/*
 * Snapshots every value under a fixed local-machine registry subkey when the shared instance is
 * first created, then answers lookups from that snapshot.
 */
using System;
using System.Collections.Generic;
using log4net;

namespace OCDIAG.Data
{
    class LotusNotesRegistry
    {
        /// <summary>
        /// Each key is a subfolder and value name joined by a backslash, which get prefixes with
        /// the subkey path.
        /// </summary>
        public static string PARAM_DATADIR = "8.0" + "\\" + "DataPath";
        public static string PARAM_PROGDIR = "8.0" + "\\" + "Path";
        public static string PARAM_NOTESVERSION = "8.0" + "\\" + "Version";
        public static string PARAM_MULTIUSER = "8.0" + "\\" + "MultiUser";
        private IDictionary<string,string> paramList;

        private static LotusNotesRegistry INSTANCE;
        public static LotusNotesRegistry getInstance()
        {
            if (INSTANCE == null)
            {
                INSTANCE = new LotusNotesRegistry();
            }
            return INSTANCE;
        }

        public IDictionary<string, string> getParamList()
        {
            return paramList;
        }

        /// <summary>
        /// The out parameter of TryGetValue overwrites the "?" default, so a missing key gives the
        /// dictionary's default (null), and "?" is never returned. Any exception, such as a null
        /// snapshot, also gives null.
        /// </summary>
        public string get(string key)
        {
            string rtn = "?";
            try
            {
                bool found = this.paramList.TryGetValue("Software\\Lotus\\Notes\\" + key, out rtn);
            }
            catch (Exception e)
            {
                rtn = null;
            }
            return rtn;
        }

        private LotusNotesRegistry()
        {
            OCDIAG.Utils.RegistryUtils reg = new OCDIAG.Utils.RegistryUtils("LocalMachine");
            this.paramList = reg.getListForSubKey("Software\\Lotus\\Notes");
        }
    }
}
