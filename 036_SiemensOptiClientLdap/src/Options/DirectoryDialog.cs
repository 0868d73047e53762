/*
 * Edits one Directory in a modal form. The constructor copies the Directory's fields into text
 * boxes. OK checks that description, server and port are filled, writes every field back into the
 * same object and closes with OK. The password is kept Base64-encoded in the Directory and shown
 * decoded. The Extended button opens a column configuration dialog on the same Directory. Its
 * column properties are copied back only when OK follows. Two subclasses set the caption and help
 * id, and the change variant locks the Id.
 */
namespace Siemens.OptiClient.Ldap.Options {

  using System;
  using System.Windows.Forms;
  using System.ComponentModel;
  using System.Drawing;
  using Siemens.OptiClient.Forms;
  using Siemens.OptiClient.Ldap.Param;
  using Siemens.Runtime;
  using Siemens.Windows.Forms;
  using Button = Siemens.OptiClient.Forms.Button;
  using Label = Siemens.OptiClient.Forms.Label;
  using Textbox = Siemens.OptiClient.Forms.Textbox;
  using Checkbox = Siemens.OptiClient.Forms.Checkbox;
  using Dialog = Siemens.OptiClient.Forms.Dialog;
  using MessageBox = Siemens.OptiClient.Forms.MessageBox;
  using String = System.String;
  

  public class DirectoryDialog : Dialog {
  
    // language

    static private readonly string l_sMsgboxMissingInput = Siemens.Runtime.Lng.GetString("DirectoryOptionControl","ErrorMissingInput","Please fill the textbox at '{0}'.");
    
    // dialog captions
    protected static readonly string m_lCaptionDirectoryAdd = Siemens.Runtime.Lng.GetString("DirectoryAddDialog","DialogCaption","Verzeichnis hinzufügen");
    /// <summary>
    /// Captions chosen by the two subclasses, with German defaults when no translation is found.
    /// </summary>
    protected static readonly string m_lCaptionDirectoryChg = Siemens.Runtime.Lng.GetString("DirectoryChgDialog","DialogCaption","Verzeichnis ändern");

    /// <summary>
    /// The Directory being edited; this dialog writes to it only in buttonOk_Click.
    /// </summary>
    private Directory m_param;

    /// <summary>
    /// Null until Extended is clicked. Each click replaces it, so only the last column dialog's
    /// ColumnProperties are written back on OK.
    /// </summary>
    DirectoryColumnConfig ColumnConfig;

    // GUI fields
    private System.ComponentModel.IContainer components;
    internal Button buttonExtended;
    internal Button buttonCancel;
    internal Button buttonOk;
    private Textbox textboxPrefix;
    private Label labelPrefix;
    private Label labelPort;
    private Textbox textboxPort;
    private Checkbox checkboxSsl;
    private Label labelSearchBase;
    private TextBox textboxSearchBase;
    private Label labelText;
    private Textbox textboxText;
    private Textbox textboxPassword;
    private Textbox textboxUser;
    private Textbox textboxServer;
    private Label labelPassword;
    private Label labelUser;
    private Label labelServer;
    internal Textbox textboxId;
    internal Label labelId;

    public DirectoryDialog(Directory param) {

      InitializeComponent();

      // store values
      m_param = param;

      // fill dialog
      textboxId.Text = m_param.Id;
      textboxText.Text = m_param.Text;
      textboxServer.Text = m_param.Server;
      textboxPort.Text = m_param.Port.ToString();
      textboxSearchBase.Text = m_param.Searchbase;
      textboxPrefix.Text = m_param.Prefix;
      textboxUser.Text = m_param.User;
      // The password is stored encoded and decoded here for editing; buttonOk_Click encodes it
      // again before storing.
      textboxPassword.Text = Siemens.Runtime.Convert.FromBase64(m_param.Password);
    }

    // GUI events
    private void buttonCancel_Click(object sender, System.EventArgs e) {
      Close();
    }

    /// <summary>
    /// Returns true when the box has text. Otherwise it names the field by its label, trimmed and
    /// without a trailing colon, so "Server:" becomes "Server". It then shows the missing-input
    /// message, focuses the box and returns false.
    /// </summary>
    private bool CheckTextbox(Textbox txtBox, String sLabelText)
    {
      if(string.IsNullOrEmpty(txtBox.Text))
      {
        string sPosname = sLabelText.Trim();
        if(sPosname.EndsWith(":")) 
           sPosname = sPosname.Remove(sPosname.Length-1);

        string sMsg = string.Format(Siemens.OptiClient.Ldap.Options.DirectoryDialog.l_sMsgboxMissingInput,sPosname);
        MessageBox.Show(sMsg,MessageBoxButtons.OK,MessageBoxIcon.Stop);
        // A failure to focus is ignored, so the method still returns false.
        try 
        {
          txtBox.Focus();          
        }
        catch
        { }
        return false;
      }
      return true;
    }

