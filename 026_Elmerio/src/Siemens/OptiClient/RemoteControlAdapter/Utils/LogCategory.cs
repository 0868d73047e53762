using Siemens.Diagnostics.Logging;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils
{
    /// <remarks>
    /// log category constant for useage of logging
    /// </remarks>
    public class LogCategory
    {
        /// <remarks>
        /// use category defined in SDK doc item:5.6
        /// </remarks>
        public const string CATEGORY = "UCSDK";
    }
}
