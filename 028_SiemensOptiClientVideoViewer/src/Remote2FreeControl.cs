/*
 * Hosts a video panel inside a FreeControl and lets the user resize it by dragging the right edge,
 * the bottom edge or the bottom-right corner. AddControl docks a caller's panel into panelView,
 * switching to the UI thread if needed, and Clear empties panelView again. MouseDown chooses a
 * resize mode and stores the grab offset, MouseMove applies that mode or sets a matching cursor,
 * and MouseUp returns to None; the three share m_eResizeMode and the offsets.
 */
using Siemens.OptiClient.Plugins.Controls;
using System.ComponentModel;
using System.Windows.Forms;

namespace Siemens.OptiClient.VideoViewer
{
    public class Remote2FreeControl : FreeControl
    {
        #region private members

        /// <summary>
        /// Edges being dragged; None means MouseMove only sets the cursor.
        /// </summary>
        private enum ResizeModes
        {
            None,
            Hori,
            Verti,
            Both
        }

        private ResizeModes m_eResizeMode = ResizeModes.None;
        /// <summary>
        /// Gap between the grab point and the right edge (m_iStartY: the bottom edge), added back
        /// on every move so the edge keeps that distance from the pointer.
        /// </summary>
        private int m_iStartX = 0;
        private int m_iStartY = 0;
        private System.Windows.Forms.Panel panelView;
        private System.ComponentModel.Container components = null;
        #endregion

        #region ctor

        public Remote2FreeControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion ctor

        #region Windows Form Designer generated code

        /// <summary> 
        /// Erforderliche Methode fÃ¼r die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geÃ¤ndert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelView = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panelView
            // 
            this.panelView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelView.Location = new System.Drawing.Point(0, 0);
            this.panelView.Name = "panelView";
            this.panelView.Size = new System.Drawing.Size(192, 160);
            this.panelView.TabIndex = 0;
            // 
            // Remote2FreeControl
            // 
            this.BorderStyle = Siemens.OptiClient.Plugins.Controls.FreeControlBorderStyle.ThreeD;
            this.CloseButton = false;
            this.Controls.Add(this.panelView);
            this.HelpContextId = 49530;
            this.MinimizeBox = true;
            this.Name = "Remote2FreeControl";
            this.Size = new System.Drawing.Size(192, 160);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Remote2FreeControl_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Remote2FreeControl_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Remote2FreeControl_MouseUp);
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code

        #region internal members

        /// <summary>
        /// Off the UI thread it calls itself again through Invoke, which blocks until the add has
        /// run on the owning thread.
        /// </summary>
        internal void AddControl(Panel panelVideo)
        {
            if (this.InvokeRequired)
            {
                AddControlDelegate d  = AddControl;
                this.Invoke(d, panelVideo);
                return;
            }
            panelVideo.Dock = DockStyle.Fill;
            this.panelView.Controls.Add(panelVideo);
        }

        /// <summary>
        /// Does not marshal, so call it only on the thread that owns the control.
        /// </summary>
        internal void Clear()
        {
            this.panelView.Controls.Clear();
        }

        #endregion internal members

        #region private methods

        private delegate void AddControlDelegate(Panel panelVideo);

        private void Remote2FreeControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only the left button starts a resize.
            if (e.Button != MouseButtons.Left)
                return;

            // The edge band is the last 7 pixels: with Height 200, e.Y must exceed 192 to count as
            // the bottom edge.
            if (e.X > this.Width - 8)
            {
                if (e.Y > this.Height - 8)
                {
                    // Example: Height 200 and a press at e.Y 195 give m_iStartY 5, so moving to
                    // e.Y 300 yields height 305.
                    m_iStartX = this.Width - e.X;
                    m_iStartY = this.Height - e.Y;
                    m_eResizeMode = ResizeModes.Both;
                }
                else
                {
                    m_iStartX = this.Width - e.X;
                    m_iStartY = this.Height - e.Y;
                    m_eResizeMode = ResizeModes.Hori;
                }
            }
            else
            {
                // Presses away from both bands keep the mode at None and start no drag.
                if (e.Y > this.Height - 8)
                {
                    m_iStartY = this.Height - e.Y;
                    m_eResizeMode = ResizeModes.Verti;
                }
            }
        }

        private void Remote2FreeControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int iTargetWidth = this.Width;
            int iTargetHeight = this.Height;
            switch (m_eResizeMode)
            {
                // Sizes never shrink below 192 by 160, the designer's starting size; a move to e.Y
                // 100 with offset 5 gives 105, raised to 160.
                case ResizeModes.Hori:
                    iTargetWidth = e.X + m_iStartX;
                    if (iTargetWidth < 192) iTargetWidth = 192;
                    this.Width = iTargetWidth;
                    break;
                case ResizeModes.Verti:
                    iTargetHeight = e.Y + m_iStartY;
                    if (iTargetHeight < 160) iTargetHeight = 160;
                    this.Height = iTargetHeight;
                    break;
                case ResizeModes.Both:
                    iTargetWidth = e.X + m_iStartX;
                    if (iTargetWidth < 192) iTargetWidth = 192;
                    iTargetHeight = e.Y + m_iStartY;
                    if (iTargetHeight < 160) iTargetHeight = 160;
                    this.Width = iTargetWidth;
                    this.Height = iTargetHeight;
                    break;
                // With no drag active, the cursor shows which resize a press at this point would
                // begin.
                case ResizeModes.None:
                    if (e.X > this.Width - 8)
                    {
                        if (e.Y > this.Height - 8)
                            this.Cursor = Cursors.SizeNWSE;
                        else
                            this.Cursor = Cursors.SizeWE;
                    }
                    else
                    {
                        if (e.Y > this.Height - 8)
                            this.Cursor = Cursors.SizeNS;
                        else
                            this.Cursor = Cursors.Default;
                    }
                    break;
            }
        }

        private void Remote2FreeControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Any button release ends the drag.
            m_eResizeMode = ResizeModes.None;
        }

        #endregion private methods
    }
}
