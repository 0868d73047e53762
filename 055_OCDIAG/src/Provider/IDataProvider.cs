using System.Collections.Generic;

namespace OCDIAG.Provider
{
    /// <summary>
    /// Supplies diagnosis data for the zip package. ProviderListFactory creates every class that
    /// implements it from the configured provider list.
    /// </summary>
    public interface IDataProvider
    {
        /// <summary>
        /// The folder inside the zip file for all files of this provider.
        /// </summary>
        string getInnerZipDir();

        /// <summary>
        /// The subfolder below getInnerZipDir for one file.
        /// </summary>
        string getInnerZipDirPath(string fileName);

        string getLabel();

        /// <summary>
        /// The collection this provider belongs to; empty for the diagnosis data.
        /// </summary>
        string getTargetCollection();

        /// <summary>
        /// The files to put into the zip file.
        /// </summary>
        IList<string> provideInfoToZip();

        string provideInfoAsText();

        /// <summary>
        /// Whether the files are deleted once they are in the zip file.
        /// </summary>
        bool deleteAfterZip();
    }
}
