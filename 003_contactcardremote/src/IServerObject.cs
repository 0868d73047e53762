/*
 * Contract for a remote object that publishes messages and raises MessageArrived to its listeners.
 */
namespace contactcard.remote
{
    public interface IServerObject
    {
        event MessageArrivedEvent MessageArrived;

        void PublishMessage(string _message, string _contactID, string _mode, string _destination);
    }
}
