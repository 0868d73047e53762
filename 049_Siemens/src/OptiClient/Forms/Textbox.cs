using System;
using System.ComponentModel;
using System.Windows.Forms;
using Siemens.Windows.Forms;

namespace Siemens.OptiClient.Forms
{
	/// <summary>
	/// TextBox that accepts only the characters its restriction allows: the classes of
	/// CharacterRestriction, plus the characters of CharacterRestrictionAlsoAllowed, minus those of
	/// CharacterRestrictionAlsoRestricted. Control keys such as backspace always pass.
	/// </summary>
	[Siemens.Runtime.LngText()]
	public class Textbox : TextBox
	{
		public event EventHandler ToolTipTextChanged;

		private string m_sToolTipText = "";
		private CharacterRestrictions m_eCharacterRestriction = CharacterRestrictions.None;
		private string m_sAlsoAllowed = "";
		private string m_sAlsoRestricted = "";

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

		[DefaultValue(CharacterRestrictions.None)]
		public CharacterRestrictions CharacterRestriction
		{
			get { return m_eCharacterRestriction; }
			set { m_eCharacterRestriction = value; }
		}

		/// <summary>
		/// Characters accepted beyond the classes of CharacterRestriction.
		/// </summary>
		[DefaultValue("")]
		public string CharacterRestrictionAlsoAllowed
		{
			get { return m_sAlsoAllowed; }
			set { m_sAlsoAllowed = value == null ? "" : value; }
		}

		/// <summary>
		/// Characters refused even when CharacterRestriction allows them.
		/// </summary>
		[DefaultValue("")]
		public string CharacterRestrictionAlsoRestricted
		{
			get { return m_sAlsoRestricted; }
			set { m_sAlsoRestricted = value == null ? "" : value; }
		}

		/// <summary>
		/// Whether the restriction accepts the character.
		/// </summary>
		private bool IsAllowed(char c)
		{
			if (m_sAlsoRestricted.IndexOf(c) >= 0)
				return false;
			if (m_eCharacterRestriction == CharacterRestrictions.None || m_sAlsoAllowed.IndexOf(c) >= 0)
				return true;
			return ((m_eCharacterRestriction & CharacterRestrictions.OnlyNumbers) != 0 && c >= '0' && c <= '9')
				|| ((m_eCharacterRestriction & CharacterRestrictions.OnlyLetters) != 0 && char.IsLetter(c))
				|| ((m_eCharacterRestriction & CharacterRestrictions.OnlyCharacters) != 0 && !char.IsControl(c));
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar) && !IsAllowed(e.KeyChar))
				e.Handled = true;
			base.OnKeyPress(e);
		}
	}
}
