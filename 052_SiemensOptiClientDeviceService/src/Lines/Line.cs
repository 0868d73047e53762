using System;

using Siemens.Collections.Generic;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.Diagnostics;

namespace Siemens.OptiClient.DeviceService.Lines
{
    /// <summary>Represents a Resource which can be used to establish a Connection</summary>
    public abstract class Line : Command
    {
        /// <summary>managedType</summary>
        private Modes m_eMode;

        /// <summary>efLineState</summary>
        private LineStates m_efLineState;

        /// <summary>Indicates if the Line is private or not</summary>
        protected bool m_bIsPrivate;

        /// <summary>Modes which can be arranged to a Line</summary>
        [Flags]
        public enum Modes
        {
            // Please do not change these values

            /// <summary>No mode</summary>
            None = 0x00000000,

            /// <summary>Designates this line useable for incoming and outgoing calls</summary>
            Primary = 0x00000001,

            /// <summary>Designates this line usable for incoming calls only</summary>
            Ringer = 0x00000004,

            /// <summary>Designates this line usable for incoming calls only while local feature queueing is ON</summary>
            RingerDelayed = 0x00000008,

            /// <summary>Designates this line to be preselected for outgoing calls</summary>
            PreselectedOutgoing = 0x00000010,

            /// <summary>Designates this line to be preselected for incoming calls</summary>
            PreselectedIncoming = 0x00000020,

            /// <summary>Names the device controls use for the values above</summary>
            RingerOn = Ringer,
            ForOutgoingConnection = PreselectedOutgoing,
            ForIncomingConnection = PreselectedIncoming
        }

        /// <summary>States which describes the state of a defined Line</summary>
        [Flags]
        public enum LineStates
        {
            // Please do not change these values

            /// <summary>No Line state</summary>
            None = 0x00000000,

            /// <summary>The line is forwarded to or by someone</summary>
            Forwarded = 0x00000001,

            /// <summary>The line is busy (occupied by someone who does not receive a call or a previously callers who doesn''t get free)</summary>
            LocalBusy = 0x00000002,

            /// <summary>The call is queued, waiting to be put through or answered</summary>
            LocalPrompting = 0x00000004, // Local case

            /// <summary>The line is ringing</summary>
            LocalRinging = 0x00000008, // Local case

            /// <summary>The line is connected</summary>
            LocalConnected = 0x00000010, // Local case

            /// <summary>Line is somewhat attracting the end user''s attention</summary>
            LocalAlerting = 0x00000020, // Local case

            /// <summary>The line is putted on hold but may be established by someone (the on-hold-holder)</summary>
            LocalHeld = 0x00000040, // Local case

            /// <summary>The line is occupied</summary>
            LocalOccupied = 0x00000080, // Local case

            /// <summary>The remote end of the line is busy</summary>
            RemoteBusy = 0x00000100,

            /// <summary>The other side is on hold but may be established by someone</summary>
            RemotePrompting = 0x00000200,

            /// <summary>The calling to the other side''s user is ringing</summary>
            RemoteRinging = 0x00000400,

            /// <summary>The other side is connected</summary>
            RemoteConnected = 0x00000800,

            /// <summary>The remote side is alerting</summary>
            RemoteAlerting = 0x00001000,

            /// <summary>The other side is on hold</summary>
            RemoteHeld = 0x00002000,

            /// <summary>The other side is occupied</summary>
            RemoteOccupied = 0x00004000,

            /// <summary>Names the device controls use for the values above</summary>
            Idle = None,
            Busy = LocalBusy,
            Offering = LocalPrompting,
            Ringing = LocalRinging,
            Action = LocalConnected,
            Alerting = LocalAlerting,
            Hold = LocalHeld,
            Seizure = LocalOccupied,
            Connecting = RemoteRinging,
            CallHasHeld = RemoteHeld
        }
        #region Constuction
        /// <summary>Raised after the ManagedType changed</summary>
        public event CommandManager.CommandEventHandler ModeChanged;

        /// <summary>Raised after the LineState changed</summary>
        public event CommandManager.CommandEventHandler LineStateChanged;

        #region Data

        /// <summary>listConnection</summary>
        private List<Connection> m_listConnection = new List<Connection>();

        #endregion Data

        /// <summary>Initializes a new instance of the <b>Line</b> class by the specified parameter</summary>
        /// <param name="sId">Identity of the Line</param>
        /// <param name="iOrder">The Order of the Line</param>
        /// <param name="sText">The human-readable text (Equivalent o a number) of the Line</param>
        /// <param name="sTooltipText">The human-readable tooltiptext of the Line</param>
        /// <param name="isPrivate">Indicates if the Line is private</param>
        public Line(string sId, int iOrder, string sText, string sTooltipText, bool isPrivate)
            : base(sId, iOrder, sText, sTooltipText)
        {
            // Privacy is fixed at construction, and derived lines may still change it through the
            // protected field.
            this.m_bIsPrivate = isPrivate;
        }
        #endregion Constuction
        #region Public

