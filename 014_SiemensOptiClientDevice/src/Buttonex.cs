/*
 * Stores text with two leading spaces while the button is left-aligned, and strips any two leading
 * spaces again when the text is read.
 */
using System;
using Siemens.OptiClient.Forms;
using System.Drawing;

namespace Siemens.OptiClient.Device
{
	[Siemens.Runtime.LngText(false)]
    internal class Buttonex : Button
	{
		public new string Text
		{
			get
			{
				if (base.Text.StartsWith("  "))
					return base.Text.Substring(2);
				return base.Text;
			}
			set
			{
				if (base.TextAlign == ContentAlignment.MiddleLeft)
					base.Text = "  " + value;
				else
					base.Text = value;
			}
		}
	}
}
