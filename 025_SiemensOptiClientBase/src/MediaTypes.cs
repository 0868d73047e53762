using System;
namespace Siemens.OptiClient.Base
{
    /// <summary>
    /// Create combinationsd of these media types that you want to register for
    /// in the contact service
    /// </summary>
    [Flags]
    public enum MediaTypes
    {
        /// <summary>
        /// Flag values are powers of two, so they combine with bitwise OR, for example Audio | Chat
        /// gives 9.
        /// </summary>
        None    = 0,
        Audio   = 1,
        Video   = 2,
        MailTo  = 4,
        Chat    = 8,
        Www     = 16,
        Conference = 32,
        
        /// <summary>
        /// Use this for contact filtering
        /// </summary>
        All     = Int32.MaxValue
    }
}
