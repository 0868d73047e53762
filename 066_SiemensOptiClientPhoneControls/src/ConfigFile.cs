using System;
using System.IO;
using System.Collections;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// Manages the reading and manipulation of an .ini file.
    /// </summary>
    internal class ConfigFile
    {
        /// <summary>
        /// Hashtable key. As a struct it uses ValueType equality, which compares both string
        /// fields, so a pair built in GetSetting finds one built while parsing.
        /// </summary>
        private struct SectionPair
        {
            public string Section;
            public string Key;
        }
        private static string APPLICATION_NAME = "PhoneControls";

        private static ConfigFile _configfile = null;
        private String _iniFilePath;
        public static ConfigFile getInstance()
        {
            if (_configfile == null)
            {
                _configfile = new ConfigFile();
            }
            return _configfile;
        }

        

        /// <summary>
        /// Hashtable to hold the INI file contents
        /// </summary>
        private Hashtable keyPairs = new Hashtable();

        // Constructor
        public ConfigFile()
        {
            // The path is per machine: machine PC01 gives
            // %APPDATA%\Siemens\OpenScape\PC01.PhoneControls.ini.
            _iniFilePath = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Siemens\\OpenScape\\" + System.Environment.MachineName + "." + APPLICATION_NAME +".ini"; 
            //Attempt to open the INI file
            if(File.Exists(_iniFilePath))
            {
                TextReader iniFile = null;
                String strLine = null;
                String currentRoot = null;
                String[] keyPair = null;

                try
                {
                    iniFile = new StreamReader(_iniFilePath);

                    // Read the first line from the txt file
                    strLine = iniFile.ReadLine();

                    // Read until we've reached the end of the file
                    while(strLine != null)
                    {
                        // Get rid of blank spaces
                        strLine = strLine.Trim();

                        // Sections and keys are stored uppercase, while values keep their case,
                        // so a value written as "Blue" reads back as "Blue". Only the whole line
                        // is trimmed, so "Key = v" gives key "KEY " and value " v".
                        if(strLine != "")
                        {
                            // See if we've reached a section heading [HEADING].
                            if(strLine.StartsWith("[") && strLine.EndsWith("]"))
                                currentRoot = strLine.Substring(1, strLine.Length-2).ToUpper();
                            else
                            {
                                // If we are not in a section heading, add the line to our hashtable
                                // We're only interested in the lines to the right of the equals symbol, so
                                //  store that info in a string array
                                keyPair = strLine.Split(new char[]{'='}, 2);

                                // Some initialization has to be done, because part of the struct lives on 
                                // the stack and part on the heap.
                                SectionPair sectionPair;
                                string value = null;
                                // Lines before the first heading go under section "ROOT", and
                                // SaveSettings writes them back under a [ROOT] heading.
                                if (currentRoot == null)
                                    currentRoot = "ROOT";
                                sectionPair.Section = currentRoot;
                                // Split stops at the first '=', so "A=B=C" gives key "A" and value
                                // "B=C". A line with no '=' stores a null value.
                                sectionPair.Key = keyPair[0].ToUpper();

                                if(keyPair.Length > 1)
                                    value = keyPair[1];

                                // A key repeated within a section keeps its first value; later
                                // ones are dropped.
                                if(!keyPairs.Contains(sectionPair))
                                     keyPairs.Add(sectionPair, value);
                            }
                        }
                        // Get the next line from the file
                        strLine = iniFile.ReadLine();
                    }
                    
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if(iniFile != null)
                        // Close the file
                        iniFile.Close();
                }
            }
            // The INI file doesn't exist, so create it
            else
            {
                // With no settings loaded this writes an empty file. The OpenScape folder is
                // created first if it does not exist.
                Directory.CreateDirectory(Path.GetDirectoryName(_iniFilePath));
                SaveSettings();
            }
        }

        /// <summary>
        /// Retrieves the value for the given section and key.
        /// </summary>
        /// <param name="sectionName">Section of the .ini file</param>
        /// <param name="settingName">Key in the .ini file.</param>
        /// <returns>The value for the requested section and key.</returns>
        public String GetSetting(String sectionName, String settingName)
        {
            // Initializing of the struct is necessary, because part of it lives on the stack and part on the heap.
            SectionPair sectionPair;
            // Lookup ignores case because both parts are uppercased like the parsed keys, and a
            // null name throws NullReferenceException. Returns null for a missing key or for a key
            // stored without '='.
            sectionPair.Section = sectionName.ToUpper();
            sectionPair.Key = settingName.ToUpper();

            return (String)keyPairs[sectionPair];
        }

        /// <summary>
        /// Enumerates through only the Key names in a given Section and returns an array that can be walked by the client
        /// </summary>
        /// <param name="sectionName">Section of the .ini file</param>
        /// <returns>Array of all Key names for a given Section</returns>
        public String[] EnumSection(String sectionName)
        {
            // Create an ArrayList for the list of key names found
            ArrayList keyList = new ArrayList();
            
            // Walk through the hashtable
            foreach (SectionPair sectionPair in keyPairs.Keys)
        {
                // If we have a match between the specified section and the section in the structure, add the key name to the list 
                if(sectionPair.Section == sectionName.ToUpper())
                    keyList.Add(sectionPair.Key);
            }

            // Rescue the key names from the ArrayList
            return (String[])keyList.ToArray(typeof(string));
        }

        /// <summary>
        /// Adds a key and value to the .ini file
        /// </summary>
        /// <param name="sectionName">Section of the .ini file</param>
        /// <param name="settingName">Key in the .ini file.</param>
        /// <param name="settingValue">Value of the key.</param>
        public void AddSetting(String sectionName, String settingName, String settingValue)
        {

            // Initializing of the struct is necessary, because part of it lives on the stack and part on the heap.
            SectionPair sectionPair;
            // The value is kept as given, not uppercased, and its case survives a reload of the
            // file. Changes stay in memory until SaveSettings is called.
            sectionPair.Section = sectionName.ToUpper();
            sectionPair.Key = settingName.ToUpper();

            // Remove the section/key if it already exists
            if(keyPairs.ContainsKey(sectionPair))
                keyPairs.Remove(sectionPair);
        
            // Add the new section/value
            keyPairs.Add(sectionPair, settingValue);
        }

        /// <summary>
        /// Adds a key (with no value) to the .ini file
        /// </summary>
        /// <param name="sectionName">Section of the .ini file</param>
        /// <param name="settingName">Key in the .ini file.</param>
        public void AddSetting(String sectionName, String settingName)
        {
            // A null value is written back as the bare key without '='.
            AddSetting(sectionName, settingName, null);
        }

        /// <summary>
        /// Delete a setting in the .ini file.
        /// </summary>
        /// <param name="sectionName">Section of the .ini file</param>
        /// <param name="settingName">Key in the .ini file.</param>
        public void DeleteSetting(String sectionName, String settingName)
        {
            // Initializing of the struct is necessary, because part of it lives on the stack and part on the heap.
            SectionPair sectionPair;
            sectionPair.Section = sectionName.ToUpper();
            sectionPair.Key = settingName.ToUpper();

            if(keyPairs.ContainsKey(sectionPair))
                keyPairs.Remove(sectionPair);
        }

        /// <summary>
        /// Save .ini file to the given location.
        /// </summary>
        public void SaveSettings(string newFilePath)
        {
            // String to hold our output to write
            String fileContents = "";

            // Arraylist will hold a list of our sections so we can enumerate over it
            ArrayList alSections = new ArrayList();

            // Placeholder string to hold the value of the current section
            String sectionValue = "";

            // Get the list of sections from the key pairs 
            foreach (SectionPair sectionPair in keyPairs.Keys)
            {
                // Sections and keys are written in Hashtable order, not in the order of the
                // original file.
                if(!alSections.Contains(sectionPair.Section))
                    alSections.Add(sectionPair.Section);
            }

            // Walk through the sections
            foreach (String section in alSections)
            {
                // Write the section heading
                fileContents = fileContents + "[" + section + "]" + "\r\n";

                // Walk through the hashtable
                foreach (SectionPair sectionPair in keyPairs.Keys)
                {
                    // If the Section key pair is found that matches our current section
                    if(sectionPair.Section == section)
                    {
                        // See if there's a value assigned; if there is, get it during the GetSetting
                        sectionValue = (String)keyPairs[sectionPair];

                        // If there is not a value for the Key, don't bother writing the =
                        if(sectionValue != null)
                            sectionValue = "=" + sectionValue;

                        // Write the key and the value
                        fileContents = fileContents + sectionPair.Key + sectionValue + "\r\n";
                    }
                }
                // A blank line follows each section, for example "[GENERAL]\r\nA=1\r\n\r\n".
                fileContents += "\r\n";
            }
            
            // The target file is replaced entirely by the in-memory contents.
            try
            {
                // Write the file
                TextWriter textWriter  = new StreamWriter(newFilePath);
                textWriter.Write(fileContents);
                textWriter.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }	
                           
        }
        /// <summary>
        /// Writes back to the per-machine path set in the constructor.
        /// </summary>
        public void SaveSettings()
        {
            SaveSettings(_iniFilePath);
        }
    }
}
