namespace Siemens.OptiClient.ConferenceService
{
    /// <summary>
    /// Smart Web Collaboration Event Type
    /// </summary>
    public enum SmartWebCollaborationEventType
    {
        /// <summary>
        /// Pairs with the service's SmartWebCollaborationStarted event.
        /// </summary>
        Started,

        Join,

        Dismiss
    }
}
