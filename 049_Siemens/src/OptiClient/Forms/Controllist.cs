using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Siemens.OptiClient.Forms
{
	/// <summary>
	/// How a Controllist draws its background.
	/// </summary>
	public enum ControlListBackgroundTypes
	{
		/// <summary>The BackColor of the list.</summary>
		Object,
		/// <summary>A vertical gradient of the colour scheme.</summary>
		Gradient,
		/// <summary>A rectangle with rounded corners (RoundedValue) in the BackColor.</summary>
		Rounded,
		/// <summary>The parent shines through.</summary>
		Transparent
	}

	/// <summary>
	/// Carries the item a Controllist event is about.
	/// </summary>
	public class ControllistItemEventArgs : EventArgs
	{
		private Control m_controlItem;

		public ControllistItemEventArgs(Control controlItem)
		{
			m_controlItem = controlItem;
		}

		public Control ControlItem
		{
			get { return m_controlItem; }
		}
	}

	public delegate void ControllistItemEventHandler(object sender, ControllistItemEventArgs e);

	/// <summary>
	/// A scrollable list of controls stacked from top to bottom in the order they were added. A
	/// click selects an item; the selected item can be moved up and down.
	/// ControlItems holds the items in docking order, which is the reverse of the display order:
	/// the item shown at the top is the last one in ControlItems.
	/// </summary>
	public class Controllist : UserControl
	{
		public event ControllistItemEventHandler ItemAdded;
		public event ControllistItemEventHandler ItemRemoved;
		public event ControllistItemEventHandler ItemSelected;
		public event ControllistItemEventHandler ItemMoved;

		private Control m_controlSelected;
		private Color m_colorSelectedBack;
		private bool m_bItemSelectable = true;
		private bool m_bItemMoveable = true;
		private bool m_bAllowRelocateControls = true;
		private ControlListBackgroundTypes m_eBackgroundType = ControlListBackgroundTypes.Object;
		private int m_iRoundedValue = 8;

		public Controllist()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
			OptiClientSchema.Changed += new OptiClientSchemaEventHandler(ColorScheme_Changed);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				OptiClientSchema.Changed -= new OptiClientSchemaEventHandler(ColorScheme_Changed);
			base.Dispose(disposing);
		}

		private void ColorScheme_Changed(EventArgs e)
		{
			if (m_controlSelected != null)
				m_controlSelected.BackColor = OptiClientSchema.ColorSelectedItemBack;
			Invalidate();
		}

		/// <summary>
		/// The items, in docking order (the reverse of the display order).
		/// </summary>
		[Browsable(false)]
		public ControlCollection ControlItems
		{
			get { return Controls; }
		}

		/// <summary>
		/// Whether a click on an item selects it.
		/// </summary>
		[DefaultValue(true)]
		public bool ItemSelectable
		{
			get { return m_bItemSelectable; }
			set
			{
				m_bItemSelectable = value;
				if (!value)
					SelectedIndex = -1;
			}
		}

		/// <summary>
		/// Whether the selected item can be moved with MoveUp and MoveDown.
		/// </summary>
		[DefaultValue(true)]
		public bool ItemMoveable
		{
			get { return m_bItemMoveable; }
			set { m_bItemMoveable = value; }
		}

		/// <summary>
		/// While false, the items are not laid out again; setting it to true lays them out once.
		/// </summary>
		[DefaultValue(true)]
		public bool AllowRelocateControls
		{
			get { return m_bAllowRelocateControls; }
			set
			{
				if (m_bAllowRelocateControls == value)
					return;
				m_bAllowRelocateControls = value;
				if (value)
					ResumeLayout(true);
				else
					SuspendLayout();
			}
		}

		[DefaultValue(ControlListBackgroundTypes.Object)]
		public ControlListBackgroundTypes BackgroundType
		{
			get { return m_eBackgroundType; }
			set
			{
				m_eBackgroundType = value;
				if (value == ControlListBackgroundTypes.Transparent)
					BackColor = Color.Transparent;
				Invalidate();
			}
		}

		/// <summary>
		/// The size of the corner arcs of the Rounded background (twice the radius).
		/// </summary>
		[DefaultValue(8)]
		public int RoundedValue
		{
			get { return m_iRoundedValue; }
			set
			{
				m_iRoundedValue = value;
				Invalidate();
			}
		}

		/// <summary>
		/// The selected item, or null.
		/// </summary>
		[Browsable(false)]
		public Control SelectedItem
		{
			get { return m_controlSelected; }
		}

		/// <summary>
		/// The display position (0 = top) of the selected item, or -1.
		/// </summary>
		[DefaultValue(-1)]
		public int SelectedIndex
		{
			get { return m_controlSelected == null ? -1 : DisplayIndex(m_controlSelected); }
			set
			{
				Control control = value >= 0 && value < Controls.Count ? Controls[Controls.Count - 1 - value] : null;
				if (control == m_controlSelected)
					return;
				if (m_controlSelected != null)
					m_controlSelected.BackColor = m_colorSelectedBack;
				m_controlSelected = control;
				if (control != null)
				{
					m_colorSelectedBack = control.BackColor;
					control.BackColor = OptiClientSchema.ColorSelectedItemBack;
				}
				if (ItemSelected != null)
					ItemSelected(this, new ControllistItemEventArgs(control));
			}
		}

		public bool MoveUpPossible
		{
			get { return m_bItemMoveable && m_controlSelected != null && DisplayIndex(m_controlSelected) > 0; }
		}

		public bool MoveDownPossible
		{
			get { return m_bItemMoveable && m_controlSelected != null && DisplayIndex(m_controlSelected) < Controls.Count - 1; }
		}

		private int DisplayIndex(Control control)
		{
			return Controls.Count - 1 - Controls.GetChildIndex(control);
		}

		/// <summary>
		/// Adds the item below the others.
		/// </summary>
		public void AddItem(Control control)
		{
			control.Dock = DockStyle.Top;
			Controls.Add(control);
			Controls.SetChildIndex(control, 0);
			HookClick(control);
			if (ItemAdded != null)
				ItemAdded(this, new ControllistItemEventArgs(control));
		}

		/// <summary>
		/// Removes the selected item.
		/// </summary>
		public void RemoveItem()
		{
			if (m_controlSelected != null)
				RemoveItem(m_controlSelected);
		}

		public void RemoveItem(Control control)
		{
			if (!Controls.Contains(control))
				return;
			if (control == m_controlSelected)
				SelectedIndex = -1;
			UnhookClick(control);
			Controls.Remove(control);
			if (ItemRemoved != null)
				ItemRemoved(this, new ControllistItemEventArgs(control));
		}

		/// <summary>
		/// Removes all items.
		/// </summary>
		public void Clear()
		{
			while (Controls.Count > 0)
				RemoveItem(Controls[0]);
		}

		/// <summary>
		/// Moves the selected item one place up.
		/// </summary>
		public void MoveUp()
		{
			if (MoveUpPossible)
				Move(Controls.GetChildIndex(m_controlSelected) + 1);
		}

		/// <summary>
		/// Moves the selected item one place down.
		/// </summary>
		public void MoveDown()
		{
			if (MoveDownPossible)
				Move(Controls.GetChildIndex(m_controlSelected) - 1);
		}

		private void Move(int iChildIndex)
		{
			Controls.SetChildIndex(m_controlSelected, iChildIndex);
			ScrollControlIntoView(m_controlSelected);
			if (ItemMoved != null)
				ItemMoved(this, new ControllistItemEventArgs(m_controlSelected));
		}

		private void HookClick(Control control)
		{
			control.MouseDown += new MouseEventHandler(Item_MouseDown);
			foreach (Control child in control.Controls)
				HookClick(child);
		}

		private void UnhookClick(Control control)
		{
			control.MouseDown -= new MouseEventHandler(Item_MouseDown);
			foreach (Control child in control.Controls)
				UnhookClick(child);
		}

		private void Item_MouseDown(object sender, MouseEventArgs e)
		{
			if (!m_bItemSelectable)
				return;
			// The click may come from a control inside the item.
			Control control = (Control)sender;
			while (control.Parent != this)
				control = control.Parent;
			SelectedIndex = DisplayIndex(control);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			switch (m_eBackgroundType)
			{
				case ControlListBackgroundTypes.Gradient:
					if (ClientRectangle.Height > 0 && ClientRectangle.Width > 0)
					{
						using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle,
							OptiClientSchema.BackColorGradientFirst, OptiClientSchema.BackColorGradientLast, LinearGradientMode.Vertical))
						{
							e.Graphics.FillRectangle(brush, ClientRectangle);
						}
					}
					break;
				case ControlListBackgroundTypes.Rounded:
					if (Parent != null)
						InvokePaintBackground(Parent, e);
					int d = Math.Max(1, Math.Min(m_iRoundedValue, Math.Min(Width, Height) - 1));
					using (GraphicsPath path = new GraphicsPath())
					using (SolidBrush brush = new SolidBrush(BackColor))
					{
						path.AddArc(0, 0, d, d, 180, 90);
						path.AddArc(Width - d - 1, 0, d, d, 270, 90);
						path.AddArc(Width - d - 1, Height - d - 1, d, d, 0, 90);
						path.AddArc(0, Height - d - 1, d, d, 90, 90);
						path.CloseFigure();
						e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
						e.Graphics.FillPath(brush, path);
					}
					break;
				default:
					base.OnPaintBackground(e);
					break;
			}
		}
	}
}
