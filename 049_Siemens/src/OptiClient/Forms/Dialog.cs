using System;
using System.Windows.Forms;

namespace Siemens.OptiClient.Forms
{
	/// <summary>
	/// Modal dialog of the client: fixed border, no minimize or maximize box, not in the task
	/// bar, centred on its owner.
	/// </summary>
	[Siemens.Runtime.LngText()]
	public class Dialog : Siemens.Windows.Forms.ExtendedForm
	{
		public Dialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>
		/// The button that applies the changes without closing the dialog, beside AcceptButton
		/// and CancelButton.
		/// </summary>
		public IButtonControl ApplyButton { get; set; }

		/// <summary>
		/// Closes the dialog with the given result.
		/// </summary>
		public void Close(DialogResult dialogResult)
		{
			DialogResult = dialogResult;
			Close();
		}
	}
}
