using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.OptiClient.Forms
{
	/// <summary>
	/// TabControl that draws its tab buttons in ButtonActiveColor (selected) and
	/// ButtonInactiveColor and raises SelectionChanged when another page is selected.
	/// </summary>
	public class TabControl : System.Windows.Forms.TabControl
	{
		public event EventHandler SelectionChanged;

		private Color m_colorButtonActive = SystemColors.Control;
		private Color m_colorButtonInactive = SystemColors.Control;

		public TabControl()
		{
			DrawMode = TabDrawMode.OwnerDrawFixed;
		}

		public Color ButtonActiveColor
		{
			get { return m_colorButtonActive; }
			set
			{
				m_colorButtonActive = value;
				Invalidate();
			}
		}

		public Color ButtonInactiveColor
		{
			get { return m_colorButtonInactive; }
			set
			{
				m_colorButtonInactive = value;
				Invalidate();
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (SelectionChanged != null)
				SelectionChanged(this, e);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			bool bSelected = e.Index == SelectedIndex;
			using (SolidBrush brush = new SolidBrush(bSelected ? m_colorButtonActive : m_colorButtonInactive))
			{
				e.Graphics.FillRectangle(brush, e.Bounds);
			}
			TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, Font, e.Bounds, ForeColor,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			base.OnDrawItem(e);
		}
	}

	/// <summary>
	/// TabPage of the client's TabControl.
	/// </summary>
	public class TabPage : System.Windows.Forms.TabPage
	{
		/// <summary>
		/// The caption of the tab; the same as Text.
		/// </summary>
		public string Title
		{
			get { return Text; }
			set { Text = value; }
		}

		/// <summary>
		/// Whether this page is the selected page of its TabControl; true selects it.
		/// </summary>
		[DefaultValue(false)]
		public bool Selected
		{
			get
			{
				System.Windows.Forms.TabControl tabControl = Parent as System.Windows.Forms.TabControl;
				return tabControl != null && tabControl.SelectedTab == this;
			}
			set
			{
				System.Windows.Forms.TabControl tabControl = Parent as System.Windows.Forms.TabControl;
				if (value && tabControl != null)
					tabControl.SelectedTab = this;
			}
		}
	}
}
