/*
 * Carries one Message, set in the constructor and read back through a read-only property, as
 * standard EventArgs for message events.
 */
using System;

namespace Siemens.Communication.Messaging
{
    public class MessageEventArgs : EventArgs
    {
        Message _message;

        public MessageEventArgs(Message message)
        {
            _message = message;
        }

        public Message Message
        {
            get
            {
                return _message;
            }
        }
    }
}
