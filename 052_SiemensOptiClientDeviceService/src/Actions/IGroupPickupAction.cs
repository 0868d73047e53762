using Siemens.OptiClient.Common.Commands;
using System;

namespace Siemens.OptiClient.DeviceService.Actions
{
    /// <summary>
    /// This interface is used when the Action needs additional information about Local- and Remote-User
    /// </summary>
    public interface IGroupPickupAction
    {
        /// <summary>
        /// This event is raised when the value of the <see cref="LocalUser" /> property changes.
        /// </summary>
        event EventHandler LocalUserChanged;

        /// <summary>
        /// This event is raised when the value of the <see cref="RemoteUser" /> property changes.
        /// </summary>
        event EventHandler RemoteUserChanged;

        /// <summary>
        /// Gets the local users number or id
        /// </summary>
        string LocalUser { get; }

        /// <summary>
        /// Gets the local disply name (e.g. firstname + lastname)
        /// </summary>
        string LocalDisplayName { get; }

        /// <summary>
        /// Gets the remote users number or id
        /// </summary>
        string RemoteUser { get; }


        /// <summary>
        /// Gets the remote disply name (e.g. firstname + lastname)
        /// </summary>
        string RemoteDisplayName { get; }
    }
}
