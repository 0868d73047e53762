using System;
using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.DeviceService.Parking
{
    /// <summary>Represents a Unpark Command</summary>
    public class Unpark : Command
    {
        /// <summary>Initializes a new instance of the <b>Unpark</b> class by the specified parameter</summary>
        /// <param name="sId">An identifier for the service</param>
        public Unpark(string sId) : this(sId, "") { }

        /// <summary>Initializes a new instance of the <b>Unpark</b> class by the specified parameters</summary>
        /// <param name="sId">An identifier for the service</param>
        /// <param name="sText">Text of the Unpark</param>
        public Unpark(string sId, string sText) : this(sId, sText, "") { }

        /// <summary>Initializes a new instance of the <b>Unpark</b> class by the specified parameters</summary>
        /// <param name="sId">An identifier for the service</param>
        /// <param name="sText">Text of the Unpark</param>
        /// <param name="sTooltipText">Tooltip-Text of the Unpark</param>
        public Unpark(string sId, string sText, string sTooltipText) : base(sId, 0, sText, sTooltipText) { }

        /// <summary>Gets or sets the enabled-state of the Command</summary>
        internal new Boolean Enabled
        {
            // The setter is narrowed to internal here, so only this library can enable or disable
            // the Unpark command.
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }
    }
}
