/*
 * Builds a modal dialog that asks for one string and hands it back through a ref parameter. The
 * static Show overloads create the private dialog and run it modally. They copy the text box's
 * Text back into sValue only when the result is OK, and dispose the dialog through using. Inside,
 * the minimum length is stored before the text box gets its text, so that the TextChanged handler
 * can enable or disable OK from the start. Checking which characters may be typed is left to the
 * Textbox.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Runtime;
using Siemens.Windows.Forms;

namespace Siemens.OptiClient.Forms
{
	/// <summary>
	/// Dialog that asks for one value. OK is enabled once the value has the minimum length; the
	/// input field takes only the characters the restriction allows.
	/// </summary>
	public sealed class Inputbox : Dialog
	{
		private Label labelPrompt = new Label();
		private Textbox textboxValue = new Textbox();
		private Button buttonOk = new Button();
		private Button buttonCancel = new Button();
		/// <summary>
		/// Minimum text length for OK to be enabled; a value of 0 or less keeps OK enabled even for
		/// an empty text.
		/// </summary>
		private int m_iMinLength;

		private Inputbox(string sCaption, string sPrompt, string sValue, int iMinLength, int iMaxLength, CharacterCasing eCharacterCasing,
			CharacterRestrictions eCharacterRestriction, string sAlsoAllowed, string sAlsoRestricted, char cPasswordChar)
		{
			// Must be set before Text is assigned below, because that assignment can raise
			// TextChanged, whose handler reads this field.
			m_iMinLength = iMinLength;

			labelPrompt.Location = new Point(8, 8);
			labelPrompt.Size = new Size(284, 20);
			labelPrompt.Text = sPrompt;

			textboxValue.Location = new Point(8, 32);
			textboxValue.Size = new Size(284, 20);
			// A maximum of 0 or less leaves the text box's own MaxLength as it is.
			if (iMaxLength > 0)
				textboxValue.MaxLength = iMaxLength;
			textboxValue.CharacterCasing = eCharacterCasing;
			textboxValue.CharacterRestriction = eCharacterRestriction;
			textboxValue.CharacterRestrictionAlsoAllowed = sAlsoAllowed;
			textboxValue.CharacterRestrictionAlsoRestricted = sAlsoRestricted;
			// '\0' stands for no masking, so PasswordChar is set only for other characters.
			if (cPasswordChar != '\0')
				textboxValue.PasswordChar = cPasswordChar;
			textboxValue.TextChanged += new EventHandler(textboxValue_TextChanged);
			// Null starts the box empty; with iMinLength 3 and sValue "ab", OK starts disabled.
			textboxValue.Text = sValue == null ? "" : sValue;

			buttonOk.BackgroundType = ButtonBackgroundTypes.Normal;
			buttonOk.Click += new EventHandler(buttonOk_Click);
			buttonOk.Location = new Point(132, 62);
			buttonOk.Size = new Size(76, 24);
			buttonOk.Text = Lng.GetString("Siemens.OptiClient", "Forms", "buttonOK.Text", "OK");

			buttonCancel.BackgroundType = ButtonBackgroundTypes.Normal;
			buttonCancel.Click += new EventHandler(buttonCancel_Click);
			buttonCancel.Location = new Point(216, 62);
			buttonCancel.Size = new Size(76, 24);
			buttonCancel.Text = Lng.GetString("Siemens.OptiClient", "Forms", "buttonCancel.Text", "Abbrechen");

			Text = sCaption;
			ClientSize = new Size(300, 94);
			Controls.AddRange(new Control[] { labelPrompt, textboxValue, buttonOk, buttonCancel });
			AcceptButton = buttonOk;
			CancelButton = buttonCancel;
			// Runs the enable check once directly, because assigning a Text equal to the current
			// one, such as an empty start value, raises no TextChanged and would leave OK enabled
			// by default.
			textboxValue_TextChanged(null, EventArgs.Empty);
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			// Enter reaches the accept button also while it is disabled.
			if (buttonOk.Enabled)
				Close(DialogResult.OK);
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			Close(DialogResult.Cancel);
		}

		private void textboxValue_TextChanged(object sender, EventArgs e)
		{
			// Counts characters only; with a minimum of 4, the text "123" keeps OK disabled and
			// "1234" enables it.
			buttonOk.Enabled = textboxValue.Text.Length >= m_iMinLength;
		}

		public static DialogResult Show(IWin32Window owner, string sCaption, string sPrompt, ref string sValue, int iMinLength, int iMaxLength,
			CharacterCasing eCharacterCasing, CharacterRestrictions eCharacterRestriction, string sAlsoAllowed, string sAlsoRestricted)
		{
			// Passes '\0' as the password character, so this overload never masks the input.
			return Show(owner, sCaption, sPrompt, ref sValue, iMinLength, iMaxLength, eCharacterCasing, eCharacterRestriction,
				sAlsoAllowed, sAlsoRestricted, '\0');
		}

		/// <summary>
		/// Shows the dialog; on OK sValue holds the entered value. A password character other than
		/// '\0' hides the input.
		/// </summary>
		public static DialogResult Show(IWin32Window owner, string sCaption, string sPrompt, ref string sValue, int iMinLength, int iMaxLength,
			CharacterCasing eCharacterCasing, CharacterRestrictions eCharacterRestriction, string sAlsoAllowed, string sAlsoRestricted, char cPasswordChar)
		{
			using (Inputbox inputbox = new Inputbox(sCaption, sPrompt, sValue, iMinLength, iMaxLength, eCharacterCasing,
				eCharacterRestriction, sAlsoAllowed, sAlsoRestricted, cPasswordChar))
			{
				// Without an owner the dialog is shown unowned; otherwise it is modal to the given
				// window.
				DialogResult result = owner == null ? inputbox.ShowDialog() : inputbox.ShowDialog(owner);
				// Cancel or any other result leaves sValue exactly as the caller passed it in.
				if (result == DialogResult.OK)
					sValue = inputbox.textboxValue.Text;
				return result;
			}
		}
	}
}
