/*
 * Shows a black, borderless, topmost form with no taskbar entry that covers one whole monitor,
 * chosen by its index in Screen.AllScreens.
 */
using System.ComponentModel;
using System.Drawing;
using System.Data.SqlClient;

namespace Siemens.OptiClient.ScreenSaver
{
	/// <summary>
	/// Summary description for ScreenSaverBlank.
	/// </summary>
	public class ScreenSaverBlank : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components;
		private int m_iScreen;
        private string Category="SCRBLK";

		/// <summary>
		/// iScreen must be a valid index into Screen.AllScreens, or InitializeExtra throws.
		/// InitializeExtra runs after InitializeComponent, so the screen bounds replace the
		/// designer's 292 by 273 size.
		/// </summary>
		public ScreenSaverBlank(int iScreen)
		{
			m_iScreen = iScreen;
            InitializeComponent();
            this.InitializeExtra();
		}
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ScreenSaverBlank
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScreenSaverBlank";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion


        private void InitializeExtra() 
        {
            System.Drawing.Point  pos = new System.Drawing.Point();
            System.Drawing.Size si = new Size();
            si.Height = System.Windows.Forms.Screen.AllScreens[m_iScreen].Bounds.Height;
            si.Width  = System.Windows.Forms.Screen.AllScreens[m_iScreen].Bounds.Width;
            // Bounds.Location is in virtual-screen coordinates; e.g. a second monitor to the right
            // of a 1920-wide primary starts at x 1920. StartPosition Manual keeps this location
            // when the form is shown.
            pos= System.Windows.Forms.Screen.AllScreens[m_iScreen].Bounds.Location ;
            this.Location = pos;
            this.Size =si;
        }



	}
}