    private void buttonOk_Click(object sender, System.EventArgs e) {
      // The checks stop at the first empty field, so each click shows at most one message. Id,
      // search base, prefix, user and password may stay empty.
      if(!CheckTextbox(textboxText,labelText.Text))
        return;
      if(!CheckTextbox(textboxServer,labelServer.Text))
        return;
      if(!CheckTextbox(textboxPort,labelPort.Text))
        return;

      // update values
      m_param.Id = textboxId.Text;
      m_param.Text = textboxText.Text;
      m_param.Server = textboxServer.Text;
      // The designer limits port text to at most five digits, so values up to 99999 arrive here;
      // 389 is the standard LDAP port and is passed as the fallback.
      m_param.Port = Siemens.Runtime.Convert.ToInt(textboxPort.Text,389);
      m_param.Searchbase = textboxSearchBase.Text;
      m_param.Prefix = textboxPrefix.Text;
      m_param.User = textboxUser.Text;
      m_param.Password = Siemens.Runtime.Convert.ToBase64(textboxPassword.Text);

      // ColumnConfig into m_param schreiben
      if (ColumnConfig != null) m_param.Columns = ColumnConfig.ColumnProperties;

      // Returning OK is what makes DirectoriesOptionControl add or refresh the entry.
      Close(DialogResult.OK);

    }

    private void buttonExtended_Click(object sender, System.EventArgs e) {
      ColumnConfig = new DirectoryColumnConfig(m_param);
      ColumnConfig.ShowDialog();
      ColumnConfig.Dispose();
    }

