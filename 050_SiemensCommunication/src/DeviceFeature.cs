using System;

namespace Siemens.Communication
{
    /// <summary>
    /// A feature of the user's device: a forward, an action, an indication or a state. It shows
    /// as a checkable item with a text; Invoke hands it to its manager.
    /// </summary>
    public class DeviceFeature
    {
        private string _id;
        private bool _checked;
        private bool _enabled = true;
        private string _text = "";
        private string _description = "";
        private string _tag = "";
        private CallCommandParameter[] _parameters = new CallCommandParameter[0];
        internal DeviceFeatureManager _deviceFeatureManager;

        public event EventHandler CheckedChanged;
        public event EventHandler EnabledChanged;
        public event EventHandler TextChanged;
        public event EventHandler DescriptionChanged;

        public DeviceFeature(string id)
        {
            _id = id;
        }

        public virtual string Id
        {
            get { return _id; }
        }

        public virtual bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value)
                    return;
                _checked = value;
                OnCheckedChanged();
            }
        }

        public virtual bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                OnEnabledChanged();
            }
        }

        public virtual string Text
        {
            get { return _text; }
            set
            {
                if (_text == value)
                    return;
                _text = value ?? "";
                OnTextChanged();
            }
        }

        public virtual string Description
        {
            get { return _description; }
            set
            {
                if (_description == value)
                    return;
                _description = value ?? "";
                OnDescriptionChanged();
            }
        }

        /// <summary>
        /// Free text the owner of the feature keeps with it.
        /// </summary>
        public virtual string Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        /// <summary>
        /// The values the feature takes when invoked.
        /// </summary>
        public virtual CallCommandParameter[] Parameters
        {
            get { return _parameters; }
            protected set { _parameters = value ?? new CallCommandParameter[0]; }
        }

        public void Invoke()
        {
            if (_deviceFeatureManager != null)
                _deviceFeatureManager.InvokeFeature(this);
        }

        protected virtual void OnCheckedChanged()
        {
            if (CheckedChanged != null)
                CheckedChanged(this, EventArgs.Empty);
        }

        protected virtual void OnEnabledChanged()
        {
            if (EnabledChanged != null)
                EnabledChanged(this, EventArgs.Empty);
        }

        protected virtual void OnTextChanged()
        {
            if (TextChanged != null)
                TextChanged(this, EventArgs.Empty);
        }

        protected virtual void OnDescriptionChanged()
        {
            if (DescriptionChanged != null)
                DescriptionChanged(this, EventArgs.Empty);
        }

        public override string ToString()
        {
            return Id;
        }
    }

    /// <summary>
    /// A call forward: while checked, calls of the mode's kind go on to the destination.
    /// </summary>
    public class DeviceForward : DeviceFeature
    {
        public enum Modes
        {
            None,
            Unconditional,
            Busy,
            NoAnswer,
        }

        private static int _noAnswerTime = 15;
        private Modes _mode = Modes.Unconditional;
        private string _destination = "";

        public event EventHandler ModeChanged;
        public event EventHandler DestinationChanged;

        public DeviceForward(string id)
            : base(id)
        {
        }

        /// <summary>
        /// A new forward with an id of its own.
        /// </summary>
        public DeviceForward(Modes mode, string destination)
            : base(Guid.NewGuid().ToString())
        {
            _mode = mode;
            _destination = destination ?? "";
        }

        /// <summary>
        /// Seconds a call rings before a no-answer forward takes it; one value for all forwards.
        /// </summary>
        public static int NoAnswerTime
        {
            get { return _noAnswerTime; }
            set { _noAnswerTime = value; }
        }

        public virtual Modes Mode
        {
            get { return _mode; }
            set
            {
                if (_mode == value)
                    return;
                _mode = value;
                OnModeChanged();
            }
        }

        public virtual string Destination
        {
            get { return _destination; }
            set
            {
                if (_destination == value)
                    return;
                _destination = value ?? "";
                OnDestinationChanged();
            }
        }

        protected virtual void OnModeChanged()
        {
            if (ModeChanged != null)
                ModeChanged(this, EventArgs.Empty);
        }

        protected virtual void OnDestinationChanged()
        {
            if (DestinationChanged != null)
                DestinationChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A feature that does something once when invoked, e.g. a pickup or a callback request.
    /// The users name the local and the remote party of what it did last.
    /// </summary>
    public class DeviceAction : DeviceFeature
    {
        private string _localUser = "";
        private string _localDisplayName = "";
        private string _remoteUser = "";
        private string _remoteDisplayName = "";

        public DeviceAction(string id)
            : base(id)
        {
        }

        public virtual string LocalUser
        {
            get { return _localUser; }
            protected set { _localUser = value ?? ""; }
        }

        public virtual string LocalDisplayName
        {
            get { return _localDisplayName; }
            protected set { _localDisplayName = value ?? ""; }
        }

        public virtual string RemoteUser
        {
            get { return _remoteUser; }
            protected set { _remoteUser = value ?? ""; }
        }

        public virtual string RemoteDisplayName
        {
            get { return _remoteDisplayName; }
            protected set { _remoteDisplayName = value ?? ""; }
        }
    }

    /// <summary>
    /// Picks up a call that rings for the user's pickup group; Accepted reports the call taken.
    /// </summary>
    public class ActionGroupPickup : DeviceAction
    {
        public event EventHandler<CallEventArgs> Accepted;

        public ActionGroupPickup()
            : base("GroupPickup")
        {
        }

        protected virtual void OnCallAccepted(Call call)
        {
            if (Accepted != null)
                Accepted(this, new CallEventArgs(call));
        }
    }

    /// <summary>
    /// Books or clears a callback at the switch.
    /// </summary>
    public class ActionCallBack : DeviceAction
    {
        public enum CallBackType
        {
            SetForBusy,
            SetForNoAnswer,
            ClearCall,
        }

        private CallBackType _type;

        public ActionCallBack(CallBackType type)
            : base("CallBack." + type)
        {
            _type = type;
        }

        public CallBackType Type
        {
            get { return _type; }
        }
    }

    /// <summary>
    /// A feature that only shows a state of the device, e.g. a message waiting.
    /// </summary>
    public class DeviceIndication : DeviceFeature
    {
        public DeviceIndication(string id)
            : base(id)
        {
        }
    }

    /// <summary>
    /// A setting of the device the user switches on and off, e.g. do not disturb.
    /// </summary>
    public class DeviceState : DeviceFeature
    {
        public enum Features
        {
            SecondCallWaiting,
            DoNotDisturb,
            Silence,
            SecondCallWithoutTone,
            NameDialing,
        }

        public DeviceState(string id)
            : base(id)
        {
        }
    }
}
