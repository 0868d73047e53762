/*
 * Provides an options page that edits a video parameter object: its ordered list of video schemas
 * and its default preview settings for the confirmation window and mirroring. The constructor
 * copies the schemas into a list box and maps the configuration flags onto a three-entry combo box
 * and a checkbox. The add, change, delete and move buttons then edit only the list box contents.
 * Nothing is written back until ApplyChanges, which rebuilds the schema list from the list box
 * order, stores the preview settings and notifies the video service plugin. RefreshButtonStates
 * keeps the edit buttons in step with the current selection.
 */
using Siemens.Collections.Generic;
using Siemens.Diagnostics;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.VideoService.Params;
using Siemens.Runtime;
using Siemens.Windows.Forms;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Button = Siemens.OptiClient.Forms.Button;
using Label = Siemens.OptiClient.Forms.Label;
using Listbox = Siemens.OptiClient.Forms.Listbox;

namespace Siemens.OptiClient.VideoService.Options
{
    public class SimplifiedVideoSchemasOptionControl : OptionControl
    {
        //===INSTANCE VARIABLES=============================================

        bool m_bRuntime;
        Listbox listboxSchemas;
        Button buttonAdd;
        Button buttonChg;
        Button buttonDel;
        Button buttonUp;
        Button buttonDown;
        internal Label labelInfo;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        IContainer components = null;
        GroupBox groupBox1;
        private Label labelPreview;
        private Combobox cboConfirmationWindowStatus;
        private new Checkbox chkMirrored;
        Params.Video m_param = null;

