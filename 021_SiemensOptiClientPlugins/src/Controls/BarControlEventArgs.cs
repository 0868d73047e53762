using System;

namespace Siemens.OptiClient.Plugins.Controls
{
	/// <summary>
	/// Enthält die zu übergebenden Daten des BarControl-Events
	/// </summary>
	public class BarControlEventArgs : EventArgs
	{
		public BarControlEventArgs(BarControl barControl)
		{
			// Stored as given; null is not rejected.
			this.barControl = barControl;
		}

		public BarControl BarControl
		{
			get
			{
				return this.barControl;
			}
		}

		/// <summary>
		/// ist das barcontrol zurückzuschmeissen...
		/// </summary>
		private BarControl barControl;
	}
}
