/*
 * Attribute giving the browser plugin its name, description, help ids and image. Name and
 * description are localized with fallbacks, and a version suffix is added while debugging or
 * tracing.
 */
namespace Siemens.OptiClient.Webbrowser
{
    using Siemens.OptiClient.Forms;
    using Siemens.OptiClient.Plugins;
    using Siemens.Runtime;
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Limited to classes. WebbrowserBoxControl also loads its pane icon from the resources named
    /// after this type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class WebbrowserDescription : PluginDescriptionAttribute
    {
        public WebbrowserDescription()
        {
            // Exceptions are swallowed, so any properties after the failing step stay unset.
            try
            {
                base.Name = Lng.GetString("WebbrowserControls", "Name1", "Webbrowser");
                if (Debugger.IsAttached || Siemens.Diagnostics.Trace.Active)
                {
                    base.Name = base.Name + " 4.0";
                }
                base.Description = Lng.GetString("WebbrowserControls", "Description1", "Informationen über alles und jeden im Web finden und anzeigen");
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
