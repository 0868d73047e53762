/*
 * Tests XamlSerializer.Deserialze, which turns a XAML-style file into a Windows Forms control
 * tree. c_sForm describes a form with a resource style, nested controls, a Click binding and a
 * def:Code block of C# source. The tests write it to temporary files, deserialize it, and check
 * the resulting properties, the nesting, the size taken from the resource, and that the compiled
 * handler runs. Other tests cover the assembly overload, which reads a .xaml file beside the
 * assembly, and null results for missing, malformed, uncompilable or unknown input.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Siemens.Windows.Serialization.Tests
{
	public class XamlSerializerTests
	{
		/// <summary>
		/// A string.Format template: {0} is the form name and literal braces are doubled, so
		/// '{{wide}}' becomes {wide} and the handler body keeps its braces; the Button's Style
		/// refers to the resource named 'wide', and the Form's text content becomes its Text.
		/// </summary>
		private const string c_sForm =
			"<Form xmlns='System.Windows.Forms' xmlns:def='Definition' Name='{0}' Size='300, 160'>Greeting" +
			"<Form.Resources><Button def:Name='wide' Size='120, 30'/></Form.Resources>" +
			"<Label Name='label' Location='10, 10'>Name:</Label>" +
			"<Panel Name='panel' Location='10, 40'><TextBox Name='textBox'>Alice</TextBox></Panel>" +
			"<Button Name='okButton' Style='{{wide}}' Location='10, 80' Click='okButton_Click'>OK</Button>" +
			"<def:Code><![CDATA[ void okButton_Click(object sender, System.EventArgs e) {{ label.Text = \"Hello \" + textBox.Text; }} ]]></def:Code>" +
			"</Form>";

		/// <summary>
		/// Writes to a fixed name in the temp directory, overwriting any earlier file, and returns
		/// the full path.
		/// </summary>
		private static string WriteXaml(string sFile, string sXaml)
		{
			string sPath = Path.Combine(Path.GetTempPath(), sFile);
			File.WriteAllText(sPath, sXaml);
			return sPath;
		}

		[Fact]
		public void DeserialzeBuildsTheDescribedControlTree()
		{
			Form form = Assert.IsType<Form>(XamlSerializer.Deserialze(WriteXaml("tree.xaml", string.Format(c_sForm, "treeForm"))));

			Assert.Equal("treeForm", form.Name);
			Assert.Equal("Greeting", form.Text);
			Assert.Equal(new Size(300, 160), form.Size);
			// Only label, panel and okButton are direct children: the resource button isn't added
			// and the TextBox sits inside the panel.
			Assert.Equal(3, form.Controls.Count);
			Label label = Assert.IsType<Label>(form.Controls["label"]);
			Assert.Equal(new Point(10, 10), label.Location);
			TextBox textBox = Assert.IsType<TextBox>(Assert.Single(form.Controls["panel"].Controls));
			Assert.Equal("Alice", textBox.Text);
			Button button = Assert.IsType<Button>(form.Controls["okButton"]);
			Assert.Equal("OK", button.Text);
			// The button sets no Size itself, so 120 × 30 comes from the 'wide' style.
			Assert.Equal(new Size(120, 30), button.Size);

			// The handler compiled from the file's code runs on a click.
			typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
			Assert.Equal("Hello Alice", label.Text);
		}

		[Fact]
		public void DeserialzeOfAnAssemblyReadsTheXamlFileBesideIt()
		{
			Assembly assembly = typeof(XamlSerializerTests).Assembly;
			// The file sits beside the assembly with its extension swapped: Foo.dll gives Foo.xaml
			// in the same folder.
			string sPath = Path.Combine(Path.GetDirectoryName(assembly.Location), Path.GetFileNameWithoutExtension(assembly.Location) + ".xaml");
			File.WriteAllText(sPath, "<UserControl xmlns='System.Windows.Forms' Name='besideControl'><Label Name='caption'>On</Label></UserControl>");
			try
			{
				Control control = XamlSerializer.Deserialze(assembly);
				Assert.IsType<UserControl>(control);
				Assert.Equal("On", Assert.IsType<Label>(Assert.Single(control.Controls)).Text);
			}
			finally
			{
				// Deleted in finally so no later deserialization of this assembly reads it.
				File.Delete(sPath);
			}
		}

		[Fact]
		public void DeserialzeGivesNullForBadInput()
		{
			// A fresh Guid makes sure the file doesn't exist.
			Assert.Null(XamlSerializer.Deserialze(Path.Combine(Path.GetTempPath(), "missing" + Guid.NewGuid() + ".xaml")));
			// An unclosed Form element is malformed XML.
			Assert.Null(XamlSerializer.Deserialze(WriteXaml("broken.xaml", "<Form xmlns='System.Windows.Forms' Name='brokenForm'>")));
			// The code block doesn't compile.
			Assert.Null(XamlSerializer.Deserialze(WriteXaml("badcode.xaml",
				"<Form xmlns='System.Windows.Forms' xmlns:def='Definition' Name='badCodeForm'><def:Code><![CDATA[ void x( ]]></def:Code></Form>")));
			// No Gadget type exists in the System.Windows.Forms namespace; like the three cases
			// above, this gives null rather than an exception.
			Assert.Null(XamlSerializer.Deserialze(WriteXaml("unknown.xaml", "<Gadget xmlns='System.Windows.Forms' Name='gadget'/>")));
		}
	}
}