        #region Mode

        /// <summary>Gets the managedType of the Line</summary>
        public virtual Modes Mode
        {
            get { return this.m_eMode; }
            set
            {
                // Only a real change to Mode raises ModeChanged; the Lines manager depends on this
                // so that its own resets do not loop forever.
                if (this.m_eMode == value) return;

                this.m_eMode = value;
                this.OnModeChanged();
            }
        }
        #endregion Mode

        #region LineState

        /// <summary>Gets the LineState of the Line</summary>
        public LineStates LineState
        {
            get { return this.m_efLineState; }
        }

        #endregion LineState

        #region IsPrivate

        /// <summary>Gets the value indicating wether the Line is private or not</summary>
        public bool IsPrivate
        {
            get { return this.m_bIsPrivate; }
        }
        #endregion IsPrivate

        /// <summary>Sets the LineState of the Line</summary>
        /// <param name="efLineState">The new LineState</param>
        protected virtual void SetLineState(LineStates efLineState)
        {
            // The same state is never raised twice, and State gets the flag names of the enum as
            // text, such as "LocalBusy, LocalHeld".
            if (this.m_efLineState == efLineState) return;

            this.m_efLineState = efLineState;
            this.State = efLineState.ToString();

            if (this.LineStateChanged != null) this.LineStateChanged(this, new CommandEventArgs(this));
        }

        /// <summary>Called when the managed-type raised an managed-event. Raises the ManagedTypeChanged event.</summary>
        protected virtual void OnModeChanged()
        {
            if (this.ModeChanged != null) this.ModeChanged(this, new CommandEventArgs(this));
        }

        #endregion Public

        #region Events

        /// <summary>Raised after a Connection is added to the logical Line</summary>
        public event ConnectionEventHandler ConnectionAdded;

        /// <summary>Raised after a Connection is removed from the logical Line</summary>
        public event ConnectionEventHandler ConnectionRemoved;

        #endregion Events // Media.Line

        #region Connections

        /// <summary>Adds a new Connection to the DeviceService - as usually called by the entity of the Device Service itself</summary>
        /// <param name="connectionAdd">The Connection-instance which should be added to the DeviceService</param>
        protected void Add(Connection connectionAdd)
        {
            if (Siemens.Diagnostics.Trace.Active) Trace.WriteLine("Connection added - MediaType = " + connectionAdd.MediaType.ToString());

            this.m_listConnection.Add(connectionAdd);

            if (this.ConnectionAdded != null)
            {
                try
                {
                    // Handler exceptions are reported and swallowed, so the Connection stays in
                    // the list even when a subscriber fails.
                    this.ConnectionAdded(null, new ConnectionEventArgs(connectionAdd));
                }
                catch (Exception ex)
                {
                    // Failure reporting stands in for rethrowing, so the caller of Add never sees
                    // a handler exception.
                    Failure.DoException(ex, "Connection added - Event errored");
                }
            }
        }

        /// <summary>Removes an existing Connection to the DeviceService - as usually called by the entity of the Device Service itself</summary>
        /// <param name="connectionRemove">The Connection-instance which should be removed from the DeviceService</param>
        protected void Remove(Connection connectionRemove)
        {
            if (null == connectionRemove) return;

            if (Siemens.Diagnostics.Trace.Active) Trace.WriteLine("Connection removed - MediaType = " + connectionRemove.MediaType.ToString());

            // The Connection is removed by equality, and ConnectionRemoved is raised even if the
            // Connection was never in the list.
            this.m_listConnection.Remove(connectionRemove);

            if (this.ConnectionRemoved != null)
            {
                try
                {
                    this.ConnectionRemoved(null, new ConnectionEventArgs(connectionRemove));
                }
                catch (Exception ex)
                {
                    Failure.DoException(ex, "Connection removed - Event errored");
                }
            }
        }

        /// <summary>Gets an collection of all known Connections of the DeviceService</summary>
        public List<Connection> Connections
        {
            // The live list is returned, so outside code can change it without raising
            // ConnectionAdded or ConnectionRemoved.
            get { return this.m_listConnection; }
        }

        /// <summary>Searches a Connection by the specified Guid in the Collection if present</summary>
        /// <param name="guidSearch">The guidSearch-Guid to serch for</param>
        /// <returns>The specified connection-instance if found, null otherwise</returns>
        protected Connection GetConnectionByGuid(Guid guidSearch)
        {
            // This is a linear scan that returns the first match, so with duplicate Guids the
            // earliest added Connection wins.
            foreach (Connection connection in this.m_listConnection)
            {
                if (connection.Guid == guidSearch)
                {
                    return connection;
                }
            }
            return null;
        }
        #endregion Connections
    }
}
