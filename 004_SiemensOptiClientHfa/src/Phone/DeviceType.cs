using System;

namespace Siemens.OptiClient.Hfa.Phone
{
    /// <summary>
    /// Type of the device
    /// </summary>
    public enum DeviceType
    {
        /// <summary>
        /// Unknown type
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// OptiSetE
        /// </summary>
        OptiSetEntry = 1,

        /// <summary>
        /// OptiSetP
        /// </summary>
        OptiSetComfort = 2,

        /// <summary>
        /// OptiSetM
        /// </summary>
        OptiSetMemory = 3,

        /// <summary>
        /// IPClient
        /// </summary>
        IpClient = 4
    }

}
