/*
 * Keeps the calls of a provider in a list, each call at most once, and raises CallAdded and
 * CallRemoved with the call concerned. While a call is held, the manager is subscribed to its
 * StateChanged and passes each change on as CallStateChanged. Add subscribes and Remove
 * unsubscribes, so a removed call is no longer reported. Every event is raised after the lock on
 * the list is released.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Communication
{
    /// <summary>
    /// The calls of a provider. It reports calls coming and going and the state changes of the
    /// calls it holds.
    /// </summary>
    public class CallManager
    {
        /// <summary>
        /// The list is also the lock for every read and write; Calls hands out a copy.
        /// </summary>
        private List<Call> _calls = new List<Call>();

        public event EventHandler<CallEventArgs> CallAdded;
        public event EventHandler<CallEventArgs> CallRemoved;
        public event EventHandler<CallEventArgs> CallStateChanged;

        /// <summary>
        /// The call with the id, null if there is none.
        /// </summary>
        public Call this[string id]
        {
            get
            {
                lock (_calls)
                    return _calls.Find(delegate(Call call) { return call.Id == id; });
            }
        }

        public Call[] Calls
        {
            get
            {
                lock (_calls)
                    return _calls.ToArray();
            }
        }

        public virtual void Add(Call call)
        {
            if (call == null)
                return;

            lock (_calls)
            {
                // Adding the same call a second time returns here, so it is never subscribed twice
                // and each state change is reported once.
                if (_calls.Contains(call))
                    return;
                _calls.Add(call);
            }
            call.StateChanged += Call_StateChanged;
            if (CallAdded != null)
                CallAdded(this, new CallEventArgs(call));
        }

        public virtual void Remove(Call call)
        {
            lock (_calls)
            {
                // List.Remove returns false for a call not held, so such a call is neither
                // unsubscribed nor reported.
                if (call == null || !_calls.Remove(call))
                    return;
            }
            call.StateChanged -= Call_StateChanged;
            if (CallRemoved != null)
                CallRemoved(this, new CallEventArgs(call));
        }

        public virtual void Clear()
        {
            // Calls is a copy, so Remove can change the list during this loop; each call raises
            // its own CallRemoved.
            foreach (Call call in Calls)
                Remove(call);
        }

        /// <summary>
        /// The sender is the call whose state changed; it is sent on in CallEventArgs.
        /// </summary>
        private void Call_StateChanged(object sender, EventArgs e)
        {
            if (CallStateChanged != null)
                CallStateChanged(this, new CallEventArgs((Call)sender));
        }
    }
}
