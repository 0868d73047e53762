using System;
using System.Collections;
using System.Collections.Generic;

namespace Siemens.Communication
{
    /// <summary>
    /// A command a call offers, such as accept, hold or clear. Invoke raises Invoked; the call
    /// that offers the command runs it there and sets Handled.
    /// </summary>
    public class CallCommand
    {
        private string _id;
        private string _text;
        private string _description = "";
        private bool _enabled = true;
        private bool _handled;
        private CallCommandParameter[] _parameters = new CallCommandParameter[0];

        public event EventHandler<CallCommandEventArgs> Invoked;
        public event EventHandler EnabledChanged;

        public CallCommand(string id)
        {
            _id = id;
            _text = id;
        }

        public virtual string Id
        {
            get { return _id; }
        }

        public virtual string Text
        {
            get { return _text; }
            protected set { _text = value; }
        }

        public virtual string Description
        {
            get { return _description; }
            protected set { _description = value; }
        }

        public virtual bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (EnabledChanged != null)
                    EnabledChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Set once the command was run.
        /// </summary>
        public virtual bool Handled
        {
            get { return _handled; }
            set { _handled = value; }
        }

        /// <summary>
        /// The values the command takes, e.g. the number to transfer to; set them before Invoke.
        /// </summary>
        public virtual CallCommandParameter[] Parameters
        {
            get { return _parameters; }
            protected set { _parameters = value ?? new CallCommandParameter[0]; }
        }

        /// <summary>
        /// Runs the command; a disabled command does nothing.
        /// </summary>
        public virtual void Invoke()
        {
            if (Enabled && Invoked != null)
                Invoked(this, new CallCommandEventArgs(this));
        }

        public override string ToString()
        {
            return Id;
        }
    }

    /// <summary>
    /// One value of a command or feature: its id and text are fixed, the value is filled in.
    /// </summary>
    public class CallCommandParameter
    {
        private string _id;
        private string _text;
        private string _value;

        public CallCommandParameter(string id, string text)
        {
            _id = id;
            _text = text;
        }

        public string Id
        {
            get { return _id; }
        }

        public string Text
        {
            get { return _text; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }

    /// <summary>
    /// The commands of a call in their order, found by id.
    /// </summary>
    public class CallCommandCollection : IEnumerable<CallCommand>
    {
        private List<CallCommand> _commands = new List<CallCommand>();

        /// <summary>
        /// The command with the id, null if there is none.
        /// </summary>
        public CallCommand this[string id]
        {
            get
            {
                lock (_commands)
                    return _commands.Find(delegate(CallCommand command) { return command.Id == id; });
            }
        }

        public int Count
        {
            get
            {
                lock (_commands)
                    return _commands.Count;
            }
        }

        public void Add(CallCommand command)
        {
            lock (_commands)
                _commands.Add(command);
        }

        public void Clear()
        {
            lock (_commands)
                _commands.Clear();
        }

        public CallCommand[] ToArray()
        {
            lock (_commands)
                return _commands.ToArray();
        }

        public IEnumerator<CallCommand> GetEnumerator()
        {
            return ((IEnumerable<CallCommand>)ToArray()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
