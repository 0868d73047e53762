using System;
using Siemens.Diagnostics;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.Runtime;
using String = System.String;

namespace Siemens.OptiClient.DeviceService.Medias
{
    /// <summary>Represents the physical resource, e.g. a Keyboard or a Camera</summary>
    public class Media : Command
    {
        /// <summary>Initializes a new instance of the <b>Media</b> class by the specified parameter</summary>
        /// <param name="eMediaType">Type of the Media</param>
        /// <param name="sText">Text of the Media</param>
        /// <param name="sTooltipText">Tooltip-Text of the Media</param>
        public Media(MediaTypes eMediaType, String sText, String sTooltipText)
            : base(eMediaType.ToString(), 0, sText, sTooltipText)
        {
        }
    }
}
