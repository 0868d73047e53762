/*
 * Hosts a video panel inside a FreeControl and lets the user resize the control by dragging its
 * right edge, bottom edge or bottom-right corner. AddControl docks a caller's panel into the inner
 * panelView and moves to the UI thread when needed. Clear empties panelView. The three mouse
 * handlers share m_eResizeMode and the start offsets: MouseDown picks a mode and records the grab
 * offset, MouseMove applies it or previews it with the cursor, and MouseUp ends the drag.
 */
using Siemens.OptiClient.Plugins.Controls;
using System.ComponentModel;
using System.Windows.Forms;

namespace Siemens.OptiClient.VideoViewer
{
    public class Remote1FreeControl : FreeControl
    {
        #region private members

        /// <summary>
        /// Which edges a drag is resizing; None means no drag is active and MouseMove only updates
        /// the cursor.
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
        /// Distance from the grab point to the right edge (m_iStartY: to the bottom edge), kept so
        /// the edge stays that far from the pointer while dragging.
        /// </summary>
        private int m_iStartX = 0;
        private int m_iStartY = 0;
        private System.Windows.Forms.Panel panelView;
        private System.ComponentModel.Container components = null;
        #endregion

        #region ctor

        public Remote1FreeControl()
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
            // Remote1FreeControl
            // 
            this.BorderStyle = Siemens.OptiClient.Plugins.Controls.FreeControlBorderStyle.ThreeD;
            this.CloseButton = false;
            this.Controls.Add(this.panelView);
            this.HelpContextId = 49520;
            this.MinimizeBox = true;
            this.Name = "Remote1FreeControl";
            this.Size = new System.Drawing.Size(192, 160);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Remote1FreeControl_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Remote1FreeControl_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Remote1FreeControl_MouseUp);
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code

        #region internal members

        /// <summary>
        /// When called off the UI thread, it re-invokes itself synchronously on the owning thread,
        /// where InvokeRequired is false and the add runs.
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
        /// Unlike AddControl this does not marshal, so it must be called on the thread that owns
        /// the control.
        /// </summary>
        internal void Clear()
        {
            this.panelView.Controls.Clear();
        }

        #endregion internal members

        #region private methods

        private delegate void AddControlDelegate(Panel panelVideo);

        private void Remote1FreeControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only a left-button press can start a resize.
            if (e.Button != MouseButtons.Left)
                return;

            // A press is on an edge when it lies in the last 7 pixels: with Width 300, e.X must
            // exceed 292.
            if (e.X > this.Width - 8)
            {
                if (e.Y > this.Height - 8)
                {
                    // Example: Width 300 and a press at e.X 296 give m_iStartX 4, so a later move
                    // to e.X 400 yields width 404.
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
                // A press away from both bands leaves the mode at None, so no drag begins.
                if (e.Y > this.Height - 8)
                {
                    m_iStartY = this.Height - e.Y;
                    m_eResizeMode = ResizeModes.Verti;
                }
            }
        }

        private void Remote1FreeControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int iTargetWidth = this.Width;
            int iTargetHeight = this.Height;
            switch (m_eResizeMode)
            {
                // New sizes are pointer position plus the recorded offset, clamped to at least 192
                // by 160, the size set in InitializeComponent; moving to e.X 150 with offset 4
                // gives 154, raised to 192.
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
                // Without a drag the cursor only previews which resize a press here would start,
                // using the same bands as MouseDown.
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

        private void Remote1FreeControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Releasing any button ends the drag, so later moves only update the cursor.
            m_eResizeMode = ResizeModes.None;
        }

        #endregion private methods
    }
}
