using System;
using System.Drawing;
using System.Windows.Forms;

using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.WebbrowserControls;
using Siemens.Runtime;

namespace Siemens.OptiClient
{
	/// <summary>
	/// The extended view: one window with a browser pane that shows a tab of the UC server's web
	/// portal ("contacts", "contactsCreateGroup&amp;id"...), at the server's web access address as
	/// its other web pages. Docked, it sits at the right edge of the main window and follows it.
	/// </summary>
	internal class ExtendedView : Form
	{
		private Form m_owner;
		private WebbrowserBoxControl m_browser;
		private bool m_bNavigated;
		private bool m_bDocked;

		public ExtendedView(Form owner)
		{
			m_owner = owner;
			Text = Lng.GetString("ExtendedView", "Text", "Extended View");
			ClientSize = new Size(600, 650);
			m_browser = new WebbrowserBoxControl(null, new Link(Text, ""), true, false, false);
			m_browser.Dock = DockStyle.Fill;
			Controls.Add(m_browser);
			m_owner.LocationChanged += new EventHandler(Owner_Changed);
			m_owner.SizeChanged += new EventHandler(Owner_Changed);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_owner.LocationChanged -= new EventHandler(Owner_Changed);
				m_owner.SizeChanged -= new EventHandler(Owner_Changed);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Shows the tab (without one, the tab shown, or the portal's start page) and brings the
		/// window to the front.
		/// </summary>
		public void ShowTab(string sTab)
		{
			if (!string.IsNullOrEmpty(sTab) || !m_bNavigated)
				m_browser.Navigate(GetAddress(sTab));
			m_bNavigated = true;
			if (!Visible)
				Show(m_owner);
			Siemens.Windows.Forms.WindowManager.BringFormToFront(this);
		}

		/// <summary>
		/// Whether the window sits at the right edge of the main window, as high as it.
		/// </summary>
		public bool Docked
		{
			get { return m_bDocked; }
			set
			{
				m_bDocked = value;
				Owner_Changed(m_owner, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The portal's address for the tab, from the server's web access addresses.
		/// </summary>
		private static string GetAddress(string sTab)
		{
			CredentialsService.CredentialsService credentials = PluginManager.GetService(typeof(CredentialsService.CredentialsService)) as CredentialsService.CredentialsService;
			string sAddress = credentials == null ? null : credentials.GetWebAccessAddress("RulesService.RulesConfiguration");
			string sPort = credentials == null ? null : credentials.GetWebAccessAddress("RulesService.RulesPort");
			return sAddress + ":" + sPort + "/tweb/portal/req" + (string.IsNullOrEmpty(sTab) ? "" : "?" + sTab);
		}

		private void Owner_Changed(object sender, EventArgs e)
		{
			if (m_bDocked)
				Bounds = new Rectangle(m_owner.Right, m_owner.Top, Width, m_owner.Height);
		}
	}
}
