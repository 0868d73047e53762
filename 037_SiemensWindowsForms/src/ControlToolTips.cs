using System;
using System.Reflection;
using System.Windows.Forms;

namespace Siemens.Windows.Forms
{
	/// <summary>
	/// Shows the ToolTipText of the controls inside an ExtendedForm or ExtendedUserControl in the
	/// tooltip of that host, and follows later changes of the text.
	/// </summary>
	internal static class ControlToolTips
	{
		/// <summary>
		/// Registers the children of the host and every child added later. Nested hosts keep
		/// their own tooltip.
		/// </summary>
		public static void Attach(ToolTip tooltip, Control host)
		{
			host.ControlAdded += delegate(object sender, ControlEventArgs e) { Add(tooltip, e.Control); };
			foreach (Control control in host.Controls)
				Add(tooltip, control);
		}

		private static void Add(ToolTip tooltip, Control control)
		{
			if (control is ExtendedUserControl || control is ExtendedForm)
				return;

			PropertyInfo property = control.GetType().GetProperty("ToolTipText", typeof(string));
			if (property != null)
			{
				tooltip.SetToolTip(control, (string)property.GetValue(control, null));
				EventInfo changed = control.GetType().GetEvent("ToolTipTextChanged");
				if (changed != null)
				{
					changed.AddEventHandler(control, new EventHandler(delegate(object sender, EventArgs e)
					{
						tooltip.SetToolTip(control, (string)property.GetValue(control, null));
					}));
				}
			}
			Attach(tooltip, control);
		}
	}
}
