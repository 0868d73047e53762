/*
 * Borderless, topmost popup with one volume slider per audio channel of an AudioManager. The
 * constructor binds each present channel to its Trackbarex through SetChannel. For each missing
 * channel it hides the frame, moves every frame below it up 50 pixels and shrinks the form by the
 * same amount. Each resize rebuilds a rounded clipping region from getOutterPath, and background
 * painting strokes the same outline as a one-pixel border. SetClientRefreshStyle runs last in the
 * constructor, so its colors and fonts replace those set before it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Siemens.OptiClient.Common;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.SoundService.Audio;

namespace Siemens.OptiClient.Sound
{
	/// <summary>
	/// Summary description for SliderForm.
	/// </summary>
	public class SliderForm : ExtendedForm
	{
        /// <summary>
        /// Each Frame holds one Trackbarex. The designer stacks the six frames 50 pixels apart,
        /// starting at top 4, and the constructor's 50-pixel shifts depend on that spacing.
        /// </summary>
        private Siemens.OptiClient.Forms.Frame   frameMicrophone;
        private Trackbarex                      trackbarMicrophone;
    
        private Siemens.OptiClient.Forms.Frame   frameRinger;
        private Trackbarex                      trackbarRinger;
    
        private Siemens.OptiClient.Forms.Frame   frameFreeset;
        private Trackbarex                      trackbarFreeset;

        private Siemens.OptiClient.Forms.Frame   frameHandset;
        private Trackbarex                      trackbarHandset;
    
        private Siemens.OptiClient.Forms.Frame   frameHeadset;
        private Trackbarex                      trackbarHeadset;
    
        private Siemens.OptiClient.Forms.Frame   frameSecondset;
        private Trackbarex                      trackbarSecondset;

        /// <summary>
        /// One-pixel, semi-transparent gray panels docked to the four edges; they draw straight
        /// edge lines in addition to the painted rounded outline.
        /// </summary>
        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Panel panelBottom;

        private System.ComponentModel.Container components;

		/// <summary>
		/// Konstruktor
		/// </summary>
        internal SliderForm(AudioManager audiomanager, bool bFlatStyle)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // SetClientRefreshStyle sets BackColor to white at the end of the constructor, so this
            // value does not last.
            this.BackColor = OptiClientSchema.MenuItemBackColor;

            SetFlatStyle(bFlatStyle);

            // The checks run top to bottom, and each hidden frame shifts only the frames below it,
            // so the shifts add up. With no microphone and no ringer, the Freeset frame moves from
            // top 104 to 4 and the form loses 100 pixels of height (client height 308 becomes 208
            // if every other channel is present).
            if ( audiomanager.ChannelMicrophone == null )
            {
                frameMicrophone.Visible = false;
                frameRinger.Top      -= 50;
                frameFreeset.Top     -= 50;
                frameHandset.Top     -= 50;
                frameHeadset.Top     -= 50;
                frameSecondset.Top   -= 50;
                Height -= 50;
            } 
            else 
            {
                frameMicrophone.ForeColor = OptiClientSchema.MenuItemForeColorEnabled;
                trackbarMicrophone.SetChannel(audiomanager.ChannelMicrophone);
            }

            if ( audiomanager.ChannelRinger == null ) 
            {
                frameRinger.Visible = false;
                frameFreeset.Top    -= 50;
                frameHandset.Top    -= 50;
                frameHeadset.Top    -= 50;
                frameSecondset.Top  -= 50;
                Height -= 50;
            } 
            else 
            {
                frameRinger.ForeColor = OptiClientSchema.MenuItemForeColorEnabled;
                trackbarRinger.SetChannel(audiomanager.ChannelRinger);
            }

            if ( audiomanager.ChannelFreeset == null ) 
            {
                frameFreeset.Visible = false;
                frameHandset.Top    -= 50;
                frameHeadset.Top    -= 50;
                frameSecondset.Top  -= 50;
                Height -= 50;
            } 
            else 
            {
                frameFreeset.ForeColor = OptiClientSchema.MenuItemForeColorEnabled;
                trackbarFreeset.SetChannel(audiomanager.ChannelFreeset);
                // Only the Freeset frame takes its tooltip from the channel; the other frames keep
                // their designer tooltips.
                frameFreeset.ToolTipText = audiomanager.ChannelFreeset.TooltipText;
            }

            if ( audiomanager.ChannelHandset == null ) 
            {
                frameHandset.Visible = false;
                frameHeadset.Top    -= 50;
                frameSecondset.Top  -= 50;
                Height -= 50;
            } 
            else 
            {
                frameHandset.ForeColor = OptiClientSchema.MenuItemForeColorEnabled;
                trackbarHandset.SetChannel(audiomanager.ChannelHandset);
            }

            if ( audiomanager.ChannelHeadset == null ) 
            {
                frameHeadset.Visible = false;
                frameSecondset.Top  -= 50;
                Height -= 50;
            } 
            else 
            {
                frameHeadset.ForeColor = OptiClientSchema.MenuItemForeColorEnabled;
                trackbarHeadset.SetChannel(audiomanager.ChannelHeadset);
            }

            // No frame sits below the last one, so only the form height shrinks.
            if ( audiomanager.ChannelSecondset == null ) 
            {
                frameSecondset.Visible = false;
                Height -= 50;
            } 
            else 
            {
                frameSecondset.ForeColor = OptiClientSchema.MenuItemForeColorEnabled;
                trackbarSecondset.SetChannel(audiomanager.ChannelSecondset);
            }

            // This call comes after the channel checks, so the frame fore colors it sets replace
            // the per-channel ForeColor assigned above. Its flag comes from the shared schema.
            SetClientRefreshStyle(OptiClientSchema.ClientRefreshSchema);
        }

        
        /// <summary>
        /// Width and height of each corner arc in pixels. A value of zero or less skips the
        /// clipping region and makes getOutterPath a plain rectangle.
        /// </summary>
        private int m_Rounded = 13;
        private Color m_BorderColor = Color.FromArgb(124,123,127);

        /// <summary>
        /// With rounding off, no Region is assigned here, so the form keeps whatever Region it
        /// already had.
        /// </summary>
        private void UpdateRegion(){
            if(m_Rounded>0){
                System.Drawing.Drawing2D.GraphicsPath path = getOutterPath(this.ClientRectangle);
                this.Region = new Region(path);
                path.Dispose();
            }
        }

        /// <summary>
        /// Builds the outline shared by the clip region and the painted border. The rectangle loses
        /// one pixel on the right and bottom, then four m_Rounded-sized corner arcs run clockwise
        /// from the top-left, and the path joins them with straight segments.
        /// </summary>
        private System.Drawing.Drawing2D.GraphicsPath getOutterPath(System.Drawing.Rectangle r){
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            r = new System.Drawing.Rectangle(r.Left,r.Top,r.Width-1,r.Height-1);
            if(m_Rounded>0){
                // Angles are in degrees, measured clockwise from the positive x axis. 180 to 270
                // covers the top-left corner, and each later arc continues 90 degrees further
                // around.
                path.AddArc(r.Left, r.Top, m_Rounded, m_Rounded, 180, 90);
                // For a 112-wide client rectangle, r.Right is 111, so this arc's 13-pixel box
                // starts at x 98.
                path.AddArc(r.Right-m_Rounded, r.Top, m_Rounded, m_Rounded, 270, 90);
                path.AddArc(r.Right-m_Rounded, r.Bottom-m_Rounded, m_Rounded, m_Rounded, 0, 90);
                path.AddArc(r.Left, r.Bottom-m_Rounded, m_Rounded, m_Rounded, 90, 90);
                // Adds a left-edge segment from r.Bottom minus m_Rounded up to r.Top plus
                // m_Rounded/2. Integer division makes that 6 for 13, near where the top-left arc
                // begins.
                path.AddLine(r.Left,r.Bottom-m_Rounded,r.Left,r.Top+m_Rounded/2);
            }else{
                path.AddRectangle(r);
            }
            return path;
        }
        
        /// <see cref="Siemens.OptiClient.Forms.ExtendedForm.OnResize"/>
        protected override void OnResize(EventArgs e) {
            base.OnResize (e);
            // Keeps the rounded clip in step with every size change, including each height
            // reduction in the constructor.
            UpdateRegion();
        }

        protected override void OnPaintBackground(PaintEventArgs e){
            base.OnPaintBackground (e);
            // This rectangle is the form size less one, and getOutterPath subtracts one more. A
            // 112 by 308 form gives an outline of 110 by 306, while the clip region from
            // UpdateRegion spans 111 by 307.
            Rectangle r = new Rectangle(0,0,this.Width-1,this.Height-1);
            System.Drawing.Drawing2D.GraphicsPath path = getOutterPath(r);
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            Pen p = new Pen(m_BorderColor);
            p.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
            p.Width = 1f;
            g.DrawPath(p,path);
            path.Dispose();
        }

        /// <summary>
        /// All six trackbars get the same flag, including those in frames the constructor later
        /// hides.
        /// </summary>
        private void SetFlatStyle(bool bFlatStyle)
        {
            trackbarFreeset.FlatStyle   = bFlatStyle;
            trackbarHandset.FlatStyle   = bFlatStyle;
            trackbarHeadset.FlatStyle   = bFlatStyle;
            trackbarMicrophone.FlatStyle = bFlatStyle;
            trackbarRinger.FlatStyle    = bFlatStyle;
            trackbarSecondset.FlatStyle = bFlatStyle;
        }

        /// <summary>
        /// Applies the refresh flag to all six trackbars and derives their symbol color from it.
        /// The back color, frame text color and bold 8.25 point font below are set the same way
        /// whatever the flag.
        /// </summary>
        private void SetClientRefreshStyle(bool bClientRefreshStyle)
        {
            trackbarFreeset.ClientRefresh   = bClientRefreshStyle;
            trackbarHandset.ClientRefresh   = bClientRefreshStyle;
            trackbarHeadset.ClientRefresh   = bClientRefreshStyle;
            trackbarMicrophone.ClientRefresh = bClientRefreshStyle;
            trackbarRinger.ClientRefresh    = bClientRefreshStyle;
            trackbarSecondset.ClientRefresh = bClientRefreshStyle;

            Color symbolColor = Color.White;

            if ( bClientRefreshStyle )
            {
                symbolColor = Color.FromArgb(82, 84, 87);
            }
            else
            {
                symbolColor = Color.FromArgb(255, 255, 255);
            }

            trackbarFreeset.SymbolColor     = symbolColor;
            trackbarHandset.SymbolColor     = symbolColor;
            trackbarHeadset.SymbolColor     = symbolColor;
            trackbarMicrophone.SymbolColor  = symbolColor;
            trackbarRinger.SymbolColor      = symbolColor;
            trackbarSecondset.SymbolColor   = symbolColor;

            this.BackColor                  = Color.White;

            frameFreeset.ForeColor      = Color.FromArgb(82, 84, 89);
            frameHandset.ForeColor      = Color.FromArgb(82, 84, 89);
            frameHeadset.ForeColor      = Color.FromArgb(82, 84, 89);
            frameMicrophone.ForeColor   = Color.FromArgb(82, 84, 89);
            frameRinger.ForeColor       = Color.FromArgb(82, 84, 89);
            frameSecondset.ForeColor    = Color.FromArgb(82, 84, 89);

            frameFreeset.Font      = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            frameHandset.Font      = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            frameHeadset.Font      = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            frameMicrophone.Font   = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            frameRinger.Font       = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            frameSecondset.Font    = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose releases the components container; when disposing is false,
			// just the base class runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region InitializeComponent

        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.frameMicrophone = new Siemens.OptiClient.Forms.Frame();
            this.trackbarMicrophone = new Trackbarex();
            this.frameRinger = new Siemens.OptiClient.Forms.Frame();
            this.trackbarRinger = new Trackbarex();
            this.frameFreeset = new Siemens.OptiClient.Forms.Frame();
            this.trackbarFreeset = new Trackbarex();
            this.frameHandset = new Siemens.OptiClient.Forms.Frame();
            this.trackbarHandset = new Trackbarex();
            this.frameHeadset = new Siemens.OptiClient.Forms.Frame();
            this.trackbarHeadset = new Trackbarex();
            this.frameSecondset = new Siemens.OptiClient.Forms.Frame();
            this.trackbarSecondset = new Trackbarex();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.panelRight = new System.Windows.Forms.Panel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.frameMicrophone.SuspendLayout();
            this.frameRinger.SuspendLayout();
            this.frameFreeset.SuspendLayout();
            this.frameHandset.SuspendLayout();
            this.frameHeadset.SuspendLayout();
            this.frameSecondset.SuspendLayout();
            this.SuspendLayout();
            // 
            // frameMicrophone
            // 
            this.frameMicrophone.BackColor = System.Drawing.Color.Transparent;
            this.frameMicrophone.Controls.Add(this.trackbarMicrophone);
            this.frameMicrophone.Location = new System.Drawing.Point(4, 4);
            this.frameMicrophone.Name = "frameMicrophone";
            this.frameMicrophone.Size = new System.Drawing.Size(104, 48);
            this.frameMicrophone.TabIndex = 3;
            this.frameMicrophone.TabStop = false;
            this.frameMicrophone.Text = "Mikrofon";
            this.frameMicrophone.ToolTipText = "Lautstärke für Mikrofon";
            // 
            // trackbarMicrophone
            // 
            this.trackbarMicrophone.Location = new System.Drawing.Point(2, 16);
            this.trackbarMicrophone.Maximum = 65535;
            this.trackbarMicrophone.Name = "trackbarMicrophone";
            this.trackbarMicrophone.Size = new System.Drawing.Size(100, 28);
            this.trackbarMicrophone.SmallChange = 4096;
            this.trackbarMicrophone.LargeChange = 4096;
            this.trackbarMicrophone.SymbolColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.trackbarMicrophone.TabIndex = 2;
            this.trackbarMicrophone.TabStop = false;
            this.trackbarMicrophone.TickFrequency = 4096;
            // 
            // frameRinger
            // 
            this.frameRinger.BackColor = System.Drawing.Color.Transparent;
            this.frameRinger.Controls.Add(this.trackbarRinger);
            this.frameRinger.Location = new System.Drawing.Point(4, 54);
            this.frameRinger.Name = "frameRinger";
            this.frameRinger.Size = new System.Drawing.Size(104, 48);
            this.frameRinger.TabIndex = 4;
            this.frameRinger.TabStop = false;
            this.frameRinger.Text = "Rufton";
            this.frameRinger.ToolTipText = "Lautstärke für Klingeltöne";
            // 
            // trackbarRinger
            // 
            this.trackbarRinger.Location = new System.Drawing.Point(2, 16);
            this.trackbarRinger.Maximum = 65535;
            this.trackbarRinger.Name = "trackbarRinger";
            this.trackbarRinger.Size = new System.Drawing.Size(100, 28);
            this.trackbarRinger.SmallChange = 4096;
            this.trackbarRinger.LargeChange = 4096;
            this.trackbarRinger.SymbolColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.trackbarRinger.TabIndex = 2;
            this.trackbarRinger.TabStop = false;
            this.trackbarRinger.TickFrequency = 4096;
            // 
            // frameFreeset
            // 
            this.frameFreeset.BackColor = System.Drawing.Color.Transparent;
            this.frameFreeset.Controls.Add(this.trackbarFreeset);
            this.frameFreeset.Location = new System.Drawing.Point(4, 104);
            this.frameFreeset.Name = "frameFreeset";
            this.frameFreeset.Size = new System.Drawing.Size(104, 48);
            this.frameFreeset.TabIndex = 5;
            this.frameFreeset.TabStop = false;
            this.frameFreeset.Text = "Lautsprecher";
            this.frameFreeset.ToolTipText = "Lautstärke für Lautsprecher";
            // 
            // trackbarFreeset
            // 
            this.trackbarFreeset.Location = new System.Drawing.Point(2, 16);
            this.trackbarFreeset.Maximum = 65535;
            this.trackbarFreeset.Name = "trackbarFreeset";
            this.trackbarFreeset.Size = new System.Drawing.Size(100, 28);
            this.trackbarFreeset.SmallChange = 4096;
            this.trackbarFreeset.LargeChange = 4096;
            this.trackbarFreeset.SymbolColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.trackbarFreeset.TabIndex = 2;
            this.trackbarFreeset.TabStop = false;
            this.trackbarFreeset.TickFrequency = 4096;
            // 
            // frameHandset
            // 
            this.frameHandset.BackColor = System.Drawing.Color.Transparent;
            this.frameHandset.Controls.Add(this.trackbarHandset);
            this.frameHandset.Location = new System.Drawing.Point(4, 154);
            this.frameHandset.Name = "frameHandset";
            this.frameHandset.Size = new System.Drawing.Size(104, 48);
            this.frameHandset.TabIndex = 6;
            this.frameHandset.TabStop = false;
            this.frameHandset.Text = "Hörer";
            this.frameHandset.ToolTipText = "Lautstärke für Hörer";
            // 
            // trackbarHandset
            // 
            this.trackbarHandset.Location = new System.Drawing.Point(2, 16);
            this.trackbarHandset.Maximum = 65535;
            this.trackbarHandset.Name = "trackbarHandset";
            this.trackbarHandset.Size = new System.Drawing.Size(100, 28);
            this.trackbarHandset.SmallChange = 4096;
            this.trackbarHandset.LargeChange = 4096;
            this.trackbarHandset.SymbolColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.trackbarHandset.TabIndex = 2;
            this.trackbarHandset.TabStop = false;
            this.trackbarHandset.TickFrequency = 4096;
            // 
            // frameHeadset
            // 
            this.frameHeadset.BackColor = System.Drawing.Color.Transparent;
            this.frameHeadset.Controls.Add(this.trackbarHeadset);
            this.frameHeadset.Location = new System.Drawing.Point(4, 204);
            this.frameHeadset.Name = "frameHeadset";
            this.frameHeadset.Size = new System.Drawing.Size(104, 48);
            this.frameHeadset.TabIndex = 7;
            this.frameHeadset.TabStop = false;
            this.frameHeadset.Tag = "";
            this.frameHeadset.Text = "Kopfhörer";
            this.frameHeadset.ToolTipText = "Lautstärke für Kopfhörer";
            // 
            // trackbarHeadset
            // 
            this.trackbarHeadset.Location = new System.Drawing.Point(2, 16);
            this.trackbarHeadset.Maximum = 65535;
            this.trackbarHeadset.Name = "trackbarHeadset";
            this.trackbarHeadset.Size = new System.Drawing.Size(100, 28);
            this.trackbarHeadset.SmallChange = 4096;
            this.trackbarHeadset.LargeChange = 4096;
            this.trackbarHeadset.SymbolColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.trackbarHeadset.TabIndex = 2;
            this.trackbarHeadset.TabStop = false;
            this.trackbarHeadset.TickFrequency = 4096;
            // 
            // frameSecondset
            // 
            this.frameSecondset.BackColor = System.Drawing.Color.Transparent;
            this.frameSecondset.Controls.Add(this.trackbarSecondset);
            this.frameSecondset.Location = new System.Drawing.Point(4, 254);
            this.frameSecondset.Name = "frameSecondset";
            this.frameSecondset.Size = new System.Drawing.Size(104, 48);
            this.frameSecondset.TabIndex = 8;
            this.frameSecondset.TabStop = false;
            this.frameSecondset.Tag = "";
            this.frameSecondset.Text = "Zusatzlautspr.";
            this.frameSecondset.ToolTipText = "Lautstärke für Zusatzlautsprecher";
            // 
            // trackbarSecondset
            // 
            this.trackbarSecondset.Location = new System.Drawing.Point(2, 16);
            this.trackbarSecondset.Maximum = 65535;
            this.trackbarSecondset.Name = "trackbarSecondset";
            this.trackbarSecondset.Size = new System.Drawing.Size(100, 28);
            this.trackbarSecondset.SmallChange = 4096;
            this.trackbarSecondset.LargeChange = 4096;
            this.trackbarSecondset.SymbolColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.trackbarSecondset.TabIndex = 2;
            this.trackbarSecondset.TabStop = false;
            this.trackbarSecondset.TickFrequency = 4096;
            // 
            // panelLeft
            // 
            this.panelLeft.BackColor = System.Drawing.Color.FromArgb(204, 150, 150, 150);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Size = new System.Drawing.Size(1, 1);
            this.panelLeft.Name = "panelLeft";
            // 
            // panelRight
            // 
            this.panelRight.BackColor = System.Drawing.Color.FromArgb(204, 150, 150, 150);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Size = new System.Drawing.Size(1, 1);
            this.panelRight.Name = "panelRight";
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.FromArgb(204, 150, 150, 150);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Size = new System.Drawing.Size(1, 1);
            this.panelTop.Name = "panelTop";
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.FromArgb(204, 150, 150, 150);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Size = new System.Drawing.Size(1, 1);
            this.panelBottom.Name = "panelBottom";
            // 
            // SliderForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(112, 308);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelLeft);
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.frameSecondset);
            this.Controls.Add(this.frameHeadset);
            this.Controls.Add(this.frameHandset);
            this.Controls.Add(this.frameFreeset);
            this.Controls.Add(this.frameRinger);
            this.Controls.Add(this.frameMicrophone);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.HelpContextId = 41310;
            this.Name = "SliderForm";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.frameMicrophone.ResumeLayout(false);
            this.frameRinger.ResumeLayout(false);
            this.frameFreeset.ResumeLayout(false);
            this.frameHandset.ResumeLayout(false);
            this.frameHeadset.ResumeLayout(false);
            this.frameSecondset.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
