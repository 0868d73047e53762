/*
 * Delegate shape for MessageArrived events: the message, the contact ID, the mode and the
 * destination, all passed as strings.
 */
namespace contactcard.remote
{
    public delegate void MessageArrivedEvent(string Message,
                                             string ContactID,
                                             string Mode,
                                             string Dest);
}
