/*
 * Lets the user edit a video parameter object's list of schemas and its preference value in an
 * options page. The constructor fills the list control from the parameter's schemes and the
 * trackbar from its preference. Button handlers add, edit, delete and reorder list items, and
 * nothing reaches the parameter object until ApplyChanges copies the list back.
 */
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.VideoService.Params;

namespace Siemens.OptiClient.VideoService.Options {
	[System.Obsolete("use VideoSchemasOptionControl")]
	public class SchemasOptionControl : OptionControl {
		private bool m_bRuntime;
		private Controllist controllistSchemas;
		private Button buttonAdd;
		private Button buttonChg;
		private Button buttonDel;
		private Button buttonUp;
		private Button buttonDown;
		internal Label labelInfo;
		private System.ComponentModel.IContainer components = null;
        private Frame framePreference;
        private Label labelPreferenceReaction;
        private Label labelPreferenceResolution;
        private System.Windows.Forms.TrackBar trackbarPreference;
        private Video m_param;

        public SchemasOptionControl(Video param, bool bRuntime,int iHelpContextId) {
			InitializeComponent();

            Text = "Video-Schemen";
			HelpContextId = iHelpContextId;
            m_param=param;
			m_bRuntime=bRuntime;

			foreach (Schema s in m_param.Schemes) {
				SchemaItem item=new SchemaItem(s);
				controllistSchemas.AddItem(item);
			}
            // TrackBar accepts only 1 to 30 here, so a stored preference outside that range makes
            // this setter throw ArgumentOutOfRangeException.
            trackbarPreference.Value=m_param.Preference;
		}

