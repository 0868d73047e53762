using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace Siemens.Runtime
{
    public sealed class Ini
    {
        private Ini()
        {
        }

        // u.a in "Visual Basic Language Reference" gibt es noch andere Parameter dazu, die genau beschreiben, wo eine Ini liegen kann (z.B. im WinDir)
        // siehe Seite 454 ff. auch hier sind viele Hilfestellungen (SetItem into WinDir)
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileIntW", CharSet = CharSet.Auto)]
            private static extern int GetPrivateProfileInt(string lpApplicationName, string lpsKeyName, int nDefault, string lpFileName);
        [DllImport("KERNEL32.DLL", EntryPoint = "WritePrivateProfileStringW", CharSet = CharSet.Auto)]
            private static extern int WritePrivateProfileString(string lpApplicationName, string lpsKeyName, string lpString, string lpFileName);
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringW", CharSet = CharSet.Auto)]
            private static extern int GetPrivateProfileString(string lpApplicationName, string lpsKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileSectionNames", CharSet = CharSet.Auto)]
            private static extern int GetPrivateProfileTopicNames([Out] char[] lpReturnBuffer, int nSize, string lpFileName);
        [DllImport("KERNEL32.DLL", EntryPoint = "WritePrivateProfileSectionW", CharSet = CharSet.Auto)]
            private static extern int WritePrivateProfileTopic(string lpAppName, string lpString, string lpFileName);

        /// <summary>
        /// The buffer size in characters for every read; longer values or section lists are cut
        /// off.
        /// </summary>
        private const int MAX_ENTRY = 32768;			// max. IniFile-Zeilenlänge ist eigl. 65535 - (siehe auch API-Reference)

        // löscht ein einzelnes KeyItem
        public static bool DeleteItem(string sTopic, string sKey, string sFilename)
        {
            // Passing null as the value makes the API remove the key instead of writing it.
            if (WritePrivateProfileString(sTopic, sKey, null, sFilename) == 0)
                return false;
            return true;
        }
        // löscht ein ganzes Topic
        public static bool DeleteTopic(string sTopic, string sFilename)
        {
            if (WritePrivateProfileTopic(sTopic, null, sFilename) == 0)
                return false;
            return true;
        }
        // gibt alle Topics aus einer InitDatei wieder
        public static string[] GetTopics(string sFilename)
        {
            try
            {
                char[] acRetVal = new char[MAX_ENTRY];
                int iLen = GetPrivateProfileTopicNames(acRetVal, MAX_ENTRY, sFilename);
                // The API returns the names separated by '\0' with a final terminator, and the
                // last one is dropped here. A zero length makes Substring throw, so the catch
                // turns an empty or missing file into an empty array. A char array is handed over as
                // a buffer for the API to write into.
                return new string(acRetVal, 0, iLen - 1).Split(new char[] { '\0' });
            }
            catch { }
            return new string[] { };
        }
        // liest einen Wert aus
        public static string ReadItem(string sTopic, string sKey, string sDefault, string sFilename)
        {
            // Returns sDefault when the key, section or file is missing, which is how
            // Lng.GetString spots texts it has no entry for.
            StringBuilder sbWert = new StringBuilder(MAX_ENTRY);
            GetPrivateProfileString(sTopic, sKey, sDefault, sbWert, MAX_ENTRY, sFilename);
            return sbWert.ToString();
        }

        // schreibt einen Wert
        public static bool WriteItem(string sTopic, string sKey, string sValue, string sFilename)
        {
            if (WritePrivateProfileString(sTopic, sKey, sValue, sFilename) == 0)
                return false;
            return true;
        }
        public static bool CreateFile(string sFileName)
        {
            // Always overwrites any existing file, and writes it as Unicode with a byte order
            // mark.
            StreamWriter str = new StreamWriter(sFileName, false, Encoding.Unicode);	// file will be truncated to zero length
            str.Write("");   // seems to be unnessessary but maybe it is needed in the future
            str.Close();
            return true;
        }
    }
}
