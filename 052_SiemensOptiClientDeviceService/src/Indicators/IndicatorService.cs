using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;

namespace Siemens.OptiClient.DeviceService.Indicators
{
    /// <summary>Represents an Indicator-Service</summary>
    public abstract class IndicatorService : Service
    {
        /// <summary>Initializes a new instance of the <b>IndicatorService</b> class by the specified parameters</summary>
        /// <param name="provider">The provider which handles the Service</param>
        /// <param name="managerIndicators">The IndicatorManager which contains all known Indicators</param>
        public IndicatorService(Provider provider, Manager managerIndicators) : base(provider, "DeviceService", "DeviceService", false)
        {
            // The service name "DeviceService" is the same one DeviceService passes to the Service
            // base.
            this.m_managerIndicators = managerIndicators;
        }

        /// <summary>m_managerIndicators</summary>
        private Manager m_managerIndicators;

        #region Public
        /// <summary>Gets the IndicatorManager of the Device Service</summary>
        public Manager IndicatorManager
        {
            get { return this.m_managerIndicators; }
        }
        #endregion Public
    }
}
