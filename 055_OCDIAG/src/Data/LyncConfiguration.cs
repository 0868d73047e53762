/*
 * Keeps a shared snapshot of two values: an application path read from the local machine registry,
 * and a log file setting read from logConfig.dat under the roaming application data folder. The
 * constructor loads both once. setLoggingFile rewrites the text file through a temporary copy and
 * then reloads both values.
 */
using System;
using OCDIAG.Utils;

namespace OCDIAG.Data
{
    class LyncConfiguration
    {
        private static LyncConfiguration INSTANCE;

        /// <summary>
        /// isInstalled treats null or empty as not installed.
        /// </summary>
        private string appPath = null;

        /// <summary>
        /// Stays null if logConfig.dat cannot be read or has no "file value=" line. After a failed
        /// reload it keeps its previous value.
        /// </summary>
        private string loggingPath = null;

        private LyncConfiguration()
        {
            init();
        }
        public static LyncConfiguration getInstance()
        {
            if (INSTANCE == null)
            {
                INSTANCE = new LyncConfiguration();
            }
            return INSTANCE;
        }

        private void init()
        {
            OCDIAG.Utils.RegistryUtils reg = new OCDIAG.Utils.RegistryUtils("LocalMachine");
            this.appPath = reg.Read("SOFTWARE\\\\Siemens\\\\UCSolutions\\\\AppIntegration\\\\Lync", "ApplicationPath");
            readLoggingFile();
        }


        public bool isInstalled()
        {
            if (string.IsNullOrEmpty(appPath))
            {
                return false;
            }
            return true;
        }

        public string getApplicationPath()
        {
            return appPath;
        }
        public string getLoggingFile()
        {
            return loggingPath;
        }

        // loggingdatei lesen
        private void readLoggingFile()
        {
            try
            {
                string path = System.Environment.GetEnvironmentVariable("appdata") + "\\Siemens\\UCSolutions\\logConfig.dat";
                string text = "";
                System.IO.StreamReader sr = new System.IO.StreamReader(path);
                while ((text = sr.ReadLine()) != null)
                {
                    if (text.Contains("file value="))
                    {
                        int pos = text.IndexOf("file value=");
                        this.loggingPath = text.Substring(pos + 11);
                    }
                }
                sr.Close();
            }
            catch (Exception e)
            {
                Console.Write("Exception...LyncConfiguration::GetLoggingFile");
            }
        }
        // loggingdatei setzen
        public bool setLoggingFile(string path)
        {
            bool setted = true;
            string logConfigurationPath = System.Environment.GetEnvironmentVariable("appdata") + "\\Siemens\\UCSolutions\\logConfig.dat";
            try
            {
                System.IO.FileStream fs = new System.IO.FileStream(logConfigurationPath + ".new", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                System.IO.StreamWriter sw = new System.IO.StreamWriter(fs);
                string text = "";
                System.IO.StreamReader sr = new System.IO.StreamReader(logConfigurationPath);
                while ((text = sr.ReadLine()) != null)
                {
                    if (text.Contains("file value=")) text = "file value=" + path;
                    sw.WriteLine(text);
                }
                sw.Close();
                sr.Close();
                fs.Close();
            }
            catch (Exception e)
            {
                try
                {
                }
                catch (Exception e1)
                {
                    setted = false;
                }
                Console.Write("Exception...");
            }
            if (setted == true)
            {
                try
                {
                    bool overwrite = true;
                    System.IO.File.Copy(logConfigurationPath + ".new", logConfigurationPath, overwrite);
                    System.IO.File.Delete(logConfigurationPath + ".new");
                    init();
                }
                catch (Exception e2)
                {
                    setted = false;
                }
            }
            return setted;
        }
    }
}
