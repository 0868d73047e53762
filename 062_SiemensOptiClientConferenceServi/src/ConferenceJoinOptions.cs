namespace Siemens.OptiClient.ConferenceService
{
    /// <summary>
    /// Represents the options for joining a conference.
    /// </summary>
    public enum ConferenceJoinOptions
    {
        /// <summary>
        /// None means no special joining behaviour is selected.
        /// </summary>
        None,
        AddOnAnswer,
        AcceptReject
    }
}
