using System;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.Audio
{
    /// <summary>
    /// A call on a line: its call state, the state of its audio, why it ended, the remote side's
    /// own state and the commands it offers now.
    /// </summary>
    public class AudioConnection : Connection
    {
        /// <summary>
        /// Flags of the connection that the creating service passes.
        /// </summary>
        [Flags]
        public enum Modes
        {
            None = 0
        }

        /// <summary>
        /// The state of the audio of the call.
        /// </summary>
        public enum AudioConnectionState
        {
            Idle,
            Conserved,
            Streaming,
            OnHold,
            Stopped
        }

        /// <summary>
        /// Why the call ended or could not be made.
        /// </summary>
        public enum AudioDisconnectReasons
        {
            None,
            LocalReject,
            DisconnectedByPeer,
            Busy,
            Unreachable,
            Reject,
            Failed,
            NotPossible
        }

        /// <summary>
        /// The state of the remote side.
        /// </summary>
        [Flags]
        public enum RemoteStates
        {
            None = 0,
            OnHold = 1,
            Connferenced = 2
        }

        public event EventHandler AudioStateChanged;
        public event EventHandler RemoteStateChanged;

        private readonly Modes m_efMode;
        private readonly string m_sLineId;
        private readonly string m_sLineText;
        private DateTime m_dtConnected;
        private string m_sDirection = "";
        private int m_iConferenceId;
        private Command m_commandDefault;
        private AudioConnectionState m_eAudioState = AudioConnectionState.Idle;
        private AudioDisconnectReasons m_eDisconnectReason = AudioDisconnectReasons.None;
        private RemoteStates m_efRemoteState = RemoteStates.None;

        /// <summary>
        /// A call on the given line, created at dtCreated (UTC).
        /// </summary>
        public AudioConnection(DateTime dtCreated, Modes efMode, string sLineId, string sLineText)
        :   base(MediaTypes.Audio)
        {
            m_dtConnected = dtCreated;
            m_efMode = efMode;
            m_sLineId = sLineId == null ? "" : sLineId;
            m_sLineText = sLineText == null ? "" : sLineText;
        }

        public Modes Mode
        {
            get { return m_efMode; }
        }

        public string LineId
        {
            get { return m_sLineId; }
        }

        public string LineText
        {
            get { return m_sLineText; }
        }

        /// <summary>
        /// When the call became Connected (UTC); the creation time before that.
        /// </summary>
        public DateTime ConnectedDateTime
        {
            get { return m_dtConnected; }
        }

        /// <summary>
        /// "I" for an incoming, "O" for an outgoing call.
        /// </summary>
        public string Direction
        {
            get { return m_sDirection; }
            protected set { m_sDirection = value == null ? "" : value; }
        }

        /// <summary>
        /// The id of the conference the call belongs to; 0 for none.
        /// </summary>
        public int ConferenceId
        {
            get { return m_iConferenceId; }
            protected set { m_iConferenceId = value; }
        }

        /// <summary>
        /// The command a double click or the green key runs; null for none.
        /// </summary>
        public Command DefaultCommand
        {
            get { return m_commandDefault; }
            protected set { m_commandDefault = value; }
        }

        public AudioConnectionState AudioState
        {
            get { return m_eAudioState; }
            protected set
            {
                if (m_eAudioState == value)
                {
                    return;
                }
                m_eAudioState = value;
                if (AudioStateChanged != null)
                {
                    AudioStateChanged(this, EventArgs.Empty);
                }
            }
        }

        public AudioDisconnectReasons AudioDisconnectReason
        {
            get { return m_eDisconnectReason; }
            protected set { m_eDisconnectReason = value; }
        }

        public RemoteStates RemoteState
        {
            get { return m_efRemoteState; }
            protected set
            {
                if (m_efRemoteState == value)
                {
                    return;
                }
                m_efRemoteState = value;
                if (RemoteStateChanged != null)
                {
                    RemoteStateChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Offers the command; one with the same Id is replaced.
        /// </summary>
        public void AddCommand(ConnectionCommand command)
        {
            CommandManager.Remove(command.Id);
            CommandManager.Add(command);
        }

        public void RemoveCommand(ConnectionCommand command)
        {
            CommandManager.Remove(command.Id);
            if (m_commandDefault == command)
            {
                m_commandDefault = null;
            }
        }

        /// <summary>
        /// A call that becomes Connected notes the time; one that ends loses its commands.
        /// </summary>
        protected override void OnStateChanged()
        {
            if (State == ConnectionState.Connected)
            {
                m_dtConnected = DateTime.UtcNow;
            }
            else if (State == ConnectionState.Disconnected)
            {
                foreach (Command command in CommandManager.Items)
                {
                    CommandManager.Remove(command.Id);
                }
                m_commandDefault = null;
            }
        }
    }
}
