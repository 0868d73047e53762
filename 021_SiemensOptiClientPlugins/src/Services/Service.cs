namespace Siemens.OptiClient.Plugins.Services
{
  using System;

  /// <summary>
  /// Sets the base class for all services
  /// </summary>
  public abstract class Service
  {
    private const string Category = "OCSVC";
    private Plugin m_plugin;
    /// <summary>
    /// The service's own state, set by derived classes. State and IsConnected report
    /// m_eStateCombined, which also depends on the plugin.
    /// </summary>
    private Plugin.States m_eStateService;
    private Plugin.States m_eStateCombined;
    private bool m_bDisposed;

    /// <summary>Is called, when the service is connected</summary>
    public event EventHandler Connected;
    /// <summary>Is called, when the service is disconnected</summary>
    public event EventHandler Disconnected;
    /// <summary>Is called, when the state of the service changes</summary>
    public event EventHandler StateChanged;

    /// <summary>
    /// generates a new service for the plugin
    /// </summary>
    public Service(Plugin plugin)
      : this(plugin, null, null, true)
    {
    }

    /// <summary>
    /// service with an unique ID
    /// </summary>
    public Service(Plugin plugin, string sId)
      : this(plugin, sId, null, true)
    {
    }

    /// <summary>
    /// service with extra Text (e.g. Windowsname)
    /// </summary>
    public Service(Plugin plugin, string sId, string sText)
      : this(plugin, sId, sText, true)
    {
    }

    /// <summary>
    /// service with an initial connection state
    /// </summary>
    public Service(Plugin plugin, string sId, string sText, bool bIsConnected)
    {
      m_plugin = plugin;

      // Runs before Id and Text are set and before the plugin handler is attached. Virtual On*
      // overrides may run here, before a derived constructor body.
      ServiceState = bIsConnected ? Plugin.States.Connected : Plugin.States.Unavailable;
      if (null != m_plugin)
      {
        // bind statechanged to event of plugin
        m_plugin.StateChanged += new System.EventHandler(Plugin_StateChanged);
      }
      if (string.IsNullOrEmpty(sId))
      {
        // An empty id falls back to the class name, and an empty text falls back to the id.
        m_sId = GetType().Name;
      }
      else
      {
        m_sId = sId;
      }

      if (string.IsNullOrEmpty(sText))
      {
        m_sText = m_sId;
      }
      else
      {
        m_sText = sText;
      }
    }

    /// <summary>
    /// do nor remove this destructor since there are derived classes!
    /// it looks redundant but removing the destructor causes warnings,
    /// because derived classes are missing the dispose pattern
    /// </summary>
    ~Service()
    {
      // false: managed members may already have been finalized.
      this.Dispose(false);
    }

    protected virtual void Dispose(bool bCalledFromCode)
    {
      if (!m_bDisposed)
      {
        // derived services that hold other objects must override this and dispose them properly
      }
      m_bDisposed = true;
    }

    /// <summary>Standard .Net disposing</summary>
    public void Dispose()
    {
      Dispose(true);
      // Stops the finalizer from running Dispose(false) after an explicit Dispose.
      System.GC.SuppressFinalize(this);
    }

    private string m_sId = "";
    /// <summary>
    /// unique id of the service
    /// </summary>
    public string Id
    {
      get { return m_sId; }
    }

    private string m_sText = "";
    /// <summary>
    /// text (e.g. OracleName) of service
    /// </summary>
    public string Text
    {
      get { return m_sText; }
    }

    /// <summary>
    /// Returns the referenced plugin
    /// </summary>
    public Plugin Plugin
    {
      get { return m_plugin; }
    }

    /// <summary>
    /// returns if the service is connected
    /// </summary>
    public bool IsConnected
    {
      // Reads the combined state, so a connected service reports false while its plugin is not
      // connected. Setting false gives Disconnected, not Unavailable.
      get { return (State == Plugin.States.Connected); }
      protected set
      {
        /// events will be called in CheckStateCombined, since ServiceState
        /// only holds the services connection state but not the combined CheckStateCombined
        /// confer comment in CheckStateCombined
        ServiceState = value ? Plugin.States.Connected : Plugin.States.Disconnected;
      }
    }

    /// <summary>
    /// calls connected event, is overridable for derived classes
    /// </summary>
    protected virtual void OnConnected()
    {
      // callback event
      if (null != this.Connected)
      {
        try
        {
          // A throwing handler is reported and swallowed, but handlers after it in the invocation
          // list do not run.
          this.Connected(this, EventArgs.Empty);
        }
        catch (Exception ex)
        {
          Siemens.Diagnostics.Failure.DoException(ex);
        }
      }
    }

    /// <summary>
    /// calls disconnected event, is overridable for derived classes
    /// </summary>
    protected virtual void OnDisconnected()
    {
      // callback event
      if (null != this.Disconnected)
      {
        try
        {
          this.Disconnected(this, EventArgs.Empty);
        }
        catch (Exception ex)
        {
          Siemens.Diagnostics.Failure.DoException(ex);
        }
      }
    }

    /// <summary>
    /// Tells if the service class is derived from the given class type
    /// </summary>
    public bool IsFromType(Type type)
    {
      // Walks the base class chain by exact match; interfaces never match.
      Type serviceType = this.GetType();
      do
      {
        if (serviceType == type)
        {
          return true;
        }
        serviceType = serviceType.BaseType;
      } while (serviceType != null);

      return false;
    }

    /// <summary>
    /// returns Id string
    /// </summary>
    public override string ToString()
    {
      // returns unique id of the service
      return this.Id;
    }

    #region private members

    /// <summary>
    /// if the plugin goes to a disconnected state, the service also disconnects
    /// even if that state was caused by the service itself.
    /// therefore the combined state (which includes the service state as well as the plugin state)
    /// is used for switching the States of the service.
    /// </summary>
    private void Plugin_StateChanged(object sender, EventArgs e)
    {
      // The current IsConnected serves as the "before" value, so connection events fire only if
      // the plugin change flips it.
      CheckStateCombined(IsConnected);
    }

    #endregion

    /// <summary>
    /// returns the combined CheckStateCombined (plugin + service)
    /// confer comment in PluginStateChanged
    /// </summary>
    public Plugin.States State
    {
      get { return m_eStateCombined; }
    }

    protected Plugin.States ServiceState
    {
      get { return m_eStateService; }
      set
      {
        // IsConnected is read before the change so CheckStateCombined can detect a connection
        // transition.
        if (m_eStateService != value)
        {
          bool bConnected = IsConnected;
          m_eStateService = value;
          CheckStateCombined(bConnected);
        }
      }
    }

    private void CheckStateCombined(bool bConnected)
    {
      // Plugin Connected: the service state. Plugin Connecting or Disconnecting: the plugin state
      // if the service is Connected. Plugin Disconnected: Disconnected unless the service is
      // Unavailable. Otherwise Unavailable; for example, plugin Connecting with service
      // Disconnected gives Unavailable. With no plugin, the service state applies.
      Plugin.States stateCombinedNew = Plugin.States.Unavailable;
      if (null != m_plugin)
      {
        switch (m_plugin.State)
        {
          case Plugin.States.Connected:
            stateCombinedNew = m_eStateService;
            break;
          case Plugin.States.Disconnecting:
          case Plugin.States.Connecting:
            if (m_eStateService == Plugin.States.Connected)
              stateCombinedNew = m_plugin.State;
            break;
          case Plugin.States.Disconnected:
            if (m_eStateService != Plugin.States.Unavailable)
              stateCombinedNew = Plugin.States.Disconnected;
            break;
        }
      }
      else
      {
        stateCombinedNew = m_eStateService;
      }

      // StateChanged is raised first, then Connected or Disconnected only if IsConnected flipped.
      // For example, Connected to Connecting raises StateChanged and then Disconnected.
      if (stateCombinedNew != m_eStateCombined)
      {
        m_eStateCombined = stateCombinedNew;
        TW(GetType().ToString()+".State was changed to "+m_eStateCombined.ToString());
        // e.g. Config service is bound to the state changed of the plugin, e.g. Plugins are loaded
        OnStateChanged();
        if (bConnected != IsConnected)
        {
          if (IsConnected)
            OnConnected();
          else
            OnDisconnected();
        }
      }
    }

    protected virtual void OnStateChanged()
    {
      // callback event
      if (null != this.StateChanged)
      {
        try
        {
          this.StateChanged(this, EventArgs.Empty);
        }
        catch (Exception ex)
        {
          Siemens.Diagnostics.Failure.DoException(ex);
        }
      }
    }

    #region debug helpers
    private void TWE(string sName, string sParameters)
    {
      if (String.IsNullOrEmpty(sParameters))
      {
        TW(sName+" (E)");
        return;
      }
      TW(sName+" (E) - "+sParameters);
    }

    private void TWL(string sName, object oReturn)
    {
      if (null == oReturn)
      {
        TW(sName+" (L)");
        return;
      }
      TW(sName+" (L) - Return = "+oReturn.ToString());
    }

    private void TW(string sText)
    {
      // Service messages go under category SOPSV.
      if (!Siemens.Diagnostics.Trace.Active)
        return;

      Siemens.Diagnostics.Trace.WriteLine(sText, "SOPSV");
    }
    #endregion
  }
}
