using System;
using System.ComponentModel;
using System.Drawing;

namespace Siemens.OptiClient.Forms
{
	/// <summary>
	/// Textbox that shows a hint (InfoText, in InfoColor) while it is empty and has no focus.
	/// While the hint shows, Text is empty.
	/// </summary>
	public class InfoTextbox : Textbox
	{
		private string m_sInfoText = "";
		private Color m_colorInfo = Color.Gray;
		private Color m_colorText = SystemColors.WindowText;
		private bool m_bInfoShown;

		[DefaultValue("")]
		public string InfoText
		{
			get { return m_sInfoText; }
			set
			{
				HideInfo();
				m_sInfoText = value == null ? "" : value;
				ShowInfo();
			}
		}

		[DefaultValue(typeof(Color), "Gray")]
		public Color InfoColor
		{
			get { return m_colorInfo; }
			set
			{
				m_colorInfo = value;
				if (m_bInfoShown)
					base.ForeColor = value;
			}
		}

		/// <summary>
		/// The colour of the text the user enters.
		/// </summary>
		public Color TextColor
		{
			get { return m_colorText; }
			set
			{
				m_colorText = value;
				if (!m_bInfoShown)
					base.ForeColor = value;
			}
		}

		public override string Text
		{
			get { return m_bInfoShown ? "" : base.Text; }
			set
			{
				HideInfo();
				base.Text = value;
				ShowInfo();
			}
		}

		protected override void OnEnter(EventArgs e)
		{
			HideInfo();
			base.OnEnter(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			ShowInfo();
		}

		private void ShowInfo()
		{
			if (m_bInfoShown || Focused || base.Text.Length > 0 || m_sInfoText.Length == 0)
				return;
			m_bInfoShown = true;
			base.ForeColor = m_colorInfo;
			base.Text = m_sInfoText;
		}

		private void HideInfo()
		{
			if (!m_bInfoShown)
				return;
			m_bInfoShown = false;
			base.Text = "";
			base.ForeColor = m_colorText;
		}
	}
}