		protected override void Dispose( bool disposing ) {
			if ( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
            this.controllistSchemas = new Siemens.OptiClient.Forms.Controllist();
            this.buttonAdd = new Siemens.OptiClient.Forms.Button();
            this.buttonChg = new Siemens.OptiClient.Forms.Button();
            this.buttonDel = new Siemens.OptiClient.Forms.Button();
            this.buttonUp = new Siemens.OptiClient.Forms.Button();
            this.buttonDown = new Siemens.OptiClient.Forms.Button();
            this.labelInfo = new Siemens.OptiClient.Forms.Label();
            this.framePreference = new Siemens.OptiClient.Forms.Frame();
            this.labelPreferenceReaction = new Siemens.OptiClient.Forms.Label();
            this.labelPreferenceResolution = new Siemens.OptiClient.Forms.Label();
            this.trackbarPreference = new System.Windows.Forms.TrackBar();
            this.framePreference.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackbarPreference)).BeginInit();
            this.SuspendLayout();
            // 
            // controllistSchemas
            // 
            this.controllistSchemas.AutoScroll = true;
            this.controllistSchemas.AutoScrollMargin = new System.Drawing.Size(4, 4);
            this.controllistSchemas.Location = new System.Drawing.Point(8, 40);
            this.controllistSchemas.Name = "controllistSchemas";
            this.controllistSchemas.SelectedIndex = -1;
            this.controllistSchemas.Size = new System.Drawing.Size(264, 200);
            this.controllistSchemas.TabIndex = 0;
            this.controllistSchemas.ItemSelected += new Siemens.OptiClient.Forms.ControllistItemEventHandler(this.controllistSchemas_ItemSelected);
            this.controllistSchemas.ItemMoved += new Siemens.OptiClient.Forms.ControllistItemEventHandler(this.controllistSchemas_ItemMoved);
            // 
            // buttonAdd
            // 
            this.buttonAdd.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.ColorBackground;
            this.buttonAdd.DragSize = new System.Drawing.Size(4, 4);
            this.buttonAdd.Location = new System.Drawing.Point(280, 40);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(80, 24);
            this.buttonAdd.TabIndex = 1;
            this.buttonAdd.Tag = "Fügt ein neues Video-Schema der Liste hinzu";
            this.buttonAdd.Text = "Hinzufügen...";
            this.buttonAdd.ToolTipText = "Fügt ein neues Video-Schema der Liste hinzu";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonChg
            // 
            this.buttonChg.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.ColorBackground;
            this.buttonChg.DragSize = new System.Drawing.Size(4, 4);
            this.buttonChg.Enabled = false;
            this.buttonChg.Location = new System.Drawing.Point(280, 72);
            this.buttonChg.Name = "buttonChg";
            this.buttonChg.Size = new System.Drawing.Size(80, 24);
            this.buttonChg.TabIndex = 2;
            this.buttonChg.Tag = "Ändert das selektierte Video-Schema";
            this.buttonChg.Text = "Ändern...";
            this.buttonChg.ToolTipText = "Ändert das selektierte Video-Schema";
            this.buttonChg.Click += new System.EventHandler(this.buttonChg_Click);
            // 
            // buttonDel
            // 
            this.buttonDel.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.ColorBackground;
            this.buttonDel.DragSize = new System.Drawing.Size(4, 4);
            this.buttonDel.Enabled = false;
            this.buttonDel.Location = new System.Drawing.Point(280, 104);
            this.buttonDel.Name = "buttonDel";
            this.buttonDel.Size = new System.Drawing.Size(80, 24);
            this.buttonDel.TabIndex = 3;
            this.buttonDel.Tag = "Löscht das selektierte Video-Schema";
            this.buttonDel.Text = "Löschen";
            this.buttonDel.ToolTipText = "Löscht das selektierte Video-Schema";
            this.buttonDel.Click += new System.EventHandler(this.buttonDel_Click);
            // 
            // buttonUp
            // 
            this.buttonUp.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.ColorBackground;
            this.buttonUp.DragSize = new System.Drawing.Size(4, 4);
            this.buttonUp.Enabled = false;
            this.buttonUp.Location = new System.Drawing.Point(278, 184);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(80, 24);
            this.buttonUp.TabIndex = 4;
            this.buttonUp.Tag = "";
            this.buttonUp.Text = "nach oben";
            this.buttonUp.ToolTipText = "Bewegt das selektierte Video-Schema eine Position nach oben";
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            this.buttonDown.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.ColorBackground;
            this.buttonDown.DragSize = new System.Drawing.Size(4, 4);
            this.buttonDown.Enabled = false;
            this.buttonDown.Location = new System.Drawing.Point(278, 216);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new System.Drawing.Size(80, 24);
            this.buttonDown.TabIndex = 5;
            this.buttonDown.Tag = "";
            this.buttonDown.Text = "nach unten";
            this.buttonDown.ToolTipText = "Bewegt das selektierte Video-Schema eine Position nach unten";
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // labelInfo
            // 
            this.labelInfo.Location = new System.Drawing.Point(8, 8);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(264, 32);
            this.labelInfo.TabIndex = 6;
            this.labelInfo.Text = "Konfigurierte Video-Schemen und deren Reihenfolge für die Aktivierung:";
            // 
            // framePreference
            // 
            this.framePreference.Controls.Add(this.labelPreferenceReaction);
            this.framePreference.Controls.Add(this.labelPreferenceResolution);
            this.framePreference.Controls.Add(this.trackbarPreference);
            this.framePreference.Location = new System.Drawing.Point(8, 252);
            this.framePreference.Name = "framePreference";
            this.framePreference.Size = new System.Drawing.Size(352, 84);
            this.framePreference.TabIndex = 7;
            this.framePreference.TabStop = false;
            this.framePreference.Text = "Optimierung";
            this.framePreference.Visible = false;
            // 
            // labelPreferenceReaction
            // 
            this.labelPreferenceReaction.Location = new System.Drawing.Point(184, 16);
            this.labelPreferenceReaction.Name = "labelPreferenceReaction";
            this.labelPreferenceReaction.Size = new System.Drawing.Size(160, 20);
            this.labelPreferenceReaction.TabIndex = 14;
            this.labelPreferenceReaction.Text = "Bewegung/Reaktion";
            this.labelPreferenceReaction.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelPreferenceResolution
            // 
            this.labelPreferenceResolution.Location = new System.Drawing.Point(8, 16);
            this.labelPreferenceResolution.Name = "labelPreferenceResolution";
            this.labelPreferenceResolution.Size = new System.Drawing.Size(160, 20);
            this.labelPreferenceResolution.TabIndex = 13;
            this.labelPreferenceResolution.Text = "Auflösung";
            // 
            // trackbarPreference
            // 
            this.trackbarPreference.Location = new System.Drawing.Point(8, 36);
            this.trackbarPreference.Maximum = 30;
            this.trackbarPreference.Minimum = 1;
            this.trackbarPreference.Name = "trackbarPreference";
            this.trackbarPreference.Size = new System.Drawing.Size(336, 45);
            this.trackbarPreference.TabIndex = 11;
            this.trackbarPreference.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.trackbarPreference.Value = 1;
            this.trackbarPreference.Visible = false;
            // 
            // SchemasOptionControl
            // 
            this.Controls.Add(this.framePreference);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.buttonDown);
            this.Controls.Add(this.buttonUp);
            this.Controls.Add(this.buttonDel);
            this.Controls.Add(this.buttonChg);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.controllistSchemas);
            this.HelpContextId = 38280;
            this.Name = "SchemasOptionControl";
            this.framePreference.ResumeLayout(false);
            this.framePreference.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackbarPreference)).EndInit();
            this.ResumeLayout(false);
        }

		/// <summary>
		/// Rebuilds the schemes from scratch. Because each item is inserted at index 0, the stored
		/// order is the reverse of the enumeration order: items A, B, C give schemes C, B, A.
		/// </summary>
		public override void ApplyChanges() {
			m_param.Schemes.Clear();
			foreach (SchemaItem item in controllistSchemas.ControlItems) {
				m_param.Schemes.Insert(0, item.Schema);
			}
            m_param.Preference=trackbarPreference.Value;
			base.ApplyChanges();
		}
		/// <summary>
		/// The dialog fills the new schema in place, and the schema is added to the list only when
		/// the dialog returns OK.
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e) {
			Schema scheme = new Schema();
			SchemaAddForm form = new SchemaAddForm(scheme);
			form.HelpContextId = HelpContextId + 2;

			if (form.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
				SchemaItem item = new SchemaItem(scheme);
				controllistSchemas.AddItem(item);
				// The handler ignores its arguments, so passing nulls just refreshes the button
				// states after the list changes.
				controllistSchemas_ItemSelected(null, null);
			}
		}
		private void buttonChg_Click(object sender, System.EventArgs e) {
			if (controllistSchemas.SelectedItem != null) {
				SchemaItem item=(SchemaItem)controllistSchemas.SelectedItem;
				
				Schema schema=item.Schema;
				// The edit dialog works on the selected item's own schema object. Its help context
				// is offset by 4, while the add dialog uses an offset of 2.
				SchemaDetailForm form=new SchemaChgForm(schema);
				form.HelpContextId=HelpContextId+4;

				if (form.ShowDialog(this)==System.Windows.Forms.DialogResult.OK) {
					item.Schema=schema;
				}
			}
		}
		private void buttonDel_Click(object sender, System.EventArgs e) {
			controllistSchemas.RemoveItem();
			// Refreshes the buttons, so edit and delete become disabled when no item is selected
			// after the removal.
			controllistSchemas_ItemSelected(null, null);
		}
		private void controllistSchemas_ItemSelected(object sender, ControllistItemEventArgs e) {
			buttonChg.Enabled=controllistSchemas.SelectedIndex >= 0;
			buttonDel.Enabled=controllistSchemas.SelectedIndex >= 0;
			buttonUp.Enabled = controllistSchemas.MoveUpPossible;
			buttonDown.Enabled = controllistSchemas.MoveDownPossible;
		}
		/// <summary>
		/// Up/down availability changes with the new position, so both buttons are re-evaluated
		/// after each move.
		/// </summary>
		private void buttonUp_Click(object sender, System.EventArgs e) {
			controllistSchemas.MoveUp();
			buttonUp.Enabled = controllistSchemas.MoveUpPossible;
			buttonDown.Enabled = controllistSchemas.MoveDownPossible;
		}
		private void buttonDown_Click(object sender, System.EventArgs e) {
			controllistSchemas.MoveDown();
			buttonUp.Enabled = controllistSchemas.MoveUpPossible;
			buttonDown.Enabled = controllistSchemas.MoveDownPossible;
		}
		private void controllistSchemas_ItemMoved(object sender, ControllistItemEventArgs e) {
			buttonUp.Enabled=controllistSchemas.MoveUpPossible;
			buttonDown.Enabled=controllistSchemas.MoveDownPossible;
		}

	}
}
