/*
 * Wraps a Param.Forward setting as a device-service Forward, taking its type, destination and text
 * from the param and keeping the given HfaForwardMode. It then registers itself back on the param
 * object. Internal setters let HFA code change Checked and Enabled, which the base exposes only
 * through properties.
 */
using System;

using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.DeviceService.States;
using Siemens.OptiClient.DeviceService.Actions;
using Siemens.OptiClient.DeviceService.Forwards;
using Siemens.OptiClient.DeviceService.Lines;
using Siemens.OptiClient.DeviceService.Parking;
using Siemens.OptiClient.DeviceService.Pickups;
using Siemens.OptiClient.DeviceService.Medias;

using Elmerio.OptiClient.HiPath.TapiWrapper;
using Siemens.Runtime;
using Siemens.Collections.Generic;
using Siemens.Diagnostics;
using Siemens.OptiClient.Common.Commands;

using System.Windows.Forms;

namespace Siemens.OptiClient.Hfa.Device
{
    internal class HfaForward : Forward
    {
        private Param.Forward m_param;
        private HfaForwardMode m_mode;

        public HfaForward(Param.Forward param, HfaForwardMode mode, string sAutoText )
            : base(param.Type, param.Destination, sAutoText, param.Text)
        {
            m_param = param;
            m_mode = mode;

            // The comparison ignores case. Only the "unavail" type takes its initial checked state
            // from the param, and other types keep the base default.
            if (m_param.Type.ToLowerInvariant() == "unavail")
            {
                Checked = m_param.Checked;
            }

            // Links the param back to this forward last, after both fields are assigned.
            m_param.SetForward(this);
        }

        internal Param.Forward Param
        {
            get { return m_param; }
        }

        internal HfaForwardMode HfaForwardMode
        {
            get { return m_mode; }
        }

        internal void SetCheckedTo(bool bChecked)
        {
            this.Checked = bChecked;
        }

        internal void SetEnabledTo(bool bEnabled)
        {
            this.Enabled = bEnabled;
        }
    }
}
