/*
 * Hands out the shared DeviceFeatureManagerDelegate instance through the generic
 * AbstractDelegateFactory.
 */
using Siemens.UCSolutions.Sdk.Osc.Common;

namespace Siemens.Communication.VirtualSipServiceProvider.DeviceFeatureManager
{
    internal class DeviceFeatureManagerDelegateFactory
    {
        #region Constructors

        /// <summary>
        /// Private so the class is used only through its static getInstance.
        /// </summary>
        private DeviceFeatureManagerDelegateFactory()
        {
        }

        #endregion Constructors

        #region Public Functions and Methods

        /// <summary>
        /// The cast assumes AbstractDelegateFactory returns an object of the requested type.
        /// </summary>
        public static DeviceFeatureManagerDelegate getInstance()
        {
            return (DeviceFeatureManagerDelegate)AbstractDelegateFactory.getInstance(typeof(DeviceFeatureManagerDelegate));
        }

        #endregion Public Functions and Methods
    }
}
