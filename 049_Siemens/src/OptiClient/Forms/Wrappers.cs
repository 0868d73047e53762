using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Siemens.OptiClient.Forms
{
	/// <summary>
	/// GroupBox of the client.
	/// </summary>
	public class Frame : Siemens.Windows.Forms.Frame
	{
	}

	/// <summary>
	/// ListBox of the client.
	/// </summary>
	public class Listbox : Siemens.Windows.Forms.Listbox
	{
	}

	/// <summary>
	/// RadioButton of the client.
	/// </summary>
	public class Optionbox : Siemens.Windows.Forms.Optionbox
	{
	}

	/// <summary>
	/// CheckedListBox of the client.
	/// </summary>
	public class Checkedlistbox : Siemens.Windows.Forms.Checkedlistbox
	{
	}

	/// <summary>
	/// TreeView of the client.
	/// </summary>
	public class Treeview : TreeView
	{
	}

	/// <summary>
	/// CheckBox that carries a tooltip text.
	/// </summary>
	[Siemens.Runtime.LngText()]
	public class Checkbox : CheckBox
	{
		public event EventHandler ToolTipTextChanged;

		private string m_sToolTipText = "";

		[Description("Sets or gets the Text for a ToolTip")]
		[DefaultValue("")]
		public string ToolTipText
		{
			get { return m_sToolTipText; }
			set
			{
				m_sToolTipText = value;
				if (ToolTipTextChanged != null)
					ToolTipTextChanged(this, new EventArgs());
			}
		}
	}

	/// <summary>
	/// ComboBox that carries a tooltip text.
	/// </summary>
	public class Combobox : ComboBox
	{
		public event EventHandler ToolTipTextChanged;

		private string m_sToolTipText = "";

		[Description("Sets or gets the Text for a ToolTip")]
		[DefaultValue("")]
		public string ToolTipText
		{
			get { return m_sToolTipText; }
			set
			{
				m_sToolTipText = value;
				if (ToolTipTextChanged != null)
					ToolTipTextChanged(this, new EventArgs());
			}
		}
	}

	/// <summary>
	/// Label of the client that cuts a text too long for it with dots.
	/// </summary>
	public class LabelEx : Label
	{
		public LabelEx()
		{
			CompressType = Siemens.Windows.Forms.CompressTypes.CutDots;
		}
	}

	/// <summary>
	/// ToolTip of the client; Text is the title shown above the tip.
	/// </summary>
	public class Tooltip : ToolTip
	{
		public Tooltip()
		{
		}

		public Tooltip(IContainer container) : base(container)
		{
		}

		[DefaultValue("")]
		public string Text
		{
			get { return ToolTipTitle; }
			set { ToolTipTitle = value; }
		}
	}
}
