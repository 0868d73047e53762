/*
 * Lets the user pick a tone country in an options page and writes that choice back into a Tones
 * parameter object. The constructor fills the combobox from the tone schemas held by
 * AudioManager.Instance and preselects the schema whose Name equals the stored Country.
 * ApplyChanges copies the selected schema's Name into Country and then calls the base
 * implementation.
 */
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.SoundService.Audio;
using Siemens.OptiClient.SoundService.Audio.Tones;
using Siemens.OptiClient.SoundService.Param.Sip;
using Tones = Siemens.OptiClient.SoundService.Param.Sip.Tones;

namespace Siemens.OptiClient.SoundService.Options.Sip
{
	public class TonesOptionControl : OptionControl
	{
		#region Fields
		private System.ComponentModel.IContainer components;

		private Siemens.OptiClient.SoundService.Param.Sip.Tones m_param;
		private Siemens.OptiClient.Forms.Combobox comboboxCountry;
        private Siemens.OptiClient.Forms.Label labelCountry;
        private bool m_bRuntime;

		#endregion

		#region Constructors
		public TonesOptionControl(Tones param, bool bRuntime, int iHelpContextId)
		{
            m_bRuntime = bRuntime;
            InitializeComponent();
            HelpContextId = iHelpContextId;
			m_param = param;

            comboboxCountry.Items.AddRange(AudioManager.Instance.ToneSchema.XmlToneSchemas);
            // The combobox is sorted, so the selection is found by comparing names rather than by
            // position. If no name matches, nothing is preselected.
            foreach (XmlToneSchema xts in comboboxCountry.Items)
			{
				if (xts.Name == param.Country)
				{
					comboboxCountry.SelectedItem = xts;
					break;
				}
			}
        }
        #endregion

		#region Methods
		private void InitializeComponent()
		{
			this.comboboxCountry = new Siemens.OptiClient.Forms.Combobox();
			this.labelCountry = new Siemens.OptiClient.Forms.Label();
			this.SuspendLayout();
			// 
			// comboboxCountry
			// 
			this.comboboxCountry.Location = new System.Drawing.Point(144, 16);
			this.comboboxCountry.Name = "comboboxCountry";
			this.comboboxCountry.Size = new System.Drawing.Size(208, 21);
			this.comboboxCountry.Sorted = true;
			this.comboboxCountry.TabIndex = 6;
			this.comboboxCountry.Tag = "";
			// 
			// labelCountry
			// 
			this.labelCountry.Location = new System.Drawing.Point(16, 16);
			this.labelCountry.Name = "labelCountry";
			this.labelCountry.Size = new System.Drawing.Size(128, 20);
			this.labelCountry.TabIndex = 5;
			this.labelCountry.Text = "Land:";
			// 
			// TonesOptionControl
			// 
			this.Controls.Add(this.comboboxCountry);
			this.Controls.Add(this.labelCountry);
			this.Name = "TonesOptionControl";
			this.Text = "Töne";
			this.ResumeLayout(false);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public override void ApplyChanges()
		{
			// When nothing is selected (index -1) or the item is not exactly an XmlToneSchema,
			// Country keeps its old value, but base.ApplyChanges still runs.
			if( comboboxCountry.SelectedIndex > -1 && comboboxCountry.SelectedItem.GetType() == typeof(XmlToneSchema) )
				m_param.Country = ((XmlToneSchema)comboboxCountry.SelectedItem).Name;
			base.ApplyChanges ();
		}
		#endregion
	}
}
