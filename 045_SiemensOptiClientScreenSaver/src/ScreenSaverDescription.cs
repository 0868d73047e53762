/*
 * Supplies the plugin's display metadata as a class attribute: a localized name and description
 * with German fallback texts, two help context ids, and an image taken from this type's embedded
 * resources.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Text;
using Siemens.OptiClient.Plugins;
using Siemens.Runtime;

namespace Siemens.OptiClient.ScreenSaver
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ScreenSaverDescription : PluginDescriptionAttribute
    {
        public ScreenSaverDescription()
        {
            // An exception in any step is swallowed, so the attribute is still built and keeps
            // only the values set before the failing step.
            try
            {
                this.Name = Lng.GetString("ScreenSaverManager", "Name", "Screensaver-Manager");
                this.Description = Lng.GetString("ScreenSaverManager", "Description", "Stellt Funktionen zur Anbindung des Bildschirmschoners bereit");
                PluginHelpContextId = 21000;
                OptionsHelpContextId = 21100;
                ResourceManager resources = new ResourceManager(typeof(ScreenSaverDescription));
                Image = (Bitmap)resources.GetObject("Image");
            }
            catch (Exception)
            {
            }
        }
    }
}
