using System;
using System.IO;
using System.Collections;
using System.Reflection;
using Siemens.Diagnostics;

namespace Siemens.Runtime
{
    public sealed class Lng
    {
        /// <summary>
        /// The static constructor reads FillLng, defaulting to "D", as the starting language id, so
        /// the LngId setter runs once before any text is looked up.
        /// </summary>
        static Lng()
        {
            m_sLngId = "";
            m_bCanWrite = false;
            m_bSql = false;
            m_sPath1 = Siemens.Runtime.Application.AppPath;
            LngId = Registry.Read(Registry.RegistryRoots.LocalMachine, "Software\\Siemens\\optiClient", "FillLng", "D");
        }
        private Lng()
        {
        }
        private static string m_sLngId;
        private static bool m_bCanWrite;
        private static string m_sPath1;
        private static bool m_bSql;

        public static bool CanWrite
        {
            get
            {
                return m_bCanWrite;
            }
            set
            {
                Trace.WriteLine("Language-file-CanWrite (E) - value = " + value, "SRLNG");
                if (value == true)
                {
                    // create filename
                    Assembly asm = Assembly.GetEntryAssembly();
                    if (asm == null)
                        asm = Assembly.GetExecutingAssembly();
                    // Tests whether the "D" language file of the entry assembly can be opened for
                    // append; this check always uses "D", not the current LngId.
                    string sFilenameLng = System.IO.Path.Combine(m_sPath1, asm.FullName.Split(',')[0] + ".D.lng");

                    if (Trace.Active)
                        Trace.WriteLine("Test the Language-file-append-access for " + sFilenameLng, "SRLNG");
                    try
                    {
                        StreamWriter sw = new StreamWriter(sFilenameLng, true);
                        sw.Close();
                        m_bCanWrite = true;
                        Trace.WriteLine("Languages-Files are filled with new texts", "SRLNG");
                    }
                    catch
                    {
                        m_bCanWrite = false;
                        Trace.WriteLine("Languages-Files are NOT filled with new texts", "SRLNG");
                    }
                }
                else
                {
                    m_bCanWrite = false;
                    Trace.WriteLine("Languages-Files are NOT filled with new texts", "SRLNG");
                }
            }
        }
        public static string LngId
        {
            get
            {
                return m_sLngId;
            }
            set
            {
                m_sLngId = value.ToUpperInvariant();
                try
                {
                    // create filename
                    Assembly asm = Assembly.GetEntryAssembly();
                    if (asm == null)
                        asm = Assembly.GetExecutingAssembly();
                    string sFilenameLng = System.IO.Path.Combine(Siemens.Runtime.Application.AppPath, asm.FullName.Split(',')[0] + "." + m_sLngId + ".lng");

                    // Collecting new texts is only switched on when the chosen language equals the
                    // FillLng registry value; a failed append test leaves m_bCanWrite as it was.
                    if ((Siemens.Runtime.Registry.Read(Siemens.Runtime.Registry.RegistryRoots.LocalMachine, "Software\\Siemens\\optiClient", "FillLng", "")).ToUpperInvariant() == m_sLngId)
                    {
                        m_bSql = true;
                        if (Trace.Active)
                            Trace.WriteLine("Test the Language-file-append-access for " + sFilenameLng, "SRLNG");
                        try
                        {
                            StreamWriter sw = new StreamWriter(sFilenameLng, true);
                            sw.Close();
                            m_bCanWrite = true;
                        }
                        catch { } // nothing to do
                    }
                    else
                    {
                        m_bSql = false;
                    }

                    if (m_bCanWrite)
                    {
                        if (Trace.Active)
                            Trace.WriteLine("Languages-Files are filled with new texts", "SRLNG");
                    }
                    else
                    {
                        if (Trace.Active)
                            Trace.WriteLine("Languages-Files are NOT filled with new texts", "SRLNG");
                    }
                }
                catch
                {
                    m_bCanWrite = false;
                    Trace.WriteLine("Languages-Files are NOT filled with new texts", "SRLNG");
                }
            }
        }
        public class LngInfo
        {
            public string Id = "";
            public string Text = "";
            public LngInfo(string sFileName)
            {
                string[] sSplit = sFileName.Split('.');
                // Expects names like "Siemens.optiClient.EN.lng": the second-to-last dot-separated
                // part is the language id, and a name with no dot makes the index negative and
                // throws.
                Id = sSplit[sSplit.Length - 2];
                Text = Ini.ReadItem("FileInfo", "Text", Id, sFileName);
            }
            public LngInfo(string sId, string sText)
            {
                Id = sId;
                Text = sText;
            }

