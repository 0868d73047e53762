namespace Siemens.OptiClient.Base
{
    /// <summary>
    /// Indicates state of a connection. Mostly used for direct calls.
    /// </summary>    
    public enum ConnectionState
    {
        /// <summary>
        /// The call was disconnected by the remote party
        /// </summary>
        Disconnected = -1,
        /// <summary>
        /// The state of the connection is unknown
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// The call is connected. This means you are in a conference or just having a call.
        /// </summary>
        Connected,
        /// <summary>
        /// For internal usage only
        /// </summary>
        Initiated = 4,
        /// <summary>
        /// The phone is connecting to a remote party
        /// </summary>
        Connecting = 5,
        /// <summary>
        /// A consultation call was reached. There is another party on the line.
        /// This state is not used for direct calls
        /// </summary>
        Reached = 7,
        /// <summary>
        /// The values are sparse, for example 2, 3 and 6 are unused, so never cast an arbitrary
        /// integer into this type expecting a named state. Code that compares states by number must
        /// allow for Disconnected being -1.
        /// </summary>
        Offering = 8,
        /// <summary>
        /// This phone is ringing and no states from the call logic are received.
        /// E.g. the media/call server is already gone or something else bad happened
        /// </summary>
        Alerting = 9,
        /// <summary>
        /// The states that call services report beside those above.
        /// </summary>
        Held = 10,
        Free = 11,
        Dialing = 12,
        Initiating = 13,
        Announcing = 14,
        Ringback = 15,
        InProgress = 16,
        TerminalConnected = 17,
        Releasing = 18,
        Cleared = 19,
        /// <summary>
        /// Names other parts use for the values above.
        /// </summary>
        Offered = Offering,
        Terminated = Disconnected,
    }
}
