using System.Collections.Generic;
using OCDIAG.Data;

namespace OCDIAG.Provider
{
    /// <summary>
    /// The idea is to use an abstract data provider instance to provide diagnosis data and to add the results to the zip package.
    /// <p/>
    /// by implementing provideToZip and returning a list of FileInfo Objects the plattformfor infoprovider is created
    /// <p/>
    /// to support multiple files and multiple result dir beneath the root you can do that by adding this intermediate path to the provided collection of files
    /// example: internal const String EV_ODCTEMP_FILES = @"\TEMP\ODC11"; will result in diagnoses\..\TEMP\ODC11 
    /// </summary>
    abstract class AbstractDataProvider : IDataProvider
    {
        /// <summary>
        /// The second and parameterless constructors leave this null. setWinFile must be called
        /// before provideInfoToZip in providers that read it.
        /// </summary>
        internal WinFile winFile = null;

        internal ProviderPara[] parameters;

        private string innerZipDir = null;
        private string label = null;
        private string targetCollection = null;

        private bool _deleteAfterZip = false;

        /// <summary>
        /// Our thought is to always provide a source file and a final file path name.
        /// </summary>
        /// <param name="wFile"></param>
        internal AbstractDataProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para)
        {
            winFile = wFile;
            this.innerZipDir = innerDir;
            this.label = label;
            this.parameters = para;
            this._deleteAfterZip = deleteAfter;
            this.targetCollection = targetCollection;
        }

        /// <summary>
        /// This constructor leaves winFile and targetCollection null.
        /// </summary>
        internal AbstractDataProvider(string innerDir, string label, bool deleteAfter, ProviderPara[] para)
        {
            this.innerZipDir = innerDir;
            this.label = label;
            this.parameters = para;
            this._deleteAfterZip = deleteAfter;
        }

        public AbstractDataProvider()
        {
        }

        public void setWinFile(WinFile wFile)
        {
            this.winFile = wFile;
        }


        public string getInnerZipDir()
        {
            return innerZipDir;
        }

        public void setInnerZipDir(string dir)
        {
            innerZipDir = dir;
        }

        /// <summary>
        /// The base provider adds no per-file subdirectory and returns an empty string.
        /// </summary>
        public virtual string getInnerZipDirPath(string fileName)
        {
            return "";
        }

        public string getLabel()
        {
            return this.label;
        }

        public string getTargetCollection()
        {
            return targetCollection;
        }

        /// <summary>
        /// Returns the paths of the files to put into the package. An empty list means nothing is
        /// added.
        /// </summary>
        public abstract IList<string> provideInfoToZip();

        /// <summary>
        /// The base returns null, meaning no text result. Providers that produce text override
        /// this.
        /// </summary>
        public virtual string provideInfoAsText()
        {
            return null;
        }

        public bool deleteAfterZip()
        {
            return _deleteAfterZip;
        }

    }
}
