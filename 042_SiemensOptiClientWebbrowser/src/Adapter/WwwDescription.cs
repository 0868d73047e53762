/*
 * Supplies the web-access adapter's plugin metadata: a localized name and description with
 * built-in fallbacks, help context ids and an image. A version suffix is added to the name only
 * while a debugger is attached or tracing is active.
 */
namespace Siemens.OptiClient.Webbrowser.Adapter
{
    using Siemens.OptiClient.Forms;
    using Siemens.OptiClient.Plugins;
    using Siemens.Runtime;
    using System.Diagnostics;

    public class WwwDescription : PluginDescriptionAttribute
    {
        public WwwDescription()
        {
            // Any exception is swallowed, so properties set before the failure keep their values
            // and later ones stay unset.
            try
            {
                base.Name = Lng.GetString("WwwAdapter", "Name", "WebAccess-Manager");
                if (Debugger.IsAttached || Siemens.Diagnostics.Trace.Active)
                {
                    base.Name = base.Name + " 4.0";
                }
                base.Description = Lng.GetString("WwwAdapter", "Description", "Ermöglich das Öffnen von WWW-Adressen");
                base.PluginHelpContextId = 0xbb80;
                base.OptionsHelpContextId = 0xbbe4;
                base.Image = OptiClientSchema.LoadImage("sg_WebConference_en_32x32_32");
            }
            catch
            {
            }
        }
    }
}
