/*
 * Defines an exception type for an expired license, with the three usual constructors passing the
 * message and inner exception to System.Exception.
 */
using System;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils.Exception
{
    public class LicenseExpiredException : System.Exception
    {
        //
        // For guidelines regarding the creation of new exception types, see
        //    http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cpgenref/html/cpconerrorraisinghandlingguidelines.asp
        // and
        //    http://msdn.microsoft.com/library/default.asp?url=/library/en-us/dncscol/html/csharp07192001.asp
        //

        public LicenseExpiredException()
        {
        }

        public LicenseExpiredException(string message) : base(message)
        {
        }

        /// <summary>
        /// The inner exception is kept as InnerException of the new exception.
        /// </summary>
        public LicenseExpiredException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }
}