            public override string ToString()
            {
                return Text;
            }
        }
        public static LngInfo[] Languages()
        {
            ArrayList list = new ArrayList();
            string[] sFileNames = Directory.GetFiles(Siemens.Runtime.Application.AppPath, "Siemens.optiClient.??.lng");
            foreach (string sFileName in sFileNames)
            {
                list.Add(new LngInfo(sFileName));
            }
            return (LngInfo[])list.ToArray(typeof(LngInfo));
        }
        /// <summary>
        /// The ISO language of one of the client's language ids, the reverse of the mapping at
        /// start-up: e.g. "D" gives "de"; any other id gives "en".
        /// </summary>
        public static string GetLocaleFromLanguageId(string sLngId)
        {
            switch (sLngId == null ? "" : sLngId.ToUpperInvariant())
            {
                case "D":
                    return "de";
                case "E":
                    return "es";
                case "F":
                    return "fr";
                case "I":
                    return "it";
                case "NL":
                    return "nl";
                case "P":
                    return "pt";
                default:
                    return "en";
            }
        }
        public static string GetString(string sTopic, string sKey, string sText)
        {
            return GetString(Assembly.GetCallingAssembly().FullName, sTopic, sKey, sText);
        }
        public static string GetString(string sAssembly, string sTopic, string sKey, string sText)
        {
            return GetString(sAssembly, sTopic, sKey, sText, -1);
        }
        public static string GetString(string sAssembly, string sTopic, string sKey, string sText, int iWidth)
        {
            // Texts starting with a space are reported as a development error but are still
            // processed.
            if (sText.StartsWith(" "))
            {
                Failure.DoDevelopmentRequest("This is not a valid text - '" + sText + "'", "");
            }
            // Line breaks are stored as "#" because an INI value must stay on a single line; they
            // are turned back before returning, so a literal "#" in a text also comes back as a
            // line break.
            sText = sText.Replace(Environment.NewLine, "#");
            string sName = sAssembly.Split(',')[0];
            if (m_bSql)
            {
                Siemens.Runtime.Lng1.SqlDb.Add(sName, sTopic, sKey, sText, iWidth);
            }
            string sFilenameLng = System.IO.Path.Combine(m_sPath1, sName + "." + m_sLngId + ".lng");
            // "?@" is a marker for "key missing"; a stored "?" means the text was collected but
            // not yet translated, and in both cases the source text is returned.
            string sValue = Ini.ReadItem(sTopic, sText, "?@", sFilenameLng);
            if (sValue == "?@")
            {
                if (m_bCanWrite)
                {
                    try
                    {
                        if (Ini.WriteItem(sTopic, sText, "?", sFilenameLng) == false)
                        {
                            // Writing is switched off after the first failure, so later lookups do
                            // not keep retrying.
                            m_bCanWrite = false;
                        }
                    }
                    catch
                    {
                        m_bCanWrite = false;
                    }
                }
                return sText.Replace("#", Environment.NewLine);
            }
            else if (sValue == "?")
            {
                return sText.Replace("#", Environment.NewLine);
            }
            return sValue.Replace("#", Environment.NewLine);
        }
    } // class Lng
}
