/*
 * Registers the sound plugin. The constructor looks up the sound service through the plugin
 * manager, and Start1 then creates the bars that use it. The sound bar is added whenever a service
 * is found. The schema and volume bars are added only when the service also has an audio manager,
 * whose schema list is then refreshed. SoundDescription supplies the plugin's localized name,
 * description, help ids and icon, and SoundParameter exposes the audio manager's settings for
 * storage and the options page.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.OptiClient.Forms;
using Siemens.Runtime;

namespace Siemens.OptiClient.Sound
{
    [Parameter(typeof(SoundParameter))]
    [Siemens.OptiClient.Plugins.Dependencies.Indication("AudioControls")]
    [SoundDescription()]
    public class SoundControls : Siemens.OptiClient.Plugins.Controls.ControlsPlugin
    {
        private SoundParameter m_param;
        private Siemens.OptiClient.SoundService.SoundService m_serviceSound;

        public SoundControls(SoundParameter param)
            : base(param)
        {
            m_param = param;

            if (Siemens.Diagnostics.Trace.Active)
            {
                Trace.WriteLine("Searching a provider with a sound service");
            }

            // The as-cast gives null when no service is registered or it has another type, and
            // Start1 then stops early.
            m_serviceSound = Siemens.OptiClient.Plugins.PluginManager.GetService(typeof(Siemens.OptiClient.SoundService.SoundService))
                as Siemens.OptiClient.SoundService.SoundService;
            Start1();
        }

        /// <summary>
        /// These fields are static, so each new plugin instance replaces the bars stored by the
        /// previous one.
        /// </summary>
        private static SoundBarControl m_barcontrolSound;
        private static SchemaBarControl m_barcontrolSchema;
        private static VolumeBarControl m_barcontrolVolume;

        public void Start1()
        {
            if (m_serviceSound == null)
            {
                if (Siemens.Diagnostics.Trace.Active)
                {
                    Trace.WriteLine("No sound service found");
                }

                // Returns before Start, so no bars are registered.
                return;
            }

            m_barcontrolSound = new SoundBarControl(m_serviceSound);
            BarControls.Add(m_barcontrolSound);
            if (m_serviceSound.AudioManager != null)
            {
                m_barcontrolSchema = new SchemaBarControl(m_serviceSound);
                BarControls.Add(m_barcontrolSchema);
                m_barcontrolVolume = new VolumeBarControl(m_serviceSound);
                m_barcontrolVolume.FlatStyle = false;
                BarControls.Add(m_barcontrolVolume);
                // The schemas are read with the parameters; the bars are there to show what the
                // device search finds.
                m_serviceSound.AudioManager.AudioSchemaListConfigurationChanged();
            }

            Start();
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SoundDescription : Siemens.OptiClient.Plugins.PluginDescriptionAttribute
    {
        public SoundDescription()
        {
            try
            {
                Name = Siemens.Runtime.Lng.GetString("SoundControls", "Text", "Sound-Steuerung");
                // The suffix is added only while a debugger is attached or tracing is on.
                if (System.Diagnostics.Debugger.IsAttached || Siemens.Diagnostics.Trace.Active)
                    Name += " 4.0";
                Description = Siemens.Runtime.Lng.GetString("SoundControls", "Description", "Beinhaltet die Steuerung für Audio-Verbindungen.");

                PluginHelpContextId = 41000;
                OptionsHelpContextId = 41100;

                // Loads the image from the resources of this attribute's type and makes magenta
                // transparent. A missing or non-bitmap resource throws, and the empty catch keeps
                // whatever was set up to that point.
                System.Resources.ResourceManager manager = new System.Resources.ResourceManager(typeof(SoundDescription));
                Bitmap b = (Bitmap)(manager.GetObject("Image"));
                b.MakeTransparent(Color.Magenta);
                this.Image = (Image)b;
            }
            catch
            {
                // make VS2005 Designer happy
            }
        }
    }

    /// <summary>
    /// Application specific options
    /// </summary>
    public class SoundParameter : Parameter
    {
        public SoundParameter()
        {
        }

        /// <summary>
        /// The audio settings of the audio manager: the known sound cards and the schemas.
        /// </summary>
        [Serialize(StorageRelevancy.GlobalParamDirAllUsers | StorageRelevancy.GlobalParamDirIniFile)]
        public Siemens.OptiClient.SoundService.Params.Audio Audio
        {
            // There is no setter; serialization works on the Param object of the audio manager
            // singleton.
            get { return Siemens.OptiClient.SoundService.Audio.AudioManager.Instance.Param; }
        }

        public override OptionControl[] CreateOptionControls()
        {
            // Builds one options page over that Audio object's schemes.
            return new OptionControl[] { new Siemens.OptiClient.SoundService.Audio.SimplifiedAudioSchemasOptionControl(Audio.Schemes, true, 41110) };
        }
    }
}
