/*
 * Turns one configured path into the list of files to zip. A directory yields its top-level files,
 * and an existing file yields its full name. A last path segment holding * or ? is expanded as a
 * search pattern in its parent directory. Wildcards are routed by throwing ArgumentException, so
 * the expansion lives in that catch block; any other ArgumentException raised in the try also
 * lands there. When nothing is found or an error occurs, the result stays null rather than
 * becoming an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OCDIAG.Data;
using OCDIAG.Forms;
using Siemens.Diagnostics.Logging;




namespace OCDIAG.Provider
{
    class FileProvider : AbstractDataProvider
    {
        public FileProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para)
            : base(wFile, innerDir, label, deleteAfter, targetCollection, para) { }

        private static ILogger logger = LoggerFactory.GetCurrentClassLogger();

        #region IDataProvider Members
        public override IList<string> provideInfoToZip()
        {
            IList<string> res = null;
            string path = winFile.getFile();

            logger.Info("FileProvider: " + path);

            try
            {
                // A null path skips everything and returns null.
                if (null != path)
                {
                    // Mono accepts wildcards in a path, so they are sent to the wildcard branch here.
                    if (Path.GetFileName(path).IndexOfAny(new char[] { '*', '?' }) >= 0) throw new ArgumentException(path);
                    DirectoryInfo directory = new DirectoryInfo(path);

                    if (directory.Exists)
                    {
                        // GetFiles without a pattern returns the full paths of files directly in
                        // the directory and does not search subdirectories.
                        res = Directory.GetFiles(path);
                        logger.Info("FileProvider: " + path + " is Directory...");
                    }
                    else
                    {
                        FileInfo one_file = new FileInfo(path);
                        if (null != one_file)
                        {
                            // A path that is neither an existing directory nor an existing file
                            // leaves res null.
                            if (one_file.Exists)
                            {
                                res = new List<string>();
                                res.Add(one_file.FullName);
                                logger.Info("FileProvider: " + path + " is File...");
                            }
                        }
                        else
                        {
                            logger.Info("Fileinfo is null: " + path);
                        }

                    }
                }
                else
                {
                    logger.Info("File is null: " + path);
                }
            }
            catch (ArgumentException)
            {
                //hier landet man, wenn in Dateiname Sternchen ist!
                try
                {
                    // The split is at the last separator, so only the final segment may hold a
                    // wildcard, for example "C:\logs\*.txt" gives directory "C:\logs" and pattern
                    // "*.txt". A path with no separator, or one only at index 0, is not expanded.
                    int pos = path.LastIndexOf(Path.DirectorySeparatorChar);
                    if (pos > 0)
                    {
                        string dirpath = path.Remove(pos);
                        DirectoryInfo directory = new DirectoryInfo(dirpath);
                        if (directory.Exists)
                        {


                            string filepattern = path.Substring(pos + 1);
                            logger.Info("Directory is : " + filepattern);
                            // Only dirpath itself is searched. For example, pattern "*.txt"
                            // returns every .txt file directly under C:\logs.
                            String[] res_all = Directory.GetFiles(dirpath, filepattern);

                            // When nothing matches, res stays null, which is the same result as a
                            // missing path.
                            if (res_all.Length > 0)
                            {

                                res = new List<string>(res_all);
                            }

                        }

                    }

                }
                catch (Exception e2)
                {
                    // Failures during expansion, such as an invalid pattern, are only logged, and
                    // res keeps whatever value it had.
                    logger.Error("unexpected exception during work with wildcards ", e2);
                }


            }
            catch (Exception e)
            {
                // Any other exception, such as denied access, is logged, and res is returned as
                // far as it was set.
                logger.Error("unexpected exception during provideInfoToZip ", e);
            }

            return res;
        }
        #endregion
    }
}
