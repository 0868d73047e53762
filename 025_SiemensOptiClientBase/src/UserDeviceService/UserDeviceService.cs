using System;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;

namespace Siemens.OptiClient.UserDeviceService
{
    /// <summary>
    /// The devices the communication server knows for the user, e.g. office phone and mobile;
    /// the provider that talks to the server implements it.
    /// </summary>
    public abstract class UserDeviceService : Service
    {
        public UserDeviceService(Plugin plugin, string sId, string sText, bool bIsConnected)
        :   base(plugin, sId, sText, bIsConnected)
        {
        }

        public abstract DeviceInfo[] GetAllDevices();

        /// <summary>
        /// The DeviceInfo of the device outgoing calls start from; null when none is set.
        /// </summary>
        public abstract object GetPreferredDeviceForOutgoingCall();
    }

    /// <summary>
    /// A device of the user as the server describes it; Type and SubType are the server's codes,
    /// e.g. Type "0".
    /// </summary>
    public class DeviceInfo
    {
        private readonly string m_sName;
        private readonly string m_sAddress;
        private readonly string m_sType;
        private readonly string m_sSubType;
        private readonly bool m_bOneNumberService;

        public DeviceInfo(string sName, string sAddress, string sType, string sSubType, bool bOneNumberService)
        {
            m_sName = sName;
            m_sAddress = sAddress;
            m_sType = sType;
            m_sSubType = sSubType;
            m_bOneNumberService = bOneNumberService;
        }

        public string Name
        {
            get { return m_sName; }
        }

        /// <summary>
        /// The number of the device, e.g. "+498972212345".
        /// </summary>
        public string Address
        {
            get { return m_sAddress; }
        }

        public string Type
        {
            get { return m_sType; }
        }

        public string SubType
        {
            get { return m_sSubType; }
        }

        /// <summary>
        /// True for the number that reaches the user on all devices.
        /// </summary>
        public bool OneNumberService
        {
            get { return m_bOneNumberService; }
        }

        public override string ToString()
        {
            return m_sName;
        }
    }

    /// <summary>
    /// A menu item that stands for a device.
    /// </summary>
    public class DeviceMenuItem : Siemens.OptiClient.Forms.MenuItem
    {
        private readonly DeviceInfo m_device;

        public DeviceMenuItem(string sText, DeviceInfo device, EventHandler handlerClick)
        :   base(sText, handlerClick)
        {
            m_device = device;
        }

        public DeviceInfo Device
        {
            get { return m_device; }
        }
    }
}
