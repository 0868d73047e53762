using System;
using System.Collections.Generic;

using Siemens.Audio;
using Siemens.OptiClient.SoundService.Audio.Tones;

namespace Siemens.OptiClient.SoundService.Audio
{
    /// <summary>
    /// The sound cards and controllers of the machine, the audio schemas built of them and the
    /// volume channels of the active schema: the first schema in the list whose devices are
    /// present is activated.
    /// </summary>
    public class AudioManager
    {
        public delegate void SchemaEventHandler(Schema schema);
        public delegate void SoundcardAddedEventHandler(List<Soundcard> soundcardsAdded);

        private static readonly string l_sRinger = Siemens.Runtime.Lng.GetString("AudioManager", "ChannelRinger.Text", "Rufton");
        private static readonly string l_sSecondset = Siemens.Runtime.Lng.GetString("AudioManager", "ChannelSecondset.Text", "Zusatzlautsprecher");

        private static AudioManager s_instance = null;
        private static readonly object s_lock = new object();

        private CapabilityFlags m_efProviderCapabilityFlags = 0;
        private Params.Audio m_param = new Params.Audio();
        private Device[] m_arrDevices = new Device[0];
        private List<Soundcard> m_listSoundcards = new List<Soundcard>();
        private List<IController> m_listControllers = new List<IController>();
        private ToneSchema m_toneSchema = null;
        private Schema m_schemaActive = null;
        private Channel m_channelRinger = null;
        private Channel m_channelSecondset = null;

        /// <summary>A schema became the active one.</summary>
        public event SchemaEventHandler SchemaActivated;
        /// <summary>A schema was put at the head of the list.</summary>
        public event SchemaEventHandler SchemasItemAdded;
        /// <summary>Sound cards not seen before were found.</summary>
        public event SoundcardAddedEventHandler SoundcardAdded;
        /// <summary>The sound cards of the machine changed.</summary>
        public event EventHandler AudioDevicesChanged;
        /// <summary>The channel changed with the active schema; the sender is the new channel.</summary>
        public event EventHandler ChannelMainChanged;
        public event EventHandler ChannelMicrophoneChanged;
        public event EventHandler ChannelRingerChanged;
        public event EventHandler ChannelFreesetChanged;
        public event EventHandler ChannelHandsetChanged;
        public event EventHandler ChannelHeadsetChanged;
        public event EventHandler ChannelSecondsetChanged;

        protected AudioManager()
        {
            m_listControllers.Add(new SoundcardController());
        }

        /// <summary>
        /// The audio manager of the program, made on first use unless one was set before (such as
        /// one for the sound devices of a remote machine).
        /// </summary>
        public static AudioManager Instance
        {
            get
            {
                lock (s_lock)
                {
                    if (s_instance == null)
                        s_instance = new AudioManager();
                    return s_instance;
                }
            }
            set
            {
                lock (s_lock)
                {
                    s_instance = value;
                }
            }
        }

        public static bool ExistsAudioManagerInstance
        {
            get { return s_instance != null; }
        }

        /// <summary>
        /// The machine the schemas are chosen for.
        /// </summary>
        public string Machine
        {
            get { return Siemens.OptiClient.Runtime.Path.MachineName; }
        }

        /// <summary>
        /// The audio settings: the known sound cards and the schemas.
        /// </summary>
        public Params.Audio Param
        {
            get { return m_param; }
        }

        public Siemens.OptiClient.Serialization.List<Schema> Schemas
        {
            get { return m_param.Schemes; }
        }

        /// <summary>
        /// The sound cards found by the last SearchAudioDevices.
        /// </summary>
        public Device[] ExistingDevices
        {
            get { return m_arrDevices; }
        }

        public List<IController> Controllers
        {
            get { return m_listControllers; }
        }

        /// <summary>
        /// The tone schemas found in the program's sounds folder.
        /// </summary>
        public ToneSchema ToneSchema
        {
            get
            {
                if (m_toneSchema == null)
                    m_toneSchema = new ToneSchema();
                return m_toneSchema;
            }
        }

        public CapabilityFlags ProviderCapabilityFlags
        {
            get { return m_efProviderCapabilityFlags; }
        }

        public void SetProviderCapabilityFlags(CapabilityFlags efFlags)
        {
            m_efProviderCapabilityFlags = efFlags;
            foreach (IController controller in m_listControllers)
                controller.SetClientCapability(efFlags);
        }

        /// <summary>
        /// The schema in use; null while no schema's devices are present.
        /// </summary>
        public Schema ActiveSchema
        {
            get { return m_schemaActive; }
        }

        private IController ActiveController
        {
            get { return m_schemaActive != null ? m_schemaActive.Controller : null; }
        }

        /// <summary>
        /// The channel of the set the voice goes out on.
        /// </summary>
        public Channel ChannelMain
        {
            get
            {
                IController controller = ActiveController;
                if (controller == null)
                    return null;
                if ((controller.OutChannels & Channels.Handset) != 0 && controller.ChannelHandset != null)
                    return controller.ChannelHandset;
                if ((controller.OutChannels & Channels.Headset) != 0 && controller.ChannelHeadset != null)
                    return controller.ChannelHeadset;
                return controller.ChannelFreeset;
            }
        }

        public Channel ChannelMicrophone { get { return ActiveController != null ? ActiveController.ChannelMicrophone : null; } }
        public Channel ChannelFreeset { get { return ActiveController != null ? ActiveController.ChannelFreeset : null; } }
        public Channel ChannelHandset { get { return ActiveController != null ? ActiveController.ChannelHandset : null; } }
        public Channel ChannelHeadset { get { return ActiveController != null ? ActiveController.ChannelHeadset : null; } }
        public Channel ChannelRinger { get { return m_channelRinger; } }
        public Channel ChannelSecondset { get { return m_channelSecondset; } }

