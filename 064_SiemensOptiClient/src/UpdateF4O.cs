/*
 * Checks a shared update folder for a newer program version and, if the user confirms, starts the
 * setup executable found there. F4OUpdateCheck reads the installed version from the registry and
 * the remote version from an info file, and stores both in fields. F4ORunUpdate puts those fields
 * into its prompt, so it relies on a prior check that got as far as parsing the remote version.
 */
using System;
using System.Text;
using System.Diagnostics;
using Microsoft.Win32;
using System.IO;
using System.Windows.Forms;

namespace Siemens.OptiClient
{
    public class UpdateF4O
    {
        public enum UpdateCheckResults
        {
            RemotePathNotFound,
            RemoteInfoNotFound,
            RemoteInfoEmpty,
            RemoteInfoWrong,
            RemoteSetupNotFound,
            NoUpdateAvailable,
            UpdateAvailable
        }

        /// <summary>
        /// Set only by F4OUpdateCheck after the remote info file parses.
        /// </summary>
        private System.Version remoteVersion;
        private System.Version localVersion;
        
        public UpdateF4O.UpdateCheckResults F4OUpdateCheck()
        {
            var reg = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Elmerio\OpenScapeFusionBundle", "BundleVersionNumber", "0.0.0.0") ?? "0.0.0.0";

            try
            {
                localVersion = new System.Version(reg.ToString());
            }
            catch
            {
                // An unparsable registry value becomes version 0.0, so any valid remote version
                // counts as newer.
                localVersion = new System.Version();
            }

            if (!Directory.Exists(remotePath))
                return UpdateF4O.UpdateCheckResults.RemotePathNotFound;

            var remoteFile = Path.Combine(remotePath, @"fusion4office.info");
            // The first info file is preferred and the second is only tried when the first is
            // absent.
            if (!File.Exists(remoteFile))
            {
                remoteFile = Path.Combine(remotePath, @"fusion4notes.info");
                if (!File.Exists(remoteFile))
                {
                    return UpdateF4O.UpdateCheckResults.RemoteInfoNotFound;
                }
            }

            string[] infoFile = File.ReadAllLines(remoteFile);
            if (infoFile == null || infoFile.Length == 0)
                return UpdateF4O.UpdateCheckResults.RemoteInfoEmpty;
                        
            try
            {
                remoteVersion = new System.Version(infoFile[0]);                
            }
            catch
            {
                return UpdateF4O.UpdateCheckResults.RemoteInfoWrong;
            }

            return remoteVersion.CompareTo(localVersion) > 0
                       ? UpdateF4O.UpdateCheckResults.UpdateAvailable
                       : UpdateF4O.UpdateCheckResults.NoUpdateAvailable;
        }

        /// <summary>
        /// Read once, when the instance is created.
        /// </summary>
        string remotePath = OptiClient.Params.Update.Path;        
        
        public void F4ORunUpdate()
        {            
            // {0} receives the remote version and {1} the installed one.
            string text = Siemens.Runtime.Lng.GetString("UpdateF4O", "msgboxUpdateFound", "Es wurde eine neuere Programmversion {0} gefunden. Die installierte Version ist {1}.");            
            text = string.Format(text, new object[]
            {
                    remoteVersion.ToString(),
                    localVersion.ToString()                    
            });

                        if (Forms.MessageBox.Show(text, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
            
            {                
                // Uses the same fallback order as the info files; if neither executable exists the
                // method returns without telling the user.
                string remoteFile = Path.Combine(remotePath, @"fusion4office.exe");
                if (!File.Exists(remoteFile))
                {
                    remoteFile = Path.Combine(remotePath, @"fusion4notes.exe");
                    if (!File.Exists(remoteFile))
                    {                        
                        return;                        
                    }
                    else
                    {
                        Process.Start(Path.Combine(remotePath, @"fusion4notes.exe"));
                    }
                }
                else 
                {
                    Process.Start(Path.Combine(remotePath, @"fusion4office.exe"));
                }                                
            }
        }
    }
}
