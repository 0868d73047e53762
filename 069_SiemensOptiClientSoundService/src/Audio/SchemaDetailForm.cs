/*
 * Lays out one labelled row per schema field, fills the lists from the audio manager's controllers
 * and existing devices, and preselects what the schema names. A name the manager does not list is
 * added in brackets and selected. On OK such an entry leaves that part of the schema as it was,
 * while a plain name is looked up again and written. Every text change and list selection reruns
 * Input_Changed, which keeps OK disabled until the name, controller, voice-in, voice-out and
 * ringer are set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.Forms;
using Siemens.Runtime;

namespace Siemens.OptiClient.SoundService.Audio
{
    /// <summary>
    /// Dialog for one audio schema: its name, its controller and its sound cards for voice in,
    /// voice out, ringer and (optional) second set, chosen from those the audio manager finds.
    /// OK, enabled once all but the second set are given, writes them into the schema.
    /// </summary>
    public class SchemaDetailForm : Dialog
    {
        /// <summary>
        /// Entry of the second-set list that stands for no card; choosing it clears that card in
        /// the schema on OK.
        /// </summary>
        private static readonly string l_sNone = Lng.GetString("SchemaDetailForm", "None.Text", "-");

        private Schema m_schema;
        private Textbox textboxText = new Textbox();
        private Combobox comboboxController = new Combobox();
        private Combobox comboboxVoiceIn = new Combobox();
        private Combobox comboboxVoiceOut = new Combobox();
        private Combobox comboboxRinger = new Combobox();
        private Combobox comboboxSecondset = new Combobox();
        private Siemens.OptiClient.Forms.Button buttonOk = new Siemens.OptiClient.Forms.Button();
        private Siemens.OptiClient.Forms.Button buttonCancel = new Siemens.OptiClient.Forms.Button();
        /// <summary>
        /// Top of the next row; each AddRow call advances it by 27, and the buttons and client
        /// height are placed from its final value. With six rows it ends at 8 + 6 × 27 = 170, so
        /// the buttons sit at y 174 and the client area is 384 × 206.
        /// </summary>
        private int m_iTop = 8;

        public SchemaDetailForm(Schema schema)
        {
            m_schema = schema;
            AudioManager manager = AudioManager.Instance;

            AddRow(Lng.GetString("SchemaDetailForm", "labelText.Text", "Name:"), textboxText);
            textboxText.Text = schema.Text;
            // Subscribed after the text is set, so filling the box does not run the check; the
            // last call in the constructor sets OK's first state.
            textboxText.TextChanged += new EventHandler(Input_Changed);

            AddRow(Lng.GetString("SchemaDetailForm", "labelController.Text", "Steuerung:"), comboboxController);
            foreach (IController controller in manager.Controllers)
                comboboxController.Items.Add(controller.Text);
            // An empty controller name leaves nothing selected, which keeps OK disabled.
            Select(comboboxController, schema.ControllerName);

            AddRow(Lng.GetString("SchemaDetailForm", "labelVoiceIn.Text", "Sprachaufnahme:"), comboboxVoiceIn);
            AddRow(Lng.GetString("SchemaDetailForm", "labelVoiceOut.Text", "Sprachausgabe:"), comboboxVoiceOut);
            AddRow(Lng.GetString("SchemaDetailForm", "labelRinger.Text", "Signalausgabe:"), comboboxRinger);
            AddRow(Lng.GetString("SchemaDetailForm", "labelSecondset.Text", "Zusatzlautsprecher:"), comboboxSecondset);
            comboboxSecondset.Items.Add(l_sNone);
            // The same device names fill all four lists in the same order; only the second-set
            // list also has the none entry, placed first.
            foreach (Siemens.Audio.Device device in manager.ExistingDevices)
            {
                comboboxVoiceIn.Items.Add(device.Name);
                comboboxVoiceOut.Items.Add(device.Name);
                comboboxRinger.Items.Add(device.Name);
                comboboxSecondset.Items.Add(device.Name);
            }
            Select(comboboxVoiceIn, schema.VoiceInSoundcard.Text);
            Select(comboboxVoiceOut, schema.VoiceOutSoundcard.Text);
            Select(comboboxRinger, schema.RingerSoundcard.Text);
            // An empty second-set name selects the none entry rather than leaving the list without
            // a selection.
            Select(comboboxSecondset, schema.SecondsetSoundcard.Text.Length > 0 ? schema.SecondsetSoundcard.Text : l_sNone);

            buttonOk.BackgroundType = ButtonBackgroundTypes.Normal;
            buttonOk.Click += new EventHandler(buttonOk_Click);
            buttonOk.Location = new Point(216, m_iTop + 4);
            buttonOk.Size = new Size(76, 24);
            buttonOk.Text = Lng.GetString("Siemens.OptiClient", "Forms", "buttonOK.Text", "OK");

            buttonCancel.BackgroundType = ButtonBackgroundTypes.Normal;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            buttonCancel.Location = new Point(300, m_iTop + 4);
            buttonCancel.Size = new Size(76, 24);
            buttonCancel.Text = Lng.GetString("Siemens.OptiClient", "Forms", "buttonCancel.Text", "Abbrechen");

            ClientSize = new Size(384, m_iTop + 36);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            Input_Changed(null, EventArgs.Empty);
        }

        /// <summary>
        /// The label sits three pixels lower than its field so the texts line up. A combo box
        /// becomes a pick-only list, so only listed names can be chosen, and its selection changes
        /// rerun the OK check.
        /// </summary>
        private void AddRow(string sLabel, Control control)
        {
            Siemens.OptiClient.Forms.Label label = new Siemens.OptiClient.Forms.Label();
            label.Location = new Point(8, m_iTop + 3);
            label.Size = new Size(128, 20);
            label.Text = sLabel;
            control.Location = new Point(136, m_iTop);
            control.Size = new Size(240, 21);
            ComboBox combobox = control as ComboBox;
            if (combobox != null)
            {
                combobox.DropDownStyle = ComboBoxStyle.DropDownList;
                combobox.SelectedIndexChanged += new EventHandler(Input_Changed);
            }
            Controls.Add(label);
            Controls.Add(control);
            m_iTop += 27;
        }

        /// <summary>
        /// Selects the named entry; a name not present is listed in brackets, so the schema still
        /// shows it.
        /// </summary>
        private static void Select(ComboBox combobox, string sName)
        {
            if (sName.Length == 0)
                return;
            if (!combobox.Items.Contains(sName))
                combobox.Items.Add("(" + sName + ")");
            // Contains is asked again after the possible add, so a listed name selects its plain
            // entry and any other name its bracketed one. E.g. a schema naming "Card A" with no
            // such device gets "(Card A)" appended and selected.
            combobox.SelectedIndex = combobox.Items.IndexOf(combobox.Items.Contains(sName) ? (object)sName : "(" + sName + ")");
        }

        private void Input_Changed(object sender, EventArgs e)
        {
            // The second set is not part of the check, since none is an allowed choice there.
            buttonOk.Enabled = textboxText.Text.Trim().Length > 0 && comboboxController.SelectedItem != null
                && comboboxVoiceIn.SelectedItem != null && comboboxVoiceOut.SelectedItem != null && comboboxRinger.SelectedItem != null;
        }

        /// <summary>
        /// A card shown in brackets is not present; the schema keeps naming it.
        /// </summary>
        private void SetSoundcard(SoundcardParam param, ComboBox combobox)
        {
            // No selection or the none entry clears the card. A bracketed name is left alone, so
            // the schema keeps it. Any other name is looked up by the audio manager and set.
            string sName = (string)combobox.SelectedItem;
            if (sName == null || sName == l_sNone)
                m_schema.ChangeToSetParam(param, null);
            else if (!sName.StartsWith("("))
                m_schema.ChangeToSetParam(param, AudioManager.Instance.GetSoundCard(sName));
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Enter reaches the accept button also while it is disabled.
            if (!buttonOk.Enabled)
            {
                return;
            }
            // Stored trimmed, matching the trimmed test that enabled OK.
            m_schema.Text = textboxText.Text.Trim();
            string sController = (string)comboboxController.SelectedItem;
            // A bracketed controller is one the manager did not list; the schema keeps its
            // controller then.
            if (!sController.StartsWith("("))
                m_schema.ChangeTo(AudioManager.Instance.GetController(sController));
            SetSoundcard(m_schema.VoiceInSoundcard, comboboxVoiceIn);
            SetSoundcard(m_schema.VoiceOutSoundcard, comboboxVoiceOut);
            SetSoundcard(m_schema.RingerSoundcard, comboboxRinger);
            SetSoundcard(m_schema.SecondsetSoundcard, comboboxSecondset);
            // Closes with OK only after every field was written; Cancel leaves the schema
            // untouched.
            Close(DialogResult.OK);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close(DialogResult.Cancel);
        }
    }
}
