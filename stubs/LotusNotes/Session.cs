// Stand-in for the Lotus Notes directory wrapper (Dalvoro.LotusNotes.Directory): the Notes session.
// It reads a notes.ini of plain "key=value" lines:
//   Directory=<folder>        the local data folder (default: the folder of notes.ini)
//   MailServer=<server>       the home server
//   Server.<server>=<folder>  a known server and the folder that holds its databases
// A database is an address-book file in that folder (see Database).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;

namespace Dalvoro.LotusNotes.Directory
{
    /// <summary>
    /// The process's Notes session; databases are opened through the session open last.
    /// </summary>
    public class Session : IDisposable
    {
        private static Session s_current;

        private readonly string m_sDataDirectory;
        private readonly string m_sHomeServer = "";
        private readonly Dictionary<string, string> m_dictServers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Opens the session with the notes.ini; null takes notes.ini in the user's home folder.
        /// </summary>
        public Session(string sNotesIniPath)
        {
            if (sNotesIniPath == null)
            {
                sNotesIniPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "notes.ini");
            }
            if (!File.Exists(sNotesIniPath))
            {
                throw new NotesException("Cannot find notes.ini '" + sNotesIniPath + "'", NotesException.ERR_NOT_INITIALIZED);
            }
            string sIniFolder = Path.GetDirectoryName(Path.GetFullPath(sNotesIniPath));
            m_sDataDirectory = sIniFolder;
            foreach (string sLine in File.ReadAllLines(sNotesIniPath))
            {
                int iEquals = sLine.IndexOf('=');
                if (iEquals <= 0)
                {
                    continue;
                }
                string sKey = sLine.Substring(0, iEquals).Trim();
                string sValue = sLine.Substring(iEquals + 1).Trim();
                if (sKey.Equals("Directory", StringComparison.OrdinalIgnoreCase))
                {
                    m_sDataDirectory = Path.Combine(sIniFolder, sValue);
                }
                else if (sKey.Equals("MailServer", StringComparison.OrdinalIgnoreCase))
                {
                    m_sHomeServer = sValue;
                }
                else if (sKey.StartsWith("Server.", StringComparison.OrdinalIgnoreCase))
                {
                    m_dictServers[sKey.Substring("Server.".Length)] = Path.Combine(sIniFolder, sValue);
                }
            }
            s_current = this;
        }

        /// <summary>
        /// The session databases are opened through; a closed or missing one throws.
        /// </summary>
        internal static Session Current
        {
            get
            {
                Session session = s_current;
                if (session == null)
                {
                    throw new NotesException("Notes session is not initialized", NotesException.ERR_NOT_INITIALIZED);
                }
                return session;
            }
        }

        public string[] GetKnownServers()
        {
            return new List<string>(m_dictServers.Keys).ToArray();
        }

        public string GetHomeServer()
        {
            return m_sHomeServer;
        }

        /// <summary>
        /// True when the server is known and its folder is there.
        /// </summary>
        public bool IsServerAvailable(string sServerName)
        {
            string sFolder;
            return sServerName != null && m_dictServers.TryGetValue(sServerName, out sFolder) && System.IO.Directory.Exists(sFolder);
        }

        /// <summary>
        /// The databases in the folder of the server (null or "" for the local data folder): the
        /// file path as key, e.g. "apps/names.nsf", and the title as value.
        /// </summary>
        public NameValueCollection GetAllDatabases(string sServerName, string sPath)
        {
            NameValueCollection databases = new NameValueCollection();
            string sFolder = Path.Combine(GetRoot(sServerName, sPath), sPath == null ? "" : sPath);
            if (System.IO.Directory.Exists(sFolder))
            {
                foreach (string sFile in System.IO.Directory.GetFiles(sFolder, "*.nsf"))
                {
                    string sDatabasePath = Path.Combine(sPath == null ? "" : sPath, Path.GetFileName(sFile));
                    databases.Add(sDatabasePath, Database.ReadTitle(sFile));
                }
            }
            return databases;
        }

        /// <summary>
        /// The folders below the server's folder (null or "" for the local data folder), e.g.
        /// "apps" and "apps/eowa".
        /// </summary>
        public string[] GetAllDbFilePath(string sServerName)
        {
            string sRoot = GetRoot(sServerName, null);
            List<string> listPaths = new List<string>();
            if (System.IO.Directory.Exists(sRoot))
            {
                foreach (string sFolder in System.IO.Directory.GetDirectories(sRoot, "*", SearchOption.AllDirectories))
                {
                    listPaths.Add(sFolder.Substring(sRoot.Length).TrimStart(Path.DirectorySeparatorChar));
                }
            }
            return listPaths.ToArray();
        }

        /// <summary>
        /// The folder of the server's databases; the local data folder for null or "".
        /// </summary>
        internal string GetRoot(string sServerName, string sDatabasePath)
        {
            if (string.IsNullOrEmpty(sServerName))
            {
                return m_sDataDirectory;
            }
            string sFolder;
            if (!m_dictServers.TryGetValue(sServerName, out sFolder) || !System.IO.Directory.Exists(sFolder))
            {
                throw new GetDatabaseNotesException("Server '" + sServerName + "' not responding", NotesException.ERR_NOT_FOUND, sDatabasePath, sServerName, null);
            }
            return sFolder;
        }

        public void Dispose()
        {
            if (s_current == this)
            {
                s_current = null;
            }
        }
    }
}
