using System;

namespace Siemens.Communication
{
    /// <summary>
    /// A line of a provider: an address the user is reachable under and calls from. Its state
    /// follows the registration, its conditions follow the calls on it.
    /// </summary>
    public class Line
    {
        private string _id;
        private bool _isPrivate;
        private string _userId = "";
        private string _onsId = "";
        private string _displayName = "";
        private string _description = "";
        private LineState _state = LineState.Unregistered;
        private string _stateText = "";
        private LineModes _lineModes = LineModes.None;
        private LineConditions _conditions = LineConditions.Idle;
        private MediaTypes _supportedMediaTypes = MediaTypes.None;
        private string[] _supportedProtocols = new string[0];
        private bool _forwardState;
        internal LineManager _lineManager;

        public event EventHandler StateChanged;
        public event EventHandler DisplayNameChanged;
        public event EventHandler LineModesChanged;
        public event EventHandler ConditionsChanged;
        public event EventHandler ForwardStateChanged;

        public Line(string id)
        {
            _id = id;
        }

        public virtual string Id
        {
            get { return _id; }
        }

        /// <summary>
        /// True for a private line of a keyset, which other users of the keyset do not share.
        /// </summary>
        public virtual bool IsPrivate
        {
            get { return _isPrivate; }
            protected set { _isPrivate = value; }
        }

        public virtual string UserId
        {
            get { return _userId; }
            protected set { _userId = value ?? ""; }
        }

        /// <summary>
        /// The one-number-service id the line is reached under, if any.
        /// </summary>
        public virtual string OnsId
        {
            get { return _onsId; }
            protected set { _onsId = value ?? ""; }
        }

        public virtual string DisplayName
        {
            get { return _displayName; }
            protected set
            {
                if (_displayName == value)
                    return;
                _displayName = value ?? "";
                OnDisplayNameChanged();
            }
        }

        public virtual string Description
        {
            get { return _description; }
            protected set { _description = value ?? ""; }
        }

        public virtual LineState State
        {
            get { return _state; }
            protected set
            {
                if (_state == value)
                    return;
                _state = value;
                OnStateChanged();
            }
        }

        public virtual string StateText
        {
            get { return _stateText; }
            protected set { _stateText = value ?? ""; }
        }

        public virtual LineModes LineModes
        {
            get { return _lineModes; }
            set
            {
                if (_lineModes == value)
                    return;
                _lineModes = value;
                OnLineModesChanged();
            }
        }

        public virtual LineConditions Conditions
        {
            get { return _conditions; }
            set
            {
                if (_conditions == value)
                    return;
                _conditions = value;
                OnConditionsChanged();
            }
        }

        public virtual MediaTypes SupportedMediaTypes
        {
            get { return _supportedMediaTypes; }
            protected set { _supportedMediaTypes = value; }
        }

        public virtual string[] SupportedProtocols
        {
            get { return _supportedProtocols; }
            protected set { _supportedProtocols = value ?? new string[0]; }
        }

        /// <summary>
        /// True while calls to the line are forwarded.
        /// </summary>
        public virtual bool ForwardState
        {
            get { return _forwardState; }
            set
            {
                if (_forwardState == value)
                    return;
                _forwardState = value;
                if (ForwardStateChanged != null)
                    ForwardStateChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Calls the destination with the media; false when the line cannot place the call.
        /// </summary>
        public virtual bool MakeCall(string destination, MediaTypes mediaTypes)
        {
            return false;
        }

        /// <summary>
        /// Seizes the line (a line key pressed); its manager acts on it.
        /// </summary>
        public void Invoke()
        {
            if (_lineManager != null)
                _lineManager.InvokeLine(this);
        }

        protected virtual void OnStateChanged()
        {
            if (StateChanged != null)
                StateChanged(this, EventArgs.Empty);
        }

        protected virtual void OnDisplayNameChanged()
        {
            if (DisplayNameChanged != null)
                DisplayNameChanged(this, EventArgs.Empty);
        }

        protected virtual void OnLineModesChanged()
        {
            if (LineModesChanged != null)
                LineModesChanged(this, EventArgs.Empty);
        }

        protected virtual void OnConditionsChanged()
        {
            if (ConditionsChanged != null)
                ConditionsChanged(this, EventArgs.Empty);
        }

        public override string ToString()
        {
            return Id + " (" + State + ")";
        }
    }

    /// <summary>
    /// A line of a keyset: one of several lines the user's phone shows on line keys.
    /// </summary>
    public interface IKeyset
    {
    }

    /// <summary>
    /// The line of another station that the user watches (busy lamp field) and can call. It shows
    /// the state and conditions of the line it stands for.
    /// </summary>
    public class StationLine : Line
    {
        private Line _line;

        public StationLine(Line line)
            : base(line.Id)
        {
            _line = line;
        }

        public override bool IsPrivate { get { return _line.IsPrivate; } }
        public override string UserId { get { return _line.UserId; } }
        public override string OnsId { get { return _line.OnsId; } }
        public override string DisplayName { get { return _line.DisplayName; } }
        public override string Description { get { return _line.Description; } }
        public override LineState State { get { return _line.State; } }
        public override string StateText { get { return _line.StateText; } }
        public override LineModes LineModes { get { return _line.LineModes; } set { _line.LineModes = value; } }
        public override LineConditions Conditions { get { return _line.Conditions; } set { _line.Conditions = value; } }
        public override MediaTypes SupportedMediaTypes { get { return _line.SupportedMediaTypes; } }
        public override string[] SupportedProtocols { get { return _line.SupportedProtocols; } }

        public override bool MakeCall(string destination, MediaTypes mediaTypes)
        {
            return _line.MakeCall(destination, mediaTypes);
        }
    }
}
