/*
 * Registers a provider that adds no files: provideInfoToZip returns a new, empty list on every
 * call, so the archive gets nothing from it.
 */
using Siemens.Diagnostics.Logging;
using OCDIAG.Data;
using OCDIAG.Utils;
using System;
using System.Collections.Generic;

namespace OCDIAG.Provider
{
    class LyncFilesProvider : AbstractDataProvider
    {
		 private static ILogger LOG = LoggerFactory.GetCurrentClassLogger();
		public LyncFilesProvider(WinFile wFile, String innerDir, String label,Boolean deleteAfter,String targetCollection,ProviderPara[] para): base(wFile, innerDir, label,deleteAfter,targetCollection,para)
        {
		}

		public override IList<string> provideInfoToZip()
		{
		    IList<string> l = new List<string>();


		    return l;		    
		}
        
    }
}
