/*
 * Converts a core Line into a Remote.Line and builds the events for a line's lifecycle and
 * changes. The three added events (plain, keyset and station) all share ToRemoteLine and differ
 * only in the event type. Each changed event carries the LineId and just the one value that
 * changed, converted the same way ToRemoteLine converts it. The line's Id is not part of
 * Remote.Line; it travels only in the event's LineId.
 */
using Siemens.Communication;
using Remote = Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.Platform.VirtualChannel.Communication
{
    /// <summary>
    /// Lines as the remote-control messages carry them, and the events of a line.
    /// </summary>
    public static class LineHelper
    {
        public static Remote.Line ToRemoteLine(Line line)
        {
            Remote.Line remoteLine = new Remote.Line();
            remoteLine.Description = line.Description;
            remoteLine.DisplayName = line.DisplayName;
            remoteLine.IsPrivate = line.IsPrivate;
            // The condition flags become their comma-joined member names, such as "Connected,
            // Forwarded".
            remoteLine.LineConditions = LineConditionHelper.ToRemoteLineConditions(line.Conditions);
            // Several set mode flags collapse to one remote mode, the one with the lowest value,
            // so the other flags are lost here.
            remoteLine.LineModes = LineModeHelper.ToRemoteLineModes(line.LineModes);
            remoteLine.OnsId = line.OnsId;
            // The state travels as its member name string.
            remoteLine.State = LineStateHelper.ToRemoteLineState(line.State);
            remoteLine.StateText = line.StateText;
            // Each set media flag becomes one array item, in the fixed order MediaTypeHelper uses;
            // Audio|Video gives [Audio, Video].
            remoteLine.SupportedMediaTypes = MediaTypeHelper.ToRemoteMediaTypes(line.SupportedMediaTypes);
            // Protocols and user and ONS ids are copied as they are, with no conversion.
            remoteLine.SupportedProtocols = line.SupportedProtocols;
            remoteLine.UserId = line.UserId;
            return remoteLine;
        }

        public static Remote.LineAddedEvent CreateLineAddedEvent(Line line)
        {
            Remote.LineAddedEvent evt = new Remote.LineAddedEvent();
            evt.LineId = line.Id;
            // ToRemoteLine does not set an id, so LineId is the only place this event names the
            // line.
            evt.Line = ToRemoteLine(line);
            return evt;
        }

        public static Remote.KeysetLineAddedEvent CreateKeysetLineAddedEvent(Line line)
        {
            Remote.KeysetLineAddedEvent evt = new Remote.KeysetLineAddedEvent();
            evt.LineId = line.Id;
            evt.Line = ToRemoteLine(line);
            return evt;
        }

        public static Remote.StationLineAddedEvent CreateStationLineAddedEvent(Line line)
        {
            Remote.StationLineAddedEvent evt = new Remote.StationLineAddedEvent();
            evt.LineId = line.Id;
            evt.Line = ToRemoteLine(line);
            return evt;
        }

        public static Remote.LineRemovedEvent CreateLineRemovedEvent(Line line)
        {
            Remote.LineRemovedEvent evt = new Remote.LineRemovedEvent();
            evt.LineId = line.Id;
            // A removal sends only the id.
            return evt;
        }

        public static Remote.LineStateChangedEvent CreateLineStateChangedEvent(Line line)
        {
            Remote.LineStateChangedEvent evt = new Remote.LineStateChangedEvent();
            evt.LineId = line.Id;
            evt.LineState = LineStateHelper.ToRemoteLineState(line.State);
            return evt;
        }

        public static Remote.LineDisplayNameChangedEvent CreateLineDisplayNameChangedEvent(Line line)
        {
            Remote.LineDisplayNameChangedEvent evt = new Remote.LineDisplayNameChangedEvent();
            evt.LineId = line.Id;
            evt.DisplayName = line.DisplayName;
            return evt;
        }

        public static Remote.LineConditionsChangedEvent CreateLineConditionsChangedEvent(Line line)
        {
            Remote.LineConditionsChangedEvent evt = new Remote.LineConditionsChangedEvent();
            evt.LineId = line.Id;
            evt.LineConditions = LineConditionHelper.ToRemoteLineConditions(line.Conditions);
            return evt;
        }

        public static Remote.LineModesChangedEvent CreateLineModesChangedEvent(Line line)
        {
            Remote.LineModesChangedEvent evt = new Remote.LineModesChangedEvent();
            evt.LineId = line.Id;
            evt.LineModes = LineModeHelper.ToRemoteLineModes(line.LineModes);
            return evt;
        }

        public static Remote.LineForwardStateChangedEvent CreateLineForwardStateChangedEvent(Line line)
        {
            Remote.LineForwardStateChangedEvent evt = new Remote.LineForwardStateChangedEvent();
            evt.LineId = line.Id;
            // The forward state is copied without any conversion, unlike state, conditions and
            // modes.
            evt.ForwardState = line.ForwardState;
            return evt;
        }
    }
}
