using System;

namespace Siemens.Communication.Messaging
{
    /// <summary>
    /// A message a provider posts for the user or for other parts: its text, its kind and an
    /// object that goes with it (e.g. a file name).
    /// </summary>
    public class Message
    {
        private string _text;
        private MessageType _type;
        private object _tag;

        public Message(string text, MessageType type, object tag)
        {
            _text = text;
            _type = type;
            _tag = tag;
        }

        public string Text
        {
            get { return _text; }
        }

        public MessageType Type
        {
            get { return _type; }
        }

        public object Tag
        {
            get { return _tag; }
        }
    }

    /// <summary>
    /// Hands the messages the providers post to everyone listening.
    /// </summary>
    public static class Messenger
    {
        public static event EventHandler<MessageEventArgs> MessagePosted;

        public static void Post(object sender, Message message)
        {
            EventHandler<MessageEventArgs> handler = MessagePosted;
            if (handler != null)
                handler(sender, new MessageEventArgs(message));
        }
    }
}
