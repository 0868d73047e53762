using System;

namespace Siemens.OptiClient.RemoteControlAdapter.Service
{
    /// <summary>
    /// !!!! Defines PSS Service Access for Contact Management
    /// </summary>
    public class ContactManagementFactory
    {
        /// <summary>
        /// One shared instance for the whole process, created and started on first use.
        /// </summary>
        private static ContactManagement INSTANCE = null;
        private static Object locker = new Object();

        private ContactManagementFactory()
        {

        }

        public static ContactManagement getInstance()
        {
            lock (locker)
            {
                if (INSTANCE == null)
                {
                    INSTANCE = new ContactManagement();
                    // Start runs inside the lock and is not retried. If it fails, the instance is
                    // still kept and handed out.
                    INSTANCE.Start();
                }
            }

            return INSTANCE;
        }

    }


}
