/*
 * Has the system information tool write an .nfo report to the path in winFile, and returns that
 * path only if the file exists afterwards. The category argument joins the values of every
 * "categories" parameter, each followed by a space. These values are cleaned before they go into
 * the command line.
 */
using Siemens.Diagnostics.Logging;
using OCDIAG.Data;
using OCDIAG.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace OCDIAG.Provider
{
    class MSInfoProvider : AbstractDataProvider
    {
		private static ILogger  log= LoggerFactory.GetCurrentClassLogger();
		private DosCommandUtils dosCommandHandler = null;
		
			public MSInfoProvider(WinFile wFile, string innerDir, String label, Boolean deleteAfter, String targetCollection, ProviderPara[] para): base(wFile, innerDir, label, deleteAfter, targetCollection, para)
            {
			dosCommandHandler = new DosCommandUtils();
		}
        
		public override IList<string> provideInfoToZip()
        {
			List<String> l = new List<String>();
			String dumpFile =  winFile.getFile();
			log.Debug("nfo=" + dumpFile);    
			String param = "";
			foreach (ProviderPara provParam in parameters) {
				if (null != provParam) {
					if (provParam.Key.Equals("categories")) {
						param += provParam.Value;
						param += " ";
					}
				} 
			}
			
			getMSInfo(dumpFile, param);

			FileInfo  out_fileInfo = new FileInfo(dumpFile);
			if (out_fileInfo.Exists)
			{
			  l.Add(dumpFile);
			}
			return l;
		}
		
		private void getMSInfo(String nfo, String category) {
		  // start /wait blocks until the tool exits, so the existence check afterwards sees the
		  // finished report.
		  String command = "start /wait msinfo32 /nfo ";
		  // Quote characters are removed so that the path stays one quoted argument.
		  command += "\"" + (nfo ?? "").Replace("\"", "") + "\"";
		  command += " /categories ";
		  // Keeps only letters, digits, +, -, _ and spaces. For example, "+resources;x" becomes
		  // "+resourcesx".
		  command += Regex.Replace(category ?? "", "[^A-Za-z0-9+\\-_ ]", "");
          log.Debug("command="+ command);
			dosCommandHandler.startDosCommand(command);
		}
		
	}
}
