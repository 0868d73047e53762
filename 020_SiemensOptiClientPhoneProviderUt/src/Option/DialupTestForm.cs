/*
 * Shows a dialog that converts a typed phone number on every edit, first to international form and
 * then to the number actually dialed. Both conversions use the dialup parameters handed to the
 * constructor, which stores them unchecked. The close button is also the dialog's cancel button,
 * so Escape closes it too.
 */
using System;
using Siemens.OptiClient.PhoneProviderUtils.Param;
using Siemens.OptiClient.Forms;
using Button = Siemens.OptiClient.Forms.Button;
using Label = Siemens.OptiClient.Forms.Label;

namespace Siemens.OptiClient.PhoneProviderUtils.Option
{
	/// <summary>
	/// Testform for dialup 
	/// </summary>
	public class DialupTestForm : Dialog
	{
		#region Data members

		/// <summary>
		/// Dialup parameters
		/// </summary>
		private Param.Dialup m_paramDialup;

		#endregion

		#region Controls

		private Label labelInput;
		private Textbox textboxInternational;
		private Label labelInternational;
		private Textbox textboxLocal;
		private Label labelLocal;
		private Button buttonClose;
		private Textbox textboxInput;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public DialupTestForm(Param.Dialup paramDialup, int iHelpContextId)
		{
			InitializeComponent();

			HelpContextId = iHelpContextId;

			// Value checking is done at outside. Here we have not means to display a message box.

			// Save values
			m_paramDialup = paramDialup;
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelInput = new Siemens.OptiClient.Forms.Label();
			this.textboxInput = new Siemens.OptiClient.Forms.Textbox();
			this.textboxInternational = new Siemens.OptiClient.Forms.Textbox();
			this.labelInternational = new Siemens.OptiClient.Forms.Label();
			this.textboxLocal = new Siemens.OptiClient.Forms.Textbox();
			this.labelLocal = new Siemens.OptiClient.Forms.Label();
			this.buttonClose = new Siemens.OptiClient.Forms.Button();
			this.SuspendLayout();
			// 
			// label_Input
			// 
			this.labelInput.Location = new System.Drawing.Point(8, 8);
			this.labelInput.Name = "labelInput";
			this.labelInput.Size = new System.Drawing.Size(160, 20);
			this.labelInput.TabIndex = 0;
			this.labelInput.Text = "Zu wählende Rufnummer:";
			// 
			// Textbox_Input
			// 
			this.textboxInput.Location = new System.Drawing.Point(172, 8);
			this.textboxInput.Name = "textboxInput";
			this.textboxInput.Size = new System.Drawing.Size(160, 20);
			this.textboxInput.TabIndex = 1;
			this.textboxInput.TextChanged += new System.EventHandler(this.textboxInput_TextChanged);
			// 
			// textbox_International_
			// 
			this.textboxInternational.Location = new System.Drawing.Point(172, 40);
			this.textboxInternational.Name = "textboxInternational";
			this.textboxInternational.ReadOnly = true;
			this.textboxInternational.Size = new System.Drawing.Size(160, 20);
			this.textboxInternational.TabIndex = 3;
			// 
			// label_International
			// 
			this.labelInternational.Location = new System.Drawing.Point(8, 40);
			this.labelInternational.Name = "labelInternational";
			this.labelInternational.Size = new System.Drawing.Size(160, 20);
			this.labelInternational.TabIndex = 2;
			this.labelInternational.Text = "International konvertiert:";
			// 
			// textbox_Local
			// 
			this.textboxLocal.Location = new System.Drawing.Point(172, 72);
			this.textboxLocal.Name = "textboxLocal";
			this.textboxLocal.ReadOnly = true;
			this.textboxLocal.Size = new System.Drawing.Size(160, 20);
			this.textboxLocal.TabIndex = 5;
			// 
			// label_Local
			// 
			this.labelLocal.Location = new System.Drawing.Point(8, 72);
			this.labelLocal.Name = "labelLocal";
			this.labelLocal.Size = new System.Drawing.Size(160, 20);
			this.labelLocal.TabIndex = 4;
			this.labelLocal.Text = "Tatsächlich gewählt:";
			// 
			// button_Close
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.DragSize = new System.Drawing.Size(4, 4);
			this.buttonClose.Location = new System.Drawing.Point(252, 104);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(80, 24);
			this.buttonClose.TabIndex = 6;
			this.buttonClose.Text = "Schließen";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// DialupTestForm
			// 
			this.CancelButton = this.buttonClose;
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.textboxLocal);
			this.Controls.Add(this.labelLocal);
			this.Controls.Add(this.textboxInternational);
			this.Controls.Add(this.labelInternational);
			this.Controls.Add(this.textboxInput);
			this.Controls.Add(this.labelInput);
			this.Name = "DialupTestForm";
			this.Size = new System.Drawing.Size(344, 138);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Event handlers

		private void textboxInput_TextChanged(object sender, System.EventArgs e)
		{
			textboxInternational.Text = E164Convert.ToInternational(textboxInput.Text, m_paramDialup);
			// The local form is derived from the international result rather than the raw input,
			// so this box shows the outcome of the full round trip.
			textboxLocal.Text = E164Convert.ToLocal(textboxInternational.Text, m_paramDialup);
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		#endregion
	}
}
