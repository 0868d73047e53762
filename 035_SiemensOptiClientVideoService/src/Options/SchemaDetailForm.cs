/*
 * Edits one Schema in place. The constructor fills a name box and a camera list from the scheme
 * and from the cameras the VideoService reports. OK writes the trimmed name and the chosen camera
 * back and closes with OK. Input_Changed runs once at construction and on every edit, enabling OK
 * only when the trimmed name is not empty and a camera is selected. Cancel closes without touching
 * the scheme.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.VideoService.Params;
using Siemens.Runtime;

namespace Siemens.OptiClient.VideoService.Options
{
    /// <summary>
    /// Dialog for one video scheme: its name and its camera, chosen from the cameras the video
    /// service finds. OK, enabled once both are given, writes them into the scheme.
    /// </summary>
    public class SchemaDetailForm : Dialog
    {
        /// <summary>
        /// The scheme being edited; only buttonOk_Click changes it.
        /// </summary>
        private Schema m_schema;
        private Siemens.OptiClient.Forms.Label labelText = new Siemens.OptiClient.Forms.Label();
        private Textbox textboxText = new Textbox();
        private Siemens.OptiClient.Forms.Label labelDevice = new Siemens.OptiClient.Forms.Label();
        private Combobox comboboxDevice = new Combobox();
        private Siemens.OptiClient.Forms.Button buttonOk = new Siemens.OptiClient.Forms.Button();
        private Siemens.OptiClient.Forms.Button buttonCancel = new Siemens.OptiClient.Forms.Button();

        public SchemaDetailForm(Schema schema)
        {
            m_schema = schema;

            labelText.Location = new Point(8, 11);
            labelText.Size = new Size(90, 20);
            labelText.Text = Lng.GetString("SchemaDetailForm", "labelText.Text", "Name:");
            textboxText.Location = new Point(100, 8);
            textboxText.Size = new Size(192, 20);
            textboxText.Text = schema.Text;
            textboxText.TextChanged += new EventHandler(Input_Changed);

            labelDevice.Location = new Point(8, 37);
            labelDevice.Size = new Size(90, 20);
            labelDevice.Text = Lng.GetString("SchemaDetailForm", "labelDevice.Text", "Kamera:");
            comboboxDevice.DropDownStyle = ComboBoxStyle.DropDownList;
            comboboxDevice.Location = new Point(100, 34);
            comboboxDevice.Size = new Size(192, 21);
            // Without the video service, the list holds no found cameras, only the scheme's own
            // camera if it names one.
            VideoService service = PluginManager.GetService(typeof(VideoService)) as VideoService;
            if (service != null)
            {
                comboboxDevice.Items.AddRange(service.VideoManager.Devices);
            }
            // A camera the scheme names that is not present now is added, so the current choice
            // still shows and can be kept; an empty name is not added.
            if (schema.Device.Length > 0 && !comboboxDevice.Items.Contains(schema.Device))
            {
                comboboxDevice.Items.Add(schema.Device);
            }
            // An empty Device matches no item, so nothing is selected and OK starts disabled.
            comboboxDevice.SelectedItem = schema.Device;
            // This is subscribed after the initial selection, so setting that selection does not
            // run the handler; the last call in the constructor sets the state instead.
            comboboxDevice.SelectedIndexChanged += new EventHandler(Input_Changed);

            buttonOk.BackgroundType = ButtonBackgroundTypes.Normal;
            buttonOk.Click += new EventHandler(buttonOk_Click);
            buttonOk.Location = new Point(132, 64);
            buttonOk.Size = new Size(76, 24);
            buttonOk.Text = Lng.GetString("Siemens.OptiClient", "Forms", "buttonOK.Text", "OK");

            buttonCancel.BackgroundType = ButtonBackgroundTypes.Normal;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            buttonCancel.Location = new Point(216, 64);
            buttonCancel.Size = new Size(76, 24);
            buttonCancel.Text = Lng.GetString("Siemens.OptiClient", "Forms", "buttonCancel.Text", "Abbrechen");

            ClientSize = new Size(300, 96);
            Controls.AddRange(new Control[] { labelText, textboxText, labelDevice, comboboxDevice, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            // Sets OK's initial state; for example, a new scheme with empty text starts with OK
            // disabled.
            Input_Changed(null, EventArgs.Empty);
        }

        private void Input_Changed(object sender, EventArgs e)
        {
            // For example, a name of two spaces trims to length 0, so OK stays disabled even with
            // a camera chosen.
            buttonOk.Enabled = textboxText.Text.Trim().Length > 0 && comboboxDevice.SelectedItem != null;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Enter reaches the accept button also while it is disabled.
            if (!buttonOk.Enabled)
            {
                return;
            }
            // The name is stored trimmed, matching the check in Input_Changed.
            m_schema.Text = textboxText.Text.Trim();
            // The cast holds because every item is a string, either from the service's Devices
            // array or the scheme's own Device.
            m_schema.Device = (string)comboboxDevice.SelectedItem;
            Close(DialogResult.OK);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close(DialogResult.Cancel);
        }
    }
}
