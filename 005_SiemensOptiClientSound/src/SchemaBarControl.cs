/*
 * Adds a bar control that is zero wide until the audio manager reports a new sound card. It then
 * widens to its 24-pixel button and blinks it through a 500 ms timer. A report that arrives before
 * OnLoad is only stored in m_sSoundcardNew and shown on load. Clicking hides the button again,
 * asks the user, and builds a schema for the stored card, which the audio manager receives as a
 * priority schema if the add dialog ends with OK. Dispose removes the event subscription and the
 * timer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.OptiClient.SoundService.Audio;
using Siemens.Runtime;

namespace Siemens.OptiClient.Sound
{
    /// <summary>
    /// Bar control that stays zero wide until the audio manager finds a sound card not seen
    /// before, then shows a blinking button that offers an audio schema for that card.
    /// </summary>
    public class SchemaBarControl : BarControl
    {
        /// <summary>
        /// Question shown on click, looked up by the language service with a German default text.
        /// </summary>
        private static readonly string l_sNewSoundcard = Lng.GetString("SchemaBarControl", "msgboxSoundcardNew",
            "Es wurde eine neue Soundkarte gefunden. Möchten Sie diese nun konfigurieren und anschließend benutzen?");

        private Siemens.OptiClient.SoundService.SoundService m_serviceSound;
        private Siemens.OptiClient.Forms.Button buttonSchema;
        private Timer timerDevice;
        private bool m_bLoaded = false;
        /// <summary>
        /// Name of the card waiting for the user; null means nothing is pending. A later report
        /// overwrites an earlier one that has not been answered yet.
        /// </summary>
        private string m_sSoundcardNew = null;
        /// <summary>
        /// Image for the next tick: false shows the new-device image, true the empty one.
        /// </summary>
        private bool m_bBlinkOn = false;

        public SchemaBarControl(Siemens.OptiClient.SoundService.SoundService serviceSound)
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Selectable, false);
            BackColor = Color.Transparent;

            buttonSchema = new Siemens.OptiClient.Forms.Button();
            buttonSchema.BackgroundType = ButtonBackgroundTypes.Picture;
            buttonSchema.Location = new Point(0, 2);
            buttonSchema.Size = new Size(24, 24);
            buttonSchema.TabStop = false;
            buttonSchema.ToolTipText = Lng.GetString("SchemaBarControl", "buttonSchema.ToolTipText", "Eine neue Soundkarte ist verfügbar");
            buttonSchema.Visible = false;
            buttonSchema.Click += new EventHandler(buttonSchema_Click);
            timerDevice = new Timer();
            timerDevice.Interval = 500;
            timerDevice.Tick += new EventHandler(timerDevice_Tick);

            Controls.Add(buttonSchema);
            HelpContextId = 41330;
            Name = "SchemaBarControl";
            Size = new Size(24, 28);
            // Size sets the height to 28; the width is then forced to 0, so the control takes no
            // room in the bar until ShowNewSoundcard.
            Width = 0;

            m_serviceSound = serviceSound;
            m_serviceSound.AudioManager.SoundcardAdded += new AudioManager.SoundcardAddedEventHandler(AudioManager_SoundcardAdded);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing a newly built delegate works because delegates compare equal by target
                // and method.
                m_serviceSound.AudioManager.SoundcardAdded -= new AudioManager.SoundcardAddedEventHandler(AudioManager_SoundcardAdded);
                timerDevice.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A card reported before load is shown now.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_bLoaded = true;
            if (m_sSoundcardNew != null)
                ShowNewSoundcard();
        }

        private void AudioManager_SoundcardAdded(List<Soundcard> soundcardsAdded)
        {
            // Before load, only the name is stored and no control is touched, on whatever thread
            // the event comes. After load, calls from other threads are posted with BeginInvoke
            // and re-enter here on the UI thread.
            if (m_bLoaded && InvokeRequired)
            {
                BeginInvoke(new AudioManager.SoundcardAddedEventHandler(AudioManager_SoundcardAdded), new object[] { soundcardsAdded });
                return;
            }
            // Only the first card of the reported list is taken.
            m_sSoundcardNew = soundcardsAdded[0].Text;
            if (m_bLoaded)
                ShowNewSoundcard();
        }

        private void ShowNewSoundcard()
        {
            Width = buttonSchema.Width;
            buttonSchema.Visible = true;
            // Calling the tick handler directly shows the new-card image at once instead of after
            // 500 ms: with m_bBlinkOn false it loads NewAudioDevice and sets the flag to true.
            timerDevice_Tick(null, EventArgs.Empty);
            timerDevice.Enabled = true;
        }

        /// <summary>
        /// Swaps the new-card image and the empty one every 500 ms.
        /// </summary>
        private void timerDevice_Tick(object sender, EventArgs e)
        {
            buttonSchema.BackImage = OptiClientSchema.LoadImage(m_bBlinkOn ? "NewDeviceEmpty_en_24x24_32" : "NewAudioDevice_en_24x24_32");
            m_bBlinkOn = !m_bBlinkOn;
        }

        /// <summary>
        /// Offers a schema that uses the new card for voice and ringer; it is put at the head of
        /// the schemas when the dialog ends with OK.
        /// </summary>
        private void buttonSchema_Click(object sender, EventArgs e)
        {
            // The flag is reset so the next ShowNewSoundcard again starts with the new-card image.
            timerDevice.Enabled = false;
            m_bBlinkOn = false;
            buttonSchema.Visible = false;
            Width = 0;

            string sSoundcard = m_sSoundcardNew;
            // The pending name is taken and cleared before the question, so a No answer drops this
            // card, and only a later report shows the button again.
            m_sSoundcardNew = null;
            if (Forms.MessageBox.Show(l_sNewSoundcard, MessageBoxButtons.YesNo, true) != DialogResult.Yes)
                return;

            AudioManager manager = m_serviceSound.AudioManager;
            // The schema is named after the card, switched to the soundcard controller, and given
            // that card for voice in, voice out and ringer.
            Schema schema = new Schema(sSoundcard);
            schema.ChangeTo(manager.GetController(SoundcardController.ControllerText));
            Soundcard soundcard = manager.GetSoundCard(sSoundcard);
            schema.ChangeToSetParam(schema.VoiceInSoundcard, soundcard);
            schema.ChangeToSetParam(schema.VoiceOutSoundcard, soundcard);
            schema.ChangeToSetParam(schema.RingerSoundcard, soundcard);
            if (new SchemaAddForm(schema).ShowDialog(FindForm()) == DialogResult.OK)
                manager.AddPrioritySchema(schema);
        }
    }
}
