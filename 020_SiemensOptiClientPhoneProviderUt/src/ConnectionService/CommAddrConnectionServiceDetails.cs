/*
 * Edits a single communication address in a dialog whose fields and validation come from the base
 * class. When OK is pressed, a valid entry is passed on to the base. An invalid entry keeps the
 * dialog open. In "tel" format, double-clicking the address box also opens the canonical-number
 * dialog.
 */
using System;
using System.Windows.Forms;
using Siemens.OptiClient.Forms;

namespace Siemens.OptiClient.PhoneProviderUtils.ConnectionService
{
    public class CommAddrConnectionServiceDetails : Siemens.OptiClient.Base.CommAddrConnectionServiceDetailsDialog
    {
        public CommAddrConnectionServiceDetails(ListViewItem listviewitem, string sValidValueRegExpr, string sMsg, string sCaption, string sFormat) :
            base(listviewitem, sValidValueRegExpr, sMsg, sCaption, sFormat)
        {
			textboxAddress.DoubleClick += new System.EventHandler(textboxAddress_DoubleClick);
        }

		/// <summary>
		/// Returns the canonical number only if the canonical dialog ends with OK. Otherwise it
		/// returns sNumber unchanged, so cancelling leaves the text box as it was.
		/// </summary>
		private string SetCanonicalDetails(string sNumber)
		{
			CommAddrCanonicalDetails details = new CommAddrCanonicalDetails(sNumber, ValidValueRegExp, FailureMessage, this.Text);

			details.ShowDialog(this);

			if (details.DialogResult == DialogResult.OK)
			{
				return details.CanonicalNumber;
			}
			else
			{
				return sNumber;
			}
		}

		protected override void OnButtonOK()
		{
			// base.OnButtonOK is skipped for invalid text, so the dialog stays open. A number
			// rewritten in "tel" mode is only checked on the next OK press.
			if ( IsValidValue( textboxAddress.Text ) )
			{
				base.OnButtonOK();
			}
			else
			{
				if (Format == "tel")
				{
					textboxAddress.Text = SetCanonicalDetails(textboxAddress.Text);
				}
				else
				{
					Siemens.OptiClient.Forms.MessageBox.Show( FailureMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				}
				textboxAddress.Focus();
			}
		}


		private void textboxAddress_DoubleClick(object sender, System.EventArgs e)
		{
			if (Format == "tel")
			{
				textboxAddress.Text = SetCanonicalDetails(textboxAddress.Text);
			}
		}
    }
}