        /// <summary>
        /// The controller of that name; null for none.
        /// </summary>
        public IController GetController(string sName)
        {
            foreach (IController controller in m_listControllers)
            {
                if (string.Compare(controller.Text, sName, true) == 0)
                    return controller;
            }
            return null;
        }

        /// <summary>
        /// The present sound card of that name; null for none.
        /// </summary>
        public Soundcard GetSoundCard(string sText)
        {
            foreach (Soundcard soundcard in m_listSoundcards)
            {
                if (string.Compare(soundcard.Text, sText, true) == 0)
                    return soundcard;
            }
            return null;
        }

        public virtual int WaveInGetNumDevs()
        {
            return Device.WaveInGetNumDevs();
        }

        public virtual int WaveOutGetNumDevs()
        {
            return Device.WaveOutGetNumDevs();
        }

        /// <summary>
        /// Reads the sound cards of the machine. Cards not in the settings' list of known cards
        /// are added to it and reported by SoundcardAdded; any change of the cards is reported by
        /// AudioDevicesChanged.
        /// </summary>
        public virtual void SearchAudioDevices()
        {
            Device[] arrDevices = Device.GetDevices();
            List<Soundcard> listSoundcards = new List<Soundcard>();
            List<Soundcard> listAdded = new List<Soundcard>();
            bool bChanged = arrDevices.Length != m_arrDevices.Length;
            for (int i = 0; i < arrDevices.Length; i++)
            {
                Soundcard soundcard = new Soundcard(arrDevices[i]);
                listSoundcards.Add(soundcard);
                bChanged |= i >= m_arrDevices.Length || m_arrDevices[i].Name != arrDevices[i].Name;
                if (!m_param.Devices.Contains(soundcard.Text))
                {
                    m_param.Devices.Add(soundcard.Text);
                    listAdded.Add(soundcard);
                }
            }
            m_arrDevices = arrDevices;
            m_listSoundcards = listSoundcards;
            if (Trace.Active)
                T.W("SearchAudioDevices - " + arrDevices.Length + " sound card(s), " + listAdded.Count + " new");

            if (bChanged && AudioDevicesChanged != null)
                AudioDevicesChanged(this, EventArgs.Empty);
            if (listAdded.Count > 0 && SoundcardAdded != null)
                SoundcardAdded(listAdded);
        }

        /// <summary>
        /// The schemas or the devices changed: reads the devices again and activates the first
        /// schema whose devices are present.
        /// </summary>
        public void AudioSchemaListConfigurationChanged()
        {
            m_param.Check();
            ActivateSchema();
        }

        /// <summary>
        /// Replaces the schemas; bSearchDevices reads the devices first, bActivate then
        /// activates the first schema whose devices are present.
        /// </summary>
        public void SetSchemaArrayList(Siemens.OptiClient.Serialization.List<Schema> listSchemas, bool bSearchDevices, bool bActivate)
        {
            m_param.Schemes = listSchemas;
            if (bSearchDevices)
                SearchAudioDevices();
            if (bActivate)
                ActivateSchema();
        }

        /// <summary>
        /// Puts the schema at the head of the list, so it is tried first, and activates again.
        /// </summary>
        public void AddPrioritySchema(Schema schema)
        {
            m_param.Schemes.Insert(0, schema);
            if (SchemasItemAdded != null)
                SchemasItemAdded(schema);
            ActivateSchema();
        }

        /// <summary>
        /// Activates the first schema of this machine whose devices are present and whose
        /// controller takes them; with none, no schema is active.
        /// </summary>
        private void ActivateSchema()
        {
            if (ActiveController != null)
                ActiveController.Deactivate();

            Schema schemaActive = null;
            foreach (Schema schema in m_param.Schemes)
            {
                if (!string.IsNullOrEmpty(schema.Machine) && string.Compare(schema.Machine, Machine, true) != 0)
                    continue;
                schema.FindDevices();
                if (schema.IsAvailable && schema.Controller.Activate(schema.VoiceInDevice.Device, schema.VoiceOutDevice.Device))
                {
                    schemaActive = schema;
                    break;
                }
            }

            m_schemaActive = schemaActive;
            m_channelRinger = null;
            m_channelSecondset = null;
            if (schemaActive != null)
            {
                schemaActive.Controller.SetClientCapability(m_efProviderCapabilityFlags);
                m_channelRinger = new Channel(ChannelTypes.Ringer, l_sRinger, schemaActive.RingerDevice.Device.GetChannel(Destinations.Speakers));
                if (schemaActive.SecondsetDevice != null)
                    m_channelSecondset = new Channel(ChannelTypes.Secondset, l_sSecondset, schemaActive.SecondsetDevice.Device.GetChannel(Destinations.Speakers));
            }
            if (Trace.Active)
                T.W("ActivateSchema - " + (schemaActive != null ? schemaActive.Text : "no schema") + " active");

            if (schemaActive != null && SchemaActivated != null)
                SchemaActivated(schemaActive);
            RaiseChannelChanged(ChannelMainChanged, ChannelMain);
            RaiseChannelChanged(ChannelMicrophoneChanged, ChannelMicrophone);
            RaiseChannelChanged(ChannelRingerChanged, ChannelRinger);
            RaiseChannelChanged(ChannelFreesetChanged, ChannelFreeset);
            RaiseChannelChanged(ChannelHandsetChanged, ChannelHandset);
            RaiseChannelChanged(ChannelHeadsetChanged, ChannelHeadset);
            RaiseChannelChanged(ChannelSecondsetChanged, ChannelSecondset);
        }

        private void RaiseChannelChanged(EventHandler handler, Channel channel)
        {
            if (handler != null)
                handler(channel, EventArgs.Empty);
        }
    }
}
