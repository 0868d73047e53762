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
                    ContactManagement instance = new ContactManagement();
                    // Start runs inside the lock. If it throws, the instance is not kept,
                    // so the next call tries again.
                    instance.Start();
                    INSTANCE = instance;
                }
            }

            return INSTANCE;
        }

    }


}
