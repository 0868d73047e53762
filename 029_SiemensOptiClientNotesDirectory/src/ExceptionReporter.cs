/*
 * Shows error text in a modal message box owned by a control, first re-dispatching onto that
 * control's UI thread when the caller runs on another thread.
 */
using System.Windows.Forms;

namespace Siemens.OptiClient.NotesDirectory
{
	/// <summary>
	/// displays exception information
	/// </summary>
	internal class ExceptionReporter
	{
		private ExceptionReporter()
		{
		}

		private delegate void ReportExceptionDelegate(Control parent, string text);

		public static void ShowException(Control parent, string text)
		{
			if(parent.InvokeRequired)
			{
				parent.Invoke(new ReportExceptionDelegate(ShowException), new object[]{parent, text});
				return;
			}

            Siemens.OptiClient.Forms.MessageBox.Show(parent, text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
	}

}
