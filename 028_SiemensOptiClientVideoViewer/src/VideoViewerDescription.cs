/*
 * Describes the plugin to its host through a class attribute, setting the localized name,
 * description, help ids and icon when the attribute is constructed.
 */
namespace Siemens.OptiClient.VideoViewer
{
	using Siemens.Diagnostics;
	using Siemens.OptiClient.Plugins;
	using System;
	using System.Diagnostics;
	using System.Drawing;

	[AttributeUsage(AttributeTargets.Class)]
	public class VideoViewerDescription : PluginDescriptionAttribute
	{
		public VideoViewerDescription()
		{
			// Any exception is swallowed, so properties after the failing step keep their
			// defaults.
			try
			{
				base.Name = Siemens.Runtime.Lng.GetString("VideoViewerControls", "Name", "Video-Viewer");
				// The version suffix appears only under a debugger or while tracing is active.
				if (Debugger.IsAttached || Siemens.Diagnostics.Trace.Active)
				{
					base.Name += " 4.0";
				}
				base.Description = Siemens.Runtime.Lng.GetString("VideoViewerControls", "Description", "Stellt Funktionen zur Anzeige von Video-Verbindungen bereit");
				base.PluginHelpContextId = 49000;
				base.OptionsHelpContextId = 49100;
				base.Image = Properties.Resources.sg_SVideoViewer_24x24_32;
			}
			catch
			{
			}
		}
	}
}
