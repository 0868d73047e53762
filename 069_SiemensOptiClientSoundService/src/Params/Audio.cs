/*
 * Holds audio device names and schemas, and trims the schema list down to complete, non-duplicate
 * entries. Assigning Schemes or calling Check runs ValidateSchemes. Check then asks AudioManager
 * to search for devices and has each remaining schema find its own devices, so lookup only runs on
 * schemas that passed validation. Devices has no setter, so callers fill the existing list in
 * place.
 */
using System;

using Siemens.Diagnostics;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.SoundService.Audio;
using Trace = Siemens.Diagnostics.Trace;

namespace Siemens.OptiClient.SoundService.Params
{
    public class Audio
    {
        #region fields
        private List<string> m_listDevices = new List<string>();
        private List<Schema> m_listSchemes = new List<Schema>();
        #endregion

        #region constructor
        public Audio()
        {
        }
        #endregion

        [Serialize(StorageRelevancy.GlobalParamDirAllUsers | StorageRelevancy.GlobalParamDirIniFile), OldStorage(StorageRelevancy.Audio)]
        public List<string> Devices
        {
            get { return m_listDevices; }
        }

        [Serialize(StorageRelevancy.GlobalParamDirAllUsers | StorageRelevancy.GlobalParamDirIniFile), OldStorage(StorageRelevancy.Audio)]
        public List<Schema> Schemes 
        { 
            get { return m_listSchemes; }
            set 
            {
                m_listSchemes = value;
                // Validation runs on every assignment, so the getter returns the filtered list
                // right after the setter has run.
                ValidateSchemes();
            }
        }

        public void Check()
        {
            ValidateSchemes();
            AudioManager.Instance.SearchAudioDevices();
            // This runs after SearchAudioDevices, presumably so FindDevices can see the freshly
            // found devices.
            foreach (Schema schema in m_listSchemes)
                schema.FindDevices();
        }

        /// <summary>
        /// Keeps a schema only if Text, ControllerName and all three soundcard texts are non-empty,
        /// and no earlier kept schema has the same Text and Machine, so the first one wins. A
        /// schema that throws during the checks, for example on a null soundcard, is dropped
        /// without notice. Example: schemas A, A' (same Text and Machine as A) and B (empty
        /// ControllerName) leave only A, and the trace reports 2 removed. An empty list is skipped
        /// with no trace.
        /// </summary>
        private void ValidateSchemes()
        {
            if (m_listSchemes.Count > 0)
            {
                List<Schema> listValidSchemes = new List<Schema>();

                foreach (Schema schema in m_listSchemes)
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(schema.Text) &&
                            !string.IsNullOrEmpty(schema.ControllerName) &&
                            !string.IsNullOrEmpty(schema.VoiceInSoundcard.Text) &&
                            !string.IsNullOrEmpty(schema.VoiceOutSoundcard.Text) &&
                            !string.IsNullOrEmpty(schema.RingerSoundcard.Text))
                        {
                            bool bNameIsUnique = true;

                            foreach (Schema compSchema in listValidSchemes)
                            {
                                if (schema.Text == compSchema.Text && schema.Machine == compSchema.Machine)
                                {
                                    bNameIsUnique = false;
                                    break;
                                }
                            }
                            if (bNameIsUnique)
                                listValidSchemes.Add(schema);
                        }
                    }
                    catch
                    {
                        ;
                    }
                }
                // The field is replaced only when something was removed; otherwise the original
                // list instance stays in place.
                if (m_listSchemes.Count > listValidSchemes.Count)
                {
                    if (Trace.Active)
                        Trace.WriteLine("Scheme validation removed " + (m_listSchemes.Count - listValidSchemes.Count).ToString() + " scheme(s). Number of valid schemes: " + (listValidSchemes.Count).ToString(), "SSAUP");
                    m_listSchemes = listValidSchemes;
                }
                else
                {
                    if (Trace.Active)
                        Trace.WriteLine("All " + m_listSchemes.Count.ToString() + " scheme(s) passed validation.", "SSAUP");
                }
            }
        }
    }
}
