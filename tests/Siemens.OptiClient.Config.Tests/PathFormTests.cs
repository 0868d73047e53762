/*
 * Drives PathForm, which edits the ConfigPath, DataPath and ScriptPath appSettings in the .config
 * of the exe path it is given. Each test gets a fresh temp directory whose config holds Language
 * and DataPath, and Dispose deletes it. The form's private controls are reached by reflection, and
 * the file is read back with XPath to see what OK or Cancel left.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Siemens.OptiClient.Config;
using Xunit;

namespace Siemens.OptiClient.Config.Tests
{
	public class PathFormTests : IDisposable
	{
		/// <summary>
		/// The Guid keeps each test instance's directory apart from the others.
		/// </summary>
		private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "PathFormTests-" + Guid.NewGuid().ToString("N"));
		private readonly string m_sExe;

		public PathFormTests()
		{
			Directory.CreateDirectory(m_sDir);
			m_sExe = Path.Combine(m_sDir, "Siemens.OptiClient.exe");
			File.WriteAllText(m_sExe + ".config", "<configuration><appSettings><add key=\"Language\" value=\"de\" /><add key=\"DataPath\" value=\"/old\" /></appSettings></configuration>");
		}

		public void Dispose()
		{
			Directory.Delete(m_sDir, true);
		}

		private static T Field<T>(PathForm form, string name)
		{
			// Reads a non-public instance field by name; if no field has that name, GetField gives
			// null and the test fails.
			return (T)typeof(PathForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
		}

		private static void ClickOk(PathForm form)
		{
			// The form is shown first so the button can take the click.
			form.Show();
			Field<Button>(form, "buttonOk").PerformClick();
		}

		private string Value(string key)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(m_sExe + ".config");
			XmlNodeList nodes = doc.SelectNodes("configuration/appSettings/add[@key='" + key + "']");
			// Each key may occur at most once, and a missing key reads as null.
			Assert.True(nodes.Count <= 1);
			return nodes.Count == 0 ? null : nodes[0].Attributes["value"].Value;
		}

		[Fact]
		public void OkWritesTheThreePathsIntoTheConfigOfTheGivenExe()
		{
			PathForm form = new PathForm(m_sExe);
			// The checkbox and the text start from the DataPath already in the config.
			Assert.True(Field<CheckBox>(form, "checkboxData").Checked);
			Assert.Equal("/old", Field<TextBox>(form, "textboxData").Text);

			Field<CheckBox>(form, "checkboxConfig").Checked = true;
			Field<TextBox>(form, "textboxConfig").Text = "/cfg";
			// The surrounding spaces are trimmed on save, as the expected "/data" shows.
			Field<TextBox>(form, "textboxData").Text = " /data ";
			Field<CheckBox>(form, "checkboxScript").Checked = true;
			Field<TextBox>(form, "textboxScript").Text = "/scripts";
			ClickOk(form);

			Assert.Equal("/cfg", Value("ConfigPath"));
			Assert.Equal("/data", Value("DataPath"));
			Assert.Equal("/scripts", Value("ScriptPath"));
			// Settings the form doesn't handle, such as Language, are kept.
			Assert.Equal("de", Value("Language"));
		}

		[Fact]
		public void UncheckedOrBlankPathRemovesItsEntryAndCancelWritesNothing()
		{
			PathForm form = new PathForm(m_sExe);
			Field<CheckBox>(form, "checkboxConfig").Checked = true;
			Field<TextBox>(form, "textboxConfig").Text = "/cfg";
			form.Show();
			// Cancel leaves the file as it was, so the checked ConfigPath is never written.
			Field<Button>(form, "buttonCancel").PerformClick();
			Assert.Null(Value("ConfigPath"));

			form = new PathForm(m_sExe);
			// An unchecked path, or one of only blanks, removes its key.
			Field<CheckBox>(form, "checkboxData").Checked = false;
			Field<CheckBox>(form, "checkboxScript").Checked = true;
			Field<TextBox>(form, "textboxScript").Text = "  ";
			ClickOk(form);

			Assert.Null(Value("DataPath"));
			Assert.Null(Value("ScriptPath"));
			Assert.Equal("de", Value("Language"));
		}

		[Fact]
		public void OkLeavesAConfigThatCannotBeReadAsItIs()
		{
			// Truncated XML can't be loaded, and OK then leaves the text unchanged.
			File.WriteAllText(m_sExe + ".config", "<configuration><appSettings>");
			ClickOk(new PathForm(m_sExe));
			Assert.Equal("<configuration><appSettings>", File.ReadAllText(m_sExe + ".config"));
		}
	}
}
