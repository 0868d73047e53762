using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;
using Siemens.Runtime;

namespace Siemens.OptiClient.Base
{
    /// <summary>
    /// A service that makes connections of some media types, e.g. calls or mails. It offers the
    /// actions and address editors for a contact; ConnectionServiceManager picks among the
    /// services by media type and Priority.
    /// </summary>
    public abstract class ConnectionService : Service
    {
        private readonly MediaTypes m_eMediaTypes;
        private int m_iPriority;

        public ConnectionService(Plugin plugin, bool bIsConnected, MediaTypes eMediaTypes, string sId, string sText)
        :   base(plugin, sId, sText, bIsConnected)
        {
            m_eMediaTypes = eMediaTypes;
        }

        /// <summary>
        /// The media types the service connects.
        /// </summary>
        public MediaTypes MediaTypes
        {
            get { return m_eMediaTypes; }
        }

        /// <summary>
        /// Services with a lower value are asked first.
        /// </summary>
        public int Priority
        {
            get { return m_iPriority; }
            protected set { m_iPriority = value; }
        }

        /// <summary>
        /// The commands the service offers beside its connections, e.g. "Dtmf".
        /// </summary>
        public virtual Command[] Commands
        {
            get { return new Command[0]; }
        }

        public abstract ResultArgs CanInitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination);

        public abstract ResultArgs InitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination);

        /// <summary>
        /// Whether the service can connect to the destination, e.g. "+498972212345".
        /// </summary>
        public virtual bool CanInitConnection(MediaTypes eMediaType, string sDestination)
        {
            return CanInitConnection(eMediaType, new Siemens.Runtime.Uri(sDestination)).Successful;
        }

        public virtual bool InitConnection(MediaTypes eMediaType, string sDestination)
        {
            return InitConnection(eMediaType, new Siemens.Runtime.Uri(sDestination)).Successful;
        }

        /// <summary>
        /// The international form of an address of the format; the address itself unless the
        /// service knows better.
        /// </summary>
        public virtual string ToInternational(string sFormat, string sAddress)
        {
            return sAddress;
        }

        /// <summary>
        /// The controls that edit the contact's addresses this service uses; none by default.
        /// </summary>
        public virtual IEnumerable<CommAddrsControl> CreateCommAddrsControls(Contacts.Contact contact)
        {
            return new CommAddrsControl[0];
        }

        /// <summary>
        /// The actions the service offers for the contact; none by default.
        /// </summary>
        public virtual ConnectionServiceAction[] ConnectionServiceActions(Contacts.Contact contact)
        {
            return new ConnectionServiceAction[0];
        }

        /// <summary>
        /// Handles an invoked action of this service: connects to its address.
        /// </summary>
        public virtual void Action_Invoked(object sender, EventArgs e)
        {
            ConnectionServiceAction action = sender as ConnectionServiceAction;
            if (action != null && action.CommAddr != null)
            {
                InitConnection(m_eMediaTypes, action.CommAddr);
            }
        }
    }

    /// <summary>
    /// Finds the connection service for a media type and destination.
    /// </summary>
    public static class ConnectionServiceManager
    {
        /// <summary>
        /// The connected services that share a media type with eMediaType, lowest Priority first,
        /// in plug-in order among equal priorities.
        /// </summary>
        public static ConnectionService[] GetConnectionServices(MediaTypes eMediaType)
        {
            List<ConnectionService> listServices = new List<ConnectionService>();
            foreach (ConnectionService service in PluginManager.GetServices<ConnectionService>())
            {
                if (service.IsConnected && (service.MediaTypes & eMediaType) != MediaTypes.None)
                {
                    listServices.Add(service);
                }
            }
            // OrderBy keeps the order of equal priorities, which List.Sort does not.
            return listServices.OrderBy(service => service, new ConnectionServiceComparer()).ToArray();
        }

        /// <summary>
        /// The first service for the media type, or null.
        /// </summary>
        public static ConnectionService GetConnectionService(MediaTypes eMediaType)
        {
            ConnectionService[] services = GetConnectionServices(eMediaType);
            return services.Length > 0 ? services[0] : null;
        }

        public static bool CanInitConnection(MediaTypes eMediaType, string sDestination)
        {
            return GetConnectionService(eMediaType, sDestination) != null;
        }

        /// <summary>
        /// Connects through the first service that can reach the destination.
        /// </summary>
        public static bool InitConnection(MediaTypes eMediaType, string sDestination)
        {
            ConnectionService service = GetConnectionService(eMediaType, sDestination);
            return service != null && service.InitConnection(eMediaType, sDestination);
        }

        /// <summary>
        /// Connects through the first service that can reach the destination; the parameters of
        /// the uri go with it.
        /// </summary>
        public static bool InitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
        {
            foreach (ConnectionService service in GetConnectionServices(eMediaType))
            {
                if (service.CanInitConnection(eMediaType, uriDestination).Successful)
                {
                    return service.InitConnection(eMediaType, uriDestination).Successful;
                }
            }
            return false;
        }

        private static ConnectionService GetConnectionService(MediaTypes eMediaType, string sDestination)
        {
            foreach (ConnectionService service in GetConnectionServices(eMediaType))
            {
                if (service.CanInitConnection(eMediaType, sDestination))
                {
                    return service;
                }
            }
            return null;
        }
    }
}
