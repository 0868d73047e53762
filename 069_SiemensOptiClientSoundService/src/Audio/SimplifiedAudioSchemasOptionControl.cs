/*
 * Shows the configured audio schemas for this machine in a list box and lets the user add, edit,
 * delete, reorder and refresh them. Pending edits are kept in the list box until ApplyChanges
 * writes them back. The constructor and the refresh handler fill the list from the shared schema
 * list, keeping only schemas with no machine set or one matching the AudioManager machine, and
 * each kept schema runs FindDevices first. Deletions are held in a separate list and filtered out
 * of every refresh. A dirty flag, set by each edit, gates ApplyChanges, which moves listed schemas
 * to the front in list-box order, removes deleted ones, calls the base save and notifies the sound
 * service's audio manager.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Siemens.Diagnostics;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.Serialization;
using Siemens.Collections.Generic;
using Siemens.OptiClient.Forms;
using Trace = Siemens.Diagnostics.Trace;
using Label = Siemens.OptiClient.Forms.Label;
using Button = Siemens.OptiClient.Forms.Button;
using Application = Siemens.OptiClient.Runtime.Application;

namespace Siemens.OptiClient.SoundService.Audio
{
    /// <summary>
    /// Optioncontrol for managing advanced audio schemas in the configuration manager.
    /// </summary>
    public class SimplifiedAudioSchemasOptionControl : OptionControl
    {
        /// <summary>
        /// Stored from the constructor; no code in this class reads it.
        /// </summary>
        private bool m_bRuntime;

        private Listbox listboxSchemas;
        private Button buttonAdd;
        private Button buttonChg;
        private Button buttonDel;
        private Button buttonUp;
        private Button buttonDown;

        internal Label labelInfo;
        private IContainer components;
        /// <summary>
        /// The caller's schema list. This control reorders it in place during ApplyChanges and
        /// during a refresh with a null sender, and removes deleted schemas from it in
        /// ApplyChanges.
        /// </summary>
        private Siemens.OptiClient.Serialization.List<Schema> m_listSchemes;
        private Label labelOnlyWhenIdle;
        private Button buttonRefresh;
        /// <summary>
        /// Set by each add, change, delete, move and refresh. ApplyChanges does nothing while it is
        /// false and clears it after applying.
        /// </summary>
        private bool m_bDataPossiblyChanged;
        /// <summary>
        /// Schemas deleted in the list box. They stay in m_listSchemes until ApplyChanges removes
        /// them, and every refresh hides any schema whose Text equals one of them.
        /// </summary>
        private System.Collections.Generic.List<Schema> m_listDeletedSchemes = new System.Collections.Generic.List<Schema>();
        
        
        /// <summary>
        /// Create new Optioncontrol for advanced audio schema configuration.
        /// </summary>
        /// <param name="listSchemes">List of adcanced audio schemas.</param>
        /// <param name="bRuntime">Are we in runtime environment?</param>
        /// <param name="iHelpContextId">Help context id of the option control.</param>
        public SimplifiedAudioSchemasOptionControl(Siemens.OptiClient.Serialization.List<Schema> listSchemes, bool bRuntime, int iHelpContextId)
        {
            if (Trace.Active)
            {
                T.W("SimplifiedAudioSchemasOptionControl (E)");
            }

            m_bDataPossiblyChanged = false;

            InitializeComponent();

            if (Application.IsVDISupported)
            {
                VisibleMode = VisibleModes.Box;
            }

            Text = "Audio-Schemen";
            HelpContextId = iHelpContextId;
            m_listSchemes = listSchemes;
            m_bRuntime = bRuntime;
            SettingsPosition.Priority = 12;


            // Only schemas with an empty machine, or one equal to the local AudioManager machine
            // ignoring case, are listed. The others stay in m_listSchemes unchanged and are never
            // shown here.
            foreach (Schema v in listSchemes)
            {
                if (string.IsNullOrEmpty(v.Machine) || string.Compare(v.Machine, AudioManager.Instance.Machine, true) == 0)
                {
                    v.FindDevices();
                    listboxSchemas.Items.Add(v);
                }
            }

            DialogMode = OptionDialogMode.OkCancel;
            if (Trace.Active)
            {
                T.W("SimplifiedAudioSchemasOptionControl (L)");
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listboxSchemas = new Siemens.OptiClient.Forms.Listbox();
            this.buttonAdd = new Siemens.OptiClient.Forms.Button();
            this.buttonChg = new Siemens.OptiClient.Forms.Button();
            this.buttonDel = new Siemens.OptiClient.Forms.Button();
            this.buttonUp = new Siemens.OptiClient.Forms.Button();
            this.buttonDown = new Siemens.OptiClient.Forms.Button();
            this.labelInfo = new Siemens.OptiClient.Forms.Label();
            this.labelOnlyWhenIdle = new Siemens.OptiClient.Forms.Label();
            this.buttonRefresh = new Siemens.OptiClient.Forms.Button();
            this.SuspendLayout();
            // 
            // listboxSchemas
            // 
            this.listboxSchemas.Location = new System.Drawing.Point(8, 43);
            this.listboxSchemas.Name = "listboxSchemas";
            this.listboxSchemas.Size = new System.Drawing.Size(264, 277);
            this.listboxSchemas.TabIndex = 0;
            this.listboxSchemas.SelectedIndexChanged += new System.EventHandler(this.listboxSchemas_SelectedIndexChanged);
            // 
            // buttonAdd
            // 
            this.buttonAdd.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Modern;
            this.buttonAdd.DragSize = new System.Drawing.Size(4, 4);
            this.buttonAdd.DropDownArrowColor = System.Drawing.Color.White;
            this.buttonAdd.Location = new System.Drawing.Point(283, 43);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(100, 24);
            this.buttonAdd.TabIndex = 1;
            this.buttonAdd.Tag = "Fügt ein neues Audio-Schema der Liste hinzu";
            this.buttonAdd.Text = "Hinzufügen...";
            this.buttonAdd.ToolTipText = "Fügt ein neues Audio-Schema der Liste hinzu";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonChg
            // 
            this.buttonChg.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Modern;
            this.buttonChg.DragSize = new System.Drawing.Size(4, 4);
            this.buttonChg.DropDownArrowColor = System.Drawing.Color.White;
            this.buttonChg.Enabled = false;
            this.buttonChg.Location = new System.Drawing.Point(283, 75);
            this.buttonChg.Name = "buttonChg";
            this.buttonChg.Size = new System.Drawing.Size(100, 24);
            this.buttonChg.TabIndex = 2;
            this.buttonChg.Tag = "Ändert das selektierte Audio-Schema";
            this.buttonChg.Text = "Ändern...";
            this.buttonChg.ToolTipText = "Ändert das selektierte Audio-Schema";
            this.buttonChg.Click += new System.EventHandler(this.buttonChg_Click);
            // 
            // buttonDel
            // 
            this.buttonDel.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Modern;
            this.buttonDel.DragSize = new System.Drawing.Size(4, 4);
            this.buttonDel.DropDownArrowColor = System.Drawing.Color.White;
            this.buttonDel.Enabled = false;
            this.buttonDel.Location = new System.Drawing.Point(283, 107);
            this.buttonDel.Name = "buttonDel";
            this.buttonDel.Size = new System.Drawing.Size(100, 24);
            this.buttonDel.TabIndex = 3;
            this.buttonDel.Tag = "Löscht das selektierte Audio-Schema";
            this.buttonDel.Text = "Löschen";
            this.buttonDel.ToolTipText = "Löscht das selektierte Audio-Schema";
            this.buttonDel.Click += new System.EventHandler(this.buttonDel_Click);
            // 
            // buttonUp
            // 
            this.buttonUp.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Modern;
            this.buttonUp.DragSize = new System.Drawing.Size(4, 4);
            this.buttonUp.DropDownArrowColor = System.Drawing.Color.White;
            this.buttonUp.Enabled = false;
            this.buttonUp.Location = new System.Drawing.Point(283, 266);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(100, 24);
            this.buttonUp.TabIndex = 4;
            this.buttonUp.Tag = "";
            this.buttonUp.Text = "nach oben";
            this.buttonUp.ToolTipText = "Bewegt das selektierte Audio-Schema eine Position nach oben";
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            this.buttonDown.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Modern;
            this.buttonDown.DragSize = new System.Drawing.Size(4, 4);
            this.buttonDown.DropDownArrowColor = System.Drawing.Color.White;
            this.buttonDown.Enabled = false;
            this.buttonDown.Location = new System.Drawing.Point(283, 296);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new System.Drawing.Size(100, 24);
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
            this.labelInfo.Size = new System.Drawing.Size(458, 32);
            this.labelInfo.TabIndex = 6;
            this.labelInfo.Text = "Konfigurierte Audio-Schemen und deren Reihenfolge für die Aktivierung:";
            // 
            // labelOnlyWhenIdle
            // 
            this.labelOnlyWhenIdle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelOnlyWhenIdle.Location = new System.Drawing.Point(8, 327);
            this.labelOnlyWhenIdle.Name = "labelOnlyWhenIdle";
            this.labelOnlyWhenIdle.Size = new System.Drawing.Size(402, 54);
            this.labelOnlyWhenIdle.TabIndex = 8;
            this.labelOnlyWhenIdle.Text = "Änderungen werden erst durchgeführt, wenn keine Audioverbindung mehr besteht.";
            this.labelOnlyWhenIdle.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Modern;
            this.buttonRefresh.DragSize = new System.Drawing.Size(4, 4);
            this.buttonRefresh.DropDownArrowColor = System.Drawing.Color.White;
            this.buttonRefresh.Location = new System.Drawing.Point(283, 137);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(100, 24);
            this.buttonRefresh.TabIndex = 7;
            this.buttonRefresh.Text = "Aktualisieren";
            this.buttonRefresh.ToolTipText = "Liest die aktuellen Audiogeräte neu ein und aktualisiert die Anzeige.";
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // SimplifiedAudioSchemasOptionControl
            // 
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.labelOnlyWhenIdle);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.buttonDown);
            this.Controls.Add(this.buttonUp);
            this.Controls.Add(this.buttonDel);
            this.Controls.Add(this.buttonChg);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.listboxSchemas);
            this.EnabledMode = Siemens.OptiClient.Serialization.EnabledModes.Runtime;
            this.HelpContextId = 41110;
            this.Name = "SimplifiedAudioSchemasOptionControl";
            this.Runtime = true;
            this.Size = new System.Drawing.Size(418, 411);
            this.Controls.SetChildIndex(this.listboxSchemas, 0);
            this.Controls.SetChildIndex(this.buttonAdd, 0);
            this.Controls.SetChildIndex(this.buttonChg, 0);
            this.Controls.SetChildIndex(this.buttonDel, 0);
            this.Controls.SetChildIndex(this.buttonUp, 0);
            this.Controls.SetChildIndex(this.buttonDown, 0);
            this.Controls.SetChildIndex(this.labelInfo, 0);
            this.Controls.SetChildIndex(this.labelOnlyWhenIdle, 0);
            this.Controls.SetChildIndex(this.buttonRefresh, 0);
            this.Controls.SetChildIndex(this.labelWarning, 0);
            this.Controls.SetChildIndex(this.labelAttention, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        [Obfuscation(Exclude = true)]
        public override void ApplyChanges ()
        {
            if (m_bDataPossiblyChanged)
            {
                // put all schemes, which still exists, at the beginning of list, so that they are tried first to activate
                for (int ixscheme = listboxSchemas.Items.Count - 1; ixscheme >= 0; ixscheme--)
                {
                    // Walking backward and inserting each schema at index 0 copies the list-box
                    // order to the front of m_listSchemes. For a list box of [A, B, C] and a
                    // stored list of [X, C, A, B], the steps give [C, X, A, B], then [B, C, X, A],
                    // then [A, B, C, X], so hidden schemas end up after the listed ones.
                    Schema refSchema = listboxSchemas.Items[ixscheme] as Schema;

                    if (refSchema != null)
                    {
                        m_listSchemes.Remove(refSchema);
                        m_listSchemes.Insert(0, refSchema);
                    }
                }

                // Deleted schemas are no longer in the list box, so the loop above never reinserts
                // them. They are removed only here, and m_listDeletedSchemes is not cleared.
                foreach (var schema in m_listDeletedSchemes)
                {
                    m_listSchemes.Remove(schema);
                }
                // The base save runs only after m_listSchemes has its final order and content.
                base.ApplyChanges();

                // The audio manager is notified only if the SoundService plugin is found.
                // Otherwise the list is changed without any notice.
                var service = PluginManager.GetService(typeof(SoundService)) as SoundService;
                if (service != null)
                {
                    service.AudioManager.AudioSchemaListConfigurationChanged();
                }

                m_bDataPossiblyChanged = false;
            }
        }


        [Obfuscation(Exclude = true)]
        private void buttonAdd_Click (object sender, System.EventArgs e)
        {
            if (Trace.Active)
            {
                T.W("buttonAdd_Click (E)");
            }

            // The new schema starts with empty text, which the add dialog fills in. If the dialog
            // is cancelled, the schema is dropped and never enters either list.
            Schema refscheme = new Schema("");

            Cursor = Cursors.WaitCursor;
            System.Windows.Forms.Cursor.Show();
            SchemaDetailForm schemesDetailForm = new SchemaAddForm(refscheme);
            // Dialog help ids are offset from the control's own id: +2 for add and +4 for change.
            schemesDetailForm.HelpContextId = HelpContextId + 2;
            if (schemesDetailForm.ShowDialog(this) == DialogResult.OK)
            {
                // After OK, the schema goes to index 0 of the list box. The refresh handler is
                // then called with a null sender so that the list-box order, including the new
                // schema, is copied into m_listSchemes first. Without that step the new schema
                // would be lost when the list is rebuilt from m_listSchemes.
                m_bDataPossiblyChanged = true;
                // put new scheme at the beginning of list, so that it is tried first to activate
                listboxSchemas.Items.Insert(0, refscheme);

                // Refresh List but keep deleted values in view.
                this.buttonRefresh_Click(null, System.EventArgs.Empty);
            }
            // The cursor is reset whether or not the dialog was confirmed.
            Cursor = Cursors.Default;
            if (Trace.Active)
            {
                T.W("buttonAdd_Click (L)");
            }
        }


        [Obfuscation(Exclude = true)]
        private void buttonChg_Click (object sender, System.EventArgs e)
        {
            if (Trace.Active)
            {
                T.W("buttonChg_Click (E)");
            }

            if (listboxSchemas.SelectedItem != null)
            {
                Schema refscheme = listboxSchemas.SelectedItem as Schema;
                if (refscheme != null)
                {
                    SchemaDetailForm schemesDetailForm = new SchemaChgForm(refscheme);
                    schemesDetailForm.HelpContextId = HelpContextId + 4;
                    if (schemesDetailForm.ShowDialog(this) == DialogResult.OK)
                    {
                        // As after an add, the null-sender refresh saves the current list-box
                        // order into m_listSchemes before rebuilding the list with fresh device
                        // data.
                        m_bDataPossiblyChanged = true;

                        // Refresh List but keep deleted values in view.
                        this.buttonRefresh_Click(null, System.EventArgs.Empty);
                    }
                }
            }

            if (Trace.Active)
            {
                T.W("buttonChg_Click (L)");
            }
        }


        [Obfuscation(Exclude = true)]
        private void buttonDel_Click (object sender, System.EventArgs e)
        {
            if (Trace.Active)
            {
                T.W("buttonDel_Click (E)");
            }

            if (listboxSchemas.SelectedIndex >= 0)
            {
                Schema refScheme=listboxSchemas.SelectedItem as Schema;
                if(refScheme!=null)
                {
                    // An item that is not a Schema is removed from view without being recorded, so
                    // ApplyChanges cannot remove it from m_listSchemes.
                    m_listDeletedSchemes.Add(refScheme);
                }

                m_bDataPossiblyChanged = true;
                listboxSchemas.Items.RemoveAt(listboxSchemas.SelectedIndex);
                // The buttons are recomputed from whatever selection remains after the removal.
                RefreshButtonStates();
            }

            if (Trace.Active)
            {
                T.W("buttonDel_Click (L)");
            }
        }


        [Obfuscation(Exclude = true)]
        private void listboxSchemas_SelectedIndexChanged (object sender, System.EventArgs e)
        {
            RefreshButtonStates();
        }


        [Obfuscation(Exclude = true)]
        private void buttonUp_Click (object sender, System.EventArgs e)
        {
            if (Trace.Active)
            {
                T.W("buttonUp_Click (E)");
            }

            Cursor = Cursors.WaitCursor;
            System.Windows.Forms.Cursor.Show();
            int iIndex = listboxSchemas.SelectedIndex;
            // This check excludes both index 0 and no selection (-1). For example, with 4 items
            // and index 2 selected, the item moves to 1 and stays selected, Up stays enabled
            // because 1 > 0, and Down becomes enabled.
            if (iIndex > 0)
            {
                m_bDataPossiblyChanged = true;
                object obj = listboxSchemas.SelectedItem;
                listboxSchemas.Items.RemoveAt(iIndex);
                iIndex--;
                listboxSchemas.Items.Insert(iIndex, obj);
                listboxSchemas.SelectedIndex = iIndex;
                buttonUp.Enabled = (iIndex > 0);
                buttonDown.Enabled = true;
            }
            Cursor = Cursors.Default;

            if (Trace.Active)
            {
                T.W("buttonUp_Click (L)");
            }
        }


        [Obfuscation(Exclude = true)]
        private void buttonDown_Click (object sender, System.EventArgs e)
        {
            if (Trace.Active)
            {
                T.W("buttonDown_Click (E)");
            }

            Cursor = Cursors.WaitCursor;
            System.Windows.Forms.Cursor.Show();
            int iIndex = listboxSchemas.SelectedIndex;
            // With 4 items and index 1 selected, the item moves to 2 and stays selected. Down
            // stays enabled because 2 < 3, and Up becomes enabled.
            if (iIndex >= 0)
            {
                m_bDataPossiblyChanged = true;
                object obj = listboxSchemas.SelectedItem;
                listboxSchemas.Items.RemoveAt(iIndex);
                iIndex++;
                listboxSchemas.Items.Insert(iIndex, obj);
                listboxSchemas.SelectedIndex = iIndex;
                buttonUp.Enabled = true;
                buttonDown.Enabled = (iIndex < listboxSchemas.Items.Count - 1);
            }
            Cursor = Cursors.Default;

            if (Trace.Active)
            {
                T.W("buttonDown_Click (L)");
            }
        }


        [Obfuscation(Exclude = true)]
        private void buttonRefresh_Click (object sender, System.EventArgs e)
        {
            if (Trace.Active)
            {
                T.W("buttonRefresh_Click (E)");
            }

            Cursor = Cursors.WaitCursor;
            System.Windows.Forms.Cursor.Show();
            // The device rescan runs before FindDevices below so that the listed schemas reflect
            // the current devices.
            AudioManager.Instance.SearchAudioDevices();

            // A null sender marks a call from the add or change handler rather than a button
            // click. Only in that case is the list-box order copied into m_listSchemes, in the
            // same way as ApplyChanges. A real click rebuilds the list from m_listSchemes in its
            // stored order.
            if (sender == null)
            {
                // put all schemes, which still exists, at the beginning of list, so that they are tried first to activate
                for (int ixscheme = listboxSchemas.Items.Count - 1; ixscheme >= 0; ixscheme--)
                {
                    Schema refSchema = listboxSchemas.Items[ixscheme] as Schema;

                    if (refSchema != null)
                    {
                        m_listSchemes.Remove(refSchema);
                        m_listSchemes.Insert(0, refSchema);
                    }
                }
            }

            listboxSchemas.Items.Clear();

            foreach (Schema schema in m_listSchemes)
            {
                bool filter = false;
                foreach (var deletedScheme in m_listDeletedSchemes)
                {
                    // Deleted schemas are matched by Text, not by reference. Any stored schema
                    // with the same text as a deleted one is also hidden.
                    if (schema.Text == deletedScheme.Text)
                    {
                        filter = true;
                        break;
                    }
                }

                if (!filter)
                {
                    if (string.IsNullOrEmpty(schema.Machine) || string.Compare(schema.Machine, AudioManager.Instance.Machine, true) == 0)
                    {
                        schema.FindDevices();
                        listboxSchemas.Items.Add(schema);
                    }
                }
            }

            RefreshButtonStates();

            Cursor = Cursors.Default;

            // The flag is set even by a plain refresh with no edits, so the next ApplyChanges will
            // still reorder, save and notify.
            m_bDataPossiblyChanged = true;

            if (Trace.Active)
            {
                T.W("buttonRefresh_Click (L)");
            }
        }


        /// <summary>
        /// Change and Delete are enabled whenever an item is selected, Up unless the first item is
        /// selected, and Down unless the last one is. With no selection (-1) all four are disabled.
        /// For example, with 3 items and index 2 selected, Up is on and Down is off.
        /// </summary>
        private void RefreshButtonStates ()
        {
            buttonChg.Enabled = listboxSchemas.SelectedIndex >= 0;
            buttonDel.Enabled = listboxSchemas.SelectedIndex >= 0;

            buttonUp.Enabled = listboxSchemas.SelectedIndex > 0;
            buttonDown.Enabled = listboxSchemas.SelectedIndex >= 0 && listboxSchemas.SelectedIndex < listboxSchemas.Items.Count - 1;
        }
    }
}
