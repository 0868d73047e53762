/*
 * A WinForms user control that shows one telephone line: a state icon, a row of mode icons, the
 * line text, and the remote party of the line's most relevant connection. The constructor calls
 * several handlers directly to draw the current state and then subscribes them to the line's
 * events; Dispose removes those subscriptions again. Handlers raised off the UI thread are
 * marshalled onto it with Invoke or BeginInvoke before they touch child controls. The right-click
 * menu only changes the line's Mode flags, and the icons are re-laid out solely in
 * line_ModeChanged. Dragging encodes the line as XML, dropping data onto the control connects it
 * through an Interoperation helper, and a 300 ms timer cycles a bell animation while the line is
 * alerting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Device.Lines;
using Siemens.OptiClient.Device.Params;
using Siemens.OptiClient.DeviceService.Lines;
using Siemens.OptiClient.Forms;
using Siemens.Runtime;
using Interoperation = Siemens.OptiClient.Base.Interoperation;

namespace Siemens.OptiClient.Device.Lines
{
    public class LineControl : Siemens.Windows.Forms.UserControl
    {
        #region Constants

        /// <summary>
        /// Text for the connection label when the chosen connection has no Remote end point; it is
        /// static readonly, so the lookup runs once for the type.
        /// </summary>
        private static readonly string l_sConnectionDisplayTextUnknown = Lng.GetString(nameof(LineControl),
            "labelUnknown.Text", "unbekannt");

        /// <summary>
        /// Labels for the right-click menu that LineControl_MouseDown rebuilds on every right
        /// click.
        /// </summary>
        private static readonly string l_sMenuItemModePreferredIncoming =
            Lng.GetString(nameof(LineControl), "menuitemModePreferredIncoming.Text", "Bevorzugte Leitung für kommende Gespräche");

        private static readonly string l_sMenuItemModePreferredOutgoing =
            Lng.GetString(nameof(LineControl), "menuitemModePreferredOutgoing.Text", "Bevorzugte Leitung für ausgehende Gespräche");

        private static readonly string l_sMenuItemModeRingerOn = Lng.GetString(nameof(LineControl), "menuitemModeRingerOn.Text",
            "Bei Anruf sofort klingeln");

        private static readonly string l_sMenuItemModeRingerOff = Lng.GetString(nameof(LineControl), "menuitemModeRingerOff.Text",
            "Bei Anruf nicht klingeln");

        private static readonly string l_sMenuItemModeRingerDelayed = Lng.GetString(nameof(LineControl), "menuitemModeRingerDelayed.Text",
            "Bei Anruf verzögert klingeln");

        #endregion Constants

        #region Consturctor

        /// <summary>
        /// The line and parameters must be stored before any handler runs, because every handler
        /// reads m_line and GetImageForLineState reads m_param.
        /// </summary>
        public LineControl(Line line, LinesBoxcontrolParams parameters)
        {
            InitializeComponent();

            m_line = line;
            m_param = parameters;

            // ResizeRedraw makes a resize repaint the whole control, so the frame drawn in
            // OnPaintBackground follows the new Width and Height.
            SetStyle(ControlStyles.ResizeRedraw, true);

            // Calling the handler directly sets the first state image, its tooltip and the flash
            // timer without waiting for a state change.
            line_LineStateChanged(m_line, new CommandEventArgs(m_line));

            //register for line state changes
            m_line.LineStateChanged += line_LineStateChanged;

            //register for line text changes
            m_line.TextChanged += line_TextChanged;

            //register for line tooltip changes
            line_TooltipTextChanged(m_line, new EventArgs());
            // The tooltip is applied once just above, before this subscription, so it is correct
            // even if the text never changes.
            m_line.TooltipTextChanged += line_TooltipTextChanged;

            //register for line mode changes
            m_line.ModeChanged += line_ModeChanged;
            // Lays out the mode icons for the current Mode immediately after subscribing.
            line_ModeChanged(m_line, new CommandEventArgs(m_line));

            //register for connection manager events
            m_line.ConnectionAdded += ConnectionManager_ConnectionAdded;
            m_line.ConnectionRemoved += ConnectionManager_ConnectionRemoved;

            // Enabling or disabling the line changes only the state image (see
            // GetImageForLineState).
            m_line.EnabledChanged += m_line_EnabledChanged;
            // The icon theme comes from the shared parameters object, so a theme switch has to
            // redraw the state image here.
            m_param.LineStateIconThemeChanged += m_parameters_LineStateIconThemeChanged;

            // Fills the labels from the line's current connections and m_eDisplayMode.
            UpdateLabels();
        }

        #endregion Consturctor

        #region Destructor

        /// <summary>
        /// Detaches every handler that the constructor and ConnectionManager_ConnectionAdded
        /// attached, so later line, connection or theme events no longer reach this control after
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_line != null)
                {
                    // Per-connection handlers were attached in ConnectionManager_ConnectionAdded,
                    // so each of them is removed here before the line itself is released.
                    foreach (var c in m_line.Connections)
                    {
                        UnregisterConnectionEvents(c);
                    }

                    //unregister for line text changes
                    m_line.TextChanged -= line_TextChanged;

                    //unregister for line tooltip changes
                    m_line.TooltipTextChanged -= line_TooltipTextChanged;

                    //unregister for line mode changes
                    m_line.ModeChanged -= line_ModeChanged;

                    //unregister for line state changes
                    m_line.LineStateChanged -= line_LineStateChanged;

                    //unregister for connection manager events
                    m_line.ConnectionAdded -= ConnectionManager_ConnectionAdded;
                    m_line.ConnectionRemoved -= ConnectionManager_ConnectionRemoved;

                    m_line.EnabledChanged -= m_line_EnabledChanged;
                    m_param.LineStateIconThemeChanged -= m_parameters_LineStateIconThemeChanged;

                    // With m_line null, the mouse, menu and double-click handlers return early and
                    // GetImageForLineState falls back to the hung-up icon.
                    m_line = null;
                }

                // components owns the tooltip and the flash timer, so disposing it stops and
                // releases both.
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion Destructor

        #region Methods

        /// <summary>
        /// Builds the child controls with fixed pixel positions. The mode icons' Left values set
        /// here are overwritten by line_ModeChanged, and every clickable child forwards
        /// DoubleClick, MouseDown and MouseMove to the control's own handlers.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            labelLine = new LabelEx();
            labelConnection = new LabelEx();
            toolTip = new Siemens.OptiClient.Forms.Tooltip(components);
            ringerFlashTimer = new System.Windows.Forms.Timer(components);
            pictureBoxLineModeSecondary = new Siemens.OptiClient.Forms.Picturebox();
            pictureBoxLineModeRingerOn = new Siemens.OptiClient.Forms.Picturebox();
            pictureBoxLineModeRingerOff = new Siemens.OptiClient.Forms.Picturebox();
            pictureBoxLineModeRingerDelayed = new Siemens.OptiClient.Forms.Picturebox();
            pictureBoxLineModePrimary = new Siemens.OptiClient.Forms.Picturebox();
            pictureBoxLineModePreferredOutgoing = new Siemens.OptiClient.Forms.Picturebox();
            pictureBoxLineModePreferredIncoming = new Siemens.OptiClient.Forms.Picturebox();
            pictureBoxLineState = new Siemens.OptiClient.Forms.Picturebox();
            pictureBoxLineModePrivate = new Siemens.OptiClient.Forms.Picturebox();
            pictureBoxLineModeShared = new Siemens.OptiClient.Forms.Picturebox();
            Siemens.OptiClient.Forms.MenuItem menuItem4 = new Siemens.OptiClient.Forms.MenuItem();
            Siemens.OptiClient.Forms.MenuItem menuItemDevNull = new Siemens.OptiClient.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxLineModeSecondary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxLineModeRingerOn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxLineModeRingerOff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxLineModeRingerDelayed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxLineModePrimary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxLineModePreferredOutgoing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxLineModePreferredIncoming)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxLineState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxLineModePrivate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxLineModeShared)).BeginInit();
            this.SuspendLayout();
            // 
            // menuItem4
            // 
            menuItem4.Index = 2;
            menuItem4.OwnerDraw = true;
            menuItem4.Text = "-";
            // 
            // menuItemDevNull
            // 
            menuItemDevNull.Index = -1;
            menuItemDevNull.OwnerDraw = true;
            menuItemDevNull.Text = "-";
            menuItemDevNull.Visible = false;
            // 
            // labelLine
            // 
            this.labelLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLine.Location = new System.Drawing.Point(39, 39);
            this.labelLine.Name = "labelLine";
            this.labelLine.Size = new System.Drawing.Size(233, 18);
            this.labelLine.TabIndex = 0;
            this.labelLine.Text = "";
            this.labelLine.DoubleClick += new System.EventHandler(this.LineControl_DoubleClick);
            this.labelLine.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseDown);
            this.labelLine.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseMove);
            // 
            // labelConnection
            // 
            this.labelConnection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelConnection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelConnection.Location = new System.Drawing.Point(39, 24);
            this.labelConnection.Name = "labelConnection";
            this.labelConnection.Size = new System.Drawing.Size(233, 18);
            this.labelConnection.TabIndex = 0;
            this.labelConnection.Text = "-";
            this.labelConnection.DoubleClick += new System.EventHandler(this.LineControl_DoubleClick);
            this.labelConnection.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseDown);
            this.labelConnection.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseMove);
            // 
            // toolTip
            // 
            this.toolTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(255)))));
            this.toolTip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.toolTip.Text = null;
            // 
            // ringerFlashTimer
            // 
            this.ringerFlashTimer.Interval = 300;
            this.ringerFlashTimer.Tick += new System.EventHandler(this.ringerFlashTimer_Tick);
            // 
            // pictureBoxLineModeSecondary
            // 
            this.pictureBoxLineModeSecondary.Image = global::Siemens.OptiClient.Device.Properties.Resources.icon_secondary;
            this.pictureBoxLineModeSecondary.Location = new System.Drawing.Point(171, 3);
            this.pictureBoxLineModeSecondary.Name = "pictureBoxLineModeSecondary";
            this.pictureBoxLineModeSecondary.Size = new System.Drawing.Size(18, 18);
            this.pictureBoxLineModeSecondary.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLineModeSecondary.TabIndex = 8;
            this.pictureBoxLineModeSecondary.TabStop = false;
            this.pictureBoxLineModeSecondary.DoubleClick += new System.EventHandler(this.LineControl_DoubleClick);
            this.pictureBoxLineModeSecondary.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseDown);
            this.pictureBoxLineModeSecondary.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseMove);
            // 
            // pictureBoxLineModeRingerOn
            // 
            this.pictureBoxLineModeRingerOn.Image = global::Siemens.OptiClient.Device.Properties.Resources.icon_ringer_on;
            this.pictureBoxLineModeRingerOn.Location = new System.Drawing.Point(147, 3);
            this.pictureBoxLineModeRingerOn.Name = "pictureBoxLineModeRingerOn";
            this.pictureBoxLineModeRingerOn.Size = new System.Drawing.Size(18, 18);
            this.pictureBoxLineModeRingerOn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLineModeRingerOn.TabIndex = 7;
            this.pictureBoxLineModeRingerOn.TabStop = false;
            this.pictureBoxLineModeRingerOn.DoubleClick += new System.EventHandler(this.LineControl_DoubleClick);
            this.pictureBoxLineModeRingerOn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseDown);
            this.pictureBoxLineModeRingerOn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseMove);
            // 
            // pictureBoxLineModeRingerOff
            // 
            this.pictureBoxLineModeRingerOff.Image = global::Siemens.OptiClient.Device.Properties.Resources.icon_ringer_off;
            this.pictureBoxLineModeRingerOff.Location = new System.Drawing.Point(123, 3);
            this.pictureBoxLineModeRingerOff.Name = "pictureBoxLineModeRingerOff";
            this.pictureBoxLineModeRingerOff.Size = new System.Drawing.Size(18, 18);
            this.pictureBoxLineModeRingerOff.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLineModeRingerOff.TabIndex = 6;
            this.pictureBoxLineModeRingerOff.TabStop = false;
            this.pictureBoxLineModeRingerOff.DoubleClick += new System.EventHandler(this.LineControl_DoubleClick);
            this.pictureBoxLineModeRingerOff.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseDown);
            this.pictureBoxLineModeRingerOff.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseMove);
            // 
            // pictureBoxLineModeRingerDelayed
            // 
            this.pictureBoxLineModeRingerDelayed.Image = global::Siemens.OptiClient.Device.Properties.Resources.icon_ringer_on_delay;
            this.pictureBoxLineModeRingerDelayed.Location = new System.Drawing.Point(99, 3);
            this.pictureBoxLineModeRingerDelayed.Name = "pictureBoxLineModeRingerDelayed";
            this.pictureBoxLineModeRingerDelayed.Size = new System.Drawing.Size(18, 18);
            this.pictureBoxLineModeRingerDelayed.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLineModeRingerDelayed.TabIndex = 5;
            this.pictureBoxLineModeRingerDelayed.TabStop = false;
            this.pictureBoxLineModeRingerDelayed.DoubleClick += new System.EventHandler(this.LineControl_DoubleClick);
            this.pictureBoxLineModeRingerDelayed.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseDown);
            this.pictureBoxLineModeRingerDelayed.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseMove);
            // 
            // pictureBoxLineModePrimary
            // 
            this.pictureBoxLineModePrimary.Image = global::Siemens.OptiClient.Device.Properties.Resources.icon_primary;
            this.pictureBoxLineModePrimary.Location = new System.Drawing.Point(51, 3);
            this.pictureBoxLineModePrimary.Name = "pictureBoxLineModePrimary";
            this.pictureBoxLineModePrimary.Size = new System.Drawing.Size(18, 18);
            this.pictureBoxLineModePrimary.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLineModePrimary.TabIndex = 3;
            this.pictureBoxLineModePrimary.TabStop = false;
            this.pictureBoxLineModePrimary.DoubleClick += new System.EventHandler(this.LineControl_DoubleClick);
            this.pictureBoxLineModePrimary.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseDown);
            this.pictureBoxLineModePrimary.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseMove);
            // 
            // pictureBoxLineModePreferredOutgoing
            // 
            this.pictureBoxLineModePreferredOutgoing.Image = global::Siemens.OptiClient.Device.Properties.Resources.icon_pref_out_line;
            this.pictureBoxLineModePreferredOutgoing.Location = new System.Drawing.Point(27, 3);
            this.pictureBoxLineModePreferredOutgoing.Name = "pictureBoxLineModePreferredOutgoing";
            this.pictureBoxLineModePreferredOutgoing.Size = new System.Drawing.Size(18, 18);
            this.pictureBoxLineModePreferredOutgoing.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLineModePreferredOutgoing.TabIndex = 0;
            this.pictureBoxLineModePreferredOutgoing.TabStop = false;
            this.pictureBoxLineModePreferredOutgoing.DoubleClick += new System.EventHandler(this.LineControl_DoubleClick);
            this.pictureBoxLineModePreferredOutgoing.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseDown);
            this.pictureBoxLineModePreferredOutgoing.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseMove);
            // 
            // pictureBoxLineModePreferredIncoming
            // 
            this.pictureBoxLineModePreferredIncoming.Image = global::Siemens.OptiClient.Device.Properties.Resources.icon_pref_inc_line;
            this.pictureBoxLineModePreferredIncoming.Location = new System.Drawing.Point(3, 3);
            this.pictureBoxLineModePreferredIncoming.Name = "pictureBoxLineModePreferredIncoming";
            this.pictureBoxLineModePreferredIncoming.Size = new System.Drawing.Size(18, 18);
            this.pictureBoxLineModePreferredIncoming.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLineModePreferredIncoming.TabIndex = 1;
            this.pictureBoxLineModePreferredIncoming.TabStop = false;
            this.pictureBoxLineModePreferredIncoming.DoubleClick += new System.EventHandler(this.LineControl_DoubleClick);
            this.pictureBoxLineModePreferredIncoming.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseDown);
            this.pictureBoxLineModePreferredIncoming.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseMove);
            // 
            // pictureBoxLineState
            // 
            this.pictureBoxLineState.Location = new System.Drawing.Point(3, 27);
            this.pictureBoxLineState.Name = "pictureBoxLineState";
            this.pictureBoxLineState.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxLineState.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxLineState.TabIndex = 2;
            this.pictureBoxLineState.TabStop = false;
            this.pictureBoxLineState.DoubleClick += new System.EventHandler(this.LineControl_DoubleClick);
            this.pictureBoxLineState.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseDown);
            this.pictureBoxLineState.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseMove);
            // 
            // pictureBoxLineModePrivate
            // 
            this.pictureBoxLineModePrivate.Image = global::Siemens.OptiClient.Device.Properties.Resources.icon_line_private;
            this.pictureBoxLineModePrivate.Location = new System.Drawing.Point(195, 3);
            this.pictureBoxLineModePrivate.Name = "pictureBoxLineModePrivate";
            this.pictureBoxLineModePrivate.Size = new System.Drawing.Size(18, 18);
            this.pictureBoxLineModePrivate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLineModePrivate.TabIndex = 9;
            this.pictureBoxLineModePrivate.TabStop = false;
            // 
            // pictureBoxLineModeShared
            // 
            this.pictureBoxLineModeShared.Image = global::Siemens.OptiClient.Device.Properties.Resources.icon_line_shared;
            this.pictureBoxLineModeShared.Location = new System.Drawing.Point(219, 3);
            this.pictureBoxLineModeShared.Name = "pictureBoxLineModeShared";
            this.pictureBoxLineModeShared.Size = new System.Drawing.Size(18, 18);
            this.pictureBoxLineModeShared.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLineModeShared.TabIndex = 10;
            this.pictureBoxLineModeShared.TabStop = false;
            // 
            // LineControl
            // 
            this.AllowDrop = true;
            this.Controls.Add(this.pictureBoxLineModeShared);
            this.Controls.Add(this.pictureBoxLineModePrivate);
            this.Controls.Add(this.pictureBoxLineModeSecondary);
            this.Controls.Add(this.pictureBoxLineModeRingerOn);
            this.Controls.Add(this.pictureBoxLineModeRingerOff);
            this.Controls.Add(this.pictureBoxLineModeRingerDelayed);
            this.Controls.Add(this.pictureBoxLineModePrimary);
            this.Controls.Add(this.pictureBoxLineModePreferredOutgoing);
            this.Controls.Add(this.pictureBoxLineModePreferredIncoming);
            this.Controls.Add(this.pictureBoxLineState);
            this.Controls.Add(this.labelLine);
            this.Controls.Add(this.labelConnection);
            this.Name = "LineControl";
            this.Size = new System.Drawing.Size(272, 61);
            this.DoubleClick += new System.EventHandler(this.LineControl_DoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LineControl_MouseMove);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.LineControl_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.LineControl_DragEnter);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLineModeSecondary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLineModeRingerOn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLineModeRingerOff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLineModeRingerDelayed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLineModePrimary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLineModePreferredOutgoing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLineModePreferredIncoming)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLineState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLineModePrivate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLineModeShared)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Rebuilds the state image with the new theme; the line state and the flash frame are left
        /// unchanged.
        /// </summary>
        private void m_parameters_LineStateIconThemeChanged(object sender, EventArgs e)
        {
            pictureBoxLineState.Image = GetImageForLineState();
        }

        /// <summary>
        /// BeginInvoke posts the call to the UI thread and returns at once, so the thread that
        /// raised the event does not wait for the redraw.
        /// </summary>
        private void m_line_EnabledChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(m_line_EnabledChanged), sender, e);
                return;
            }
            pictureBoxLineState.Image = GetImageForLineState();
        }

        /// <summary>
        /// Invoke blocks the raising thread until UpdateLabels has finished on the UI thread.
        /// </summary>
        private void line_TextChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(line_TextChanged), sender, e);
                return;
            }

            UpdateLabels();
        }

        private void line_TooltipTextChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(line_TooltipTextChanged), sender, e);
                return;
            }

            // The same tooltip is set on the control and on labelLine; the state icon keeps its
            // own tooltip, which line_LineStateChanged sets.
            toolTip.SetToolTip(this, m_line.TooltipText);
            toolTip.SetToolTip(labelLine, m_line.TooltipText);
        }

        /// <summary>
        /// Places the visible mode icons left to right, starting at the state icon's Left and
        /// advancing by each icon's width plus 5 pixels. Example with 18-pixel icons and Mode =
        /// ForOutgoingConnection | Primary | RingerOn on a shared line: outgoing at 3, primary at
        /// 26, shared at 49 and ringer-on at 72, with the incoming icon hidden.
        /// </summary>
        private void line_ModeChanged(object sender, CommandEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new CommandManager.CommandEventHandler(line_ModeChanged), sender, e);
                return;
            }

            var x = pictureBoxLineState.Left;

            // The outgoing icon is placed before the incoming one, whatever order the designer
            // used.
            if ((m_line.Mode & Line.Modes.ForOutgoingConnection) == Line.Modes.ForOutgoingConnection)
            {
                pictureBoxLineModePreferredOutgoing.Left = x;
                x += pictureBoxLineModePreferredOutgoing.Width + 5;
                pictureBoxLineModePreferredOutgoing.Visible = true;
            }
            else
            {
                pictureBoxLineModePreferredOutgoing.Visible = false;
            }

            if ((m_line.Mode & Line.Modes.ForIncomingConnection) == Line.Modes.ForIncomingConnection)
            {
                pictureBoxLineModePreferredIncoming.Visible = true;
                pictureBoxLineModePreferredIncoming.Left = x;
                x += pictureBoxLineModePreferredIncoming.Width + 5;
            }
            else
            {
                pictureBoxLineModePreferredIncoming.Visible = false;
            }

            // Exactly one of the primary and secondary icons is shown, and it takes the next slot.
            if ((m_line.Mode & Line.Modes.Primary) == Line.Modes.Primary)
            {
                pictureBoxLineModePrimary.Visible = true;
                pictureBoxLineModeSecondary.Visible = false;
                pictureBoxLineModePrimary.Left = x;
                x += pictureBoxLineModePrimary.Width + 5;
            }
            else
            {
                pictureBoxLineModePrimary.Visible = false;
                pictureBoxLineModeSecondary.Visible = true;
                pictureBoxLineModeSecondary.Left = x;
                x += pictureBoxLineModeSecondary.Width + 5;
            }

            // IsPrivate is a separate property, not a Mode flag, and it chooses exactly one of the
            // private and shared icons.
            if (m_line.IsPrivate)
            {
                pictureBoxLineModePrivate.Visible = true;
                pictureBoxLineModeShared.Visible = false;
                pictureBoxLineModePrivate.Left = x;
                x += pictureBoxLineModePrivate.Width + 5;
            }
            else
            {
                pictureBoxLineModePrivate.Visible = false;
                pictureBoxLineModeShared.Visible = true;
                pictureBoxLineModeShared.Left = x;
                x += pictureBoxLineModeShared.Width + 5;
            }

            // RingerDelayed takes precedence: when it is set, the RingerOn flag is ignored and
            // only the delayed icon is shown. Otherwise RingerOn chooses between the on and off
            // icons, so exactly one ringer icon is always visible.
            if ((m_line.Mode & Line.Modes.RingerDelayed) == Line.Modes.RingerDelayed)
            {
                pictureBoxLineModeRingerDelayed.Visible = true;
                pictureBoxLineModeRingerOff.Visible = false;
                pictureBoxLineModeRingerOn.Visible = false;
                pictureBoxLineModeRingerDelayed.Left = x;
                x += pictureBoxLineModeRingerDelayed.Width + 5;
            }
            else
            {
                pictureBoxLineModeRingerDelayed.Visible = false;

                if ((m_line.Mode & Line.Modes.RingerOn) == Line.Modes.RingerOn)
                {
                    pictureBoxLineModeRingerOn.Visible = true;
                    pictureBoxLineModeRingerOff.Visible = false;
                    pictureBoxLineModeRingerOn.Left = x;
                    x += pictureBoxLineModeRingerOn.Width + 5;
                }
                else
                {
                    pictureBoxLineModeRingerOn.Visible = false;
                    pictureBoxLineModeRingerOff.Visible = true;
                    pictureBoxLineModeRingerOff.Left = x;
                    x += pictureBoxLineModeRingerOff.Width + 5;
                }
            }
        }

        /// <summary>
        /// BeginInvoke queues the update asynchronously, as m_line_EnabledChanged does.
        /// </summary>
        private void line_LineStateChanged(object sender, CommandEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new CommandManager.CommandEventHandler(line_LineStateChanged), sender, e);
                return;
            }

            // Entering Alerting restarts the bell animation at frame 0; any other state stops the
            // timer. In Ringing the bell frame therefore stays at whatever ringerFlashState last
            // held.
            if (m_line.LineState == Line.LineStates.Alerting)
            {
                ringerFlashState = 0;
                ringerFlashTimer.Start();
            }
            else { ringerFlashTimer.Stop(); }

            pictureBoxLineState.Image = GetImageForLineState();
            // The tooltip shows the LineStates enum name as it is.
            toolTip.SetToolTip(pictureBoxLineState, m_line.LineState.ToString());
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            // Leaves 2 pixels above the frame and 4 below. At Height 61 the frame rectangle is (0,
            // 2, Width - 1, 56), so its bottom edge lies at y 58.
            int top = 2, bottom = 4;

            // Width and height are reduced by 1 because DrawRectangle draws one pixel beyond the
            // given size; this keeps the right and bottom edges inside the control.
            Rectangle rectFrame = new Rectangle(
                0, top,
                Width - 1, Height - bottom - 1);

            Color colorBack = OptiClientSchema.BackColorInactive;

            using (Brush brushBack = new SolidBrush(colorBack))
            {
                e.Graphics.FillRectangle(brushBack, rectFrame);
            }

            // Rahmen zeichnen
            using (Pen penFrame = new Pen(OptiClientSchema.FrameColorInactive))
            {
                e.Graphics.DrawRectangle(penFrame, rectFrame);
            }
        }

        /// <summary>
        /// Starts a drag only while the left button is held and the pointer has moved at least the
        /// system drag size on either axis from the position recorded in MouseDown. Example: with a
        /// 4x4 drag size, a press at (10,10) and a move to (13,15) give a size of 3x5; 5 &gt;= 4,
        /// so the drag begins.
        /// </summary>
        private void LineControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_line == null)
            {
                return;
            }

            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                Size szDragSize = new Size(
                    Math.Abs(e.X - m_MouseLeftDownPos.X),
                    Math.Abs(e.Y - m_MouseLeftDownPos.Y));

                if (m_DragSize.Width <= szDragSize.Width
                    || m_DragSize.Height <= szDragSize.Height)
                {
                    // begin drag only if the user really want to do it
                    //----------------------------------------------------------

                    Interoperation.Encoder encoder = new Interoperation.Encoder(Interoperation.SourceTypes.Line);
                    // The line is encoded with the Line source type, and its XML string becomes
                    // the drag payload.
                    encoder.Add(m_line);

                    // DoDragDrop does not return until the drag operation ends.
                    DoDragDrop(encoder.ToXml(), DragDropEffects.All);
                }
            }
        }

        /// <summary>
        /// Records the left-press position that MouseMove measures drags from. On a right click it
        /// builds a new context menu whose check marks mirror the current Mode flags.
        /// </summary>
        private void LineControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_line == null)
            {
                return;
            }

            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                m_MouseLeftDownPos = new Point(e.X, e.Y);
            }

            if (e.Button == MouseButtons.Right)
            {
                Siemens.OptiClient.Forms.ContextMenu menu = new Siemens.OptiClient.Forms.ContextMenu();

                var itemModePreferredIncoming = new Siemens.OptiClient.Forms.MenuItem(l_sMenuItemModePreferredIncoming, menuItemModePreferredIncoming_Click);
                menu.MenuItems.Add(itemModePreferredIncoming);

                var itemModePreferredOutgoing = new Siemens.OptiClient.Forms.MenuItem(l_sMenuItemModePreferredOutgoing, menuItemModePreferredOutgoing_Click);
                menu.MenuItems.Add(itemModePreferredOutgoing);

                menu.MenuItems.Add(new Siemens.OptiClient.Forms.MenuItem("-"));

                Siemens.OptiClient.Forms.MenuItem itemModeRingerOn = new Siemens.OptiClient.Forms.MenuItem(l_sMenuItemModeRingerOn, menuItemModeRingerOn_Click);
                // RadioCheck draws the three ringer items as a mutually exclusive group; the
                // handlers below keep RingerOn and RingerDelayed consistent with that.
                itemModeRingerOn.RadioCheck = true;
                menu.MenuItems.Add(itemModeRingerOn);

                Siemens.OptiClient.Forms.MenuItem itemModeRingerOff = new Siemens.OptiClient.Forms.MenuItem(l_sMenuItemModeRingerOff, menuItemModeRingerOff_Click);
                itemModeRingerOff.RadioCheck = true;
                menu.MenuItems.Add(itemModeRingerOff);

                Siemens.OptiClient.Forms.MenuItem itemModeRingerDelayed = new Siemens.OptiClient.Forms.MenuItem(l_sMenuItemModeRingerDelayed, menuItemModeRingerDelayed_Click);
                itemModeRingerDelayed.RadioCheck = true;
                menu.MenuItems.Add(itemModeRingerDelayed);

                // Check mode menu items
                if ((m_line.Mode & Line.Modes.ForOutgoingConnection) == Line.Modes.ForOutgoingConnection)
                {
                    itemModePreferredOutgoing.Checked = true;
                }
                else
                {
                    itemModePreferredOutgoing.Checked = false;
                }

                if ((m_line.Mode & Line.Modes.ForIncomingConnection) == Line.Modes.ForIncomingConnection)
                {
                    itemModePreferredIncoming.Checked = true;
                }
                else
                {
                    itemModePreferredIncoming.Checked = false;
                }

                // These checks follow the same precedence as line_ModeChanged: Delayed overrides
                // On, and if neither flag is set, Off is checked.
                if ((m_line.Mode & Line.Modes.RingerDelayed) == Line.Modes.RingerDelayed)
                {
                    itemModeRingerDelayed.Checked = true;
                    itemModeRingerOff.Checked = false;
                    itemModeRingerOn.Checked = false;
                }
                else
                {
                    itemModeRingerDelayed.Checked = false;
                    if ((m_line.Mode & Line.Modes.RingerOn) == Line.Modes.RingerOn)
                    {
                        itemModeRingerOn.Checked = true;
                        itemModeRingerOff.Checked = false;
                    }
                    else
                    {
                        itemModeRingerOn.Checked = false;
                        itemModeRingerOff.Checked = true;
                    }
                }

                // The menu opens at the click point relative to the child control that raised the
                // event, because all children share this handler.
                menu.Show((Control)sender, new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Chooses the state image. A null line gives the hung-up icon and a disabled line gives
        /// the busy icon, before the theme is considered. After that, the Gold theme uses the gold
        /// set, and Silver or any other value uses the silver set.
        /// </summary>
        private Image GetImageForLineState()
        {
            if (m_line == null)
            {
                return Resources.GetImage("05_icon_call_hung_up.png");
            }

            if (!m_line.Enabled)
            {
                return Resources.GetImage("05_icon_call_busy_multiline.png");
            }

            switch (m_param.LineStateIconTheme)
            {
                case LineStateIconTheme.Gold:
                    switch (m_line.LineState)
                    {
                        case Line.LineStates.Idle:
                            return Resources.GetImage("05_icon_forwarding_idle_screen_gold.png");
                        case Line.LineStates.Busy:
                            return Resources.GetImage("05_icon_busy_popup_gold.png");
                        case Line.LineStates.Action:
                            return Resources.GetImage("05_icon_action_popup_gold.png");
                        case Line.LineStates.Offering:
                            return Resources.GetImage("05_icon_ringing_popup_gold.png");
                        case Line.LineStates.Connecting:
                            return Resources.GetImage("05_icon_connecting_popup_gold.png");
                        case Line.LineStates.Alerting:
                        case Line.LineStates.Ringing:
                            // While alerting or ringing, a line flagged for incoming calls shows
                            // the animated bell frame selected by ringerFlashState; other lines
                            // show a static alerting icon.
                            if ((m_line.Mode & Line.Modes.ForIncomingConnection) == Line.Modes.ForIncomingConnection)
                            {
                                switch (ringerFlashState)
                                {
                                    case 0:
                                        return Resources.GetImage("icon_bell_large_popup_1_gold.png");

                                    case 1:
                                        return Resources.GetImage("icon_bell_large_popup_2_gold.png");

                                    case 2:
                                        return Resources.GetImage("icon_bell_large_popup_3_gold.png");

                                    // Frame 3, and any other value, maps to the fourth bell image.
                                    default:
                                        return Resources.GetImage("icon_bell_large_popup_4_gold.png");
                                }
                            }
                            else
                            {
                                return Resources.GetImage("05_icon_call_alerting_multiline_gold.png");
                            }
                        // Hold, Seizure and CallHasHeld use the same images in both themes.
                        case Line.LineStates.Hold:
                            return Resources.GetImage("05_icon_call_on_hold.png");
                        case Line.LineStates.Seizure:
                            return Resources.GetImage("05_icon_call_busy_multiline.png");
                        case Line.LineStates.CallHasHeld:
                            return Resources.GetImage("05_icon_call_has_held.png");
                        default:
                            return Resources.GetImage("05_icon_call_hung_up.png");
                    }
                // Silver shares this branch with every unrecognised theme value.
                case LineStateIconTheme.Silver:
                default:
                    switch (m_line.LineState)
                    {
                        case Line.LineStates.Idle:
                            return Resources.GetImage("05_icon_forwarding_idle_screen_silver.png");
                        case Line.LineStates.Busy:
                            return Resources.GetImage("05_icon_busy_popup_silver.png");
                        case Line.LineStates.Action:
                            return Resources.GetImage("05_icon_action_popup_silver.png");
                        case Line.LineStates.Offering:
                            return Resources.GetImage("05_icon_ringing_popup_silver.png");
                        case Line.LineStates.Connecting:
                            return Resources.GetImage("05_icon_connecting_popup_silver.png");
                        case Line.LineStates.Alerting:
                        case Line.LineStates.Ringing:
                            if ((m_line.Mode & Line.Modes.ForIncomingConnection) == Line.Modes.ForIncomingConnection)
                            {
                                switch (ringerFlashState)
                                {
                                    case 0:
                                        return Resources.GetImage("icon_bell_large_popup_1_silver.png");

                                    case 1:
                                        return Resources.GetImage("icon_bell_large_popup_2_silver.png");

                                    case 2:
                                        return Resources.GetImage("icon_bell_large_popup_3_silver.png");

                                    default:
                                        return Resources.GetImage("icon_bell_large_popup_4_silver.png");
                                }
                            }
                            else
                            {
                                return Resources.GetImage("05_icon_call_alerting_multiline_silver.png");
                            }
                        case Line.LineStates.Hold:
                            return Resources.GetImage("05_icon_call_on_hold.png");
                        case Line.LineStates.Seizure:
                            return Resources.GetImage("05_icon_call_busy_multiline.png");
                        case Line.LineStates.CallHasHeld:
                            return Resources.GetImage("05_icon_call_has_held.png");
                        default:
                            return Resources.GetImage("05_icon_call_hung_up.png");
                    }
            }
        }

        /// <summary>
        /// Cycles the frame 0, 1, 2, 3, 0: from 3, 3 + 1 = 4 and 4 % 4 = 0. At a 300 ms interval
        /// one full cycle takes 1.2 s. A Forms timer ticks on the UI thread, so the image is set
        /// directly.
        /// </summary>
        private void ringerFlashTimer_Tick(object sender, EventArgs e)
        {
            ringerFlashState++;
            ringerFlashState %= 4;
            pictureBoxLineState.Image = GetImageForLineState();
        }

        /// <summary>
        /// Toggles only the ForIncomingConnection flag and leaves the others as they are; the icons
        /// update in line_ModeChanged, not here.
        /// </summary>
        private void menuItemModePreferredIncoming_Click(object sender, EventArgs e)
        {
            if (m_line == null)
            {
                return;
            }

            if ((m_line.Mode & Line.Modes.ForIncomingConnection) == Line.Modes.ForIncomingConnection)
            {
                m_line.Mode &= ~Line.Modes.ForIncomingConnection;
            }
            else
            {
                m_line.Mode |= Line.Modes.ForIncomingConnection;
            }
        }

        /// <summary>
        /// Toggles only the ForOutgoingConnection flag.
        /// </summary>
        private void menuItemModePreferredOutgoing_Click(object sender, EventArgs e)
        {
            if (m_line == null)
            {
                return;
            }

            if ((m_line.Mode & Line.Modes.ForOutgoingConnection) == Line.Modes.ForOutgoingConnection)
            {
                m_line.Mode &= ~Line.Modes.ForOutgoingConnection;
            }
            else
            {
                m_line.Mode |= Line.Modes.ForOutgoingConnection;
            }
        }

        /// <summary>
        /// Sets RingerOn and clears RingerDelayed as two separate assignments to Mode. Example:
        /// Mode RingerDelayed becomes RingerOn.
        /// </summary>
        private void menuItemModeRingerOn_Click(object sender, EventArgs e)
        {
            if (m_line == null)
            {
                return;
            }

            m_line.Mode |= Line.Modes.RingerOn;

            m_line.Mode &= ~Line.Modes.RingerDelayed;
        }

        /// <summary>
        /// Clears both ringer flags; "off" is simply the absence of both.
        /// </summary>
        private void menuItemModeRingerOff_Click(object sender, EventArgs e)
        {
            if (m_line == null)
            {
                return;
            }

            m_line.Mode &= ~Line.Modes.RingerOn;

            m_line.Mode &= ~Line.Modes.RingerDelayed;
        }

        /// <summary>
        /// Clears RingerOn and sets RingerDelayed, so the menu never leaves both flags set.
        /// </summary>
        private void menuItemModeRingerDelayed_Click(object sender, EventArgs e)
        {
            if (m_line == null)
            {
                return;
            }

            m_line.Mode &= ~Line.Modes.RingerOn;

            m_line.Mode |= Line.Modes.RingerDelayed;
        }

        /// <summary>
        /// Accepts only text payloads and shows Copy only if the decoded data has at least one
        /// address that can be connected for audio. The helper built here is kept in m_helper so
        /// that DragDrop reuses it.
        /// </summary>
        private void LineControl_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;

            if (!e.Data.GetDataPresent(DataFormats.Text))
            {
                return;
            }

            string sData = e.Data.GetData(typeof(string)) as string;

            Interoperation.Decoder decoder = new Interoperation.Decoder(sData);

            m_helper = new Interoperation.Helper(decoder);

            if (m_helper.GetConnectableCommAddrs(MediaTypes.Audio, null).Length > 0)
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Connects the addresses from the helper of the preceding DragEnter to this line's Id,
        /// with this control as the owner.
        /// </summary>
        private void LineControl_DragDrop(object sender, DragEventArgs e)
        {
            m_helper.SelectCommAddrAndConnectTo(this, MediaTypes.Audio, null, m_line.Id);
        }

        /// <summary>
        /// BeginInvoke needs a window handle, so events that arrive before the handle exists are
        /// dropped. The new connection's handlers are attached on the UI thread after the labels
        /// have been refreshed.
        /// </summary>
        private void ConnectionManager_ConnectionAdded(object sender, ConnectionEventArgs e)
        {
            if (!Created)
            {
                return;
            }

            BeginInvoke(new System.Threading.ThreadStart(() =>
            {
                UpdateLabels();

                e.Connection.RemoteEndPointChanged += Connection_RemoteEndPointChanged;
                e.Connection.StateChanged += Connection_StateChanged;

            }));
        }

        /// <summary>
        /// Detaches the removed connection's handlers before recomputing the labels without it.
        /// </summary>
        private void ConnectionManager_ConnectionRemoved(object sender, ConnectionEventArgs e)
        {
            if (!Created)
            {
                return;
            }

            BeginInvoke(new System.Threading.ThreadStart(() =>
            {
                UnregisterConnectionEvents(e.Connection);
                UpdateLabels();
            }));
        }

        /// <summary>
        /// Mirrors the two subscriptions made in ConnectionManager_ConnectionAdded; Dispose and
        /// ConnectionManager_ConnectionRemoved both rely on it.
        /// </summary>
        private void UnregisterConnectionEvents(Base.Connection c)
        {
            c.RemoteEndPointChanged -= Connection_RemoteEndPointChanged;
            c.StateChanged -= Connection_StateChanged;
        }

        /// <summary>
        /// Any connection state change may change which connection UpdateLabels picks, so the
        /// labels are recomputed on the UI thread.
        /// </summary>
        private void Connection_StateChanged(object sender, EventArgs e)
        {
            if (!Created)
            {
                return;
            }

            BeginInvoke(new System.Threading.ThreadStart(() =>
            {
                UpdateLabels();
            }));
        }

        /// <summary>
        /// A new remote end point changes the connection label text, so the labels are refreshed
        /// the same way.
        /// </summary>
        private void Connection_RemoteEndPointChanged(object sender, EventArgs e)
        {
            if (!Created)
            {
                return;
            }

            BeginInvoke(new System.Threading.ThreadStart(() =>
            {
                UpdateLabels();
            }));
        }

        /// <summary>
        /// isten through active connections, and update dispalytext if connection state changes (to connecting, connected, holding..)
        /// </summary>
        private void UpdateLabels()
        {
            // Picks the connection with the highest State enum value. On a tie the earlier one is
            // kept, except in Dialing, where a later AudioConnection whose AudioState is Idle
            // replaces it. Example: for [Dialing A with active audio, Dialing B with idle audio],
            // B is chosen.
            Base.Connection c = null;

            foreach (var entry in m_line.Connections.Items)
            {
                if (c == null)
                {
                    c = entry;
                }
                else if (entry.State > c.State)
                {
                    c = entry;
                }
                else if (entry.State == c.State)
                {
                    switch (entry.State)
                    {
                        case Base.ConnectionState.Dialing:
                            if (entry is Audio.AudioConnection)
                            {
                                if (((Audio.AudioConnection)entry).AudioState == Audio.AudioConnection.AudioConnectionState.Idle)
                                {
                                    c = entry;
                                }
                            }
                            break;

                        default:
                            break;
                    }
                }
            }

            if (c != null)
            {
                // Shows the remote's Uri.Local, followed by four spaces and Uri.Text when Text is
                // non-empty and differs from Local; for example "200" and "Reception" give "200
                // Reception". labelLine is left unchanged in this case.
                if (c.Remote != null)
                {
                    var text = c.Remote.Uri.Local;

                    if (!string.IsNullOrEmpty(c.Remote.Uri.Text) && c.Remote.Uri.Text != c.Remote.Uri.Local)
                    {
                        text += "    " + c.Remote.Uri.Text;
                    }

                    labelConnection.Text = text;
                }
                else
                {
                    labelConnection.Text = l_sConnectionDisplayTextUnknown;
                }
            }
            else
            {
                // With no connection, Normal mode clears the connection label and puts the line
                // text in labelLine. Small mode shows the line text in the connection label,
                // because labelLine is hidden there. Any other mode changes no label.
                switch (m_eDisplayMode)
                {
                    case LineDisplayMode.Normal:
                        labelConnection.Text = "";
                        labelLine.Text = m_line.Text;
                        break;

                    case LineDisplayMode.Small:
                        labelConnection.Text = m_line.Text;
                        labelLine.Text = m_line.Text;
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Write-only property; assigning the current value does nothing. Normal uses a 30-pixel
        /// state icon and height 61; Small hides labelLine, shrinks the icon to 15 pixels and the
        /// control to height 45. Afterwards the labels are recomputed for the new mode.
        /// </summary>
        public LineDisplayMode DisplayMode
        {
            set
            {
                if (m_eDisplayMode == value)
                {
                    return;
                }

                m_eDisplayMode = value;

                switch (m_eDisplayMode)
                {
                    case LineDisplayMode.Normal:

                        labelLine.Visible = true;
                        pictureBoxLineState.Size = new Size(30, 30);
                        Height = 61;

                        break;

                    case LineDisplayMode.Small:

                        labelLine.Visible = false;
                        pictureBoxLineState.Size = new Size(15, 15);
                        Height = 45;

                        break;
                }

                UpdateLabels();
            }
        }

        /// <summary>
        /// m_line.Invoke() is the line's own method, not Control.Invoke, and it runs for a
        /// double-click on the control or on any child wired to this handler.
        /// </summary>
        private void LineControl_DoubleClick(object sender, EventArgs e)
        {
            if (m_line == null)
            {
                return;
            }

            m_line.Invoke();
        }

        #endregion Methods

        #region Fields

        private System.ComponentModel.IContainer components;

        private LabelEx labelLine;
        private LabelEx labelConnection;
        private Siemens.OptiClient.Forms.Tooltip toolTip;

        private Siemens.OptiClient.Forms.Picturebox pictureBoxLineModePreferredOutgoing;
        private Siemens.OptiClient.Forms.Picturebox pictureBoxLineModePreferredIncoming;
        private Siemens.OptiClient.Forms.Picturebox pictureBoxLineState;
        /// <summary>
        /// Null after Dispose; most handlers check this before using the line.
        /// </summary>
        private Line m_line = null;
        /// <summary>
        /// Client position of the last left press, relative to whichever child received it, and the
        /// starting point for drag detection.
        /// </summary>
        private Point m_MouseLeftDownPos = Point.Empty;
        /// <summary>
        /// Read once when the control is constructed, so later changes to the system drag size are
        /// not picked up.
        /// </summary>
        private Size m_DragSize = SystemInformation.DragSize;
        /// <summary>
        /// Current bell animation frame, 0 to 3, reset by line_LineStateChanged and advanced by
        /// ringerFlashTimer_Tick.
        /// </summary>
        private int ringerFlashState;
        /// <summary>
        /// Changed only through the DisplayMode setter; read by UpdateLabels.
        /// </summary>
        private LineDisplayMode m_eDisplayMode;
        private Siemens.OptiClient.Forms.Picturebox pictureBoxLineModePrimary;
        private Siemens.OptiClient.Forms.Picturebox pictureBoxLineModeRingerDelayed;
        private Siemens.OptiClient.Forms.Picturebox pictureBoxLineModeRingerOff;
        private Siemens.OptiClient.Forms.Picturebox pictureBoxLineModeRingerOn;
        private Siemens.OptiClient.Forms.Picturebox pictureBoxLineModeSecondary;
        /// <summary>
        /// Runs only while the line is Alerting; its 300 ms interval sets the animation speed.
        /// </summary>
        private Timer ringerFlashTimer;

        /// <summary>
        /// form has focus
        /// </summary>
        public bool formHasFocus = false;

        private Siemens.OptiClient.Forms.Picturebox pictureBoxLineModePrivate;
        private Siemens.OptiClient.Forms.Picturebox pictureBoxLineModeShared;

        /// <summary>
        /// Supplies the state icon theme and raises LineStateIconThemeChanged; Dispose detaches
        /// this control from it.
        /// </summary>
        private LinesBoxcontrolParams m_param;

        /// <summary>
        /// for drag&drop
        /// </summary>
        private Interoperation.Helper m_helper;

        #endregion Fields
    }
}
