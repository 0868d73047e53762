using System;
using System.ComponentModel;
using System.Drawing;

namespace Siemens.OptiClient.Forms
{
    /// <summary>
    /// Optiviewercompatible Label
    /// </summary>
    [Siemens.Runtime.LngText()]
	public class Label : Siemens.Windows.Forms.Label
	{
		/// <summary>
		/// Create a new Label
		/// </summary>
		public Label()
		{
			// Changed is a static event. The handler keeps this label referenced until it is
			// removed in Dispose.
			OptiClientSchema.Changed += new OptiClientSchemaEventHandler(ColorScheme_Changed);

			// Applies the current scheme colours at once rather than waiting for the first change.
			ColorScheme_Changed(null);
		}

		/// <summary>
		/// dispose
		/// </summary>
		/// <param name="disposing">dispose</param>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				// A new delegate with the same target and method compares equal, so this removes
				// the handler added in the constructor.
				OptiClientSchema.Changed -= new OptiClientSchemaEventHandler(ColorScheme_Changed);
			}

			base.Dispose(disposing);
		}
	
		private void ColorScheme_Changed(System.EventArgs e)
		{
			this.ForeColor = OptiClientSchema.ForeColorActive;
			// BackColor is forced back to Transparent on every scheme change.
			this.BackColor = System.Drawing.Color.Transparent;
		}

		/// <summary>
		/// BackColor
		/// </summary>
		[DefaultValue(typeof(Color), "Transparent")]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}

		/// <summary>
		/// ForeColor
		/// </summary>
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
			}
		}

		/// <summary>
		/// reset forecolor
		/// </summary>
		public override void ResetForeColor()
		{
			this.ForeColor = OptiClientSchema.ForeColorActive;
		}

		/// <summary>
		/// should serialize forecolor
		/// </summary>
		/// <returns>true or false</returns>
		private bool ShouldSerializeForeColor()
		{
			// The designer finds this method by name. The colour is written only when it differs
			// from the scheme colour, which matches ResetForeColor.
			return ForeColor != OptiClientSchema.ForeColorActive;
		}
	}
}
