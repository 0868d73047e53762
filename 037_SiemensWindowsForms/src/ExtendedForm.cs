using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Windows.Forms
{
	/// <summary>
	/// Form that shows the ToolTipText of its controls and opens its help topic on F1.
	/// </summary>
	public class ExtendedForm : Form
	{
		private ToolTip m_tooltip = new ToolTip();

		private int m_iHelpContextId;

		public ExtendedForm()
		{
			ControlToolTips.Attach(m_tooltip, this);
		}

		/// <summary>
		/// The help topic opened when help is requested and no control inside handled it.
		/// </summary>
		[DefaultValue(0)]
		public int HelpContextId
		{
			get { return m_iHelpContextId; }
			set { m_iHelpContextId = value; }
		}

		/// <summary>
		/// The background colour of the tooltips.
		/// </summary>
		public Color ToolTipBackColor
		{
			get { return m_tooltip.BackColor; }
			set { m_tooltip.BackColor = value; }
		}

		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			base.OnHelpRequested(hevent);
			if (!hevent.Handled)
			{
				Siemens.Runtime.Htmlhelp.ShowContextIdHelp(m_iHelpContextId);
				hevent.Handled = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_tooltip.Dispose();
			base.Dispose(disposing);
		}
	}
}
