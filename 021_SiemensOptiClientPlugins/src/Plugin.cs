using System;

using Siemens.Diagnostics;

using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Plugins
{
    /// <summary>
    /// Base class for other plugins building on or implementing a plugin infrastruture.
    /// </summary>
    [PluginDescription]
    public abstract class Plugin
    {
        /// <summary>
        /// All possible states of a plugin
        /// </summary>
        public enum States
        {
            /// <summary>
            /// Only Connected is positive, and IsConnected compares against it alone. Disconnected
            /// is 0, the default of an enum field, so a new plugin starts Disconnected without
            /// m_eState being set. Renumbering would change that initial state.
            /// </summary>
            Unavailable = -9,
            Disconnected = 0,
            Connecting = -1,
            Disconnecting = -2,
            Connected = 1
        }

        #region Events

        /// <summary>
        /// Event will be fired if the plugin will be connected to the target system.
        /// </summary>
        public event EventHandler Connected;
        /// <summary>
        /// Event will be fired if the plugin will be disconnected to the target system
        /// </summary>
        public event EventHandler Disconnected;

        /// <summary>
        /// Event will be fired if the state of the plugin changed.
        /// </summary>
        public event EventHandler StateChanged;

        /// <summary>
        /// Event will be fired if the <see cref="Start()"/> method will executed.
        /// </summary>
        public event EventHandler Started;

        /// <summary>
        /// Event will be fired if the <see cref="Stopp()"/> method will executed.
        /// </summary>
        public event EventHandler Stopped;

        #endregion

        #region Member

        private bool m_bIsStarted;

        private Siemens.OptiClient.Serialization.Parameter m_param;
        private PluginType m_type;
        private ComponentItem m_componentitem;
        private States m_eState;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of an <see cref="Plugin"/> type.
        /// </summary>
        /// <param name="param">Parameter to connect the plugin to the target system.</param>
        public Plugin(Parameter param)
        {
            // GetType() returns the runtime type, so the most derived class is described and
            // registered. These registrations run in the base constructor, before any derived
            // constructor body.
            this.m_param = param;
            this.m_type = PluginType.FromType(this.GetType());

            m_componentitem = ComponentInfoManager.RegisterComponent(m_type.FullTypeName, m_type.Name);

            // Register plugin at the Eventinspector
            Siemens.OptiClient.EventBroker.EventInspector.Register(this);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Gets a string representing of the plugin currently
        /// loaded into OPTICONNECT Enterprise
        /// </summary>
        public override string ToString()
        {
            return GetType().ToString();
        }

        /// <summary>
        /// Start plugin
        /// The startmethode can used to run business logik, which should be
        /// executed first.
        /// </summary>
        public virtual void Start()
        {
            if (Siemens.Diagnostics.Trace.Active)
                Siemens.Diagnostics.Trace.WriteLine("Starting plugin '" + this.GetType().FullName + "'");

            if (!m_bIsStarted)
            {
                // The flag is set before Started is raised. A handler calling Start again
                // therefore does nothing, and the plugin counts as started even if a handler
                // throws.
                m_bIsStarted = true;
                try
                {
                    if (Started != null)
                        Started(this, new EventArgs());
                }
                catch (Exception ex)
                {
                    Failure.DoException(ex, "error while firing 'Started' event");
                }
            }
        }

        /// <summary>
        /// Stopper plugin
        /// The startern can be used to close connections or stop timers.
        /// Attention the stopper can also execute if the plugin start failed.
        /// </summary>
        public virtual void Stopp()
        {
            if (Trace.Active)
                Trace.WriteLine("Stopping Plugin '" + this.GetType().FullName + "'");

            if (m_bIsStarted)
            {
                // Stopped fires only after a matching Start. On a plugin never started, Stopp only
                // writes the trace line.
                m_bIsStarted = false;
                try
                {
                    if (Stopped != null)
                        Stopped(this, new EventArgs());
                }
                catch (Exception ex)
                {
                    Failure.DoException(ex, "Error while firing 'Stopped' event");
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the plugin start state.
        /// </summary>
        public bool IsStarted { get { return m_bIsStarted; } }

        /// <summary>
        /// Gets the state of the Component-Info.
        /// </summary>
        public string ComponentInfoStateDescription
        {
            get { return m_componentitem.StateDesription; }
        }

        /// <summary>
        /// Gets the Type-Description ot the plugin.
        /// </summary>
        public PluginType Type { get { return m_type; } }

        /// <summary>
        ///  Gets the <see cref="Siemens.OptiClient.Common.ComponentInfo.InfoItemTable"/>
        /// </summary>
        protected InfoItemTable InfoItems
        {
            get { return m_componentitem.InfoItems; }
        }

        /// <summary>
        /// Gets the parameter with which the plugin was connected to the target system
        /// </summary>
        public Parameter Parameter
        {
            get { return m_param; }
            internal set { m_param = value; }
        }

        /// <summary>
        /// Indicates whether the plugin is connected
        /// </summary>
        public bool IsConnected
        {
            get { return m_eState==States.Connected; }
            // Setting false leaves a transitional state alone. In Connecting, IsConnected is
            // already false, so the call returns and State stays Connecting. Setting true moves
            // any other state straight to Connected.
            protected set
            {
                // Only if the new value is different to the old value
                // try to SetState
                if (IsConnected == value) 
                    return;

                if (value)
                    this.State = States.Connected;
                else
                    this.State = States.Disconnected;
            }
        }

        /// <summary>
        /// Indicates whether the plugin is connected
        /// </summary>
        [Obsolete("Use the IsConnected-Setter", true)]
        protected void SetConnected(bool bIsConnected)
        {
            // Obsolete with error set to true, so any call fails to compile. Derived code uses the
            // IsConnected setter.
            this.IsConnected = bIsConnected; 
        }

        /// <summary>
        /// Gets the state of the <see cref="Plugin"/>
        /// </summary>
        public States State 
        {
            get { return m_eState; }
            // IsConnected is captured before the new state is stored, so Connected or Disconnected
            // fire only when crossing the Connected boundary. E.g. Connected to Disconnecting
            // raises StateChanged then Disconnected, while Connecting to Disconnected raises
            // StateChanged only. StateChanged always comes first. Handler exceptions go to
            // Failure.DoException, so the remaining events still fire.
            protected set
            {
                // if the new value is the same as the old value
                // make nothing
                if (m_eState == value)
                    return;

                // store connected
                bool bIsConnected = IsConnected;
                // store the new value
                m_eState = value;

                TW(this.GetType().ToString() + ".State was changed to " + m_eState.ToString());

                // fire the StateChanged event
                OnStateChanged();

                // if connection information change
                // fire the Connected/ Disconnected events
                if (bIsConnected != this.IsConnected)
                {
                    if (this.IsConnected)
                    {
                        if (Connected != null)
                        {
                            try { Connected(this, System.EventArgs.Empty); }
                            catch (Exception ex) { Failure.DoException(ex); }
                        }
                    }
                    else
                    {
                        if (Disconnected != null)
                        {
                            try { Disconnected(this, System.EventArgs.Empty); }
                            catch (Exception ex) { Failure.DoException(ex); }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fires the StateChanged event
        /// </summary>
        protected virtual void OnStateChanged()
        {
            // An override that skips this base call suppresses StateChanged, but the State setter
            // still raises Connected and Disconnected afterwards.
            if (StateChanged != null)
            {
                try { StateChanged(this, System.EventArgs.Empty); }
                catch (Exception ex) { Failure.DoException(ex); }
            }
        }
        #endregion

        #region Private methods

        private void TWE(string sName, string sParameters)
        {
            // Null or empty parameters drop the suffix. TWE("Start", null) writes "Start (E)", and
            // TWE("Start", "x=1") writes "Start (E) - x=1".
            if (string.IsNullOrEmpty(sParameters))
                TW(sName + " (E)");
            else
                TW(sName + " (E) - " + sParameters);
        }
        private void TWL(string sName, object oReturn)
        {
            if (oReturn == null)
                TW(sName + " (L)");
            else
                TW(sName + " (L) - Return = " + oReturn.ToString());
        }
        private void TW(string sText)
        {
            // All trace helpers end here, so nothing is written while tracing is inactive.
            if (!Siemens.Diagnostics.Trace.Active)
                return;

            Siemens.Diagnostics.Trace.WriteLine(sText, "SOPPI");
        }
        #endregion
    }
}
