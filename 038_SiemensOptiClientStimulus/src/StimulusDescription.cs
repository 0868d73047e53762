using System;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Siemens.Diagnostics;
using Siemens.Runtime;
using Siemens.OptiClient.Plugins;

namespace Siemens.OptiClient.Stimulus
{
	/// <summary>
	/// Beinhaltet Informationen zum Stimulus-Provider-Plugin
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class StimulusDescription : PluginDescriptionAttribute
	{
		/// <summary>
		/// Erzeugt optionale Informationen über ein Providerplugin
		/// </summary>
		public StimulusDescription()
		{
			try
			{
				// Name and description come from the language table, with the German text as
				// fallback when no entry exists.
				Name	= Lng.GetString("StimulusProvider", "Name", "Stimulus-Provider");
				// The version suffix is appended only while a debugger is attached or tracing is
				// active.
				if (Debugger.IsAttached || Siemens.Diagnostics.Trace.Active)
				{
					Name += " 4.0";
				}
				Description = Lng.GetString("StimulusProvider", "Description", "Setzt funktionale Meldungen zu Displayanzeigen um");
				PluginHelpContextId = 35000;
				OptionsHelpContextId = 35100;

				// Für die Anzeige im Fenster 'plugins' wird ein Bild benötigt
				ResourceManager rm = new ResourceManager(typeof(StimulusDescription));
				// Any failure here, such as a missing image resource, is swallowed so the
				// description still loads without an image.
				Bitmap bitmap = ((Bitmap)rm.GetObject("Image"));
				bitmap.MakeTransparent(Color.Magenta);
				Image = bitmap;
			}
			catch
			{
				// nothing to do
			}
		}
	}
}
