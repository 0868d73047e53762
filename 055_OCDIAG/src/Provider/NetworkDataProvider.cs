using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using OCDIAG.Data;
using OCDIAG.Utils;

namespace OCDIAG.Provider
{
    /// <summary>
    /// Class to handle (collect/save) network information.
    /// </summary>
    class NetworkDataProvider : AbstractDataProvider
    {
        DosCommandUtils dosCommandHandler = null;

        /// <summary>
        /// Initializes the Object with information from the Constructor.
        /// </summary>
        /// <param name="wFile">information about the file where to store the information.</param>
        /// <param name="innerDir">innerDir where to store the information in the zip file.</param>
        /// <param name="label">label for this object.</param>
        /// <param name="deleteAfter">information if the stored file can be deleted after providing.</param>
        /// <param name="targetCollection">target collection for store these objects.</param>
        /// <param name="para">provider special parameter</param>
        public NetworkDataProvider(WinFile wFile, String innerDir, String label, Boolean deleteAfter, String targetCollection, ProviderPara[] para)
            : base(wFile, innerDir, label, deleteAfter, targetCollection, para)
        {
            dosCommandHandler = new DosCommandUtils();
        }

        /// <summary>
        /// provides the network configuration in a file ready to pack within a zip file
        /// </summary>
        /// <returns>returns the filename of the generated  network file.</returns>
        public override IList<String> provideInfoToZip()
        {
            // The target path comes from the WinFile. StreamWriter overwrites any existing file at
            // that path.
            String strfileName = winFile.getFile();

            // If provideInfoAsText throws, Close is skipped and the file handle stays open until
            // it is finalized.
            TextWriter tw = new StreamWriter(strfileName);
            tw.WriteLine("network configuration: " + DateTime.Now + "\r\n");
            tw.WriteLine(provideInfoAsText());
            tw.Close();

            // A single-element list holding the written file, which is the file to pack into the
            // zip.
            IList<String> ret = new List<String>();            
            ret.Add(strfileName);

            return ret;
        }

        /// <summary>
        /// provide the network configuration of this computer
        /// </summary>
        /// <returns>returns string with the network configuration.</returns>
        public override string provideInfoAsText()
        {
            // The outputs of the commands are concatenated in this order with no separators, so
            // each section is recognizable only by the command's own output format.
            String s = "";
            s += dosCommandHandler.startDosCommand("ipconfig /all");
            s += dosCommandHandler.startDosCommand("netstat /r");
            // netstat /b lists the executable owning each connection and usually requires
            // elevation. Without it, the output contains the tool's error text instead.
            s += dosCommandHandler.startDosCommand("netstat /b");
            s += dosCommandHandler.startDosCommand("netstat /e");
            s += dosCommandHandler.startDosCommand("netstat /s");
            return s;
        }
    }
}
