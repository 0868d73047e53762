// Stand-in for the Lotus Notes directory wrapper (Dalvoro.LotusNotes.Directory): a Notes database.
// A database is an address-book file in a DXL-like XML form:
//   <database title="Company Directory">
//     <form name="Person" alias="Person"/>
//     <view name="People" alias="($Users)"><column itemname="LastName"/></view>
//     <document form="Person"><item name="LastName">Doe</item>...</document>
//   </database>
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Dalvoro.LotusNotes.Directory
{
    /// <summary>
    /// An opened address book with its forms, views and documents.
    /// </summary>
    public class Database : IDisposable
    {
        private XmlDocument m_document;

        private Database(XmlDocument document)
        {
            m_document = document;
        }

        /// <summary>
        /// Opens the database file of the server (null for a local one), e.g. "names.nsf".
        /// </summary>
        public static Database GetDatabase(string sDatabasePath, string sServerName)
        {
            string sFile = Path.Combine(Session.Current.GetRoot(sServerName, sDatabasePath), sDatabasePath == null ? "" : sDatabasePath);
            if (!File.Exists(sFile))
            {
                throw new GetDatabaseNotesException("File does not exist", NotesException.ERR_NOT_FOUND, sDatabasePath, sServerName, null);
            }
            try
            {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.Load(sFile);
                if (document.DocumentElement == null || document.DocumentElement.Name != "database")
                {
                    throw new XmlException("no <database> element");
                }
                return new Database(document);
            }
            catch (XmlException ex)
            {
                throw new GetDatabaseNotesException("Database is damaged: " + ex.Message, NotesException.ERR_CORRUPT, sDatabasePath, sServerName, ex);
            }
        }

        /// <summary>
        /// The title of the database file; empty when it has none or cannot be read.
        /// </summary>
        internal static string ReadTitle(string sFile)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.Load(sFile);
                return document.DocumentElement.GetAttribute("title");
            }
            catch (XmlException)
            {
                return "";
            }
        }

        /// <summary>
        /// The view of that name or alias.
        /// </summary>
        public ViewFolder GetViewFolder(string sViewName)
        {
            foreach (XmlElement view in Document.SelectNodes("/database/view"))
            {
                if (view.GetAttribute("name") == sViewName || view.GetAttribute("alias") == sViewName)
                {
                    return new ViewFolder(view);
                }
            }
            throw new GetViewFolderNotesException("View '" + sViewName + "' not found", NotesException.ERR_NOT_FOUND, sViewName);
        }

        /// <summary>
        /// Each view under its name, with its name and alias.
        /// </summary>
        public Dictionary<string, KeyValuePair<string, string>> GetAllViewNames()
        {
            Dictionary<string, KeyValuePair<string, string>> views = new Dictionary<string, KeyValuePair<string, string>>();
            foreach (XmlElement view in Document.SelectNodes("/database/view"))
            {
                views[view.GetAttribute("name")] = new KeyValuePair<string, string>(view.GetAttribute("name"), view.GetAttribute("alias"));
            }
            return views;
        }

        /// <summary>
        /// Each form's name with its alias.
        /// </summary>
        public Dictionary<string, string> GetAllFormNames()
        {
            Dictionary<string, string> forms = new Dictionary<string, string>();
            foreach (XmlElement form in Document.SelectNodes("/database/form"))
            {
                forms[form.GetAttribute("name")] = form.GetAttribute("alias");
            }
            return forms;
        }

        public void Close()
        {
            m_document = null;
        }

        public void Dispose()
        {
            Close();
        }

        private XmlDocument Document
        {
            get
            {
                if (m_document == null)
                {
                    throw new NotesException("Database is closed", NotesException.ERR_NOT_INITIALIZED);
                }
                return m_document;
            }
        }
    }
}
