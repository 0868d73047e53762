/*
 * Gives failure reports facts about the machine and the running process. Most properties read
 * Environment, Process or ServiceController again on each access. InstalledSoftware and
 * SpecialDirectories build a new collection on every call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceProcess;

namespace Siemens.Diagnostics
{
	/// <summary>
	/// Facts about the machine and the running process that failure reports carry.
	/// </summary>
	public static class SystemInfo
	{
		public static string MachineName
		{
			get { return Environment.MachineName; }
		}

		public static Version FrameworkVersion
		{
			get { return Environment.Version; }
		}

		public static OperatingSystem OperatingSystem
		{
			get { return Environment.OSVersion; }
		}

		public static int ProcessorCount
		{
			get { return Environment.ProcessorCount; }
		}

		public static string SystemDirectory
		{
			get { return Environment.SystemDirectory; }
		}

		/// <summary>
		/// Milliseconds since system start, held in an int, so it turns negative after about 24.9
		/// days.
		/// </summary>
		public static int TickCount
		{
			get { return Environment.TickCount; }
		}

		/// <summary>
		/// Physical memory mapped to this process, in bytes.
		/// </summary>
		public static long WorkingSet
		{
			get { return Environment.WorkingSet; }
		}

		/// <summary>
		/// The display names of the programs registered for uninstall.
		/// </summary>
		public static string[] InstalledSoftware
		{
			get
			{
				List<string> list = new List<string>();
				using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall"))
				{
					// If the uninstall key is absent, the result is an empty array.
					if (key != null)
					{
						foreach (string sName in key.GetSubKeyNames())
						{
							using (Microsoft.Win32.RegistryKey sub = key.OpenSubKey(sName))
							{
								// Subkeys without a DisplayName are skipped, and names that appear
								// twice are kept twice.
								object oName = sub == null ? null : sub.GetValue("DisplayName");
								if (oName != null)
									list.Add(oName.ToString());
							}
						}
					}
				}
				// Sorted with the default string comparer, so the order follows the current
				// culture.
				list.Sort();
				return list.ToArray();
			}
		}

		public static Process[] Processes
		{
			get { return Process.GetProcesses(); }
		}

		public static ServiceController[] Services
		{
			get
			{
				try
				{
					// When the service list cannot be read, the catch returns an empty array
					// instead of throwing.
					return ServiceController.GetServices();
				}
				catch (Exception)
				{
					// No service manager on this system.
					return new ServiceController[0];
				}
			}
		}

		/// <summary>
		/// The special folders by name.
		/// </summary>
		public static Dictionary<string, string> SpecialDirectories
		{
			get
			{
				Dictionary<string, string> dict = new Dictionary<string, string>();
				// Some SpecialFolder names share a value, and ToString returns only one name for
				// that value. Assigning through the indexer then overwrites that entry instead of
				// throwing.
				foreach (Environment.SpecialFolder folder in Enum.GetValues(typeof(Environment.SpecialFolder)))
					dict[folder.ToString()] = Environment.GetFolderPath(folder);
				return dict;
			}
		}
	}
}
