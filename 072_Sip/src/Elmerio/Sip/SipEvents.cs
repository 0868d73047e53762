/*
 * Event-argument types that carry SIP notifications to subscribers: a suspended-mode flag, a line
 * state, details of a packet, and the endpoints of an established connection. Each EventArgs class
 * keeps its value in a private field behind a read-only property, while the connection record is a
 * plain mutable holder visible only inside the assembly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Elmerio.Sip {

    public class SuspendedModeEventArgs : EventArgs {

        private bool _suspended;

        /// <summary>
        /// Only code in the same assembly can create this, and the MarshalAs attribute marks the
        /// flag for marshaling as a one-byte value.
        /// </summary>
        internal SuspendedModeEventArgs([MarshalAs(UnmanagedType.U1)] bool state) {
            _suspended = state;
        }

        public bool SuspendedMode {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return _suspended; }
        }
    }

    /// <summary>
    /// Serializable allows instances, including the stored line state, to be serialized.
    /// </summary>
    [Serializable]
    public class SipLineStateChangedEventArgs : EventArgs {
        
        private SipLineState _sipLineState;

        public SipLineStateChangedEventArgs(SipLineState sipLineState) {
            _sipLineState = sipLineState;
        }

        public SipLineState State { get { return _sipLineState; } }    
    }

    public class SipPacketEventArgs : EventArgs {

        SipPacketDirection _direction;
        DateTime _time;
        string _peer;
        string _message;
        string _content;
        /// <summary>
        /// Readonly fixes only the list reference, and HeaderList returns a new array on each read,
        /// so callers cannot change the stored headers through it.
        /// </summary>
        private readonly List<string> _headerList = new List<string>();

        public string[] HeaderList {
            get { return _headerList.ToArray(); }
        }

        public SipPacketDirection Direction { get { return _direction; } }
        public DateTime Time { get { return _time; } }
        public string Peer { get { return _peer; } }
        public string Message { get { return _message; } }
        public string Content { get { return _content; } }
    }

    /// <summary>
    /// Unlike the event arguments above, these fields are public and can be set by any code in the
    /// assembly.
    /// </summary>
    class ConnectionEstablishedAgrs {
        public uint Connection;
        public string LocalAddr;
        public int LocalPort;
        public string PeerAddr;
        public int PeerPort;
    }
}
