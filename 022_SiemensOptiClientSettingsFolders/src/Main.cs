/*
 * Picks the client executable in the application folder, derives its .config path, and checks that
 * the file can be opened for appending. If the check passes, it runs a PathForm on that path
 * without the ".config" extension; any exception leads to an administrator message.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Siemens.OptiClient.Config;

namespace Siemens.OptiClient.SettingsFoldersTool
{
	public class Main
	{
		public Main()
		{
		}
		[STAThread]
		public static void Start()
		{
			string text = null;
			string text2 = null;
			string[] files = Directory.GetFiles(Siemens.Runtime.Application.AppPath, "*.exe");
			checked
			{
				for (int i = 0; i < files.Length; i++)
				{
					string text3 = files[i];
					// Skip the tool's own executable.
					if (!text3.ToLower().Contains("settingsfolderstool."))
					{
						bool flag = text3.ToLowerInvariant().EndsWith("siemens.opticlient.exe") | text3.ToLowerInvariant().EndsWith("siemens.openscape.exe") | text3.ToLowerInvariant().EndsWith("elmerio.openscape.exe");
						if (flag)
						{
							// A known client name wins and ends the search.
							text2 = text3;
							break;
						}
						bool flag2 = string.IsNullOrEmpty(text2);
						if (flag2)
						{
							// Otherwise the first other executable found is kept as a fallback.
							text2 = text3;
						}
					}
				}
				bool flag3 = string.IsNullOrEmpty(text2);
				if (flag3)
				{
					text = Siemens.Runtime.Application.AppPath + "Elmerio.OpenScape.exe.config";
				}
				else
				{
					text = text2 + ".config";
				}
				Trace.WriteLine("Test the config-file-append-access for " + text, "OCMAN");
				try
				{
					// Opening in append mode and closing at once tests write access without
					// truncating the file.
					StreamWriter streamWriter = new StreamWriter(text, true);
					streamWriter.Close();
					// ChangeExtension with null strips ".config", e.g. "App.exe.config" becomes
					// "App.exe".
					System.Windows.Forms.Application.Run(new PathForm(Path.ChangeExtension(text, null)));
				}
				catch (Exception)
				{
					MessageBox.Show("You must be an administrator on this machine to use the settings-folder-browser-dialog");
				}
			}
		}
	}
}
