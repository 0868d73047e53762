namespace Siemens.OptiClient.WorkgroupUtils.Toolbar
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;

	using Siemens.OptiClient.Forms;
	using Siemens.Runtime;

	/// <summary>
	/// Asks for a number or name to call from; offers the targets confirmed before.
	/// </summary>
	internal class NameOrNumberTargetDialog : Dialog
	{
		private static string l_sTarget = Lng.GetString("NameOrNumberTargetDialog", "labelTarget.Text", "Name or number:");

		/// <summary>
		/// Targets confirmed with UpdateLastDialNumberList, the latest first.
		/// </summary>
		private static List<string> s_listLastTargets = new List<string>();

		private System.Windows.Forms.ComboBox comboboxTarget = new System.Windows.Forms.ComboBox();
		private System.Windows.Forms.Button buttonOk = new System.Windows.Forms.Button();
		private System.Windows.Forms.Button buttonCancel = new System.Windows.Forms.Button();

		internal NameOrNumberTargetDialog()
		{
			System.Windows.Forms.Label labelTarget = new System.Windows.Forms.Label();
			labelTarget.Text = l_sTarget;
			labelTarget.SetBounds(8, 12, 260, 16);
			comboboxTarget.SetBounds(8, 32, 260, 21);
			comboboxTarget.Items.AddRange(s_listLastTargets.ToArray());
			buttonOk.Text = Lng.GetString("NameOrNumberTargetDialog", "buttonOk.Text", "OK");
			buttonOk.SetBounds(112, 64, 75, 24);
			buttonOk.DialogResult = DialogResult.OK;
			buttonCancel.Text = Lng.GetString("NameOrNumberTargetDialog", "buttonCancel.Text", "Cancel");
			buttonCancel.SetBounds(193, 64, 75, 24);
			buttonCancel.DialogResult = DialogResult.Cancel;
			ClientSize = new System.Drawing.Size(276, 96);
			Controls.AddRange(new Control[] { labelTarget, comboboxTarget, buttonOk, buttonCancel });
			AcceptButton = buttonOk;
			CancelButton = buttonCancel;
		}

		/// <summary>
		/// The target as typed, without surrounding blanks.
		/// </summary>
		internal string DialableTarget
		{
			get { return comboboxTarget.Text.Trim(); }
		}

		/// <summary>
		/// Puts the current target first in the list the next dialog offers.
		/// </summary>
		internal void UpdateLastDialNumberList()
		{
			s_listLastTargets.Remove(DialableTarget);
			s_listLastTargets.Insert(0, DialableTarget);
		}
	}
}
