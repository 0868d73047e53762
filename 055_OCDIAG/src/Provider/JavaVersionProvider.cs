/*
 * Writes a timestamped header and the output of the runtime version command into the file named by
 * winFile, then returns that file as the only entry to archive. provideInfoAsText runs the same
 * command and returns its output without writing any file.
 */
using Siemens.Diagnostics.Logging;
using OCDIAG.Data;
using OCDIAG.Utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace OCDIAG.Provider
{
    class JavaVersionProvider : AbstractDataProvider
    {
		private DosCommandUtils dosCommandHandler = null;
	//  java version provider
		public JavaVersionProvider(WinFile wFile, string innerDir, String label, Boolean deleteAfter, String targetCollection, ProviderPara[] para): base(wFile, innerDir, label, deleteAfter, targetCollection, para)
        {
			dosCommandHandler=new DosCommandUtils();
		}

		public override IList<string> provideInfoToZip()
		{
            String fileName= winFile.getFile();
            TextWriter tw = new StreamWriter(fileName);
            tw.WriteLine("java version : " + DateTime.Now+"\r\n");

			tw.WriteLine(provideInfoAsText());
			tw.Close();
            
			List<String> l = new List<String>();
			l.Add(fileName);
			return l;
		}

        public override String provideInfoAsText()
        {
            String text = "";
            // The version text is printed on the error stream, and 2>&1 merges it into standard
            // output.
            text += dosCommandHandler.startDosCommand("java -version  2>&1"); 
            return text;
        }
    }
}
