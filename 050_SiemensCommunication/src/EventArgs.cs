/*
 * Event data classes: each one stores the values given to its constructor and exposes them through
 * read-only properties. CallManager raises its call events with CallEventArgs, CallCommand.Invoke
 * raises Invoked with CallCommandEventArgs, and DeviceFeatureManager raises its feature events
 * with DeviceFeatureEventArgs. No constructor checks its arguments, so a null value is passed on
 * as it is.
 */
using System;

namespace Siemens.Communication
{
    /// <summary>
    /// CallManager uses this for CallAdded, CallRemoved and CallStateChanged. For CallStateChanged
    /// it carries the call that raised StateChanged.
    /// </summary>
    public class CallEventArgs : EventArgs
    {
        private Call _call;

        public CallEventArgs(Call call)
        {
            _call = call;
        }

        public Call Call
        {
            get { return _call; }
        }
    }

    /// <summary>
    /// A call got a new id; OldId is the one it was known by.
    /// </summary>
    public class CallIdChangedArgs : EventArgs
    {
        private string _oldId;
        private string _newId;

        /// <summary>
        /// Both ids are stored as given; nothing checks that they differ.
        /// </summary>
        public CallIdChangedArgs(string oldId, string newId)
        {
            _oldId = oldId;
            _newId = newId;
        }

        public string OldId
        {
            get { return _oldId; }
        }

        public string NewId
        {
            get { return _newId; }
        }
    }

    /// <summary>
    /// CallCommand.Invoke passes the command itself, so a handler can read its Parameters and set
    /// Handled on it.
    /// </summary>
    public class CallCommandEventArgs : EventArgs
    {
        private CallCommand _command;

        public CallCommandEventArgs(CallCommand command)
        {
            _command = command;
        }

        public CallCommand Command
        {
            get { return _command; }
        }
    }

    public class LineEventArgs : EventArgs
    {
        private Line _line;

        /// <summary>
        /// Carries the line concerned, as given.
        /// </summary>
        public LineEventArgs(Line line)
        {
            _line = line;
        }

        public Line Line
        {
            get { return _line; }
        }
    }

    public class DeviceFeatureEventArgs : EventArgs
    {
        private DeviceFeature _feature;

        /// <summary>
        /// For FeatureRemoved, the feature has already been detached from its manager when the
        /// event is raised.
        /// </summary>
        public DeviceFeatureEventArgs(DeviceFeature feature)
        {
            _feature = feature;
        }

        public DeviceFeature Feature
        {
            get { return _feature; }
        }
    }

    /// <summary>
    /// Whether the partner accepted the video of a call, with the reason it gave.
    /// </summary>
    public class VideoCallEventArgs : EventArgs
    {
        private bool _success;
        private string _description;

        /// <summary>
        /// Description is stored as given and may be null.
        /// </summary>
        public VideoCallEventArgs(bool success, string description)
        {
            _success = success;
            _description = description;
        }

        public bool Success
        {
            get { return _success; }
        }

        public string Description
        {
            get { return _description; }
        }
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        private string _message;

        /// <summary>
        /// The message text is stored unchanged.
        /// </summary>
        public MessageReceivedEventArgs(string message)
        {
            _message = message;
        }

        public string Message
        {
            get { return _message; }
        }
    }
}
