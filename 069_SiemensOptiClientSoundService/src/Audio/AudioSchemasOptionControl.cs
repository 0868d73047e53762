/*
 * Provides an options page where the user views, adds, edits, deletes and reorders a list of
 * Schema objects, plus a label subclass whose tooltip text lives in Tag. The constructor copies
 * the caller's list into a Controllist of SchemaItem wrappers, and all edits touch only that
 * Controllist. The caller's list is rewritten only when ApplyChanges runs. After each edit, the
 * enabled state of the buttons is recomputed from the Controllist's selection and move flags.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace Siemens.OptiClient.SoundService.Audio
{
	#region class SchemasOptionControl ...
	/// <summary>
	/// Options - Control für die Erfassung der konfigurierten Audio-Schemen (Benachrichtigungsprofile).
	/// </summary>
    [Obsolete("use AudioSchemasOptionControl")]
    public class SchemasOptionControl : Siemens.OptiClient.Serialization.OptionControl
	{
		#region vars ...
		private			Siemens.OptiClient.Forms.Controllist			controllistSchemas;
		private			Siemens.OptiClient.Forms.Button				buttonAdd;
		private			Siemens.OptiClient.Forms.Button				buttonChg;
		private			Siemens.OptiClient.Forms.Button				buttonDel;
		private			Siemens.OptiClient.Forms.Button				buttonUp;
		private			Siemens.OptiClient.Forms.Button				buttonDown;
		internal		Siemens.OptiClient.Forms.Label					labelInfo;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private	bool	m_bRuntime;
		/// <summary>
		/// The caller's list, held by reference: ApplyChanges clears and refills this same
		/// instance, so the caller sees the result without a return value.
		/// </summary>
		private Siemens.OptiClient.Serialization.List<Schema> m_listSchemes;
		#endregion vars

		#region public SchemasOptionControl (constructor, destructor, dispose)
		#region constructor ...
		public SchemasOptionControl(Siemens.OptiClient.Serialization.List<Schema> listSchemes, bool bRuntime, int iHelpContextId)
		{
				InitializeComponent();
			Text = "Audio-Schemen";		// muss alternativ vom Caller kommen (MessageBox usw.)
			// This overrides the fixed 41110 set in InitializeComponent, because
			// InitializeComponent runs first.
			HelpContextId = iHelpContextId;
			m_listSchemes = listSchemes;
			m_bRuntime = bRuntime;

			// Each Schema is wrapped in its own SchemaItem, in the order the caller's list
			// enumerates.
			foreach (Schema schema in listSchemes)
			{
				SchemaItem item = new SchemaItem(schema);
				controllistSchemas.AddItem(item);
			}
		}
		#endregion constructor

		#region destructor ...
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion destructor
		#endregion public SchemasOptionControl (constructor, destructor, dispose)

		#region protected void InitializeComponent ...
		/// <summary>
		/// Change, delete, up and down start disabled; only add works until an item is selected.
		/// </summary>
		private void InitializeComponent()
		{
			this.controllistSchemas = new Siemens.OptiClient.Forms.Controllist();
			this.buttonAdd = new Siemens.OptiClient.Forms.Button();
			this.buttonChg = new Siemens.OptiClient.Forms.Button();
			this.buttonDel = new Siemens.OptiClient.Forms.Button();
			this.buttonUp = new Siemens.OptiClient.Forms.Button();
			this.buttonDown = new Siemens.OptiClient.Forms.Button();
			this.labelInfo = new Siemens.OptiClient.Forms.Label();
			this.SuspendLayout();
			// 
			// controllistSchemas
			// 
			this.controllistSchemas.AutoScroll = true;
			this.controllistSchemas.AutoScrollMargin = new System.Drawing.Size(4, 4);
			this.controllistSchemas.Location = new System.Drawing.Point(8, 40);
			this.controllistSchemas.Name = "controllistSchemas";
			this.controllistSchemas.SelectedIndex = -1;
			this.controllistSchemas.Size = new System.Drawing.Size(264, 302);
			this.controllistSchemas.TabIndex = 0;
			this.controllistSchemas.ItemMoved += new Siemens.OptiClient.Forms.ControllistItemEventHandler(this.controllistSchemas_ItemMoved);
			this.controllistSchemas.ItemSelected += new Siemens.OptiClient.Forms.ControllistItemEventHandler(this.controllistSchemas_ItemSelected);
			// 
			// buttonAdd
			// 
			this.buttonAdd.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Gradient;
			this.buttonAdd.DragSize = new System.Drawing.Size(4, 4);
			this.buttonAdd.Location = new System.Drawing.Point(280, 40);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(80, 24);
			this.buttonAdd.TabIndex = 1;
			this.buttonAdd.Tag = "Fügt ein neues Audio-Schema der Liste hinzu";
			this.buttonAdd.Text = "Hinzufügen...";
			this.buttonAdd.ToolTipText = "Fügt ein neues Audio-Schema der Liste hinzu";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// buttonChg
			// 
			this.buttonChg.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Gradient;
			this.buttonChg.DragSize = new System.Drawing.Size(4, 4);
			this.buttonChg.Enabled = false;
			this.buttonChg.Location = new System.Drawing.Point(280, 72);
			this.buttonChg.Name = "buttonChg";
			this.buttonChg.Size = new System.Drawing.Size(80, 24);
			this.buttonChg.TabIndex = 2;
			this.buttonChg.Tag = "Ändert das selektierte Audio-Schema";
			this.buttonChg.Text = "Ändern...";
			this.buttonChg.ToolTipText = "Ändert das selektierte Audio-Schema";
			this.buttonChg.Click += new System.EventHandler(this.buttonChg_Click);
			// 
			// buttonDel
			// 
			this.buttonDel.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Gradient;
			this.buttonDel.DragSize = new System.Drawing.Size(4, 4);
			this.buttonDel.Enabled = false;
			this.buttonDel.Location = new System.Drawing.Point(280, 104);
			this.buttonDel.Name = "buttonDel";
			this.buttonDel.Size = new System.Drawing.Size(80, 24);
			this.buttonDel.TabIndex = 3;
			this.buttonDel.Tag = "Löscht das selektierte Audio-Schema";
			this.buttonDel.Text = "Löschen";
			this.buttonDel.ToolTipText = "Löscht das selektierte Audio-Schema";
			this.buttonDel.Click += new System.EventHandler(this.buttonDel_Click);
			// 
			// buttonUp
			// 
			this.buttonUp.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Gradient;
			this.buttonUp.DragSize = new System.Drawing.Size(4, 4);
			this.buttonUp.Enabled = false;
			this.buttonUp.Location = new System.Drawing.Point(280, 286);
			this.buttonUp.Name = "buttonUp";
			this.buttonUp.Size = new System.Drawing.Size(80, 24);
			this.buttonUp.TabIndex = 4;
			this.buttonUp.Tag = "";
			this.buttonUp.Text = "nach oben";
			this.buttonUp.ToolTipText = "Bewegt das selektierte Audio-Schema eine Position nach oben";
			this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
			// 
			// buttonDown
			// 
			this.buttonDown.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Gradient;
			this.buttonDown.DragSize = new System.Drawing.Size(4, 4);
			this.buttonDown.Enabled = false;
			this.buttonDown.Location = new System.Drawing.Point(280, 318);
			this.buttonDown.Name = "buttonDown";
			this.buttonDown.Size = new System.Drawing.Size(80, 24);
			this.buttonDown.TabIndex = 5;
			this.buttonDown.Tag = "";
			this.buttonDown.Text = "nach unten";
			this.buttonDown.ToolTipText = "Bewegt das selektierte Audio-Schema eine Position nach unten";
			this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
			// 
			// labelInfo
			// 
			this.labelInfo.Location = new System.Drawing.Point(8, 8);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Size = new System.Drawing.Size(264, 32);
			this.labelInfo.TabIndex = 6;
			this.labelInfo.Text = "Konfigurierte Audio-Schemen und deren Reihenfolge für die Aktivierung:";
			// 
			// SchemasOptionControl
			// 
			this.Controls.Add(this.labelInfo);
			this.Controls.Add(this.buttonDown);
			this.Controls.Add(this.buttonUp);
			this.Controls.Add(this.buttonDel);
			this.Controls.Add(this.buttonChg);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.controllistSchemas);
			this.HelpContextId = 41110;
			this.Name = "SchemasOptionControl";
			this.ResumeLayout(false);
		}
		#endregion protected void InitializeComponent

		#region public override void ApplyChanges ...
		/// <summary>
		/// Rebuilds the shared list from the Controllist. Each item is inserted at index 0, so the
		/// last item enumerated ends up first: items A, B, C enumerated in that order become C, B,
		/// A.
		/// </summary>
		public override void ApplyChanges()
		{
			m_listSchemes.Clear();

			foreach (SchemaItem item in controllistSchemas.ControlItems)
				m_listSchemes.Insert(0, item.Schema);
			
			base.ApplyChanges();
		}
		#endregion public override void ApplyChanges

		#region private void buttonAdd_Click ...
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			Schema schema = new Schema("");
            SchemaDetailForm form = new SchemaAddForm(schema);
            // Dialog help ids are offsets from this control's id: with 41110, the add dialog gets
            // 41112 and the change dialog gets 41114.
            form.HelpContextId = this.HelpContextId + 2;
			// The new Schema reaches the list only on OK; on cancel it is dropped.
			if (form.ShowDialog(this) == DialogResult.OK)
			{
				SchemaItem item = new SchemaItem(schema);
				// The selection handler reads only the Controllist's state, so passing null sender
				// and args is fine.
				controllistSchemas.AddItem(item);

				// mache die Buttons sensitiv
				controllistSchemas_ItemSelected(null, null);
			}
		}
		#endregion private void buttonAdd_Click

		#region private void buttonChg_Click ...
		private void buttonChg_Click(object sender, System.EventArgs e)
		{
			// The button can be clicked while nothing is selected, so this check guards the cast
			// below.
			if (controllistSchemas.SelectedItem != null)
			{
				SchemaItem item = (SchemaItem)controllistSchemas.SelectedItem;
				Schema schema = item.Schema;
                SchemaDetailForm form = new SchemaChgForm(schema);
                form.HelpContextId = this.HelpContextId + 4;

					if (form.ShowDialog(this) == DialogResult.OK)
					{
                        // The same Schema instance that was handed to the dialog is assigned back
                        // to the item.
                        item.Schema = schema;
					}
			}
		}
		#endregion private void buttonChg_Click

		#region private void buttonDel_Click ...
		private void buttonDel_Click(object sender, System.EventArgs e)
		{
			controllistSchemas.RemoveItem();

			// mache die Buttons sensitiv
			controllistSchemas_ItemSelected(null, null);
		}
		#endregion private void buttonDel_Click

		/// <summary>
		/// Shared refresher for button state, called by the Controllist and directly by the add and
		/// delete handlers. Change and delete need a selection (SelectedIndex -1 means none), while
		/// up and down follow the list's own move flags.
		/// </summary>
		private void controllistSchemas_ItemSelected(object sender, Siemens.OptiClient.Forms.ControllistItemEventArgs e)
		{
			buttonChg.Enabled = controllistSchemas.SelectedIndex >= 0;
			buttonDel.Enabled = controllistSchemas.SelectedIndex >= 0;
			buttonUp.Enabled = controllistSchemas.MoveUpPossible;
			buttonDown.Enabled = controllistSchemas.MoveDownPossible;
		}

		#region private void buttonUp_Click ...
		/// <summary>
		/// After a move, only the up/down flags can change, because the selection stays the same.
		/// </summary>
		private void buttonUp_Click(object sender, System.EventArgs e)
		{
			controllistSchemas.MoveUp();
			buttonUp.Enabled = controllistSchemas.MoveUpPossible;
			buttonDown.Enabled = controllistSchemas.MoveDownPossible;
		}
		#endregion private void buttonUp_Click

		#region private void buttonDown_Click ...
		private void buttonDown_Click(object sender, System.EventArgs e)
		{
			controllistSchemas.MoveDown();
			buttonUp.Enabled = controllistSchemas.MoveUpPossible;
			buttonDown.Enabled = controllistSchemas.MoveDownPossible;
		}
		#endregion private void buttonDown_Click

		#region private void controllistSchemas_ItemMoved ...
		/// <summary>
		/// Keeps up/down in step when the Controllist reports that an item was moved.
		/// </summary>
		private void controllistSchemas_ItemMoved(object sender, Siemens.OptiClient.Forms.ControllistItemEventArgs e)
		{
			buttonUp.Enabled = controllistSchemas.MoveUpPossible;
			buttonDown.Enabled = controllistSchemas.MoveDownPossible;
		}
		#endregion private void controllistSchemas_ItemMoved
	}
	#endregion class SchemasOptionControl
	
	/// <summary>
	/// Label whose ToolTipText is kept in Tag, not in a separate field.
	/// </summary>
	public class SimpleLabelex : Siemens.OptiClient.Forms.Simplelabel
	{   
		#region ToolTipText property ...
		[Description("Sets or gets the Text for a ToolTip")]
		[DefaultValue("")]
		public string ToolTipText
		{
			get
			{
				// Any Tag that is not a string, null included, reads as an empty string; the null
				// test is redundant with the is check.
				if (Tag != null && (Tag is string))
					return (string)Tag;
				else
					return "";
			}
			set
			{
				Tag = value;
			}
		}
		#endregion ToolTipText property

		#region public SimpleLabelex(constructor) ...
		/// <summary>
		/// Required for Designer support
		/// </summary>
		public SimpleLabelex() : base()
		{
		}
		#endregion public SimpleLabelex(constructor)

	}


}
