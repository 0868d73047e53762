using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.Base;

/// <summary>
/// Opens the given number of windows (3 by default) and offers the arrange chooser for them;
/// a key 1-4 or a click on a tile arranges them, Esc or 15 seconds close the chooser. Each
/// window prints where it moved to. Closing the first window ends the program.
/// </summary>
static class Program
{
	[STAThread]
	static void Main(string[] args)
	{
		int iCount = args.Length > 0 ? int.Parse(args[0]) : 3;
		Form[] forms = new Form[iCount];
		for (int i = 0; i < iCount; i++)
		{
			Form form = new Form();
			form.Text = "Window " + (i + 1);
			form.StartPosition = FormStartPosition.Manual;
			form.Bounds = new Rectangle(40 + 60 * i, 40 + 40 * i, 400, 300);
			form.ResizeEnd += delegate { Console.WriteLine(form.Text + " " + form.Bounds); };
			form.SizeChanged += delegate { Console.WriteLine(form.Text + " " + form.Bounds); };
			forms[i] = form;
		}
		forms[0].Shown += delegate
		{
			for (int i = 1; i < iCount; i++)
			{
				forms[i].Show(forms[0]);
			}
			WindowOrganizer.ShowArrangeOptions(forms);
		};
		Application.Run(forms[0]);
	}
}
