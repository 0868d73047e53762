/*
 * Receives line events, with one method per event type. Additions come as a general line event and
 * as separate keyset and station line events. Removal is one event, and changes arrive as separate
 * notifications for state, display name, conditions, modes and forward state.
 */
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.Communication.VirtualSipServiceProvider.LineManager
{
    internal interface ILineManagerEventListener
    {
        /// <summary>
        /// Generic addition, separate from the keyset and station variants below.
        /// </summary>
        void OnLineAdded(LineAddedEvent lineAddedEvent);

        void OnKeysetLineAdded(KeysetLineAddedEvent keysetLineAddedEvent);

        void OnStationLineAdded(StationLineAddedEvent stationLineAddedEvent);

        void OnLineRemoved(LineRemovedEvent lineRemovedEvent);

        void OnLineStateChanged(LineStateChangedEvent lineStateChangedEvent);

        void OnLineDisplayNameChanged(LineDisplayNameChangedEvent lineDisplayNameChangedEvent);

        void OnLineConditionsChanged(LineConditionsChangedEvent lineConditionsChangedEvent);

        void OnLineModesChanged(LineModesChangedEvent lineModesChangedEvent);

        void OnLineForwardStateChanged(LineForwardStateChangedEvent lineForwardStateChangedEvent);
    }
}
