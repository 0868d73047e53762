/*
 * Remotable object that clients hold by reference; LocallyHandleMessageArrived passes an incoming
 * message on unchanged through its own MessageArrived event.
 */
using System;

namespace contactcard.remote
{
    public class RemotableContactCardObjectProxy : MarshalByRefObject
    {
        public event MessageArrivedEvent MessageArrived;

        public void LocallyHandleMessageArrived(string _message, string _contactID, string _mode, string _destination)
        {
            // With no subscribers the event is null, so the message is dropped.
            if (MessageArrived != null)
                MessageArrived(_message, _contactID, _mode, _destination);
        }

        /// <summary>
        /// Returning null gives an infinite remoting lease, so the proxy is not disconnected when a
        /// default lease would expire.
        /// </summary>
        public override Object InitializeLifetimeService()
        {
            return null;
        }
    }
}
