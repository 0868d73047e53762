using System;
using System.IO;
using System.Windows.Forms;
using Siemens.Windows.Serialization;

/// <summary>
/// Builds the controls described in the XAML file given, or else in the one named after the exe
/// beside it, and prints the tree.
/// </summary>
static class Program
{
	static int Main(string[] args)
	{
		Control control = args.Length > 0 ? XamlSerializer.Deserialze(Path.GetFullPath(args[0])) : XamlSerializer.Deserialze();
		if(control == null)
		{
			Console.WriteLine("No control built");
			return 1;
		}
		Print(control, "");
		// Clicking the button runs the handler compiled from the file's code; a button clicks
		// only when it is shown.
		control.Show();
		foreach(Control child in control.Controls)
		{
			if(child is Button)
			{
				((Button)child).PerformClick();
			}
		}
		Console.WriteLine("After the click:");
		Print(control, "");
		return 0;
	}

	static void Print(Control control, string sIndent)
	{
		Console.WriteLine(sIndent + control.GetType().Name + " " + control.Name + " \"" + control.Text + "\" at " + control.Location + " size " + control.Size);
		foreach(Control child in control.Controls)
		{
			Print(child, sIndent + "  ");
		}
	}
}
