/*
 * Option page that edits the notes.ini location and the password held in a
 * NotesDirectoryParameters object. The constructor copies the stored values into the controls. It
 * decodes the password with the DES scheme when UseStrongPassword is set, and as plain Base64
 * otherwise. Edits to the path and to the custom option go straight to the shared ConfigSession.
 * ApplyChanges writes the controls back, always saving the password with the DES scheme, and then
 * ends the session, which Dispose also does.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Serialization;
using Siemens.Runtime;
using Siemens.Windows.Forms;
using Siemens.OptiClient.Forms;
using Siemens.Diagnostics;
using Optionbox = Siemens.OptiClient.Forms.Optionbox;

namespace Siemens.OptiClient.NotesDirectory
{
	/// <summary>
	/// NotesIniOptionControl allows to select a custom notes.ini file
	/// </summary>
	public class NotesIniOptionControl : OptionControl
	{
		private Optionbox    radioButtonDefault;
		private Textbox      textBoxPath;
		private Siemens.OptiClient.Forms.Button buttonBrowse;
		private Container    components;
		private OpenFileDialog openFileDialog1;
		private Optionbox    radioButtonCustom;
		private Siemens.OptiClient.Forms.Label label1;
		private Siemens.OptiClient.Forms.Label label_pwd;
		private Textbox      textboxPwd;

		private NotesDirectoryParameters _notesDirectoryParameters = null;

		/// <summary>
		/// Called only through the public constructor, which needs the controls built before it
		/// fills them from the parameters.
		/// </summary>
		private NotesIniOptionControl() :
			base()
		{
			InitializeComponent();
		}

		public NotesIniOptionControl( NotesDirectoryParameters notesDirectoryParameters ) :
			this()
		{
			_notesDirectoryParameters = notesDirectoryParameters;
			textBoxPath.Text = _notesDirectoryParameters.NotesIniPath;
			// These come after the path text because assigning the path fires
			// textBoxPath_TextChanged, which checks the custom option and writes to ConfigSession.
			// These two lines then restore the stored choice.
			radioButtonDefault.Checked = !_notesDirectoryParameters.UseCustomNotesIniPath;
			radioButtonCustom.Checked = _notesDirectoryParameters.UseCustomNotesIniPath;

			if ( _notesDirectoryParameters.UseStrongPassword ) 
				textboxPwd.Text = LotusNotesPasswordEncryptor.DecryptLotusNotesPassword( _notesDirectoryParameters.Password );
			else 
				// for downward compatibility reasons:
				textboxPwd.Text = Siemens.Runtime.Convert.FromBase64( _notesDirectoryParameters.Password ); 
			Text = Lng.GetString( "NotesIniOptionControl", "Title", "Authentication" );
		}

		/// <summary>
		/// clean up the resources used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
				components.Dispose();

			// terminate this private session:
			ConfigSession.Instance.TerminateSession();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			radioButtonDefault = new Siemens.OptiClient.Forms.Optionbox();
			radioButtonCustom = new Siemens.OptiClient.Forms.Optionbox();
			textBoxPath = new Siemens.OptiClient.Forms.Textbox();
			buttonBrowse = new Siemens.OptiClient.Forms.Button();
			openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			label1 = new Siemens.OptiClient.Forms.Label();
			label_pwd = new Siemens.OptiClient.Forms.Label();
			textboxPwd = new Siemens.OptiClient.Forms.Textbox();
			this.SuspendLayout();
			// 
			// rbtnDefault
			// 
			this.radioButtonDefault.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.radioButtonDefault.Location = new System.Drawing.Point(8, 64);
			this.radioButtonDefault.Name = "rbtnDefault";
			this.radioButtonDefault.Size = new System.Drawing.Size(352, 16);
			this.radioButtonDefault.TabIndex = 1;
			this.radioButtonDefault.Text = "&Use default path";
			// 
			// rbtnCustom
			// 
			this.radioButtonCustom.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.radioButtonCustom.Location = new System.Drawing.Point(8, 89);
			this.radioButtonCustom.Name = "rbtnCustom";
			this.radioButtonCustom.Size = new System.Drawing.Size(344, 16);
			this.radioButtonCustom.TabIndex = 2;
			this.radioButtonCustom.Text = "Use user-specific path:";
			this.radioButtonCustom.CheckedChanged += new System.EventHandler(this.radioButtonCustom_CheckedChanged);
			// 
			// textBoxPath
			// 
			this.textBoxPath.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.textBoxPath.Location = new System.Drawing.Point(24, 111);
			this.textBoxPath.MaxLength = 256;
			this.textBoxPath.Name = "textBoxPath";
			this.textBoxPath.Size = new System.Drawing.Size(232, 20);
			this.textBoxPath.TabIndex = 3;
			this.textBoxPath.TextChanged += new System.EventHandler(this.textBoxPath_TextChanged);
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.buttonBrowse.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Normal;
			this.buttonBrowse.DragSize = new System.Drawing.Size(4, 4);
			this.buttonBrowse.Location = new System.Drawing.Point(264, 111);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(96, 24);
			this.buttonBrowse.TabIndex = 4;
			this.buttonBrowse.Text = "&Browse...";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "Notes Configuration File (notes.ini)|notes.ini|All files (*.*)|*.*\"";
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(352, 40);
			this.label1.TabIndex = 0;
			this.label1.Text = "Please specify the path to your \'notes.ini\' configuration file.";
			// 
			// label_pwd
			// 
			this.label_pwd.Location = new System.Drawing.Point(5, 167);
			this.label_pwd.Name = "label_pwd";
			this.label_pwd.Size = new System.Drawing.Size(355, 23);
			this.label_pwd.TabIndex = 5;
			this.label_pwd.Text = "Please enter your Lotus Notes password:";
			// 
			// textboxPwd
			// 
			this.textboxPwd.Location = new System.Drawing.Point(24, 193);
			this.textboxPwd.MaxLength = 120;
			this.textboxPwd.Name = "textboxPwd";
			this.textboxPwd.TabIndex = 6;
			this.textboxPwd.UseSystemPasswordChar = true;
			this.textboxPwd.Size = new System.Drawing.Size(232, 20);
			// 
			// NotesIniOptionControl
			// 
			this.Controls.Add(this.textboxPwd);
			this.Controls.Add(this.label_pwd);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonBrowse);
			this.Controls.Add(this.textBoxPath);
			this.Controls.Add(this.radioButtonCustom);
			this.Controls.Add(this.radioButtonDefault);
			this.Name = "NotesIniOptionControl";
			this.Text = "NotesIniOptionControl";
			this.HelpContextId = 79720;
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.FileName = textBoxPath.Text;

			if ( openFileDialog1.ShowDialog( this ) == DialogResult.OK )
			{
				textBoxPath.Text = openFileDialog1.FileName;
			}
		}

		private void radioButtonCustom_CheckedChanged(object sender, System.EventArgs e)
		{
			ConfigSession.Instance.UseCustomIni = radioButtonCustom.Checked;
		}

		private void textBoxPath_TextChanged(object sender, System.EventArgs e)
		{
			// Typing a path, or picking one through Browse, selects the custom option. The
			// resulting CheckedChanged event also sets UseCustomIni on the session.
			radioButtonCustom.Checked = true;
			ConfigSession.Instance.CustomIniPath = textBoxPath.Text;
		}

		public override void ApplyChanges()
		{
			_notesDirectoryParameters.NotesIniPath = textBoxPath.Text;
			_notesDirectoryParameters.UseCustomNotesIniPath = radioButtonCustom.Checked;
			// Every save uses the DES form, so a password read in the older Base64 form is
			// rewritten in the new one.
			_notesDirectoryParameters.UseStrongPassword = true;
			_notesDirectoryParameters.Password = LotusNotesPasswordEncryptor.EncryptLotusNotesPassword( textboxPwd.Text );

			base.ApplyChanges();

			ConfigSession.Instance.TerminateSession();
		}
	}
}
