namespace Siemens.OptiClient.ConferenceService
{
    using System;

    /// <summary>
    /// Event arguments for smart web collaboration service related events.
    /// </summary>
    public class SmartWebCollaborationEventArgs : EventArgs
    {
        private SmartWebCollaboration _collabData;
        private SmartWebCollaborationEventType _eventType;

        /// <summary>
        /// Creates an instance of the <see cref="SmartWebCollaborationEventArgs"/> class.
        /// </summary>
        public SmartWebCollaborationEventArgs(SmartWebCollaboration collabData, SmartWebCollaborationEventType eventType)
        {
            // Both values are stored unchecked, and the event type is expected to match the event
            // it is raised with.
            _collabData = collabData;
            _eventType = eventType;
        }

        /// <summary>
        /// Gets the collaboration data.
        /// </summary>
        public SmartWebCollaboration CollabData
        {
            get
            {
                return _collabData;
            }
        }

        /// <summary>
        /// Gets the event type.
        /// </summary>
        public SmartWebCollaborationEventType EventType
        {
            get { return _eventType; }
        }
    }
}
