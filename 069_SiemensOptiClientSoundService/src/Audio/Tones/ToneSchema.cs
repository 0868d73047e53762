/*
 * Lists and loads the XML sound schemas in the application's sounds folder. The constructor wraps
 * every *.xml file there in an XmlToneSchema, which records the file, a country key taken from the
 * file name, and display texts. LoadForCountry finds the entry with that key and passes its file
 * to LoadFromFile. LoadFromFile reads the soundschema element, builds PhysicalTones from
 * tonetemplate, and then lets LoadTones build the ringer and localtone Tones that depend on those
 * templates. Ringer, LocalTone and the name arrays hold the result of the latest load and are null
 * before any load.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;

using Siemens.Runtime;
using String = System.String;
using Siemens.Diagnostics;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.Plugins;

namespace Siemens.OptiClient.SoundService.Audio.Tones
{
    /// <summary>
    /// This class loads and represents all tone schemas (localtones and ringer).
    /// </summary>
    public class ToneSchema
    {
		/// <summary>
		/// Localized message formats with built-in default texts, where {0} receives a file path;
		/// l_sErrorLoad is the text of every PluginException thrown below.
		/// </summary>
		private static readonly string l_sErrorExists = Siemens.Runtime.Lng.GetString("ToneSchema", "ErrorExists.Text", "Die Datei {0} konnte nicht geladen werden.");
		private static readonly string l_sErrorLoad   = Siemens.Runtime.Lng.GetString("ToneSchema", "ErrorLoad.Text", "Die Datei {0} ist ungültig.");

        private Tones  m_ringer;
        private Tones  m_localTone;

        /// <summary>
        /// Searched by the constructor and also used by LoadForCountry to build the path named in
        /// its error message.
        /// </summary>
        private readonly string m_sPath     = System.IO.Path.Combine(Siemens.OptiClient.Runtime.Path.AppPath, "sounds");

        private string 	m_sText = "";

        private ArrayList arrToneSchemas = new ArrayList();
        /// <summary>
        /// Formatted with "*" it gives the search pattern "*.xml"; formatted with a country such as
        /// "DE" it gives "DE.xml".
        /// </summary>
        private readonly string m_sFilenameFormat = "{0}.xml";
        
        /// <summary>
        /// Constructor to create ToneSchema instance that contains all schemes listed in the soundscheme directory.
        /// </summary>
        public ToneSchema()
       	{			
		    // Any exception, for example a missing sounds folder, is reported through
		    // Failure.DoException and leaves the list holding only the files added before it.
		    try
		    {
                string sFilename = String.Format(m_sFilenameFormat, "*");
                string[] sFiles = Directory.GetFiles(m_sPath, sFilename); 
        
                foreach(string sFile in sFiles)
                {
                    // XmlToneSchema does not throw when its file fails to parse, so such a file
                    // still gets an entry whose Name is null, and GetXmlToneSchema never matches
                    // it.
                    arrToneSchemas.Add(new XmlToneSchema(sFile));
                }
            }
		    catch (Exception exc)
		    {
                Failure.DoException(exc);
		    }
        }

        public Tones Ringer
        {
            get
            {
                return m_ringer;
            }
        }

        public Tones LocalTone
        {
            get
            {
                return m_localTone;
            }
        }

        /// <summary>
        /// Returns the inner text of the last "text" child of a soundschema element, or null when
        /// the file cannot be loaded or has no such child.
        /// </summary>
        private string GetToneSchemaText(string sXmlFile)
        {
            XmlDocument xmlDoc  = LoadXmlDoc(sXmlFile);
            string name = null;

            if (xmlDoc != null)
            {
                foreach(XmlNode schema in xmlDoc.ChildNodes)
                {
                    switch (schema.Name.ToLower())
                    {
                        case "soundschema":
                            foreach(XmlNode item2 in schema.ChildNodes)
                            {
                                switch (item2.Name.ToLower())
                                {
                                    case "text":
                                        name = item2.InnerText.ToString();
                                        break;
                                }
                            }
                            break;
                    }
                }
            }

            return name;
        }

        /// <summary>
        /// Returns null both for a missing file and for a parse error; the error is reported
        /// through Failure.DoException and not rethrown, so callers only need to test for null.
        /// </summary>
        private XmlDocument LoadXmlDoc(string sXmlFile)
        {
            XmlDocument xmlDoc  = new XmlDocument();

            bool bIgnore = true;

            if (System.IO.File.Exists(sXmlFile))
            {
                try
                {
                    xmlDoc.Load(sXmlFile);
                    bIgnore = false;
                }
                catch (Exception exc)
                {
                    Failure.DoException(exc, "ToneSchema constructor failed to load Xml file " + sXmlFile);
                    bIgnore = true;
                }
            }

            if(bIgnore)
            {
                return null;
            }

            return xmlDoc;
        }

        /// <summary>
        /// Needs a prior load, since m_ringer stays null until LoadFromFile has run and the getter
        /// dereferences it.
        /// </summary>
        public string[] RingerTones 
        {
            get
            {
                return m_ringer.Names;
            }
        }

        public string[] LocalToneTones 
        {
            get
            {
                return m_localTone.Names;
            }
        }

        /// <summary>
        /// Builds a new array on each call, in the order in which Directory.GetFiles returned the
        /// files.
        /// </summary>
        public XmlToneSchema[] XmlToneSchemas 
        {
            get
            {
                return (XmlToneSchema[])arrToneSchemas.ToArray(typeof(XmlToneSchema));
            }
        }

        /// <summary>
        /// The comparison is exact and case-sensitive against Name, which is stored upper-case, so
        /// "de" does not find "DE"; returns null when nothing matches.
        /// </summary>
        private XmlToneSchema GetXmlToneSchema(string sCountry)
        {
            foreach (XmlToneSchema xmlToneSchema in arrToneSchemas)
            {
                if (xmlToneSchema.Name == sCountry)
                {
                    return xmlToneSchema;
                }
            }
            return null;
        }

        public bool LoadFromFile(string sFileName)
        {
            if (Trace.Active)
            {
                T.W("Load Xml Tone Schema from " + sFileName);
            }

            XmlDocument xmlDoc = null;
            bool bSuccess = false;

            try
            {
                xmlDoc = LoadXmlDoc(sFileName);
            }
            catch (Exception exc)
            {
                bSuccess = false;
                Failure.DoException(exc, "Failed to load the Xml Tone Schema from " + sFileName);
                throw new PluginException(string.Format(l_sErrorLoad, sFileName));
            }

            try
            {
                if (xmlDoc != null)
                {
                    XmlNode nodeToneSchema = null;
                    PhysicalTones toneTemplates = null;
                    // Clears the results of an earlier load before parsing. These resets sit
                    // inside the null check, so when the file cannot be read the tones of an
                    // earlier load stay in place.
                    m_sText = "";
                    m_ringer = null;
                    m_localTone = null;

                    // Only top-level soundschema elements are read; if several "text" children
                    // appear, the last one wins, and LoadTones may overwrite it again.
                    foreach(XmlNode schema in xmlDoc.ChildNodes)
                    {
                        switch (schema.Name.ToLower())
                        {
                            case "soundschema":
                                foreach(XmlNode item2 in schema.ChildNodes)
                                {
                                    switch (item2.Name.ToLower())
                                    {
                                        case "text":
                                            m_sText = item2.InnerText.ToString();
                                            break;
                                        case "sounds":
                                            nodeToneSchema = item2;
                                            break;
                                        case "tonetemplate":
                                            toneTemplates = LoadToneTemplates(item2);
                                            break;
                                    }
                                }
                                break;
                        }
                    }

                    // Had to extract the templates as a first step, since the sound definitions need to know about the templates.
                    if ((nodeToneSchema != null) && (toneTemplates != null))
                    {
                        // Only this call can set bSuccess to true; a file without a sounds element
                        // or without any tone templates counts as a failure.
                        bSuccess = LoadTones(nodeToneSchema, toneTemplates);	
                    }
                }
                //
                // New tone schemata may lack Ringer and LocalTone.
                // In this cases, we just give an empty list to the clients.
                // These may decide how to rescue... some may not.
                //
                if (m_ringer == null)
                {
                    // These empty Tones are also assigned when the load fails, so callers that
                    // catch the exception still see non-null but empty lists.
                    m_ringer = new Tones();
                }

                if (m_localTone == null)
                {
                    m_localTone = new Tones();
                }
            }
            catch (Exception exc2)
            {
                Failure.DoException(exc2);
                bSuccess = false;
            }

            // A failed load always throws, so the method only ever returns true.
            if (!bSuccess)
            {
                if (Trace.Active)
                {
                    T.W("Failed to load the Xml Tone Schema from " + sFileName);
                }
                throw new PluginException(string.Format(l_sErrorLoad, sFileName));
            }

            return bSuccess;
        }

        /// <summary>
        /// An unknown country makes GetXmlToneSchema return null, and the resulting
        /// NullReferenceException ends in the same PluginException as a failed load. The message
        /// names the path built from the country, for example sounds/DE.xml, which need not be the
        /// file that was actually tried.
        /// </summary>
        public bool LoadForCountry(string sCountry)
        {
            bool bSuccess = false;
            string sFileName = "";
            string sFallbackName = String.Format(m_sFilenameFormat, sCountry);
            sFallbackName = System.IO.Path.Combine(m_sPath, sFallbackName);

            try
            {
                sFileName = GetXmlToneSchema(sCountry).FileName;
                bSuccess = LoadFromFile(sFileName);
            }
            catch (Exception exc)
            {
                Failure.DoException(exc);
                bSuccess = false;
                // A PluginException from LoadFromFile is also caught here and replaced by this one
                // with the fallback path.
                throw new PluginException(string.Format(l_sErrorLoad, sFallbackName));
            }

            return bSuccess;
        }

        /// <summary>
        /// Succeeds only when a non-empty text (from here or from soundschema), a ringer and a
        /// localtone are all present. Tones counts every non-comment child, including a "volume"
        /// element, so a ringer holding only a volume still has Count 1.
        /// </summary>
        private bool LoadTones(XmlNode nodeToneSchema, PhysicalTones toneTemplates)
        {
            foreach(XmlNode node in nodeToneSchema.ChildNodes)
            {
                switch (node.Name.ToLower())
                {
                    case "text":
                        m_sText = node.InnerText.ToString();
                        break;

                    case "ringer":
                        m_ringer = new Tones(node, toneTemplates);
                        if (m_ringer.Count <= 0)
                        {
                            m_ringer = null;
                        }
                        break;

                    case "localtone":
                        m_localTone = new Tones(node, toneTemplates);
                        if (m_localTone.Count <= 0)
                        {
                            m_localTone = null;
                        }
                        break;
                }
            }

            // A ringer or localtone element missing from the schema leaves its field null here,
            // which also yields false.
            if ((m_sText == String.Empty) || (m_ringer == null) || (m_localTone == null))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds one PhysicalTone per child node, keyed by the lower-cased element name. Two
        /// templates whose names differ only in case make Hashtable.Add throw ArgumentException,
        /// which LoadFromFile reports as a failed load. Returning null for an empty template list
        /// makes LoadFromFile skip LoadTones.
        /// </summary>
        private PhysicalTones  LoadToneTemplates(XmlNode nodeToneTemplates)
        {
            PhysicalTones tones = new PhysicalTones();

            foreach (XmlNode node in nodeToneTemplates.ChildNodes)
            {
                PhysicalTone tone = new PhysicalTone(node);
                tones.Add(tone);
            }

            if (tones.Count > 0)
            {
                return tones;
            }
            return null;
        }
    }

    /// <summary>
    /// Describes one schema file without loading its tones: the file path, the upper-case country
    /// key, the schema text and the per-language display names. If the file is missing or invalid,
    /// only the path is set.
    /// </summary>
    public class XmlToneSchema
    {
        private string m_sFileName;
        private string m_sSchemaName;
        private string m_sText;
        private Hashtable m_htTranslatedCountryName = new Hashtable();

        public XmlToneSchema(string sXmlFile)
        {
            m_sFileName = sXmlFile;

            string name = null;
            XmlDocument xmlDoc = null;

            if (System.IO.File.Exists(sXmlFile))
            {
                try
                {
                    xmlDoc = new XmlDocument();
                    xmlDoc.Load(sXmlFile);
                }
                catch (Exception exc)
                {
                    if (Trace.Active)
                    {
                        T.W("ToneSchema constructor failed to load Xml file " + sXmlFile);
                        T.W(exc.Message);
                    }

                    xmlDoc = null;
                }
            }

            if (xmlDoc != null)
            {
                XmlNode translatedCountryNames = null;

                foreach(XmlNode schema in xmlDoc.ChildNodes)
                {
                    switch (schema.Name.ToLower())
                    {
                        case "soundschema":
                            foreach(XmlNode item2 in schema.ChildNodes)
                            {
                                switch (item2.Name.ToLower())
                                {
                                    case "text":
                                        name = item2.InnerText.ToString();
                                        break;
                                    case "translate":
                                        translatedCountryNames = item2;
                                        break;
                                }
                            }
                            break;
                    }
                }

                // Derives the country key from the file name, e.g. "sounds/Tone.de.xml" becomes "DE".
                string sSchemaName = System.IO.Path.GetFileName(sXmlFile).ToLower();
                // Replace removes every occurrence, not only a prefix or suffix; a file without
                // the "tone." part such as "ch.xml" simply becomes "CH".
                sSchemaName = sSchemaName.Replace(".xml", "");
                sSchemaName = sSchemaName.Replace("tone.", "");
                sSchemaName = sSchemaName.ToUpper();

                m_sSchemaName = sSchemaName;
                m_sText = name;

                if (translatedCountryNames != null)
                {
                    foreach (XmlNode translatedCountryName in translatedCountryNames)
                    {
                        // Keys are lower-cased element names, for example a child <de> gives the
                        // key "de". A duplicate name throws ArgumentException, which is not caught
                        // here, so the ToneSchema constructor's catch ends the whole folder scan.
                        m_htTranslatedCountryName.Add(translatedCountryName.Name.ToLower(), translatedCountryName.InnerText.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Picks the display text in this order: the translation for the current language id, the
        /// "default" translation, the country key, "??? (filename)", and an empty string. The key
        /// is null only when the file could not be loaded, which is how the "???" form is reached.
        /// </summary>
        public override string ToString()
        {
            if (m_htTranslatedCountryName.ContainsKey(Siemens.Runtime.Lng.LngId.ToLower()))
            {
                return (string)m_htTranslatedCountryName[Siemens.Runtime.Lng.LngId.ToLower()];
            }
            if (m_htTranslatedCountryName.ContainsKey("default"))
            {
                return (string)m_htTranslatedCountryName["default"];
            }
            if (m_sSchemaName != null)
            {
                return (string)m_sSchemaName;
            }
            if (m_sFileName != null)
            {
                return "??? (" + System.IO.Path.GetFileName(m_sFileName) + ")";
            }
            return "";
        }

        public string FileName
        {
            get
            {
                return m_sFileName;
            }
        }

        public string Name
        {
            get
            {
                return m_sSchemaName;
            }
        }

        public string Text
        {
            get
            {
                return m_sText;
            }
        }
    }
}
