using System;

namespace Siemens.OptiClient.Base.LimitedModeService
{
    /// <summary>
    /// Exposes the current limited-mode flag; read LimitedMode again whenever LimitedModeChanged
    /// fires.
    /// </summary>
    public interface ILimitedModeService
    {
        /// <summary>
        /// Gets the current state of the service
        /// </summary>
        Boolean LimitedMode { get; }

        /// <summary>
        /// Event that gets fired when the Mode changes
        /// </summary>
        event EventHandler LimitedModeChanged;
    }
}
