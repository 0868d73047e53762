/*
 * Converts single values between the telephony core and the remote-control messages: addresses,
 * media types, call and line states and modes, reasons, directions, forward modes, command
 * parameters and call commands. Most enum conversions go through EnumHelper, which matches members
 * by name and falls back to a given default instead of throwing. Flag enums are handled in three
 * ways: as comma-joined names (reasons, conditions), as one array item per flag (media), or
 * reduced to a single member (call and line modes). Arrays of parameters are copied item by item
 * into new objects, and a null array becomes an empty one.
 */
using System;
using System.Collections.Generic;
using Siemens.Communication;
using Siemens.Communication.VirtualSipServiceProvider.CallManager;
using Remote = Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.Platform.VirtualChannel.Communication
{
    /// <summary>
    /// Addresses between the telephony core and the remote-control messages.
    /// </summary>
    public static class UriHelper
    {
        public static Remote.Uri ToRemoteUri(Siemens.Communication.Uri uri)
        {
            // A null address stays null, so optional addresses can be converted without a check.
            if (uri == null)
                return null;
            Remote.Uri remoteUri = new Remote.Uri();
            remoteUri.Address = uri.Address;
            remoteUri.Domain = uri.Domain;
            remoteUri.Format = uri.Format;
            remoteUri.FullUri = uri.FullUri;
            remoteUri.Local = uri.Local;
            remoteUri.Name = uri.Name;
            // The password is copied along with the other address parts.
            remoteUri.Password = uri.Password;
            remoteUri.QualifiedAddress = uri.QualifiedAddress;
            remoteUri.User = uri.User;
            return remoteUri;
        }

        public static Siemens.Communication.Uri ToUri(Remote.Uri remoteUri)
        {
            // The remote address is handed whole to VirtualUri rather than copied field by field.
            return new VirtualUri(remoteUri);
        }
    }

    /// <summary>
    /// Media types: flags in the core, one array item per medium in the messages.
    /// </summary>
    public static class MediaTypeHelper
    {
        /// <summary>
        /// Fixes which flags are sent and in what order; a flag not listed here is never sent.
        /// </summary>
        private static readonly MediaTypes[] s_media = { MediaTypes.Audio, MediaTypes.Video, MediaTypes.MailTo, MediaTypes.Chat, MediaTypes.FeatureActivation };

        public static Remote.MediaTypes[] ToRemoteMediaTypes(MediaTypes mediaTypes)
        {
            List<Remote.MediaTypes> list = new List<Remote.MediaTypes>();
            foreach (MediaTypes media in s_media)
            {
                if ((mediaTypes & media) != 0)
                    list.Add((Remote.MediaTypes)Enum.Parse(typeof(Remote.MediaTypes), media.ToString()));
            }
            return list.ToArray();
        }

        public static MediaTypes ToMediaTypes(Remote.MediaTypes[] remoteMediaTypes)
        {
            MediaTypes mediaTypes = MediaTypes.None;
            // A null array gives None. Repeated items are harmless because they are OR-ed
            // together; [Video, Video] gives Video.
            if (remoteMediaTypes != null)
            {
                foreach (Remote.MediaTypes media in remoteMediaTypes)
                    mediaTypes |= (MediaTypes)Enum.Parse(typeof(MediaTypes), media.ToString());
            }
            return mediaTypes;
        }
    }

    /// <summary>
    /// Call states by name; a state the messages do not know is Unknown there and None here.
    /// </summary>
    public static class CallStateHelper
    {
        public static Remote.CallState ToRemoteCallState(CallState state)
        {
            // Matched by name; a core state with no remote member of that name becomes Unknown.
            return EnumHelper.Convert(state, Remote.CallState.Unknown);
        }

        public static CallState ToCallState(Remote.CallState state)
        {
            return EnumHelper.Convert(state, CallState.None);
        }
    }

    /// <summary>
    /// Call modes: flags in the core, one mode in the messages (hot line before hot key).
    /// </summary>
    public static class CallModeHelper
    {
        public static Remote.CallModes ToRemoteCallModes(CallModes callModes)
        {
            // Hot line is checked first, so Hotline|Hotkey gives Hotline and the hot key flag is
            // dropped.
            if ((callModes & CallModes.Hotline) != 0)
                return Remote.CallModes.Hotline;
            if ((callModes & CallModes.Hotkey) != 0)
                return Remote.CallModes.Hotkey;
            return Remote.CallModes.None;
        }

        public static CallModes ToCallModes(Remote.CallModes callModes)
        {
            // The one remote mode becomes the core flag of the same name, or None.
            return EnumHelper.Convert(callModes, CallModes.None);
        }
    }

    /// <summary>
    /// Call reasons travel as their names ("CallWaiting, PickUp").
    /// </summary>
    public static class CallReasonHelper
    {
        public static string ToString(CallReason reason)
        {
            // A flag combination prints as comma-joined names, and ToCallReason parses that form
            // back into the same flags.
            return reason.ToString();
        }

        public static CallReason ToCallReason(string reason)
        {
            // Null, empty or unknown names give None.
            return EnumHelper.Parse(reason, CallReason.None);
        }
    }

    public static class DirectionHelper
    {
        public static string ToString(Direction direction)
        {
            return direction.ToString();
        }

        public static Direction ToCallDirection(string direction)
        {
            // Null, empty or unknown names give Direction.None.
            return EnumHelper.Parse(direction, Direction.None);
        }
    }

    public static class LineStateHelper
    {
        public static string ToRemoteLineState(LineState state)
        {
            return state.ToString();
        }

        public static LineState ToLineState(string state)
        {
            // Null, empty or unknown names give LineState.None.
            return EnumHelper.Parse(state, LineState.None);
        }
    }

    /// <summary>
    /// Line modes: flags in the core, one mode in the messages (its lowest flag).
    /// </summary>
    public static class LineModeHelper
    {
        public static Remote.LineModes ToRemoteLineModes(LineModes lineModes)
        {
            // Enum.GetValues returns members in ascending value order, so the first member sharing
            // a bit with the input wins. For flags 1 and 4 set, the member with value 1 is sent.
            foreach (LineModes mode in Enum.GetValues(typeof(LineModes)))
            {
                if (mode != LineModes.None && (lineModes & mode) != 0)
                    return EnumHelper.Convert(mode, Remote.LineModes.None);
            }
            return Remote.LineModes.None;
        }

        public static LineModes ToLineModes(Remote.LineModes lineModes)
        {
            return EnumHelper.Convert(lineModes, LineModes.None);
        }
    }

    /// <summary>
    /// Line conditions travel as their names ("Connected, Forwarded").
    /// </summary>
    public static class LineConditionHelper
    {
        public static string ToRemoteLineConditions(LineConditions conditions)
        {
            return conditions.ToString();
        }

        public static LineConditions ToLineConditions(string conditions)
        {
            // Enum.Parse accepts the comma-joined form, so "Connected, Forwarded" gives both flags
            // back; it is case-sensitive.
            return EnumHelper.Parse(conditions, LineConditions.None);
        }
    }

    public static class DeviceForwardModeHelper
    {
        public static string ToRemoteDeviceForwardMode(DeviceForward.Modes mode)
        {
            return mode.ToString();
        }

        public static DeviceForward.Modes ToDeviceForwardMode(string mode)
        {
            // Null, empty or unknown names give Modes.None.
            return EnumHelper.Parse(mode, DeviceForward.Modes.None);
        }
    }

    /// <summary>
    /// The parameters of a command or feature.
    /// </summary>
    public static class CommandParameterHelper
    {
        public static Remote.CommandParameter[] ToRemoteCommandParameterArray(CallCommandParameter[] parameters)
        {
            // A null array becomes an empty array, so callers and messages never get null
            // parameters from here.
            if (parameters == null)
                return new Remote.CommandParameter[0];
            Remote.CommandParameter[] remoteParameters = new Remote.CommandParameter[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                remoteParameters[i] = new Remote.CommandParameter();
                remoteParameters[i].Id = parameters[i].Id;
                remoteParameters[i].Text = parameters[i].Text;
                remoteParameters[i].Value = parameters[i].Value;
            }
            return remoteParameters;
        }

        public static CallCommandParameter[] ToCommandParameterArray(Remote.CommandParameter[] remoteParameters)
        {
            if (remoteParameters == null)
                return new CallCommandParameter[0];
            CallCommandParameter[] parameters = new CallCommandParameter[remoteParameters.Length];
            for (int i = 0; i < remoteParameters.Length; i++)
            {
                // Id and Text go through the constructor; Value is set afterwards because the
                // constructor does not take it.
                parameters[i] = new CallCommandParameter(remoteParameters[i].Id, remoteParameters[i].Text);
                parameters[i].Value = remoteParameters[i].Value;
            }
            return parameters;
        }
    }

    public static class CallCommandHelper
    {
        public static Remote.CallCommand ToRemoteCallCommand(CallCommand command)
        {
            // A null command stays null.
            if (command == null)
                return null;
            Remote.CallCommand remoteCommand = new Remote.CallCommand();
            remoteCommand.Id = command.Id;
            remoteCommand.Text = command.Text;
            remoteCommand.Description = command.Description;
            remoteCommand.Enabled = command.Enabled;
            remoteCommand.Handled = command.Handled;
            remoteCommand.Parameters = CommandParameterHelper.ToRemoteCommandParameterArray(command.Parameters);
            return remoteCommand;
        }

        /// <summary>
        /// The command of the remote call with the id of the command; null for none.
        /// </summary>
        public static Remote.CallCommand GetRemoteCallCommand(Remote.Call remoteCall, CallCommand command)
        {
            if (remoteCall == null || remoteCall.Commands == null || command == null)
                return null;
            // Array.Find returns the first command with the same Id, or null if there is none.
            return Array.Find(remoteCall.Commands, delegate(Remote.CallCommand remoteCommand) { return remoteCommand.Id == command.Id; });
        }
    }

    /// <summary>
    /// Between the enumerations of both sides by member name.
    /// </summary>
    internal static class EnumHelper
    {
        /// <summary>
        /// Converts by passing the member name from one enum type to the other. A value with no
        /// name prints as digits, and Enum.Parse accepts those, so it passes through as that number
        /// instead of falling back.
        /// </summary>
        public static TTo Convert<TFrom, TTo>(TFrom value, TTo unknown)
        {
            return Parse(value.ToString(), unknown);
        }

        public static T Parse<T>(string value, T unknown)
        {
            try
            {
                // Null or empty input skips parsing and gives the fallback. Enum.Parse matches
                // names case-sensitively and accepts comma-joined flag names.
                return string.IsNullOrEmpty(value) ? unknown : (T)Enum.Parse(typeof(T), value);
            }
            catch (ArgumentException)
            {
                // Only ArgumentException is caught: this is what an unknown name raises, and it
                // becomes the fallback value.
                return unknown;
            }
        }
    }
}
