using System.Collections.Generic;
using Siemens.OptiClient.Base;

namespace Siemens.OptiClient.Audio
{
    /// <summary>
    /// The calls among the connections of ConnectionManager.
    /// </summary>
    public static class AudioConnectionManager
    {
        /// <summary>
        /// The calls in the order they were added.
        /// </summary>
        public static AudioConnection[] AudioConnections
        {
            get
            {
                List<AudioConnection> listCalls = new List<AudioConnection>();
                foreach (Connection connection in ConnectionManager.Connections)
                {
                    AudioConnection call = connection as AudioConnection;
                    if (call != null)
                    {
                        listCalls.Add(call);
                    }
                }
                return listCalls.ToArray();
            }
        }

        /// <summary>
        /// The call the user works with: the newest one not on hold, else the newest one; null
        /// when there is no call.
        /// </summary>
        public static AudioConnection GetFocusedConnection()
        {
            AudioConnection[] calls = AudioConnections;
            for (int i = calls.Length - 1; i >= 0; i--)
            {
                if (!IsInHold(calls[i]))
                {
                    return calls[i];
                }
            }
            return calls.Length > 0 ? calls[calls.Length - 1] : null;
        }

        /// <summary>
        /// The newest call in the given state, or null.
        /// </summary>
        public static AudioConnection GetConnection(ConnectionState eState)
        {
            AudioConnection[] calls = AudioConnections;
            for (int i = calls.Length - 1; i >= 0; i--)
            {
                if (calls[i].State == eState)
                {
                    return calls[i];
                }
            }
            return null;
        }

        public static bool IsInHold(AudioConnection call)
        {
            return call != null && call.AudioState == AudioConnection.AudioConnectionState.OnHold;
        }
    }
}
