/*
 * Repaints the form and all its child controls whenever OptiClientSchema raises Changed; the
 * handler is detached on Dispose so the event no longer reaches a disposed form.
 */
using System;

namespace Siemens.OptiClient.Forms
{
	/// <summary>
	/// ExtendedForm that repaints when the colour scheme changes.
	/// </summary>
	public class ExtendedForm : Siemens.Windows.Forms.ExtendedForm
	{
		public ExtendedForm()
		{
			OptiClientSchema.Changed += new OptiClientSchemaEventHandler(ColorScheme_Changed);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				OptiClientSchema.Changed -= new OptiClientSchemaEventHandler(ColorScheme_Changed);
			base.Dispose(disposing);
		}

		private void ColorScheme_Changed(EventArgs e)
		{
			Invalidate(true);
		}
	}
}
