using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using OCDIAG.Data;
using OCDIAG.Utils;

namespace OCDIAG.Provider {
	/// <summary>
	/// Class to handle (collect/save) the tasklist.
	/// </summary>
	class TaskDataProvider : AbstractDataProvider {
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
		public TaskDataProvider(WinFile wFile, String innerDir, String label, Boolean deleteAfter, String targetCollection, ProviderPara[] para)
			: base(wFile, innerDir, label, deleteAfter, targetCollection, para) {
			dosCommandHandler = new DosCommandUtils();
		}

		/// <summary>
		/// provides the actual tasklist in a file ready to pack within a zip file
		/// </summary>
		/// <returns>returns the filename of the generated  tasklist file.</returns>
		public override IList<String> provideInfoToZip() {
			// The file at this path is overwritten on every call.
			String strfileName = winFile.getFile();

			// Close is not in a finally block, so an exception while gathering the task list
			// leaves the writer open.
			TextWriter tw = new StreamWriter(strfileName);
			tw.WriteLine("tasklist : " + DateTime.Now + "\r\n");
			tw.WriteLine(provideInfoAsText());
			tw.Close();

			// Exactly one path is returned: the file just written.
			IList<String> ret = new List<String>();
			ret.Add(strfileName);

			return ret;
		}

		/// <summary>
		/// Provides the actual task list of this computer
		/// </summary>
		/// <returns>returns string with the actual task list.</returns>
		public override string provideInfoAsText() {
			String s = "";
			// The /v flag adds verbose columns such as the user name, CPU time and window title
			// for each process.
			s += dosCommandHandler.startDosCommand("tasklist /v");
			return s;
		}
	}
}
