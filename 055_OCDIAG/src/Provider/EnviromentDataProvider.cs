/*
 * Writes every environment variable as sorted "name : value" lines, either returned as a string or
 * written into the file from winFile after a timestamp header. The zip method reuses the text
 * method and returns that single file path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OCDIAG.Data;
using OCDIAG.Forms;
using OCDIAG.Utils;



namespace OCDIAG.Provider
{
    class EnviromentDataProvider : AbstractDataProvider
    {


        public EnviromentDataProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para)
            : base(wFile, innerDir, label, deleteAfter, targetCollection, para) { }

        #region IDataProvider Members

        override public IList<string> provideInfoToZip()
        {
            string file = winFile.getFile();


            // Opens the target path for writing and replaces any existing content. The header
            // already ends with "\r\n" and WriteLine adds another, so a blank line comes before
            // the variables.
            TextWriter stream = new StreamWriter(file);
            stream.WriteLine("Environment : " + DateTime.Now.ToString() + "\r\n");
            stream.WriteLine(provideInfoAsText());

            stream.Close();
            List<String> ret = new List<string>();
            ret.Add(file);

            return ret;
        }
        override public string provideInfoAsText()
        {
            string provider_text = "";
            
            EnviromentUtils envUtils = new EnviromentUtils();

            SortedList<string, string> varCollection = envUtils.getEnvironmentList();

            // SortedList enumerates in key order, so the output is alphabetical by variable name,
            // for example "PATH : C:\Windows\r\n".
            foreach (KeyValuePair<string, string> varEntry in varCollection)
            {
                provider_text += varEntry.Key + " : " + varEntry.Value + "\r\n";
           
            }

            return provider_text;
        }
        # endregion

    }
}
