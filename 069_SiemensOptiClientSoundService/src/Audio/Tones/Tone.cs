using System;
using System.Collections;
using System.IO;
using System.Xml;

using Siemens.Runtime;
using String = System.String;
using Siemens.OptiClient.SoundService.Audio; 

namespace Siemens.OptiClient.SoundService.Audio.Tones
{
    /// <summary>
    /// The 'temporal' type of an ActiveTone.
    /// </summary>
    public class Tone
    {
        private int    m_iPulse1;
        private int    m_iPulse2;
        private int    m_iPulse3;
        private int    m_iPause1;
        private int    m_iPause2;
        private int    m_iPause3;
        private PhysicalTone m_physicalTone;
        private string m_sType = "";
        private string m_sName = "";

        public Tone()
        {
        }

        /// <summary>
        /// Types "z" and "d" give 0, every other type including an empty one gives 1.
        /// </summary>
        public int Times
        {
            get
            {
                switch (m_sType.ToLower())
                {
                    case "z":
                    case "d":
                        return 0;

                    case "e":
                        return 1;

                    default:
                        return 1;
                }
            }
        }

        /// <summary>
        /// Only type "e" is treated as high priority.
        /// </summary>
        public bool HighPriority
        {
            get
            {
                switch (m_sType.ToLower())
                {
                    case "z":
                    case "d":
                        return false;

                    case "e":
                        return true;

                    default:
                        return false;
                }
            }
        }

        public string Name
        {
            get
            {
                return m_sName;
            }
        }

        public PhysicalTone PhysicalTone
        {
            get
            {
                return m_physicalTone;
            }
        }

        public int Pulse1
        {
            get
            {
                return m_iPulse1;
            }

            set
            {
                m_iPulse1 = value;
            }
        }

        public int Pulse2
        {
            get
            {
                return m_iPulse2;
            }

            set
            {
                m_iPulse2 = value;
            }
        }

        public int Pulse3
        {
            get
            {
                return m_iPulse3;
            }

            set
            {
                m_iPulse3 = value;
            }
        }

        public int Pause1
        {
            get
            {
                return m_iPause1;
            }

            set
            {
                m_iPause1 = value;
            }
        }

        public int Pause2
        {
            get
            {
                return m_iPause2;
            }

            set
            {
                m_iPause2 = value;
            }
        }

        public int Pause3
        {
            get
            {
                return m_iPause3;
            }

            set
            {
                m_iPause3 = value;
            }
        }

        public string Type
        {
            get
            {
                return m_sType;
            }

            set
            {
                m_sType = value;
            }
        }

        /// <summary>
        /// Uses an XmlNode tag to fill the tone parameters of an XmlToneSchema.
        /// </summary>
        /// <param name="nodeParameters">XmlNode instance containing the parameters read from an Xml File.</param>
        /// <param name="tonesTemplate">Hashtable from which to take a wave definition, given that the tag contains the info.</param>
        /// <param name="sngVolume">Volume in percent; to be applied to the volume of the tone if the tone has maximum volume.</param>
        public void LoadParameters(XmlNode nodeParameters, PhysicalTones tonesTemplate, float sngVolume)
        {
            LoadParameters(nodeParameters, tonesTemplate, sngVolume, "");
        }

