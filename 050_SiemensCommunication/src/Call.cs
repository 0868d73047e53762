/*
 * Models one call as a set of observable state. Most setters compare the new value with the old
 * one and raise their own event only on a real change, through protected virtual On methods that
 * subclasses can extend. Most setters are protected, so derived classes fill in the id, modes,
 * media, partners and commands. State, Direction, Reason and CommandCollection can also be set
 * from outside. The media handler list is guarded by a lock and read only as a copy, and its
 * change event is raised after the lock is released.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Communication
{
    /// <summary>
    /// One call of a line. A provider keeps its state, partners and media up to date and offers
    /// the commands the call allows in its state; each change raises the matching event.
    /// </summary>
    public class Call
    {
        /// <summary>
        /// Starts empty, so the first non-empty Id raises IdChanged with "" as the old id.
        /// </summary>
        private string _id = "";
        private CallState _state = CallState.None;
        private DateTime _creationTime;
        private DateTime _stateTime;
        private Line _line;
        private Direction _direction = Direction.None;
        private CallReason _reason = CallReason.None;
        private CallModes _callModes = CallModes.None;
        private MediaTypes _mediaTypes = MediaTypes.None;
        private DisconnectReason _disconnectReason = DisconnectReason.None;
        /// <summary>
        /// Never null: it starts as a new Uri, and the setter replaces null with a new one.
        /// </summary>
        private Uri _remoteUri = new Uri();
        private Uri _destinationUri = new Uri();
        private CallCommand _defaultCommand;
        private CallCommandCollection _commandCollection = new CallCommandCollection();
        /// <summary>
        /// Guarded by locking the list itself; readers get a copy through MediaHandler.
        /// </summary>
        private List<IMediaHandler> _mediaHandlers = new List<IMediaHandler>();
        private bool _isCallbackCall;
        private bool _thirdPartyControlled;

        public event EventHandler StateChanged;
        public event EventHandler<CallIdChangedArgs> IdChanged;
        public event EventHandler CallModesChanged;
        public event EventHandler CommandsChanged;
        public event EventHandler DestinationUriChanged;
        public event EventHandler MediaHandlerChanged;
        public event EventHandler MediaTypesChanged;
        public event EventHandler RemoteUriChanged;
        public event VideoCallEventHandler VideoCallAcceptedChanged;

        public Call()
        {
            // Both times start equal; StateTime moves on only when State actually changes.
            _creationTime = DateTime.Now;
            _stateTime = _creationTime;
        }

        #region Properties
        public virtual string Id
        {
            get { return _id; }
            protected set
            {
                // Assigning the current id again raises nothing.
                if (_id == value)
                    return;
                string oldId = _id;
                _id = value;
                // The args carry both ids; the first assignment of "42" reports "" as old and "42"
                // as new.
                if (IdChanged != null)
                    IdChanged(this, new CallIdChangedArgs(oldId, value));
            }
        }

        /// <summary>
        /// Setting a new state also sets StateTime.
        /// </summary>
        public virtual CallState State
        {
            get { return _state; }
            set
            {
                // The same state leaves StateTime untouched and raises no StateChanged, so
                // StateTime always marks when the current state began.
                if (_state == value)
                    return;
                _state = value;
                // Stamped before OnStateChanged, so handlers already read the new StateTime.
                _stateTime = DateTime.Now;
                OnStateChanged();
            }
        }

        public DateTime CreationTime
        {
            get { return _creationTime; }
        }

        /// <summary>
        /// When the call entered its current state.
        /// </summary>
        public DateTime StateTime
        {
            get { return _stateTime; }
        }

        public virtual Line Line
        {
            get { return _line; }
            protected set { _line = value; }
        }

        public virtual Direction Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        public virtual CallReason Reason
        {
            get { return _reason; }
            set { _reason = value; }
        }

        public virtual CallModes CallModes
        {
            get { return _callModes; }
            protected set
            {
                if (_callModes == value)
                    return;
                _callModes = value;
                OnCallModesChanged();
            }
        }

        public virtual MediaTypes MediaTypes
        {
            get { return _mediaTypes; }
            protected set
            {
                if (_mediaTypes == value)
                    return;
                _mediaTypes = value;
                OnMediaTypesChanged();
            }
        }

        /// <summary>
        /// Why the call ended; None while it lasts.
        /// </summary>
        public virtual DisconnectReason DisconnectReason
        {
            get { return _disconnectReason; }
            protected set { _disconnectReason = value; }
        }

        /// <summary>
        /// The partner of the call.
        /// </summary>
        public virtual Uri RemoteUri
        {
            get { return _remoteUri; }
            protected set
            {
                // This setter has no equality check, so assigning the same partner again still
                // raises RemoteUriChanged.
                _remoteUri = value ?? new Uri();
                OnRemoteUriChanged();
            }
        }

        /// <summary>
        /// The address the call was made to.
        /// </summary>
        public virtual Uri DestinationUri
        {
            get { return _destinationUri; }
            protected set
            {
                // Null is replaced by a new Uri, and every assignment raises
                // DestinationUriChanged, even when the value is the same.
                _destinationUri = value ?? new Uri();
                OnDestinationUriChanged();
            }
        }

        /// <summary>
        /// The commands the call allows now.
        /// </summary>
        public virtual CallCommand[] Commands
        {
            // Built from CommandCollection on each read.
            get { return _commandCollection.ToArray(); }
        }

        public virtual CallCommandCollection CommandCollection
        {
            get { return _commandCollection; }
            // Null becomes an empty collection; replacing the collection raises no
            // CommandsChanged, since only OnCommandsChanged raises that event.
            set { _commandCollection = value ?? new CallCommandCollection(); }
        }

        /// <summary>
        /// The command a plain click on the call runs, e.g. accept while it rings.
        /// </summary>
        public virtual CallCommand DefaultCommand
        {
            get { return _defaultCommand; }
            protected set { _defaultCommand = value; }
        }

        public virtual IMediaHandler[] MediaHandler
        {
            get
            {
                // Copies under the lock, so callers iterate a snapshot that later AddMediaHandler
                // or RemoveMediaHandler calls cannot change.
                lock (_mediaHandlers)
                    return _mediaHandlers.ToArray();
            }
        }

        public virtual bool IsCallbackCall
        {
            get { return _isCallbackCall; }
            protected set { _isCallbackCall = value; }
        }

        /// <summary>
        /// True when another party (e.g. a desk phone or a CTI application) controls the call.
        /// </summary>
        public virtual bool ThirdPartyControlled
        {
            get { return _thirdPartyControlled; }
            protected set { _thirdPartyControlled = value; }
        }
        #endregion

        #region Media handlers
        protected void AddMediaHandler(IMediaHandler mediaHandler)
        {
            lock (_mediaHandlers)
                _mediaHandlers.Add(mediaHandler);
            // Raised after the lock is released, so handlers do not run while holding it.
            OnMediaHandlerChanged();
        }

        protected void RemoveMediaHandler(IMediaHandler mediaHandler)
        {
            bool removed;
            lock (_mediaHandlers)
                removed = _mediaHandlers.Remove(mediaHandler);
            // Removing a handler that is not in the list raises no event.
            if (removed)
                OnMediaHandlerChanged();
        }

        /// <summary>
        /// The first handler of the given type (e.g. typeof(IAudioMediaHandler)), null if none.
        /// </summary>
        protected IMediaHandler GetMediaHandler(Type type)
        {
            // Walks the snapshot in insertion order, so the earliest added handler of a matching
            // type wins; an interface type matches any handler that implements it.
            foreach (IMediaHandler mediaHandler in MediaHandler)
            {
                if (type.IsInstanceOfType(mediaHandler))
                    return mediaHandler;
            }
            return null;
        }
        #endregion

        #region Change notifications
        protected virtual void OnStateChanged()
        {
            if (StateChanged != null)
                StateChanged(this, EventArgs.Empty);
        }

        protected virtual void OnCallModesChanged()
        {
            if (CallModesChanged != null)
                CallModesChanged(this, EventArgs.Empty);
        }

        protected virtual void OnCommandsChanged()
        {
            if (CommandsChanged != null)
                CommandsChanged(this, EventArgs.Empty);
        }

        protected virtual void OnDestinationUriChanged()
        {
            if (DestinationUriChanged != null)
                DestinationUriChanged(this, EventArgs.Empty);
        }

        protected virtual void OnMediaHandlerChanged()
        {
            if (MediaHandlerChanged != null)
                MediaHandlerChanged(this, EventArgs.Empty);
        }

        protected virtual void OnMediaTypesChanged()
        {
            if (MediaTypesChanged != null)
                MediaTypesChanged(this, EventArgs.Empty);
        }

        protected virtual void OnRemoteUriChanged()
        {
            if (RemoteUriChanged != null)
                RemoteUriChanged(this, EventArgs.Empty);
        }

        protected virtual void OnVideoCallAcceptedChanged(bool accept, string description)
        {
            if (VideoCallAcceptedChanged != null)
                VideoCallAcceptedChanged(this, new VideoCallEventArgs(accept, description));
        }
        #endregion

        public override string ToString()
        {
            // Id and state in one string; with an empty Id the result starts with a space before
            // the bracketed state.
            return Id + " (" + State + ")";
        }
    }
}
