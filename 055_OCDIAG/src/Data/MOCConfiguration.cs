/*
 * Caches, in a shared instance created on first use, an application path read once from the local
 * machine registry, and reports the product as installed when that path is non-empty.
 */
using OCDIAG.Utils;

namespace OCDIAG.Data
{
    public class MOCConfiguration
    {
        private static MOCConfiguration INSTANCE;

        private string _appPath = null;
        private MOCConfiguration()
        {
            init();
        }
        public static MOCConfiguration getInstance()
        {
            if (INSTANCE == null)
            {
                INSTANCE = new MOCConfiguration();
            }
            return INSTANCE;
        }

        private void init()
        {
            OCDIAG.Utils.RegistryUtils reg = new OCDIAG.Utils.RegistryUtils("LocalMachine");
            // Read once in the constructor and never refreshed, so later registry changes are not
            // seen by this instance.
            this._appPath = reg.Read("SOFTWARE\\\\Siemens\\\\UCSolutions\\\\AppIntegration\\\\Moc", "ApplicationPath");
        }


        public bool isInstalled()
        {
            if(string.IsNullOrEmpty(_appPath)){
                return false;
            }
            return true;
        }

        public string getApplicationPath()
        {
            return _appPath;
        }

    }
}
