/*
 * Tests run the diagnostics tool end to end inside a fresh temporary work folder. The static
 * constructor points APPDATA, TEMP and ALLUSERSPROFILE into that folder and serializes a
 * configuration that lists five providers. Each collect test then creates files under the folder,
 * constructs MainForm with command-line arguments and inspects the zip it writes. Other tests set
 * trace values through a menu item and through RegistryConfiguration under the current user's
 * registry hive, deleting the keys again in finally blocks. Because the static constructor runs
 * once, every test shares one work folder and one config file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;
using OCDIAG.Data;
using OCDIAG.Forms;
using OCDIAG.Provider;
using Xunit;

namespace OCDIAG.Tests
{
	public class OcdiagTests
	{
		/// <summary>
		/// A new GUID in "N" format (32 hex digits, no dashes) gives each test run its own folder,
		/// so files left by an earlier run cannot add entries to the zips asserted below.
		/// </summary>
		static readonly string Work = Path.Combine(Path.GetTempPath(), "ocdiag-tests-" + Guid.NewGuid().ToString("N"));
		static readonly string Traces = Path.Combine(Work, "traces");
		static readonly string Installs = Path.Combine(Work, "installs");
		static readonly string Temp = Path.Combine(Work, "temp");

		/// <summary>
		/// The tool reads its configuration from %APPDATA%\Siemens\config.xml: one written here
		/// lists a directory, a wildcard and an environment provider.
		/// </summary>
		static OcdiagTests()
		{
			// File.Create further down does not create missing folders, so the config directory
			// has to exist first.
			Directory.CreateDirectory(Path.Combine(Work, "appdata", "Siemens"));
			Directory.CreateDirectory(Temp);
			// The variables are changed only for this process, and they are set before any
			// MainForm exists. That is how Environment.txt (under TEMP) and the odc trace folder
			// end up inside Temp, where the tests look for them.
			Environment.SetEnvironmentVariable("APPDATA", Path.Combine(Work, "appdata"));
			Environment.SetEnvironmentVariable("TEMP", Temp);
			Environment.SetEnvironmentVariable("ALLUSERSPROFILE", Work);

			ConfigurationImpl config = new ConfigurationImpl();
			config.Common = new CommonConfigImpl();
			config.UI = new UIConfigImpl();
			// The boolean is true for the environment file and for the second report. The first
			// test checks that the generated Environment.txt is deleted after zipping. The second
			// test checks that the second report is kept because it did not get into the zip. Both
			// reports use target "twice" and the file name Report.log.
			config.Providers = new List<OCDIAG.Data.Provider> {
				new OCDIAG.Data.Provider("DirectoryProvider", new WinFile(Root.Folder.IGNORE, Traces), "traces", "traces", false, null),
				new OCDIAG.Data.Provider("FileProvider", new WinFile(Root.Folder.IGNORE, Path.Combine(Installs, "Setup*.log")), "install", "install logs", false, null),
				new OCDIAG.Data.Provider("EnviromentDataProvider", new WinFile(Root.Folder.TEMP, "Environment.txt"), "system", "environment", true, null),
				new OCDIAG.Data.Provider("FileProvider", new WinFile(Root.Folder.IGNORE, Path.Combine(Work, "twice", "first", "Report.log")), "twice", "first report", false, "twice", null),
				new OCDIAG.Data.Provider("FileProvider", new WinFile(Root.Folder.IGNORE, Path.Combine(Work, "twice", "second", "Report.log")), "twice", "second report", true, "twice", null),
			};
			// The file is written to the path the tool reads, which depends on the APPDATA value
			// set above.
			using (FileStream stream = File.Create(Path.Combine(Work, "appdata", "Siemens", "config.xml")))
			{
				new XmlSerializer(typeof(ConfigurationImpl)).Serialize(stream, config);
			}
		}

		/// <summary>
		/// The directory provider takes subfolders as well (old/trace.1.log) but skips .zip, .exe,
		/// .dll and .pdf files. The pattern Setup*.log matches Setup_1.log but not Other.log. The
		/// expected count of 4 is two traces, one install log and the environment file.
		/// </summary>
		[Fact]
		public void SilentCollectZipsTheProvidersFilesAndSkipsExcludedTypes()
		{
			Directory.CreateDirectory(Path.Combine(Traces, "odc", "old"));
			Directory.CreateDirectory(Installs);
			File.WriteAllText(Path.Combine(Traces, "odc", "trace.log"), "trace");
			File.WriteAllText(Path.Combine(Traces, "odc", "old", "trace.1.log"), "older trace");
			foreach (string excluded in new[] { "stale.zip", "tool.exe", "lib.dll", "manual.pdf" })
				File.WriteAllText(Path.Combine(Traces, "odc", excluded), "x");
			File.WriteAllText(Path.Combine(Installs, "Setup_1.log"), "install");
			File.WriteAllText(Path.Combine(Installs, "Other.log"), "other");
			string zip = Path.Combine(Work, "diag.zip");

			// Collection happens inside the constructor when the arguments start with "/collect",
			// so the form can be disposed at once and the zip read straight after.
			using (new MainForm(new[] { "/collect", zip }))
			{
			}

			string[] entries;
			using (ZipArchive archive = ZipFile.OpenRead(zip))
			{
				// Entry names use forward slashes and begin with the provider's target, so
				// Traces\odc\trace.log under target "traces" becomes traces/odc/trace.log.
				entries = archive.Entries.Select(e => e.FullName).ToArray();
			}
			Assert.Contains("traces/odc/trace.log", entries);
			Assert.Contains("traces/odc/old/trace.1.log", entries);
			Assert.Contains("install/Setup_1.log", entries);
			Assert.Contains("system/Environment.txt", entries);
			Assert.Equal(4, entries.Length);
			Assert.False(File.Exists(Path.Combine(Temp, "Environment.txt")), "generated file is deleted after zipping");
		}

		/// <summary>
		/// With "/target twice" only the two "twice" providers are collected. Both would produce
		/// the entry twice/Report.log, and the archive ends up with exactly one entry of that name.
		/// </summary>
		[Fact]
		public void CollectKeepsAFileToDeleteThatCouldNotBeZipped()
		{
			string first = Path.Combine(Work, "twice", "first", "Report.log");
			string second = Path.Combine(Work, "twice", "second", "Report.log");
			Directory.CreateDirectory(Path.GetDirectoryName(first));
			Directory.CreateDirectory(Path.GetDirectoryName(second));
			File.WriteAllText(first, "first");
			File.WriteAllText(second, "second");
			string zip = Path.Combine(Work, "twice.zip");

			using (new MainForm(new[] { "/collect", zip, "/target", "twice" }))
			{
			}

			using (ZipArchive archive = ZipFile.OpenRead(zip))
			{
				Assert.Equal("twice/Report.log", Assert.Single(archive.Entries).FullName);
			}
			// The second report is marked for deletion, but it is still on disk because its entry
			// was not written.
			Assert.True(File.Exists(second), "a file left out of the zip is kept");
		}

		[Fact]
		public void DefaultTraceSettingsMenuWritesTheDefaultsBelowTheTraceRoot()
		{
			// Passing false for throwOnMissingSubKey lets the cleanup succeed when the key does
			// not exist, so the test always starts without a Trace key.
			Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Siemens\OpenScape\Trace", false);
			// With the desktop client's key present the tool does not take the softphone's.
			Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Siemens\OpenScape").Close();
			try
			{
				using (MainForm form = new MainForm(new string[0]))
				{
					// The item is searched for across the drop-downs of every top-level menu, and
					// it has to be matched by its text, including the mnemonic ampersand.
					ToolStripMenuItem item = form.MainMenuStrip.Items.OfType<ToolStripMenuItem>()
						.SelectMany(menu => menu.DropDownItems.OfType<ToolStripMenuItem>())
						.First(i => i.Text == "&Default trace settings");
					item.PerformClick();
				}

				// The expected folder ends in a separator, and MSITraceFile is that same string
				// followed by MSI.txt.
				string odcPath = Path.Combine(Temp, "Elmerio", "odc") + Path.DirectorySeparatorChar;
				using (RegistryKey trace = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Siemens\OpenScape\Trace"))
				{
					// The integer expectations pass only if the values are stored as DWORDs,
					// because a boxed int never equals a string.
					Assert.Equal(0, trace.GetValue("WriteToFile"));
					Assert.Equal(odcPath, trace.GetValue("PathFile"));
					Assert.Equal(5, trace.GetValue("Files"));
					Assert.Equal(50000000, trace.GetValue("MaxFileSize"));
					Assert.Equal(2, trace.GetValue("DeleteXDaysOldFiles"));
					Assert.Equal("Debug", trace.GetValue("level"));
					Assert.Equal(0, trace.GetValue("MSITrace"));
					Assert.Equal(odcPath + "MSI.txt", trace.GetValue("MSITraceFile"));
				}
				// The menu action creates the trace folder as well as writing the registry values.
				Assert.True(Directory.Exists(odcPath));
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Siemens\OpenScape\Trace", false);
			}
		}

		[Fact]
		public void DlcTracePathsKeepTheirTraceFlagsOn()
		{
			string key = @"SOFTWARE\Siemens\OCDIAG.Tests\Trace";
			// The same test key is passed in the first and fourth positions, and the assertions
			// read the values back from that key.
			RegistryConfiguration configuration = new RegistryConfiguration(key, null, null, key, null);
			try
			{
				configuration.setTraceXmlContentOn();
				configuration.setDLCTraceXMLContentPath(Traces);
				configuration.setTraceTransformVerboseOn();
				configuration.setDLCTransformTraceVerbosePath(Traces);

				// The flags are checked after the path setters have run, so they show that setting
				// a path does not switch off a flag that was set before.
				Assert.True(configuration.isXmlContentTraceOn());
				Assert.True(configuration.isTransformVerboseTraceOn());
				using (RegistryKey trace = Registry.CurrentUser.OpenSubKey(key))
				{
					Assert.Equal(Traces, trace.GetValue("DLCTraceXMLContentPath"));
					Assert.Equal(Traces, trace.GetValue("DLCTransformTraceVerbosePath"));
				}
			}
			finally
			{
				// Deleting the parent test key removes everything the configuration wrote during
				// the test.
				Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Siemens\OCDIAG.Tests", false);
			}
		}

		[Fact]
		public void ApplicationChooserReturnsTheCheckedApplicationsWithLync()
		{
			ApplicationChoose choose = new ApplicationChoose(true, true);
			// The same ApplicationChoose instance is passed in three slots, and the selection
			// comes back as exactly these three enum values, in this order.
			using (ApplicationChooser chooser = new ApplicationChooser(null, null, null, null, choose, choose, choose, null, null, "hint"))
			{
				Assert.Equal(new List<Defaults.APLICATION> { Defaults.APLICATION.MOC, Defaults.APLICATION.LYNC, Defaults.APLICATION.EXECUTOR }, chooser.getSelectedApplications());
			}
		}
	}
}
