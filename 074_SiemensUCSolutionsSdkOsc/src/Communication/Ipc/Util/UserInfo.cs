using System;
using System.Security.Principal;
using Microsoft.Win32;

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Util
{
    /// <summary>
    /// This class provide the information about the UserDomain and User name.
    /// </summary>
    public sealed class UserInfo
    {
        /// <summary>
        /// Returns the UserDomainname.
        /// </summary>
        public static String UserDomain
        {
            // Reads the current process environment on each access; nothing is cached.
            get { return Environment.UserDomainName; }
        }

        /// <summary>
        /// Returns the Username.
        /// </summary>
        public static String Username
        {
            get { return Environment.UserName; }
        }


        private UserInfo()
        {
            //Do not Instantiate.
        }
    }
}
