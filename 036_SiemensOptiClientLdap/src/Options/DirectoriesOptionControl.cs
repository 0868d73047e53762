/*
 * Shows the Directory entries of an LdapParameters object in a sorted list box and keeps that list
 * box and m_param.Directories in step. The constructor copies the existing entries in once. After
 * that, Add and Delete change both the list box and the parameter list, and Change edits the
 * selected Directory in place through a dialog. The Change and Delete buttons are enabled only
 * while an item is selected.
 */
namespace Siemens.OptiClient.Ldap.Options {

  // using
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

  using Siemens.Collections.Generic;
  using Siemens.OptiClient.Forms;
  using Siemens.OptiClient.Ldap.Param;
  using Siemens.OptiClient.Serialization;
  using Button = Siemens.OptiClient.Forms.Button;
  using Label = Siemens.OptiClient.Forms.Label;
  using OptionControl = Siemens.OptiClient.Serialization.OptionControl;
  

  public class DirectoriesOptionControl : OptionControl {

    /// <summary>
    /// The object passed in by the caller, not a copy. The handlers add to and remove from its
    /// Directories list directly, so edits change that object.
    /// </summary>
    private LdapParameters m_param;

    #region GUI
    private System.ComponentModel.IContainer components;
    internal Label labelDirectories;
    internal Button buttonDelete;
    internal Button buttonChange;
    internal Button buttonAdd;
    private ListBox listboxDirectories;

    public DirectoriesOptionControl(LdapParameters param) {
      InitializeComponent();      
      
      // perform custom initialization
      m_param = param;
      // The list box is sorted, so its display order can differ from the order of
      // m_param.Directories.
      foreach(Directory entry in m_param.Directories) 
        listboxDirectories.Items.Add(entry);
    }

    private void listboxDirectories_SelectedIndexChanged(object sender, System.EventArgs e) {
      buttonChange.Enabled = (listboxDirectories.SelectedIndex > -1);
      buttonDelete.Enabled = (listboxDirectories.SelectedIndex > -1);
    }

    private void buttonAdd_Click(object sender, System.EventArgs e) {      
      Directory directory = new Directory();      
      DirectoryAddDialog dlg = new DirectoryAddDialog(directory);
      // The new Directory is stored only when the dialog returns OK. On cancel the object is
      // dropped, and neither list changes.
      if (dlg.ShowDialog() == DialogResult.OK) {
        m_param.Directories.Add(directory);
        listboxDirectories.Items.Add(directory);
      }
    }

    private void buttonChange_Click(object sender, System.EventArgs e) {
      // Needed because the designer leaves the buttons enabled before any item has been selected.
      if (listboxDirectories.SelectedIndex < 0) return;

      Directory directory = listboxDirectories.SelectedItem as Directory;
      if (directory != null) {
        DirectoryChgDialog dlg = new DirectoryChgDialog(directory);
        if (dlg.ShowDialog() == DialogResult.OK) {
          // Removing and re-adding the same object makes the sorted list box re-read and re-sort
          // its text after the edit. The Directories list needs no update because the object was
          // changed in place.
          listboxDirectories.Items.Remove(directory);
          listboxDirectories.Items.Add(directory);
        }
      }
    }

    private void buttonDelete_Click(object sender, System.EventArgs e) {
      if (listboxDirectories.SelectedIndex < 0) return;

      Directory directory = listboxDirectories.SelectedItem as Directory;
      if (directory != null) {
        // Removing from both the list box and the parameter list keeps the two collections
        // matching.
        listboxDirectories.Items.Remove(directory);
        m_param.Directories.Remove(directory);
      }
    }

    /// <summary>
    /// Bereinigen der verwendeten Ressourcen.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if( components != null ) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Vom Komponenten-Designer generierter Code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung -
    /// der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent() {
      this.labelDirectories = new Siemens.OptiClient.Forms.Label();
      this.buttonDelete = new Siemens.OptiClient.Forms.Button();
      this.buttonChange = new Siemens.OptiClient.Forms.Button();
      this.buttonAdd = new Siemens.OptiClient.Forms.Button();
      this.listboxDirectories = new System.Windows.Forms.ListBox();
      this.SuspendLayout();
      // 
      // labelDirectories
      // 
      this.labelDirectories.Location = new System.Drawing.Point(8, 8);
      this.labelDirectories.Name = "labelDirectories";
      this.labelDirectories.Size = new System.Drawing.Size(348, 20);
      this.labelDirectories.TabIndex = 0;
      this.labelDirectories.Text = "LDAP-Verzeichnisse:";
      // 
      // buttonDelete
      // 
      this.buttonDelete.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Win;
      this.buttonDelete.DragSize = new System.Drawing.Size(4, 4);
      this.buttonDelete.DropDownArrowColor = System.Drawing.Color.Black;
      this.buttonDelete.Location = new System.Drawing.Point(280, 88);
      this.buttonDelete.Name = "buttonDelete";
      this.buttonDelete.Size = new System.Drawing.Size(80, 24);
      this.buttonDelete.TabIndex = 4;
      this.buttonDelete.Text = "Löschen";
      this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
      // 
      // buttonChange
      // 
      this.buttonChange.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Win;
      this.buttonChange.DragSize = new System.Drawing.Size(4, 4);
      this.buttonChange.DropDownArrowColor = System.Drawing.Color.Black;
      this.buttonChange.Location = new System.Drawing.Point(280, 58);
      this.buttonChange.Name = "buttonChange";
      this.buttonChange.Size = new System.Drawing.Size(80, 24);
      this.buttonChange.TabIndex = 3;
      this.buttonChange.Text = "Ändern...";
      this.buttonChange.Click += new System.EventHandler(this.buttonChange_Click);
      // 
      // buttonAdd
      // 
      this.buttonAdd.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Win;
      this.buttonAdd.DragSize = new System.Drawing.Size(4, 4);
      this.buttonAdd.DropDownArrowColor = System.Drawing.Color.Black;
      this.buttonAdd.Location = new System.Drawing.Point(280, 28);
      this.buttonAdd.Name = "buttonAdd";
      this.buttonAdd.Size = new System.Drawing.Size(80, 24);
      this.buttonAdd.TabIndex = 2;
      this.buttonAdd.Text = "Hinzufügen...";
      this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
      // 
      // listboxDirectories
      // 
      this.listboxDirectories.Location = new System.Drawing.Point(8, 28);
      this.listboxDirectories.Name = "listboxDirectories";
      this.listboxDirectories.Size = new System.Drawing.Size(260, 303);
      this.listboxDirectories.Sorted = true;
      this.listboxDirectories.TabIndex = 1;
      this.listboxDirectories.SelectedIndexChanged += new System.EventHandler(this.listboxDirectories_SelectedIndexChanged);
      // 
      // DirectoriesOptionControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.labelDirectories);
      this.Controls.Add(this.buttonDelete);
      this.Controls.Add(this.buttonChange);
      this.Controls.Add(this.buttonAdd);
      this.Controls.Add(this.listboxDirectories);
      this.HelpContextId = 76100;
      this.Name = "DirectoriesOptionControl";
      this.Text = "LDAP-Provider";
      this.ResumeLayout(false);

    }
    #endregion
    #endregion
  }
}
