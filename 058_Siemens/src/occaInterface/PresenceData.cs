/*
 * Carries a user's id, presence status and custom location as event data; each value sits in a
 * private field behind a get/set property with no checks.
 */
using System;

namespace occaInterface
{
    public class PresenceData : EventArgs
    {
        private string _userid;
        public string UserId
        {
            get { return _userid; }
            set { _userid = value; }
        }

        private string _presenceStatus;
        public string PresenceStatus
        {
            get { return _presenceStatus; }
            set { _presenceStatus = value; }
        }

        /// <summary>
        /// Stores the value exposed by PresenceCustomLocation.
        /// </summary>
        private string _presenceLocation;
        public string PresenceCustomLocation
        {
            get { return _presenceLocation; }
            set { _presenceLocation = value; }
        }
    }
}
