// Stand-in for the Lotus Notes directory wrapper (Dalvoro.LotusNotes.Directory): the errors it
// reports. Each carries the Notes status code of the failure (LnStatus).
using System;

namespace Dalvoro.LotusNotes.Directory
{
    /// <summary>
    /// A failed Notes call.
    /// </summary>
    public class NotesException : Exception
    {
        /// <summary>The session is missing or was closed.</summary>
        public const int ERR_NOT_INITIALIZED = 0x0104;
        /// <summary>A file, server, view or document is not there.</summary>
        public const int ERR_NOT_FOUND = 0x0194;
        /// <summary>A database file cannot be read as an address book.</summary>
        public const int ERR_CORRUPT = 0x0225;

        private readonly int m_iLnStatus;

        public NotesException(string sMessage, int iLnStatus)
        :   base(sMessage)
        {
            m_iLnStatus = iLnStatus;
        }

        public NotesException(string sMessage, int iLnStatus, Exception inner)
        :   base(sMessage, inner)
        {
            m_iLnStatus = iLnStatus;
        }

        public int LnStatus
        {
            get { return m_iLnStatus; }
        }
    }

    /// <summary>
    /// A database that cannot be opened.
    /// </summary>
    public class GetDatabaseNotesException : NotesException
    {
        private readonly string m_sDatabasePath;
        private readonly string m_sDominoServer;

        public GetDatabaseNotesException(string sMessage, int iLnStatus, string sDatabasePath, string sDominoServer, Exception inner)
        :   base(sMessage, iLnStatus, inner)
        {
            m_sDatabasePath = sDatabasePath;
            m_sDominoServer = sDominoServer == null ? "" : sDominoServer;
        }

        public string DatabasePath
        {
            get { return m_sDatabasePath; }
        }

        /// <summary>
        /// The server of the database; empty for a local one.
        /// </summary>
        public string DominoServer
        {
            get { return m_sDominoServer; }
        }
    }

    /// <summary>
    /// A view the database does not hold.
    /// </summary>
    public class GetViewFolderNotesException : NotesException
    {
        private readonly string m_sViewName;

        public GetViewFolderNotesException(string sMessage, int iLnStatus, string sViewName)
        :   base(sMessage, iLnStatus)
        {
            m_sViewName = sViewName;
        }

        public string ViewName
        {
            get { return m_sViewName; }
        }
    }

    /// <summary>
    /// A view without the documents asked for.
    /// </summary>
    public class NotFoundNotesException : NotesException
    {
        public NotFoundNotesException(string sMessage)
        :   base(sMessage, ERR_NOT_FOUND)
        {
        }
    }
}