        public SimplifiedVideoSchemasOptionControl(Params.Video param, Boolean bRuntime, Int32 iHelpContextId)
        {
            if (Siemens.OptiClient.Runtime.Application.IsVDISupported)
            {
                VisibleMode = VisibleModes.Buttons;
            }
            else
            {
                VisibleMode = VisibleModes.Checkbox;
                DialogMode = OptionDialogMode.Runtime;
            }

            InitializeComponent();
            Text = "Video-Schemen";
            // Because this runs after InitializeComponent, the help context passed in overrides
            // the fixed value the designer code assigns.
            HelpContextId = iHelpContextId;

            m_param = param;
            m_bRuntime = bRuntime;

            // The list box order is the schema order, and ApplyChanges writes it back in the same
            // order.
            foreach (Schema schema in m_param.Schemes)
            {
                listboxSchemas.Items.Add(schema);
            }

            // The entry order matters: index 0 means off, 1 means on and 2 means keep previous,
            // and both the constructor and ApplyChanges rely on these indexes.
            cboConfirmationWindowStatus.Items.Add(Lng.GetString(Name, "ConfirmationWindow.Off", "Off"));
            cboConfirmationWindowStatus.Items.Add(Lng.GetString(Name, "ConfirmationWindow.On", "On"));
            cboConfirmationWindowStatus.Items.Add(Lng.GetString(Name, "ConfirmationWindow.KeepPrevious", "Keep previous"));

            chkMirrored.Checked = m_param.VideoConfiguration.Mirrored;

            // Keep previous takes precedence over the stored on/off value, so if both flags are
            // set the combo box shows index 2.
            if (m_param.VideoConfiguration.UsePreviousConfirmationWindowStatus)
            {
                cboConfirmationWindowStatus.SelectedIndex = 2;
            }
            else
            {
                cboConfirmationWindowStatus.SelectedIndex = m_param.VideoConfiguration.ConfirmationWindowStatus ? 1 : 0;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            listboxSchemas = new Siemens.OptiClient.Forms.Listbox();
            buttonAdd = new Siemens.OptiClient.Forms.Button();
            buttonChg = new Siemens.OptiClient.Forms.Button();
            buttonDel = new Siemens.OptiClient.Forms.Button();
            buttonUp = new Siemens.OptiClient.Forms.Button();
            buttonDown = new Siemens.OptiClient.Forms.Button();
            labelInfo = new Siemens.OptiClient.Forms.Label();
            groupBox1 = new GroupBox();
            chkMirrored = new Siemens.OptiClient.Forms.Checkbox();
            labelPreview = new Siemens.OptiClient.Forms.Label();
            cboConfirmationWindowStatus = new Siemens.OptiClient.Forms.Combobox();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // listboxSchemas
            // 
            listboxSchemas.Location = new System.Drawing.Point(8, 40);
            listboxSchemas.Name = "listboxSchemas";
            listboxSchemas.Size = new System.Drawing.Size(264, 199);
            listboxSchemas.TabIndex = 0;
            listboxSchemas.SelectedIndexChanged += new System.EventHandler(listboxSchemas_SelectedIndexChanged);
            // 
            // buttonAdd
            // 
            buttonAdd.BackgroundType = ButtonBackgroundTypes.Flat;
            buttonAdd.DragSize = new System.Drawing.Size(4, 4);
            buttonAdd.DropDownArrowColor = System.Drawing.Color.Black;
            buttonAdd.Location = new System.Drawing.Point(280, 40);
            buttonAdd.Name = "buttonAdd";
            buttonAdd.Size = new System.Drawing.Size(100, 24);
            buttonAdd.TabIndex = 1;
            buttonAdd.Tag = "Fügt ein neues Video-Schema der Liste hinzu";
            buttonAdd.Text = "Hinzufügen...";
            buttonAdd.ToolTipText = "Fügt ein neues Video-Schema der Liste hinzu";
            buttonAdd.Click += new System.EventHandler(buttonAdd_Click);
            // 
            // buttonChg
            // 
            buttonChg.BackgroundType = ButtonBackgroundTypes.Flat;
            buttonChg.DragSize = new System.Drawing.Size(4, 4);
            buttonChg.DropDownArrowColor = System.Drawing.Color.Black;
            buttonChg.Enabled = false;
            buttonChg.Location = new System.Drawing.Point(280, 72);
            buttonChg.Name = "buttonChg";
            buttonChg.Size = new System.Drawing.Size(100, 24);
            buttonChg.TabIndex = 2;
            buttonChg.Tag = "Ändert das selektierte Video-Schema";
            buttonChg.Text = "Ändern...";
            buttonChg.ToolTipText = "Ändert das selektierte Video-Schema";
            buttonChg.Click += new System.EventHandler(buttonChg_Click);
            // 
            // buttonDel
            // 
            buttonDel.BackgroundType = ButtonBackgroundTypes.Flat;
            buttonDel.DragSize = new System.Drawing.Size(4, 4);
            buttonDel.DropDownArrowColor = System.Drawing.Color.Black;
            buttonDel.Enabled = false;
            buttonDel.Location = new System.Drawing.Point(280, 104);
            buttonDel.Name = "buttonDel";
            buttonDel.Size = new System.Drawing.Size(100, 24);
            buttonDel.TabIndex = 3;
            buttonDel.Tag = "Löscht das selektierte Video-Schema";
            buttonDel.Text = "Löschen";
            buttonDel.ToolTipText = "Löscht das selektierte Video-Schema";
            buttonDel.Click += new System.EventHandler(buttonDel_Click);
            // 
            // buttonUp
            // 
            buttonUp.BackgroundType = ButtonBackgroundTypes.Flat;
            buttonUp.DragSize = new System.Drawing.Size(4, 4);
            buttonUp.DropDownArrowColor = System.Drawing.Color.Black;
            buttonUp.Enabled = false;
            buttonUp.Location = new System.Drawing.Point(278, 184);
            buttonUp.Name = "buttonUp";
            buttonUp.Size = new System.Drawing.Size(100, 24);
            buttonUp.TabIndex = 4;
            buttonUp.Tag = "";
            buttonUp.Text = "nach oben";
            buttonUp.ToolTipText = "Bewegt das selektierte Video-Schema eine Position nach oben";
            buttonUp.Click += new System.EventHandler(buttonUp_Click);
            // 
            // buttonDown
            // 
            buttonDown.BackgroundType = ButtonBackgroundTypes.Flat;
            buttonDown.DragSize = new System.Drawing.Size(4, 4);
            buttonDown.DropDownArrowColor = System.Drawing.Color.Black;
            buttonDown.Enabled = false;
            buttonDown.Location = new System.Drawing.Point(278, 216);
            buttonDown.Name = "buttonDown";
            buttonDown.Size = new System.Drawing.Size(100, 24);
            buttonDown.TabIndex = 5;
            buttonDown.Tag = "";
            buttonDown.Text = "nach unten";
            buttonDown.ToolTipText = "Bewegt das selektierte Video-Schema eine Position nach unten";
            buttonDown.Click += new System.EventHandler(buttonDown_Click);
            // 
            // labelInfo
            // 
            labelInfo.Location = new System.Drawing.Point(8, 3);
            labelInfo.Name = "labelInfo";
            labelInfo.Size = new System.Drawing.Size(320, 34);
            labelInfo.TabIndex = 0;
            labelInfo.Text = "Konfigurierte Video-Schemen und deren Reihenfolge für die Aktivierung:";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(chkMirrored);
            groupBox1.Controls.Add(labelPreview);
            groupBox1.Controls.Add(cboConfirmationWindowStatus);
            groupBox1.Location = new System.Drawing.Point(11, 250);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(376, 55);
            groupBox1.TabIndex = 7;
            groupBox1.TabStop = false;
            groupBox1.Text = "Default video configuration";
            // 
            // chkMirrored
            // 
            chkMirrored.Location = new System.Drawing.Point(256, 20);
            chkMirrored.Name = "chkMirrored";
            chkMirrored.Size = new System.Drawing.Size(115, 22);
            chkMirrored.TabIndex = 7;
            chkMirrored.Text = "Mirrored";
            chkMirrored.UseVisualStyleBackColor = true;
            // 
            // labelPreview
            // 
            labelPreview.Location = new System.Drawing.Point(6, 19);
            labelPreview.Name = "labelPreview";
            labelPreview.Size = new System.Drawing.Size(100, 24);
            labelPreview.TabIndex = 3;
            labelPreview.Text = "Preview";
            // 
            // cboConfirmationWindowStatus
            // 
            cboConfirmationWindowStatus.FormattingEnabled = true;
            cboConfirmationWindowStatus.Location = new System.Drawing.Point(108, 20);
            cboConfirmationWindowStatus.Name = "cboConfirmationWindowStatus";
            cboConfirmationWindowStatus.Size = new System.Drawing.Size(141, 21);
            cboConfirmationWindowStatus.TabIndex = 6;
            // 
            // SimplifiedVideoSchemesOptionControl
            // 
            Controls.Add(groupBox1);
            Controls.Add(labelInfo);
            Controls.Add(buttonDown);
            Controls.Add(buttonUp);
            Controls.Add(buttonDel);
            Controls.Add(buttonChg);
            Controls.Add(buttonAdd);
            Controls.Add(listboxSchemas);
            EnabledMode = EnabledModes.DisableOnRuntime;
            HelpContextId = 38280;
            Name = "SimplifiedVideoSchemasOptionControl";
            Runtime = true;
            Size = new System.Drawing.Size(400, 317);
            Controls.SetChildIndex(this.labelWarning, 0);
            Controls.SetChildIndex(this.labelAttention, 0);
            Controls.SetChildIndex(listboxSchemas, 0);
            Controls.SetChildIndex(buttonAdd, 0);
            Controls.SetChildIndex(buttonChg, 0);
            Controls.SetChildIndex(buttonDel, 0);
            Controls.SetChildIndex(buttonUp, 0);
            Controls.SetChildIndex(buttonDown, 0);
            Controls.SetChildIndex(labelInfo, 0);
            Controls.SetChildIndex(groupBox1, 0);
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

        }

        /// <summary>
        /// Clears the schema collection and refills it from the list box, so additions, deletions
        /// and reordering all take effect here; any item that is not a Schema is dropped.
        /// </summary>
        public override void ApplyChanges()
        {
            Boolean breload = false;
            m_param.Schemes.Clear();

            foreach (Object o in listboxSchemas.Items)
            {
                Schema schema = o as Schema;
                if (schema != null)
                {
                    m_param.Schemes.Add(schema);
                }
            }

            // Choosing keep previous only sets the flag and leaves ConfirmationWindowStatus as it
            // was; index 1 stores true and index 0 stores false.
            if (cboConfirmationWindowStatus.SelectedIndex == 2)
            {
                m_param.VideoConfiguration.UsePreviousConfirmationWindowStatus = true;
            }
            else
            {
                m_param.VideoConfiguration.ConfirmationWindowStatus = cboConfirmationWindowStatus.SelectedIndex == 1;
                m_param.VideoConfiguration.UsePreviousConfirmationWindowStatus = false;
            }

            // Only an actual change to mirroring sets breload, which is passed to the video
            // manager as its reload argument.
            if (m_param.VideoConfiguration.Mirrored != chkMirrored.Checked)
            {
                m_param.VideoConfiguration.Mirrored = chkMirrored.Checked;
                breload = true;

            }

            base.ApplyChanges();

            // The plugin is notified after base.ApplyChanges; if no VideoService is found, the
            // changes are stored without any notification.
            VideoService plugin = PluginManager.GetService(typeof(VideoService)) as VideoService;
            if (plugin != null)
            {
                plugin.VideoManager.VideoSchemaListConfigurationChanged(breload);
            }
        }

        /// <summary>
        /// The dialog fills a fresh Schema, which joins the list at the top only when the dialog
        /// returns OK and is discarded otherwise; its help context is offset by 2 from the page's
        /// own.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            Schema schema = new Schema();
            SchemaAddForm dlg = new SchemaAddForm(schema);

            dlg.HelpContextId = HelpContextId + 2;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                listboxSchemas.Items.Insert(0, schema);
                RefreshButtonStates();
            }
        }

