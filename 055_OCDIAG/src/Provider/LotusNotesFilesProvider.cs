using Siemens.Diagnostics.Logging;
using OCDIAG.Data;
using OCDIAG.Utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace OCDIAG.Provider
{
    class LotusNotesFilesProvider : AbstractDataProvider
    {
		 private static ILogger LOG = LoggerFactory.GetCurrentClassLogger();
	/*	This method collects file data in lotus notes configuration
	 */
		public LotusNotesFilesProvider(WinFile wFile, String innerDir, String label,Boolean deleteAfter,String targetCollection,ProviderPara[] para): base(wFile, innerDir, label,deleteAfter,targetCollection,para)
        {
		}

		/*  The provideInfoToZip method adds the file information to the list to be compressed.
		 * */
		public override IList<string> provideInfoToZip()
		{
		    // Each source below has its own try block, so a missing path or folder only drops that
		    // source and the others are still collected.
		    IList<string> l = new List<string>();

		    //
		    // Notes.ini
		    //
		    try {
		        String path=LotusNotesConfiguration.getInstance().getNotesIniPath();

		        // The configured path is concatenated without a separator, so it has to end in a
		        // backslash for notes.ini to be found.
		        FileInfo file = new FileInfo(path + "notes.ini");
		        if (null != file) {
		            if (file.Exists) {
		                l.Add(file.FullName);
		            }
		        }
		    } catch(Exception e) {
		        // currently no log output
		    }


		    //
		    // Log Files
		    //
		    try {
                String path = LotusNotesConfiguration.getInstance().getNotesDataPath();
		        // Same rule: the data path needs a trailing backslash before "workspace\logs" is
		        // appended.
		        path +="workspace\\logs";

		        IList<string> lnotesFiles = Directory.GetFiles(path);
		        foreach (String fn in lnotesFiles) {
		            l.Add(fn);
		        }


		    } catch(Exception e) {
		        // currently no log output
		    }

		    //
		    // UCS SDK logs
		    //
		    try {
                String path = LotusNotesRegistry.getInstance().get(LotusNotesRegistry.PARAM_PROGDIR);

		        // Takes the rolled files too, e.g. ucs-sdk.log.1, through the trailing wildcard.
		        IList<string> lfiles = Directory.GetFiles(path,"ucs-sdk.log*");
		        foreach (String fn in lfiles) {
		            l.Add(fn);
		        }


		    } catch(Exception e) {
		        // currently no log output
		    }
		    //
		    // log4j
		    //
		    try {

                String path=LotusNotesLog4j.getInstance().getConfigurationPath();
		        if (null != path) {
		            // Only .txt files from the log4j configuration folder are taken; a null path
		            // skips this source.
		            IList<string> lfiles = Directory.GetFiles(path,"*.txt");
		            foreach (String fn in lfiles) {
		                l.Add(fn);
		            }
		        }

		    } catch(Exception e) {
		        // currently no log output
		    }

		    return l;		    
		}
        
    }
}
