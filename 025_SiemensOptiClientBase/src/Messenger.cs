using System.Collections;

namespace Siemens.OptiClient.Base
{
    /// <summary>
    /// Passes text commands between parts that do not know each other, e.g. "RedButton_Click"
    /// from a phone to the service that handles the red key.
    /// </summary>
    public static class Messenger
    {
        /// <summary>
        /// The outcome a handler reports for a message.
        /// </summary>
        public enum MsgReturnResults
        {
            Ok,
            Failed
        }

        /// <summary>
        /// A handler that takes the message adds 1 to lReceived, so later handlers see that it was
        /// taken; colhtResponse collects the answers.
        /// </summary>
        public delegate void OnMessage(MediaTypes eMediaTypes, string sCommand, string sId, bool bTest, ref long lReceived, ref MsgReturnResults eResult, Hashtable colhtRequest, ref Hashtable colhtResponse);

        public static event OnMessage Message;

        /// <summary>
        /// Hands the message to every handler in turn and returns how many took it.
        /// </summary>
        public static long SendMessage(MediaTypes eMediaTypes, string sCommand, string sId)
        {
            long lReceived = 0;
            MsgReturnResults eResult = MsgReturnResults.Ok;
            Hashtable colhtResponse = new Hashtable();
            OnMessage handlers = Message;
            if (handlers != null)
            {
                foreach (OnMessage handler in handlers.GetInvocationList())
                {
                    handler(eMediaTypes, sCommand, sId, false, ref lReceived, ref eResult, new Hashtable(), ref colhtResponse);
                }
            }
            return lReceived;
        }
    }
}
