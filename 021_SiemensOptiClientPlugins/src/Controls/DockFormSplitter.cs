using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.OptiClient.Plugins.Controls
{
	/// <summary>
	/// Summary description for DockFormSplitter.
	/// </summary>
	public class DockFormSplitter : Splitter
	{
		private void InitializeComponent()
		{
			this.Resize += new EventHandler(this.DockFormSplitter_Resize);
		}
		
		/// <summary>
		/// Erzeugt ein neues Objekt der Klasse DockFormSplitter
		/// </summary>
		public DockFormSplitter()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.BackColor = Color.White;
		}

		/// <summary>
		/// die größe des Splitters wird so gesetzt, das nur die Größe in Richung des Splittens gültig sein kann
		/// </summary>
		private void DockFormSplitter_Resize(object sender, System.EventArgs e)
		{
			// ext und wight
			if(Dock == DockStyle.Left || Dock == DockStyle.Right) 
			{
				// On every resize the thickness along the split direction is pinned to 5 pixels.
				// Fill and None docking get no forced size.
				this.Width = 5;
			}

			// herausforderung bei horiz. di-neu-kon-fi-gu-rie-ren
			if(Dock == DockStyle.Top || Dock == DockStyle.Bottom) 
			{
				this.Height = 5;	
			}
		}
	}
}