        public void LoadParameters(XmlNode nodeParameters, PhysicalTones tonesTemplate, float sngVolume, string sToneName)
        {
            // The element name is the key in Tones, so it must be unique per ringer or localtone
            // section ignoring case.
            m_sName = nodeParameters.Name.ToString();
            
            foreach (XmlNode node in nodeParameters)
            {
                switch (node.Name.ToLower())
                {
                    case "pulse1":
                        m_iPulse1 = Siemens.Runtime.Convert.ToInt(node.InnerText);
                        break;
                    case "pulse2":
                        m_iPulse2 = Siemens.Runtime.Convert.ToInt(node.InnerText);
                        break;
                    case "pulse3":
                        m_iPulse3 = Siemens.Runtime.Convert.ToInt(node.InnerText);
                        break;
                    case "pause1":
                        m_iPause1 = Siemens.Runtime.Convert.ToInt(node.InnerText);
                        break;
                    case "pause2":
                        m_iPause2 = Siemens.Runtime.Convert.ToInt(node.InnerText);
                        break;
                    case "pause3":
                        m_iPause3 = Siemens.Runtime.Convert.ToInt(node.InnerText);
                        break;
                    case "type":
                        m_sType = node.InnerText;
                        break;
                    case "tone":
                        // An unknown template name yields null here and is replaced by the
                        // fallbacks below.
                        m_physicalTone = tonesTemplate[node.InnerText];
                        break;
                    default:
                        break;
                }
            }

            // Override if a physical tone is given in the method parameter.
            if (sToneName != String.Empty)
            {
                m_physicalTone = tonesTemplate[sToneName];
            }
            // Default tone is 'tone0'.
            else if (m_physicalTone == null)
            {
                // Reached only when no name was passed and no "tone" element matched.
                m_physicalTone = tonesTemplate["tone0"];		
            }

            // In case, even 'tone0' is not specified in the template.
            if (m_physicalTone == null)
            {
                // Guarantees PhysicalTone is never null; the empty tone has both frequencies 0 and
                // volume 1.0.
                m_physicalTone = new PhysicalTone();
            }		

            // An attempt to support custom volume settings:
            // clone the tone if one intends to change the volume to e.g. 80 percent of its maximum.
            if (( m_physicalTone.Volume == 1.0) && (m_physicalTone.Volume != sngVolume))
            {
                m_physicalTone = m_physicalTone.Clone();
                m_physicalTone.Volume = sngVolume;
            }
        }
    }

    /// <summary>
    /// Named tones of one section, keyed by lower-cased element name.
    /// </summary>
    public class Tones
    {
        private Hashtable m_htTones = new Hashtable();

        /// <summary>
        /// Relative volume in percent (0.0 to 1.0) read from the XML file..
        /// </summary>
        private float m_sngVolume = 1.0f;

        /// <summary>
        /// Constructor to be used to create an empty Tones instance.
        /// </summary>
        public Tones()
        {
        }

        /// <summary>
        /// Constructor creates a Tones instance with all parameters needed to generate the sound for the event type given.
        /// </summary>
        /// <param name="nodeLocalTone">XmlNode instance containing the XML file containing the Audio parameters.</param>
        /// <param name="toneTemplates">List of already predefined PhysicalTone instances.</param>
        public Tones(XmlNode nodeLocalTone, PhysicalTones toneTemplates)
        {
            //
            // Get relative volume of the entire schema.
            //
            foreach (XmlNode node2 in nodeLocalTone.ChildNodes)
            {
                switch (node2.Name.ToLower())
                {
                    case "volume":
                        m_sngVolume = Siemens.Runtime.Convert.ToInt(node2.InnerText) / 100.0f;
                        break;

                    default:
                        break;
                }
            }
            
            // Every child except comments, including the "volume" element itself, becomes a Tone
            // entry, so Count and Names include it.
            foreach (XmlNode node in nodeLocalTone.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Comment)
                {
                    continue;
                }

                Tone tone = new Tone();

                tone.LoadParameters(node, toneTemplates, m_sngVolume);
                // A repeated name, ignoring case, throws and aborts loading of the whole schema.
                m_htTones.Add(tone.Name.ToLower(), tone);
            }
        }

        public Tone this[string sIndex]
        {
            get
            {
                return (Tone) m_htTones[sIndex.ToLower()];
            }
        }

        public int Count
        {
            get
            {
                return m_htTones.Count;
            }
        }

        /// <summary>
        /// Keys are lower-cased and come in hashtable order, not file order.
        /// </summary>
        public string[] Names
        {
            get
            {
                IDictionaryEnumerator myEnumerator = m_htTones.GetEnumerator();
                ArrayList arrNames = new ArrayList();

                while (myEnumerator.MoveNext())
                {
                    arrNames.Add(myEnumerator.Key);
                }

                return (string[]) arrNames.ToArray(typeof(string));
            }
        }
    }
}
