/*
 * Tests shared foundation services: lookup of strings in a language file, tracing through the
 * native library, loading and resetting an XML colour scheme, drawing a themed button, and saving
 * and loading a Parameter with an XmlFileSerializer. Tests that write files delete them
 * afterwards, except the colour scheme file, which stays in the working directory.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Siemens.OptiClient.Forms;
using Siemens.Runtime;
using Siemens.Runtime.Serialization;
using Xunit;

namespace Siemens.Tests
{
	public class FoundationTests
	{
		[Fact]
		public void LngGetStringReadsTheLanguageFileBesideTheProgram()
		{
			// The file name is built from AppPath, the test assembly's name and Lng.LngId, so Lng
			// finds it for the current language.
			string sFile = System.IO.Path.Combine(Siemens.Runtime.Application.AppPath, "Siemens.Tests." + Lng.LngId + ".lng");
			File.WriteAllText(sFile, "[Dialog]\r\nHello=Hallo Welt\r\n");
			try
			{
				Assert.Equal("Hallo Welt", Lng.GetString("Dialog", "Key", "Hello"));
				// A key missing from the file yields the default passed in as the third argument.
				Assert.Equal("Untranslated", Lng.GetString("Dialog", "Key", "Untranslated"));
			}
			finally
			{
				File.Delete(sFile);
			}
		}

		[Fact]
		public void TraceWritesThroughTheNativeTraceLibrary()
		{
			string sMessage = "trace test " + Guid.NewGuid();
			Siemens.Diagnostics.Trace.WriteLine(sMessage, "TEST");
			// BSTRC20_FILE must name the trace file; the Guid keeps text from an earlier run from
			// matching.
			Assert.Contains(sMessage, File.ReadAllText(Environment.GetEnvironmentVariable("BSTRC20_FILE")));
		}

		[Fact]
		public void OptiClientSchemaLoadsAnXmlColourScheme()
		{
			File.WriteAllText("Siemens.OptiClient.Forms.ColorScheme.TestScheme.xml",
				"<root><data name=\"MenuBG\"><value>10; 20; 30</value></data><data name=\"TitleBarBackLinesEven\"><value>1; 2; 3</value></data></root>");
			// Each value in the file is an "R; G; B" list; MenuBG is expected to set
			// MenuItemBackColor.
			Assert.True(OptiClientSchema.LoadXml("TestScheme"));
			Assert.Equal("TestScheme", OptiClientSchema.ColorSchemeName);
			Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), OptiClientSchema.MenuItemBackColor.ToArgb());
			// Reset is expected to drop the loaded scheme, so neither colour remains in effect
			// afterwards.
			OptiClientSchema.Reset();
			Assert.NotEqual(Color.FromArgb(10, 20, 30).ToArgb(), OptiClientSchema.MenuItemBackColor.ToArgb());
			Assert.NotEqual(Color.FromArgb(1, 2, 3).ToArgb(), ((Bitmap)OptiClientSchema.MainBarImageActive).GetPixel(10, 1).ToArgb());
		}

		[Fact]
		public void ThemedButtonShowsInAForm()
		{
			using (Form form = new Form())
			{
				Siemens.OptiClient.Forms.Button button = new Siemens.OptiClient.Forms.Button();
				button.Text = "OK";
				button.Size = new Size(80, 24);
				form.Controls.Add(button);
				form.Show();
				System.Windows.Forms.Application.DoEvents();
				Assert.True(button.Visible);
				// A shown themed button is expected to have built a background image.
				Assert.NotNull(button.BackgroundImage);
			}
		}

		public class Exchange
		{
			[Serialize]
			public string Server { get; set; } = "";
		}

		public class TestParameter : Parameter
		{
			[Serialize]
			public int Count { get; set; }
			/// <summary>
			/// Stored under the name "Colour" instead of the property name.
			/// </summary>
			[Serialize("Colour")]
			public Color Tint { get; set; }
			[Serialize]
			public DayOfWeek Day { get; set; }
			[Serialize]
			public Exchange Exchange { get; set; } = new Exchange();
			[Serialize]
			public List<string> Names { get; set; } = new List<string>();
			/// <summary>
			/// Has no Serialize attribute, so Read leaves its default and "changed" is never
			/// written.
			/// </summary>
			public string NotStored { get; set; } = "default";
		}

		[Fact]
		public void ParameterRoundTripsThroughTheSerializer()
		{
			string sFile = System.IO.Path.GetTempFileName();
			// GetTempFileName creates an empty file; deleting it lets the serializer start from no
			// file.
			File.Delete(sFile);
			TestParameter written = new TestParameter { Name = "Test.Plugin", Serializer = new XmlFileSerializer(sFile), Count = 7, Tint = Color.FromArgb(1, 2, 3), Day = DayOfWeek.Friday, NotStored = "changed" };
			written.Exchange.Server = "mail.example.org";
			written.Names.Add("a");
			written.Names.Add("b");
			written.Write();

			TestParameter read = new TestParameter { Name = "Test.Plugin", Serializer = new XmlFileSerializer(sFile) };
			read.Read();
			Assert.Equal(7, read.Count);
			Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), read.Tint.ToArgb());
			Assert.Equal(DayOfWeek.Friday, read.Day);
			Assert.Equal("mail.example.org", read.Exchange.Server);
			Assert.Equal(new[] { "a", "b" }, read.Names);
			Assert.Equal("default", read.NotStored);

			// The same file read under another Name finds nothing, so Count stays 0.
			TestParameter other = new TestParameter { Name = "Other.Plugin", Serializer = new XmlFileSerializer(sFile) };
			other.Read();
			Assert.Equal(0, other.Count);
			File.Delete(sFile);
		}
	}
}
