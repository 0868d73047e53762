/*
 * Displays one InfoItem as a top-docked row. The row holds a state icon at the right and the main
 * text; when the additional text is non-empty, it also shows an arrow with that text below it. The
 * constructor subscribes to the item's Changed and StateChanged events. Each event is posted
 * through the application's synchronization context to InfoItem_ChangedCallBack, which sets the
 * icon and labels and then lets ResizeItem recompute the row height from the measured text. Clicks
 * and mouse events on the child parts are re-raised as this control's own, with coordinates moved
 * into its client area, and Dispose unsubscribes from the item.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DI= System.Diagnostics;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.Forms;

namespace Siemens.OptiClient.Common.ComponentInfo {
    /// <summary>
    /// Control that shows a single InfoItem with its state icon, text and solution.
    /// </summary>
    public class InfoItemControl : System.Windows.Forms.UserControl {
        /// <summary>
        /// Set by the constructor and cleared in Dispose; the posted callback checks it for null
        /// before use.
        /// </summary>
        private InfoItem m_infoitem;
        private const Int32 c_iBorder = 2;
        #region Windows.Form.Designer
        private Siemens.OptiClient.Forms.Simplelabel labelText;
        private Siemens.OptiClient.Forms.Simplelabel labelSolution;
        private System.Windows.Forms.Panel panelImage;
        private System.Windows.Forms.Panel panelArrow;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
                private System.ComponentModel.Container components = null;
        #endregion

        public InfoItemControl(InfoItem infoitem) {
            InitializeComponent();

            // Let the ComponentItemControl support transparent background colors.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Now set the background color to transparent.
            this.BackColor = System.Drawing.Color.Transparent;

            this.Dock = DockStyle.Top;
            this.m_infoitem = infoitem;

            // Magenta is the transparent key of the arrow image; the bitmap is edited once here
            // and assigned back so the panel shows the edited image.
            Bitmap bmp = (Bitmap) panelArrow.BackgroundImage;
            bmp.MakeTransparent( Color.Magenta );
            panelArrow.BackgroundImage = bmp;

            // Both events share one handler, so a state change through ChangeTo posts two
            // refreshes (StateChanged, then Changed); each reads the item's current values, so
            // both give the same display. The explicit call after subscribing also only posts, so
            // the first display happens when the callback runs, not inside the constructor.
            this.m_infoitem.Changed += new EventHandler(this.InfoItem_Changed);
            this.m_infoitem.StateChanged += new EventHandler(this.InfoItem_Changed);

            // Set default values.
            InfoItem_Changed(null, new EventArgs());

        }
        #region Windows.Form.Designer
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                // Detach this control's handlers from the item before dropping the reference.
                if (this.m_infoitem != null) {
                    // A new delegate for the same method and target equals the one added in the
                    // constructor, so this removes it and the item stops calling into this
                    // control.
                    this.m_infoitem.Changed -= new EventHandler(this.InfoItem_Changed);
                    this.m_infoitem.StateChanged -= new EventHandler(this.InfoItem_Changed);
                }
                // A refresh still queued on the synchronization context then finds the field null
                // and returns without touching the labels.
                this.m_infoitem = null;
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoItemControl));
            this.panelImage = new System.Windows.Forms.Panel();
            this.panelArrow = new System.Windows.Forms.Panel();
            this.labelText = new Siemens.OptiClient.Forms.Simplelabel();
            this.labelSolution = new Siemens.OptiClient.Forms.Simplelabel();
            this.SuspendLayout();
            // 
            // panelImage
            // 
            this.panelImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelImage.BackColor = System.Drawing.Color.Transparent;
            this.panelImage.Location = new System.Drawing.Point(186, 4);
            this.panelImage.Name = "panelImage";
            this.panelImage.Size = new System.Drawing.Size(16, 16);
            this.panelImage.TabIndex = 4;
            this.panelImage.Visible = false;
            this.panelImage.Click += new System.EventHandler(this.Control_Click);
            this.panelImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);
            this.panelImage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Control_MouseMove);
            this.panelImage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Control_MouseUp);
            // 
            // panelArrow
            // 
            this.panelArrow.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelArrow.BackgroundImage")));
            this.panelArrow.Location = new System.Drawing.Point(4, 22);
            this.panelArrow.Name = "panelArrow";
            this.panelArrow.Size = new System.Drawing.Size(12, 8);
            this.panelArrow.TabIndex = 5;
            this.panelArrow.Visible = false;
            // 
            // labelText
            // 
            this.labelText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelText.Location = new System.Drawing.Point(0, 2);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(182, 16);
            this.labelText.TabIndex = 0;
            this.labelText.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.labelText.Click += new System.EventHandler(this.Control_Click);
            this.labelText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);
            this.labelText.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Control_MouseMove);
            this.labelText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Control_MouseUp);
            // 
            // labelSolution
            // 
            this.labelSolution.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSolution.Location = new System.Drawing.Point(18, 22);
            this.labelSolution.Name = "labelSolution";
            this.labelSolution.Size = new System.Drawing.Size(182, 16);
            this.labelSolution.TabIndex = 1;
            this.labelSolution.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.labelSolution.Click += new System.EventHandler(this.Control_Click);
            this.labelSolution.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);
            this.labelSolution.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Control_MouseMove);
            this.labelSolution.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Control_MouseUp);
            // 
            // InfoItemControl
            // 
            this.Controls.Add(this.panelArrow);
            this.Controls.Add(this.panelImage);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.labelSolution);
            this.Name = "InfoItemControl";
            this.Size = new System.Drawing.Size(204, 40);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
        
        /// <summary>
        /// The current InfoItem behind the control
        /// </summary>
        /// 
        public InfoItem InfoItem {
            get {return this.m_infoitem; }
        }
			
        /// <summary>
        /// Lays out the rows top to bottom starting 4 pixels down and sets this control's height to
        /// the total. Widths leave room for the 16-pixel icon: at the designer width of 204, the
        /// text label is 204 - 16 - 6 = 182 and the solution label is 204 - 12 - 12 - 16 = 164,
        /// after the 12-pixel arrow and a 12-pixel gap.
        /// </summary>
        private void ResizeItem() {
            Int32 height = 4;
            this.SuspendLayout();
            // Get grafic width.
            this.labelText.Width = this.Width - this.panelImage.Width - 6;
            this.labelSolution.Width = this.Width - this.panelArrow.Width - 12 - this.panelImage.Width;

            SizeF sizeText;
            SizeF sizeSolution;
            // A throwaway 10 x 10 bitmap supplies a Graphics for MeasureString; the width bound
            // makes the text wrap at the label width, and the height bound is 85% of the primary
            // screen's working area.
            using( System.Drawing.Bitmap b = new Bitmap( 10,10 ) ) {
                using( System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage( b ) ) {
                    sizeText = graphics.MeasureString( this.labelText.Text, this.Font, new SizeF( this.labelText.Width, Screen.PrimaryScreen.WorkingArea.Height * 0.85f ) );
                    sizeSolution = graphics.MeasureString( this.labelSolution.Text, this.Font, new SizeF( this.labelSolution.Width, Screen.PrimaryScreen.WorkingArea.Height * 0.85f ) );
                }
            }
            if (!String.IsNullOrEmpty(this.labelText.Text)) {
                // The measured height is truncated and one pixel added, e.g. 15.4 becomes 16; an
                // empty text collapses the label to zero height so it adds nothing below.
                this.labelText.Height = (int)sizeText.Height + 1;
                this.labelText.Visible = true;
            } else {
                this.labelText.Height = 0;
                this.labelText.Visible = false;
            }
            height += this.labelText.Height;
			
            if (!String.IsNullOrEmpty(this.labelSolution.Text)) {
                this.panelArrow.Visible = true;
                // Example: with a 16-pixel text label the running height is 20, so the solution
                // starts at 20, the arrow at 23, and a 16-pixel solution makes the total 20 + 2 +
                // 16 = 38.
                this.panelArrow.Top = height + 3;
                this.labelSolution.Visible = true;
                this.labelSolution.Top = height;
                this.labelSolution.Height = (int)sizeSolution.Height + 1;
                height += 2;
                height += this.labelSolution.Height;
            } else {
                this.panelArrow.Visible = false;
                this.labelSolution.Visible = false;
            }
			
            // Setting Height raises OnSizeChanged, which calls ResizeItem again; that pass
            // computes the same height, and an unchanged size raises no further event, so the
            // recursion stops.
            this.Height = height;
            this.ResumeLayout(true);
        }
		
        protected override void OnSizeChanged(EventArgs e) {
            // Re-measuring on every resize lets the labels re-wrap when the parent changes this
            // control's width.
            this.ResizeItem();
            base.OnSizeChanged(e);
        }
		
        #region Event handlers

        /// <summary>
        /// Hook up all important mouse events
        /// </summary>
        private void Control_Click(object sender, System.EventArgs e) {
            // Clicks on the icon or either label are raised as clicks on this control, so
            // subscribers handle the whole row as one target.
            this.OnClick(e);
        }

        /// <summary>
        /// Converts child coordinates to this control's: a press at (5, 3) on the solution label at
        /// (18, 22) is raised as (23, 25).
        /// </summary>
        private void Control_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            // Adjust values depending on origin.
            MouseEventArgs me = new System.Windows.Forms.MouseEventArgs(e.Button, e.Clicks, e.X + ((Control)sender).Left, e.Y + ((Control)sender).Top, e.Delta);
            this.OnMouseDown(me);
        }

        private void Control_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            // Adjust values depending on origin.
            MouseEventArgs me = new System.Windows.Forms.MouseEventArgs(e.Button, e.Clicks, e.X + ((Control)sender).Left, e.Y + ((Control)sender).Top, e.Delta);
            this.OnMouseMove(me);
        }

        private void Control_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
            // Adjust values depending on origin.
            MouseEventArgs me = new System.Windows.Forms.MouseEventArgs(e.Button, e.Clicks, e.X + ((Control)sender).Left, e.Y + ((Control)sender).Top, e.Delta);
            this.OnMouseUp(me);
        }
        #endregion
       
        /// <summary>
        /// Get events when component has been changed
        /// Uses the application's SyncContext to invoke the method in the control's thread. 
        /// </summary>        
        private void InfoItem_Changed(object sender, EventArgs e) {
            // Post returns at once and runs the callback later on the context's thread, so the
            // item's event handler does no UI work on the thread that raised the event.
            Siemens.OptiClient.Runtime.Application.SyncContext.Post( new System.Threading.SendOrPostCallback( InfoItem_ChangedCallBack ), e );
        }
		
        /// <summary>
        /// Callback from InfoItem_Changed.
        /// </summary>        
        private void InfoItem_ChangedCallBack(Object args ) {
            // The callback can run after Dispose has cleared the item; returning here keeps it
            // from reading a released item.
            if (this.m_infoitem == null) {
                return;
            }
            // Update icon.
            switch ( m_infoitem.State ) {
                case ComponentStates.Ok: {
                            this.panelImage.BackgroundImage = new System.Drawing.Bitmap(SystemIcons.Information.ToBitmap(), new Size(16, 16));
                        }
                        break;
                case ComponentStates.Warning: {
                            this.panelImage.BackgroundImage = new System.Drawing.Bitmap(SystemIcons.Warning.ToBitmap(), new Size(16, 16));
                        }
                        break;
                case ComponentStates.Error: {
                            this.panelImage.BackgroundImage = new System.Drawing.Bitmap(SystemIcons.Error.ToBitmap(), new Size(16, 16));
                        }
                        break;
                default: {
                            Siemens.Diagnostics.Failure.DoDevelopmentRequest("Unknown ComponentState: " + this.m_infoitem.State.ToString(), "");
                        }
                        break;
            }
            // The designer starts the icon panel hidden; it is shown from the first refresh
            // onward.
            this.panelImage.Visible = true;
            // Set text on labels.
            this.labelText.Text = this.m_infoitem.Text;
            this.labelSolution.Text = this.m_infoitem.AdditionalText;

            if ((this.labelSolution.Text != null) && (this.labelSolution.Text != "")) {
                this.panelArrow.Visible = true;
            } else {
                panelArrow.Visible = false;
            }

            // Runs last so the measurement uses the label texts just assigned.
            ResizeItem();
        }
    }
}
