/*
 * Builds a registry report. Every non-null parameter is echoed as "key = value". If both the
 * BaseRegistryKey and SubKey parameters are non-empty, the values under that subkey are read
 * through RegistryUtils and appended. The zip method writes that text after a timestamp header
 * into the file from winFile and returns its path. Errors are folded into the text, or they turn
 * the zip result into an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OCDIAG.Data;
using OCDIAG.Forms;
using OCDIAG.Utils;        
using Siemens.Diagnostics.Logging;


namespace OCDIAG.Provider
{
    class RegistryDataProvider : AbstractDataProvider
    {
        public RegistryDataProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para)
            : base(wFile, innerDir, label, deleteAfter, targetCollection, para) { }

        private static ILogger log = LoggerFactory.GetCurrentClassLogger();

        #region IDataProvider Members
        override public IList<string> provideInfoToZip()
        {

            List<string> resultLs = new List<string>();
            try
            {
                string result = winFile.getFile();
                
                TextWriter stream = new StreamWriter(result);
                stream.WriteLine("registry info : " + DateTime.Now.ToString() + "\r\n");

                stream.WriteLine(provideInfoAsText());
                stream.Close();
                resultLs.Add(result);
            }
            catch (Exception)
            {
                // A failed write returns no path, so this provider adds nothing to the zip.
                resultLs = new List<string>();
            }
            return resultLs;

        }
        override public string provideInfoAsText()
        {
            string provider_text = "";
           
            try
            {
                
                string rootkey = null;
                string subkey = null;

                // parameters comes from the base class, and null entries are skipped.
                foreach (ProviderPara para in parameters)
                {

                    if (null != para)
                    {

                        provider_text += para.Key + " = " + para.Value + "\r\n";

                        // Keys are matched case-sensitively. If a key appears twice, the later
                        // value wins.
                        if (para.Key.Equals("BaseRegistryKey"))
                        {
                            rootkey = para.Value;
                        }
                        else if (para.Key.Equals("SubKey"))
                        {
                            subkey = para.Value;
                        }
                    }
 
                }
                  

                provider_text += "\r\n\r\n";
                // Without both keys, only the parameter echo followed by two blank lines is
                // returned.
                if (!string.IsNullOrEmpty(rootkey) && !string.IsNullOrEmpty(subkey))
                {
                    //establish connection to registry ...
                    RegistryUtils registryUtils = new RegistryUtils(rootkey);



                    IDictionary<string, string> dict = registryUtils.getListForSubKey(subkey);

                    foreach (KeyValuePair<string, string> varEntry in dict)
                    {
                        provider_text += varEntry.Key + " = " + varEntry.Value + "\r\n";
                    }
                }
            }
            catch (Exception e)
            {
                // The text collected so far is kept with the error message appended, and that
                // whole text is logged.
                provider_text += "unexpected exception during collect registry data " + e.Message;
                log.Error(provider_text, e);
            }

            return provider_text;

        }
        #endregion


    }


}
