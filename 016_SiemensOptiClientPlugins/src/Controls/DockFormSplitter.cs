using System;
using System.Windows.Forms;
using System.Drawing;


namespace Siemens.OptiClient.Plugins.Controls
{
	/// <summary>
	/// Custom splitter which will be added between the dock form child windows.
	/// This way resizing dock form child windows will be allowed
	/// </summary>
	public class DockFormSplitter : System.Windows.Forms.Splitter
	{
		private void InitializeComponent()
		{
			this.Resize += new System.EventHandler(DockFormSplitter_Resize);
		}
		/// <summary>
		/// Constructor, Initializes a new instance of the DockFormSplitter
		/// </summary>
		public DockFormSplitter()
		{
			InitializeComponent();
			this.BackColor = Color.White;
		}
		/// <summary>
		/// Takes care of Resizing the Spliter if its docked to Top, Bottom, Left, or Right
		/// </summary>
		/// <param name="sender">The event source</param>
		/// <param name="e">The event arguments</param>
		private void DockFormSplitter_Resize(object sender, EventArgs e)
		{
			// Resetting the size inside Resize raises Resize again, but the second pass sets the
			// same value, so it settles.
			if (this.Dock == DockStyle.Left || this.Dock == DockStyle.Right) 
			{
				// Vertical splitters keep a fixed width of 5 pixels whatever size docking assigns.
				this.Width= 5;
			}
			if (this.Dock == DockStyle.Top || this.Dock == DockStyle.Bottom)
			{
				// Horizontal splitters keep a fixed height of 5 pixels; Fill or None docking
				// leaves the size untouched.
				this.Height= 5;
			}
    
		}
	}
}
