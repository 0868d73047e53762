using System.Windows.Forms;

namespace Siemens.Windows.Forms
{
	/// <summary>
	/// Knows the client's main windows and the style the themed controls are drawn in.
	/// </summary>
	public static class WindowManager
	{
		public enum WindowStyles
		{
			Default,
			Windows,
			Classic,
			Normal
		}

		public enum ToolBarStyles
		{
			Classic,
			Gradient,
			DesignAfairs,
			RichClient
		}

		public static WindowStyles WindowStyle { get; set; } = WindowStyles.Default;

		public static ToolBarStyles ToolBarStyle { get; set; } = ToolBarStyles.Gradient;

		/// <summary>
		/// The client's main window; owner of dialogs that have no other.
		/// </summary>
		public static System.Windows.Forms.Form MainForm { get; set; }

		/// <summary>
		/// A window that stands in front of the main window while it is shown.
		/// </summary>
		public static System.Windows.Forms.Form MasterForm { get; set; }

		/// <summary>
		/// Shows the form, restores it when minimized and activates it.
		/// </summary>
		public static void BringFormToFront(System.Windows.Forms.Form form)
		{
			if (form == null || form.IsDisposed)
				return;
			if (!form.Visible)
				form.Show();
			if (form.WindowState == FormWindowState.Minimized)
				form.WindowState = FormWindowState.Normal;
			form.BringToFront();
			form.Activate();
		}
	}

	/// <summary>
	/// How a label shortens a text that does not fit. Component leaves the text to the control
	/// itself, Labelex cuts it with dots as the LabelEx does, Both keeps both ends.
	/// </summary>
	public enum CompressTypes
	{
		None,
		Cut,
		CutDots,
		Compress,
		Component = None,
		Labelex = CutDots,
		Both = Compress
	}

	/// <summary>
	/// The reason a TabPageEventArgs is raised for.
	/// </summary>
	public enum TabPageEventReason
	{
		Added,
		Removed,
		Selected
	}

	/// <summary>
	/// The caption of a TabPage; it knows the page it captions.
	/// </summary>
	public class TabPageHeader : System.Windows.Forms.Label
	{
		internal TabPage page;

		public TabPageHeader(string headerText)
		{
			Text = headerText;
			AutoSize = true;
		}

		public TabPage Page
		{
			get
			{
				return page;
			}
		}
	}
}
