using System;
using System.Collections;
using System.Xml;

using Siemens.Runtime;

namespace Siemens.OptiClient.SoundService.Audio.Tones
{
    /// <summary>
    /// Contains parameters for a sinewave.
    /// </summary>
    public class PhysicalTone
    {
        private int    m_iFreq1;
        private int    m_iFreq2;
        private float  m_sngVolume = 1;
        private string m_sName = "";

        /// <summary>
        /// Constructor to be used to create an empty Tone instance.
        /// </summary>
        public PhysicalTone()
        {
        }

        /// <summary>
        /// Constructor creates an instance of the physical tone.
        /// The instance contains parameters for a sinewave.
        /// </summary>
        /// <param name="nodeToneParameters">XmlNode instance containing the wavefreq1, wavefreq2 and volume parameters.</param>
        public PhysicalTone(XmlNode nodeToneParameters)
        {
            // The XML element name becomes the lookup key in PhysicalTones, so template names must
            // be unique ignoring case.
            m_sName = nodeToneParameters.Name;

            foreach (XmlNode node in nodeToneParameters)
            {
                switch (node.Name.ToLower())
                {
                    case "freq1":
                        m_iFreq1 = Siemens.Runtime.Convert.ToInt(node.InnerText);
                        break;
                    case "freq2":
                        m_iFreq2 = Siemens.Runtime.Convert.ToInt(node.InnerText);
                        break;
                    case "volume":
                        // Volume is given in percent and stored as a fraction, e.g. 80 becomes
                        // 0.8; values above 100 clamp to 1.0 and negatives to 0.
                        m_sngVolume = Siemens.Runtime.Convert.ToInt(node.InnerText) / 100.0f;
                        if (m_sngVolume > 1)
                        {
                            m_sngVolume = (float) 1.0;
                        }
                        else if (m_sngVolume < 0)
                        {
                            m_sngVolume = 0;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Constructor creates an instance of the physical tone.
        /// The instance contains parameters for a sinewave.
        /// </summary>
        /// <param name="iFreq1">Wavefreq1 parameter.</param>
        /// <param name="iFreq2">Wavefreq2 parameter.</param>
        public PhysicalTone(int iFreq1, int iFreq2)
        {
            m_iFreq1 = iFreq1;
            m_iFreq2 = iFreq2;
        }

        /// <summary>
        /// Used only by Clone so the copy keeps the name and the exact volume without going through
        /// the clamping setter.
        /// </summary>
        private PhysicalTone(string sName, int iFreq1, int iFreq2, float sngVolume)
        {
            m_iFreq1 = iFreq1;
            m_iFreq2 = iFreq2;
            m_sName = sName;
            m_sngVolume = sngVolume;
        }

        public string Name
        {
            get
            {
                return m_sName;
            }
        }

        public int Frequency1
        {
            get
            {
                return m_iFreq1;
            }
        }

        public int Frequency2
        {
            get
            {
                return m_iFreq2;
            }
        }

        /// <summary>
        /// Relative volume in percent (0.0 to 1.0) read from the XML file..
        /// </summary>
        public float Volume
        {
            get
            {
                return m_sngVolume;
            }

            set
            {
                if (value > 1.0)
                {
                    m_sngVolume = 1.0f;
                }
                else if (value < 0.0)
                {
                    m_sngVolume = 0.0f;
                }
                else
                {
                    m_sngVolume = value;
                }
            }
        }

        /// <summary>
        /// Returns a separate instance so a schema-specific volume can be set without changing the
        /// shared template tone.
        /// </summary>
        public PhysicalTone Clone()
        {
            return new PhysicalTone(Name, Frequency1, Frequency2, Volume);
        }
    }

    /// <summary>
    /// Template tones keyed by lower-cased name, so lookups ignore case.
    /// </summary>
    public class PhysicalTones
    {
        private Hashtable m_htTones = new Hashtable();

        /// <summary>
        /// Constructor to be used to create an empty PhysicalTones instance.
        /// </summary>
        public PhysicalTones()
        {
        }

        public void Add(PhysicalTone tone)
        {
            // Hashtable.Add throws on a duplicate key, so two templates whose names differ only in
            // case make loading fail.
            m_htTones.Add(tone.Name.ToLower(), tone);
        }

        public PhysicalTone this[string sIndex]
        {
            get
            {
                // Returns null for an unknown name instead of throwing; callers fall back to other
                // tones on null.
                return (PhysicalTone) m_htTones[sIndex.ToLower()];
            }
        }

        public int Count
        {
            get
            {
                return m_htTones.Count;
            }
        }
    }
}
