/*
 * Typed Conference list built on ListManager. Add and remove are internal, so outside code only
 * reads it. AddConference passes on the bool that Add returns.
 */
using Siemens.Collections.Generic;
using Siemens.OptiClient.Common.Commands;
using Siemens.Runtime;

namespace Siemens.OptiClient.ConferenceService
{
    /// <summary>
    /// Represents a <see cref="Conference"/> manager.
    /// </summary>
    public class ConferencesManager : ListManager<Conference>
    {
        //=== internal members ========================================

        internal bool AddConference(Conference conferenceAdd)
        {
            return Add(conferenceAdd);
        }

        internal void RemoveConference(Conference conferenceRemove)
        {
            Remove(conferenceRemove);
        }
    }
}
