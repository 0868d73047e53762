using System;
using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.Base
{
    /// <summary>
    /// A connection of one media type to a remote end point, e.g. a call. The service that makes
    /// it lists it in ConnectionManager.
    /// </summary>
    public class Connection
    {
        public event EventHandler StateChanged;
        public event EventHandler RemoteEndPointChanged;

        private readonly Guid m_guid = Guid.NewGuid();
        private readonly MediaTypes m_eMediaType;
        private readonly CommandManager m_commandManager = new ConnectionCommandManager();
        private ConnectionState m_eState = ConnectionState.Unknown;
        private ConnectionEndPoint m_remote;

        public Connection(MediaTypes eMediaType)
        {
            m_eMediaType = eMediaType;
        }

        public Guid Guid
        {
            get { return m_guid; }
        }

        public MediaTypes MediaType
        {
            get { return m_eMediaType; }
        }

        /// <summary>
        /// The commands the connection offers now, e.g. "Accept" or "Transfer".
        /// </summary>
        public CommandManager CommandManager
        {
            get { return m_commandManager; }
        }

        /// <summary>
        /// Setting a new state raises StateChanged and ConnectionManager.ConnectionStateChanged.
        /// </summary>
        public ConnectionState State
        {
            get { return m_eState; }
            protected set
            {
                if (m_eState == value)
                {
                    return;
                }
                m_eState = value;
                OnStateChanged();
                if (StateChanged != null)
                {
                    StateChanged(this, EventArgs.Empty);
                }
                ConnectionManager.OnConnectionStateChanged(this);
            }
        }

        /// <summary>
        /// The remote end point; null until it is known.
        /// </summary>
        public ConnectionEndPoint Remote
        {
            get { return m_remote; }
        }

        /// <summary>
        /// Ends the connection: it becomes Disconnected and leaves ConnectionManager.
        /// </summary>
        public virtual void Clear()
        {
            State = ConnectionState.Disconnected;
            ConnectionManager.Remove(this);
        }

        /// <summary>
        /// Sets the remote end point to the given address and raises RemoteEndPointChanged.
        /// </summary>
        protected void ChangeRemoteEndPoint(Siemens.Runtime.Uri uri)
        {
            m_remote = new ConnectionEndPoint(uri);
            if (RemoteEndPointChanged != null)
            {
                RemoteEndPointChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called after the state changed, before the events are raised.
        /// </summary>
        protected virtual void OnStateChanged()
        {
        }

        public override string ToString()
        {
            return m_eMediaType + " " + m_eState + (m_remote == null ? "" : " " + m_remote.Uri.FullUri);
        }

        /// <summary>
        /// The commands of one connection; they are not listed among the global managers.
        /// </summary>
        private class ConnectionCommandManager : CommandManager
        {
        }
    }

    /// <summary>
    /// The remote side of a connection.
    /// </summary>
    public class ConnectionEndPoint
    {
        private readonly Siemens.Runtime.Uri m_uri;

        public ConnectionEndPoint(Siemens.Runtime.Uri uri)
        {
            m_uri = uri;
        }

        public Siemens.Runtime.Uri Uri
        {
            get { return m_uri; }
        }

        /// <summary>
        /// The display name of the remote side; empty when unknown.
        /// </summary>
        public string Text
        {
            get { return m_uri == null ? "" : m_uri.Text; }
        }
    }
}
