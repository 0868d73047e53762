/*
 * Collects the files of one directory for the archive and remembers, for each file, the subfolder
 * path it gets inside the archive. provideInfoToZip lists the directory's own files, then those of
 * each subdirectory and of each sub-subdirectory; deeper levels are not walked, and names ending
 * in ".zip" are skipped. Each accepted file goes into the returned list and into the static
 * fileToPath map, keyed by its full path. getInnerZipDirPath answers from that map, so it must be
 * called after provideInfoToZip. Because the map is static, every instance shares the map built by
 * the latest call.
 */
using Siemens.Diagnostics.Logging;
using OCDIAG.Data;
using System;
using System.Collections.Generic;
using System.IO;

namespace OCDIAG.Provider
{
    class DirectoryProvider : AbstractDataProvider
    {
        /// <summary>
        /// Maps a full file path to its inner archive path, with "" for files directly in the
        /// directory. It is rebuilt at the start of each provideInfoToZip call.
        /// </summary>
        static SortedList<String, String> fileToPath;
        private static ILogger logger = LoggerFactory.GetCurrentClassLogger();

       /// <summary>
       /// With no inner archive directory given, one is derived from the directory path:
       /// "C:\Temp\My Logs" becomes "C_Temp_MyLogs" after separators turn into underscores, colons
       /// and spaces are dropped, and doubled underscores are collapsed once.
       /// </summary>
       public DirectoryProvider(WinFile wFile, string innerDir, String label,Boolean deleteAfter,String targetCollection,ProviderPara[] para) : base(wFile, innerDir, label, deleteAfter, targetCollection, para) { 
			if (String.IsNullOrEmpty(innerDir)) {
				String file = winFile.getFile();
				String path2 = file.Replace(Path.DirectorySeparatorChar.ToString(), "_"); 
				String path3 = path2.Replace(":","");
				String path4 = path3.Replace(" ", "");
				// This is a single pass over non-overlapping pairs, so "a___b" becomes "a__b" and
				// longer runs are only shortened.
				String path5 = path4.Replace("__","_");

				setInnerZipDir(path5);
			}	
		}

		public override IList<string> provideInfoToZip()
		{
            fileToPath = new SortedList<string, string>();
            IList<string> lfiles=null;
			IList<string> lfilesInDir = null;
			List<String> l = null;
			l = new List<String>();
			try {
				// With no WinFile, a null path or a missing directory, an empty list comes back. A
				// missing directory is also logged as a warning.
				if (null == winFile)
				{
					return l;
				}

				String dirname = winFile.getFile();
				if (null != dirname)
				{
					DirectoryInfo direc=new DirectoryInfo(dirname);
					if (direc.Exists)
					{
                        // These are the top-level files only. GetFiles returns full paths, and
                        // these become the keys of fileToPath.
                        lfiles = Directory.GetFiles(dirname);
                        foreach (String fn in lfiles) {
							if (!fn.EndsWith(".zip"))
							{
							    Console.WriteLine("Add file: " + fn);
								logger.Info("Add file: " + fn);
								l.Add(fn);
                                fileToPath.Add(fn, "");
                            }
						}

                        IList<String> dirs = Directory.GetDirectories(dirname);
                        foreach (String dir in dirs)
                        {
                            Console.WriteLine("Add files form: " + dir);
                            logger.Info("Add files form: " + dir);
                            lfilesInDir = Directory.GetFiles(dir);
                       
                            // The inner path keeps the leading separator: "C:\Temp\Logs" gives
                            // "\Logs".
                            int indexLast = dir.LastIndexOf(Path.DirectorySeparatorChar);
                            int length = dir.Length - indexLast;
                            String zipInnerPath = dir.Substring(indexLast, dir.Length - indexLast);

                            foreach (String fn in lfilesInDir)
                            {
                                if (!fn.EndsWith(".zip"))
                                {
                                    Console.WriteLine("Add file: " + fn);
                                    logger.Info("Add file: " + fn);
                                    l.Add(fn);
                                    fileToPath.Add(fn, zipInnerPath);
                                }
                            }

                            IList<String> dirs2 = Directory.GetDirectories(dir);
                            foreach (String dir2 in dirs2)
                            {
                                Console.WriteLine("Add files form: " + dir2);
                                logger.Info("Add files form: " + dir2);
                                lfilesInDir = Directory.GetFiles(dir2);
                                // The parent's last segment is recomputed and prefixed to the
                                // child's last segment. For dirname "C:\Temp", dir "C:\Temp\Logs"
                                // and dir2 "C:\Temp\Logs\Old", the key gets "\Logs" + "\Old" =
                                // "\Logs\Old".
                                int indexLast2 = dir.LastIndexOf(Path.DirectorySeparatorChar);
                                int length2 = dir.Length - indexLast2;
                                String zipInnerPath2 = dir.Substring(indexLast2, dir.Length - indexLast2);

                                int indexLast3 = dir2.LastIndexOf(Path.DirectorySeparatorChar);
                                int length3 = dir2.Length - indexLast3;
                                String zipInnerPath3 = dir2.Substring(indexLast3, dir2.Length - indexLast3);

                                foreach (String fn in lfilesInDir)
                                {
                                    if (!fn.EndsWith(".zip"))
                                    {
                                        Console.WriteLine("Add file: " + fn);
                                        logger.Info("Add file: " + fn);
                                        l.Add(fn);
                                        fileToPath.Add(fn, zipInnerPath2 + zipInnerPath3);
                                    }
                                }
                            }
                        }
                        return l;
                    }
                    logger.Warn("Directory does not exist: " + dirname);
				}
			}
			catch (System.Exception e) {
				// Any failure ends the walk, but the files collected up to that point are still
				// returned at the end.
				logger.Error("unexpected exception during provideInfoToZip " , e);
			}
			
			return l;
		}

		
		public override String getInnerZipDirPath(String fileName)
		{
			String path = "";
			// TryGetValue sets path to null for a file that is not in the map, so the "" default
			// is not what comes back. Top-level files do map to "".
			fileToPath.TryGetValue(fileName,out path);
			
			return path;
		}
		
	}
}
