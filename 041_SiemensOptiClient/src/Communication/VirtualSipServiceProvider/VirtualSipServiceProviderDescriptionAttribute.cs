/*
 * Describes the virtual SIP provider as a plugin. Name and Description come from Lng, with English
 * text passed alongside, and the icon loads from OptiClientSchema. Priority is fixed at 10.
 */
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.Runtime;
using System;
using System.Drawing;

namespace Siemens.OptiClient.Communication.VirtualSipServiceProvider
{
    [AttributeUsage(AttributeTargets.Class)]
    public class VirtualSipServiceProviderDescriptionAttribute : PluginDescriptionAttribute
    {
        #region Constructor

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public VirtualSipServiceProviderDescriptionAttribute()
        {
            Name = Lng.GetString("VirtualSipServiceProvider", "Name", "Virtual SIP-ServiceProvider");
            Description = Lng.GetString("VirtualSipServiceProvider", "Description", "A service provider for virtualized SIP communications.");
            // Same image key as GetImage; keep the two in step so the Image property and GetImage
            // return the same icon.
            Image = OptiClientSchema.LoadImage("sg_SSIPServiceProvider_24x24_32");
        }
        #endregion

        #region Protected methods
        /// <see cref="PluginDescriptionAttribute" />
        protected override Image GetImage()
        {
            // Loads the image again on each call instead of reusing Image.
            return OptiClientSchema.LoadImage("sg_SSIPServiceProvider_24x24_32");
        }
        #endregion

        #region Public properties
        /// <see cref="PluginDescriptionAttribute" />
        public override int Priority
        {
            // A constant, so every instance reports 10.
            get { return 10; }
        }
        #endregion
    }
}
