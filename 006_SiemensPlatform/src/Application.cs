/*
 * Application holds a lifecycle state and raises StateChanged only when that state really changes.
 * Initialize, StartUp, ShutDown and Run each assign the state through the protected setter, which
 * ignores an unchanged value. Because of this, calling StartUp and then Run raises the event only
 * once, since both set Started. No call order is enforced. Dispose and the finalizer both lead to
 * the virtual Dispose(bool), which is empty and left for subclasses to fill.
 */
using System;

namespace Siemens.Platform
{
    public class Application : IApplication, IDisposable
    {
        #region Fields


        /// <summary>
        /// Starting at None means the first lifecycle call always counts as a change and raises
        /// StateChanged.
        /// </summary>
        private ApplicationStates _state = ApplicationStates.None;

        #endregion


        #region Constructors

        public Application()
        {
        }

        #endregion


        #region destructors

        

        ~Application()
        {
            Dispose(false);
        }


        #endregion


        #region Methods


        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer is skipped, so Dispose(false) runs only for
            // objects collected without being disposed.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool calledFromCode)
        {
        }

        protected virtual void OnStateChanged()
        {
            // The event field is null when nobody has subscribed, and raising it then would throw.
            if (StateChanged != null)
            {
                StateChanged(this, new EventArgs());
            }
        }


        #region IApplication Members

        public virtual void Initialize()
        {
            State = ApplicationStates.Initialized;
        }

        public virtual void StartUp()
        {
            State = ApplicationStates.Started;
        }

        public virtual void ShutDown()
        {
            State = ApplicationStates.Stopped;
        }

        #endregion


        #endregion


        #region Properties

        #region IApplication Members

        public event System.EventHandler StateChanged;


        public ApplicationStates State
        {
            get
            {
                return _state;
            }


            protected set
            {
                // An equal value returns early, so subscribers are not notified of a transition
                // that did not happen.
                if (_state == value)
                {
                    return;
                }
                else
                {
                    _state = value;
                    OnStateChanged();
                }
            }
        }

       

        public void Run()
        {
            State = ApplicationStates.Started;
        }

        #endregion

        #endregion
    }
}
