namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// Event argument class for Tapi line closed events.
    /// </summary>
    public class TapiLineClosedInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public TapiLineClosedInfo()
        {
        }
    }
}
