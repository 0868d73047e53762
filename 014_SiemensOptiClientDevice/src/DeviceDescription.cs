/*
 * Sets the plugin's localized name and description, its help context ids and its icon when the
 * attribute is constructed. A " 4.0" suffix is added to the name while a debugger is attached or
 * tracing is active. Any exception is swallowed, leaving the properties set before the failure in
 * place and the rest unset.
 */
using System;
using System.Text;
using System.Diagnostics;
using Siemens.OptiClient.Plugins;
using Siemens.Diagnostics;

namespace Siemens.OptiClient.Device
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DeviceDescription : PluginDescriptionAttribute
    {
        public DeviceDescription()
            : base()
        {
            try
            {
                Name = Siemens.Runtime.Lng.GetString("DeviceControls", "Name", "Gerätezustand");

                if (Debugger.IsAttached || Diagnostics.Trace.Active)
                {
                    Name += " 4.0";
                }

                Description = Siemens.Runtime.Lng.GetString("DeviceControls", "Description", "Stellt die Bedienoberfläche für Status dar.");
                PluginHelpContextId = 44000;
                OptionsHelpContextId = 44100;

                System.Resources.ResourceManager resManager = new System.Resources.ResourceManager(typeof(DeviceDescription));
                // Cast to Bitmap so magenta pixels can be made transparent before the image is
                // assigned.
                System.Drawing.Bitmap img = (System.Drawing.Bitmap)resManager.GetObject("Image");
                img.MakeTransparent(System.Drawing.Color.Magenta);
                Image = img;
            }
            catch { }
         }
    }
}