    #region GUI
    /// <summary>
    /// Bereinigen der verwendeten Ressourcen.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Vom Windows Form-Designer generierter Code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent() {
      this.textboxPrefix = new Siemens.OptiClient.Forms.Textbox();
      this.labelPrefix = new Siemens.OptiClient.Forms.Label();
      this.labelPort = new Siemens.OptiClient.Forms.Label();
      this.textboxPort = new Siemens.OptiClient.Forms.Textbox();
      this.checkboxSsl = new Siemens.OptiClient.Forms.Checkbox();
      this.labelSearchBase = new Siemens.OptiClient.Forms.Label();
      this.textboxSearchBase = new System.Windows.Forms.TextBox();
      this.buttonExtended = new Siemens.OptiClient.Forms.Button();
      this.labelText = new Siemens.OptiClient.Forms.Label();
      this.textboxText = new Siemens.OptiClient.Forms.Textbox();
      this.buttonCancel = new Siemens.OptiClient.Forms.Button();
      this.buttonOk = new Siemens.OptiClient.Forms.Button();
      this.textboxPassword = new Siemens.OptiClient.Forms.Textbox();
      this.textboxUser = new Siemens.OptiClient.Forms.Textbox();
      this.textboxServer = new Siemens.OptiClient.Forms.Textbox();
      this.labelPassword = new Siemens.OptiClient.Forms.Label();
      this.labelUser = new Siemens.OptiClient.Forms.Label();
      this.labelServer = new Siemens.OptiClient.Forms.Label();
      this.labelId = new Siemens.OptiClient.Forms.Label();
      this.textboxId = new Siemens.OptiClient.Forms.Textbox();
      this.SuspendLayout();
      // 
      // textboxPrefix
      // 
      this.textboxPrefix.Location = new System.Drawing.Point(128, 185);
      this.textboxPrefix.MaxLength = 10;
      this.textboxPrefix.Name = "textboxPrefix";
      this.textboxPrefix.Size = new System.Drawing.Size(168, 20);
      this.textboxPrefix.TabIndex = 11;
      // 
      // labelPrefix
      // 
      this.labelPrefix.Location = new System.Drawing.Point(8, 180);
      this.labelPrefix.Name = "labelPrefix";
      this.labelPrefix.Size = new System.Drawing.Size(114, 28);
      this.labelPrefix.TabIndex = 10;
      this.labelPrefix.Text = "Rufnummernpräfix:";
      // 
      // labelPort
      // 
      this.labelPort.Location = new System.Drawing.Point(8, 116);
      this.labelPort.Name = "labelPort";
      this.labelPort.Size = new System.Drawing.Size(114, 28);
      this.labelPort.TabIndex = 6;
      this.labelPort.Text = "Port:";
      // 
      // textboxPort
      // 
      this.textboxPort.CharacterRestriction = Siemens.Windows.Forms.CharacterRestrictions.OnlyNumbers;
      this.textboxPort.Location = new System.Drawing.Point(128, 121);
      this.textboxPort.MaxLength = 5;
      this.textboxPort.Name = "textboxPort";
      this.textboxPort.Size = new System.Drawing.Size(168, 20);
      this.textboxPort.TabIndex = 7;
      // 
      // checkboxSsl
      // 
      this.checkboxSsl.Location = new System.Drawing.Point(128, 284);
      this.checkboxSsl.Name = "checkboxSsl";
      this.checkboxSsl.Size = new System.Drawing.Size(168, 16);
      this.checkboxSsl.TabIndex = 16;
      this.checkboxSsl.Text = "SSL";
      this.checkboxSsl.UseVisualStyleBackColor = false;
      this.checkboxSsl.Visible = false;
      // 
      // labelSearchBase
      // 
      this.labelSearchBase.Location = new System.Drawing.Point(8, 148);
      this.labelSearchBase.Name = "labelSearchBase";
      this.labelSearchBase.Size = new System.Drawing.Size(114, 28);
      this.labelSearchBase.TabIndex = 8;
      this.labelSearchBase.Text = "Suchbasis:";
      // 
      // textboxSearchBase
      // 
      this.textboxSearchBase.Location = new System.Drawing.Point(128, 153);
      this.textboxSearchBase.MaxLength = 60;
      this.textboxSearchBase.Name = "textboxSearchBase";
      this.textboxSearchBase.Size = new System.Drawing.Size(168, 20);
      this.textboxSearchBase.TabIndex = 9;
      // 
      // buttonExtended
      // 
      this.buttonExtended.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.WinFlat;
      this.buttonExtended.DragSize = new System.Drawing.Size(4, 4);
      this.buttonExtended.DropDownArrowColor = System.Drawing.Color.Black;
      this.buttonExtended.Location = new System.Drawing.Point(32, 314);
      this.buttonExtended.Name = "buttonExtended";
      this.buttonExtended.Size = new System.Drawing.Size(80, 24);
      this.buttonExtended.TabIndex = 17;
      this.buttonExtended.Text = "Erweitert";
      this.buttonExtended.Click += new System.EventHandler(this.buttonExtended_Click);
      // 
      // labelText
      // 
      this.labelText.Location = new System.Drawing.Point(8, 52);
      this.labelText.Name = "labelText";
      this.labelText.Size = new System.Drawing.Size(114, 28);
      this.labelText.TabIndex = 2;
      this.labelText.Text = "Beschreibung:";
      // 
      // textboxText
      // 
      this.textboxText.Location = new System.Drawing.Point(128, 57);
      this.textboxText.MaxLength = 20;
      this.textboxText.Name = "textboxText";
      this.textboxText.Size = new System.Drawing.Size(168, 20);
      this.textboxText.TabIndex = 3;
      // 
      // buttonCancel
      // 
      this.buttonCancel.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.WinFlat;
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.DragSize = new System.Drawing.Size(4, 4);
      this.buttonCancel.DropDownArrowColor = System.Drawing.Color.Black;
      this.buttonCancel.Location = new System.Drawing.Point(216, 314);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(80, 24);
      this.buttonCancel.TabIndex = 19;
      this.buttonCancel.Text = "Abbrechen";
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // buttonOk
      // 
      this.buttonOk.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.WinFlat;
      this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOk.DragSize = new System.Drawing.Size(4, 4);
      this.buttonOk.DropDownArrowColor = System.Drawing.Color.Black;
      this.buttonOk.Location = new System.Drawing.Point(128, 314);
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.Size = new System.Drawing.Size(80, 24);
      this.buttonOk.TabIndex = 18;
      this.buttonOk.Text = "OK";
      this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
      // 
      // textboxPassword
      // 
      this.textboxPassword.Location = new System.Drawing.Point(128, 249);
      this.textboxPassword.MaxLength = 40;
      this.textboxPassword.Name = "textboxPassword";
      this.textboxPassword.PasswordChar = '*';
      this.textboxPassword.Size = new System.Drawing.Size(168, 20);
      this.textboxPassword.TabIndex = 15;
      // 
      // textboxUser
      // 
      this.textboxUser.Location = new System.Drawing.Point(128, 217);
      this.textboxUser.MaxLength = 90;
      this.textboxUser.Name = "textboxUser";
      this.textboxUser.Size = new System.Drawing.Size(168, 20);
      this.textboxUser.TabIndex = 13;
      // 
      // textboxServer
      // 
      this.textboxServer.CharacterRestriction = ((Siemens.Windows.Forms.CharacterRestrictions)((Siemens.Windows.Forms.CharacterRestrictions.OnlyLetters | Siemens.Windows.Forms.CharacterRestrictions.OnlyCharacters)));
      this.textboxServer.CharacterRestrictionAlsoAllowed = "%";
      this.textboxServer.Location = new System.Drawing.Point(128, 89);
      this.textboxServer.MaxLength = 255;
      this.textboxServer.Name = "textboxServer";
      this.textboxServer.Size = new System.Drawing.Size(168, 20);
      this.textboxServer.TabIndex = 5;
      // 
      // labelPassword
      // 
      this.labelPassword.Location = new System.Drawing.Point(8, 244);
      this.labelPassword.Name = "labelPassword";
      this.labelPassword.Size = new System.Drawing.Size(114, 28);
      this.labelPassword.TabIndex = 14;
      this.labelPassword.Text = "Kennwort:";
      // 
      // labelUser
      // 
      this.labelUser.Location = new System.Drawing.Point(8, 212);
      this.labelUser.Name = "labelUser";
      this.labelUser.Size = new System.Drawing.Size(114, 28);
      this.labelUser.TabIndex = 12;
      this.labelUser.Text = "Kennung:";
      // 
      // labelServer
      // 
      this.labelServer.Location = new System.Drawing.Point(8, 84);
      this.labelServer.Name = "labelServer";
      this.labelServer.Size = new System.Drawing.Size(114, 28);
      this.labelServer.TabIndex = 4;
      this.labelServer.Text = "Server:";
      // 
      // labelId
      // 
      this.labelId.Location = new System.Drawing.Point(8, 20);
      this.labelId.Name = "labelId";
      this.labelId.Size = new System.Drawing.Size(114, 28);
      this.labelId.TabIndex = 0;
      this.labelId.Text = "Id:";
      // 
      // textboxId
      // 
      this.textboxId.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
      this.textboxId.CharacterRestriction = ((Siemens.Windows.Forms.CharacterRestrictions)((Siemens.Windows.Forms.CharacterRestrictions.OnlyNumbers | Siemens.Windows.Forms.CharacterRestrictions.OnlyLetters)));
      this.textboxId.Location = new System.Drawing.Point(128, 25);
      this.textboxId.MaxLength = 50;
      this.textboxId.Name = "textboxId";
      this.textboxId.Size = new System.Drawing.Size(168, 20);
      this.textboxId.TabIndex = 1;
      // 
      // DirectoryDialog
      // 
      this.AcceptButton = this.buttonOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.Controls.Add(this.labelId);
      this.Controls.Add(this.textboxId);
      this.Controls.Add(this.textboxPrefix);
      this.Controls.Add(this.labelPrefix);
      this.Controls.Add(this.labelPort);
      this.Controls.Add(this.textboxPort);
      this.Controls.Add(this.checkboxSsl);
      this.Controls.Add(this.labelSearchBase);
      this.Controls.Add(this.textboxSearchBase);
      this.Controls.Add(this.buttonExtended);
      this.Controls.Add(this.labelText);
      this.Controls.Add(this.textboxText);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonOk);
      this.Controls.Add(this.textboxPassword);
      this.Controls.Add(this.textboxUser);
      this.Controls.Add(this.textboxServer);
      this.Controls.Add(this.labelPassword);
      this.Controls.Add(this.labelUser);
      this.Controls.Add(this.labelServer);
      this.Name = "DirectoryDialog";
      this.Size = new System.Drawing.Size(306, 343);
      this.ResumeLayout(false);
      this.PerformLayout();

    }



    #endregion
    #endregion
  }

  //--------------------------------------------------------
  // derived dialogs
  //--------------------------------------------------------

  public class DirectoryAddDialog : DirectoryDialog {
    public DirectoryAddDialog(Directory directory)  : base(directory) {      
      // The Id stays editable so a new directory can be given one.
      this.Text = m_lCaptionDirectoryAdd;
      this.HelpContextId = 76110;
    }
  }

  public class DirectoryChgDialog : DirectoryDialog {
    public DirectoryChgDialog(Directory directory)  : base(directory) {      
      this.Text = m_lCaptionDirectoryChg;
      this.HelpContextId = 76120;
      // Locking the Id keeps an existing directory's Id; buttonOk_Click still writes back the
      // unchanged text.
      labelId.Enabled = false;
      textboxId.Enabled = false;
    }
  }
}
