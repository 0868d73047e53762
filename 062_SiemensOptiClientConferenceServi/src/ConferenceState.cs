namespace Siemens.OptiClient.ConferenceService
{
    /// <summary>
    /// Represents the state of a conference.
    /// </summary>
    public enum ConferenceState
    {
        /// <summary>
        /// None means no state has been set yet; it comes before Scheduled.
        /// </summary>
        None,

        /// <summary>
        /// Conference state: No participants in conference, no PBX call active 
        /// </summary>
        Scheduled,

        /// <summary>
        /// Conference state: No participants in conference, PBX call active
        /// </summary>
        Starting,

        /// <summary>
        /// Conference state: At least one participant in conference, PBX call active
        /// </summary>
        Connected
    }
}
