/*
 * Runs a command line through cmd /c without a window and returns its standard output as one
 * string, with each line ending in "\r\n". Any exception is shown in a message box captioned with
 * title, and whatever output was read is returned.
 */
using System;

using Siemens.Diagnostics.Logging;

using System.Diagnostics;
using System.Windows.Forms;
using OCDIAG.Forms;

namespace OCDIAG.Utils
{
    class DosCommandUtils
    {
        private static ILogger logger = LoggerFactory.GetCurrentClassLogger();

        private string title = "OCDIAG";

        /// <summary>
        /// Only t is kept, as the message box caption.
        /// </summary>
        internal DosCommandUtils(IStatusLineHandler sl, string t)
        {
            title = t;

        }
        internal DosCommandUtils()
        {
           
        }
        internal string startDosCommand(string command)
        {
            string result = "";
            
            try
            {
                
                // /c makes cmd exit after the command, which closes its output and ends the read
                // loop below.
                command = "/c " + command;
                ProcessStartInfo startInfo = new ProcessStartInfo("cmd", command);
                startInfo.RedirectStandardOutput = true;
                // Redirection requires UseShellExecute to be false. Standard error is not
                // captured.
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;

                Process process = new Process();
                process.StartInfo = startInfo;
                process.Start();


                while (!process.StandardOutput.EndOfStream)
                {
                    string line = process.StandardOutput.ReadLine();
                    result += line + "\r\n";
                }

            
            }
            catch (Exception e)
            {
                MessageBox.Show("\nUnexpected excection during startDosCommand!\n\n " + e.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            finally
            {
                
            }
            return result;

        }
    }
}