        private void buttonChg_Click(object sender, EventArgs e)
        {
            if (listboxSchemas.SelectedItem != null)
            {
                Schema schema = listboxSchemas.SelectedItem as Schema;
                if (schema != null)
                {
                    SchemaDetailForm dlg = new SchemaChgForm(schema);
                    dlg.HelpContextId = HelpContextId + 4;
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        //Forcing a redraw, because we don't have bindings
                        System.Collections.Generic.List<Object> objList = new System.Collections.Generic.List<Object>(listboxSchemas.Items.Count);
                        foreach (Object obj in listboxSchemas.Items)
                        {
                            objList.Add(obj);
                        }
                        // Clearing the list and re-adding every item in the same order makes the
                        // list box redisplay the edited schema's text.
                        listboxSchemas.Items.Clear();
                        foreach (Object obj in objList)
                        {
                            listboxSchemas.Items.Add(obj);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removing an item can change or clear the selection, so the button states are recomputed
        /// afterwards.
        /// </summary>
        private void buttonDel_Click(object sender, EventArgs e)
        {
            if (listboxSchemas.SelectedIndex >= 0)
            {
                listboxSchemas.Items.RemoveAt(listboxSchemas.SelectedIndex);
                RefreshButtonStates();
            }
        }

        private void listboxSchemas_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshButtonStates();
        }

        /// <summary>
        /// Example: with 4 items and index 2 selected, the item is removed and reinserted at 1,
        /// then reselected; Up stays enabled because 1 &gt; 0, and Down is enabled because an item
        /// now sits below it.
        /// </summary>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            Int32 index = listboxSchemas.SelectedIndex;
            if (index > 0)
            {
                Object o = listboxSchemas.SelectedItem;
                listboxSchemas.Items.RemoveAt(index);
                index--;
                listboxSchemas.Items.Insert(index, o);
                listboxSchemas.SelectedIndex = index;
                buttonUp.Enabled = index > 0;
                buttonDown.Enabled = true;
            }
        }

        /// <summary>
        /// Example: with 3 items and index 0 selected, the item is reinserted at 1; Down stays
        /// enabled because 1 &lt; 2. RefreshButtonStates enables this button only while a later
        /// item exists, which keeps index + 1 within the list.
        /// </summary>
        private void buttonDown_Click(object sender, EventArgs e)
        {
            Int32 index = listboxSchemas.SelectedIndex;
            if (index >= 0)
            {
                Object o = listboxSchemas.SelectedItem;
                listboxSchemas.Items.RemoveAt(index);
                index++;
                listboxSchemas.Items.Insert(index, o);
                listboxSchemas.SelectedIndex = index;
                buttonUp.Enabled = true;
                buttonDown.Enabled = index < listboxSchemas.Items.Count - 1;
            }
        }

        /// <summary>
        /// Change and Delete need any selection, Up needs a selection below the top, and Down needs
        /// one above the bottom. With 3 items and index 2 selected, Up is on and Down is off; with
        /// no selection (-1), all four are off.
        /// </summary>
        private void RefreshButtonStates()
        {
            buttonChg.Enabled = listboxSchemas.SelectedIndex >= 0;
            buttonDel.Enabled = listboxSchemas.SelectedIndex >= 0;
            buttonUp.Enabled = listboxSchemas.SelectedIndex > 0;
            buttonDown.Enabled = listboxSchemas.SelectedIndex >= 0 && listboxSchemas.SelectedIndex < listboxSchemas.Items.Count - 1;
        }
    }
}
