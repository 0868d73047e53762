namespace Siemens.OptiClient.Plugins
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using Siemens.OptiClient.Plugins.Services;

  /// <summary>
  /// Creates an Service Manager to interfaces between the plugins to communicate with each other and with the OptiClient mainwindow
  /// </summary>
  internal class ServiceManager
  {
    /// <summary>
    /// Argument class for the plugin manager events.
    /// </summary>
    public class ServiceManagerEventArgs: EventArgs
    {
      private Service m_service;

      /// <summary>
      /// Wraps the one service an event concerns; the reference is stored as given.
      /// </summary>
      public ServiceManagerEventArgs(Service service)
      { 
        m_service = service; 
      }

      public Service Service
      { 
        get { return m_service; } 
      }
    }

    /// <summary>
    /// Handler signature for service events; the affected service travels in e.Service.
    /// </summary>
    public delegate void ServiceManagerEventHandler(object sender, ServiceManagerEventArgs e);

    /// <summary>
    /// List of all added services
    /// </summary>
    static private ArrayList m_arraylistServices = new ArrayList();

    /// <summary>
    /// private constructor to prevent public creation of an object
    /// </summary>
    private ServiceManager()
    {
    }

    internal static void Add(Service serviceAdd)
    {
      lock (m_arraylistServices.SyncRoot)
      {
        if (!m_arraylistServices.Contains(serviceAdd))
          m_arraylistServices.Add(serviceAdd);
      }
    }
   
    /// <summary>
    /// returns the ArrayList of all added services
    /// </summary>
    public static Service[] Services
    { 
      // Returns a new array on each call, so callers cannot alter the internal list through it.
      get { return (Service[])m_arraylistServices.ToArray(typeof(Service)); }
    }
  }
}
