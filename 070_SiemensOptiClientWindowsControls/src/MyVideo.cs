/*
 * Provides a self-view entry made of a button and an icon. Both the button and the icon share the
 * same click, hover and leave handlers. A click sends the action code given to the constructor as
 * the digit of the selected connection's Dtmf command and then raises MouseClickEvent. Leaving
 * either child raises MouseOutOfMenuDialogEvent so that a containing menu can start its own
 * closing logic.
 */
using Siemens.Diagnostics;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.PhoneControls;
using Siemens.OptiClient.Windows.Properties;
using Siemens.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UserControl = Siemens.Windows.Forms.UserControl;
using Utils = Siemens.OptiClient.PhoneControls.Utils;

namespace Siemens.OptiClient.Windows.Controls.BarControl
{
    public class MyVideo : UserControl
    {
        private Siemens.Windows.Forms.NewButton labelToggleSelfView;
        private Siemens.OptiClient.Forms.Picturebox pictureboxSelfView;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// DTMF code sent on click; it is sent unchanged, with no sentinel or fallback handling.
        /// </summary>
        private string m_ActionCode = "";
        public MyVideo(string l_sSelfViewText, string codeSelfView)
        {
            InitializeComponent();
            labelToggleSelfView.Text = l_sSelfViewText;
            m_ActionCode = codeSelfView;
            Utils.getInstance().EnableAccessibility(this);
        }
        /// <summary>
        /// Sends m_ActionCode only when a connection is selected and has a Dtmf command with a
        /// digit parameter ("Digit" first, then "Dtmf.Digit").
        /// </summary>
        private void labelToggleSelfView_Click(object sender, EventArgs e)
        {
            CommandParam param = new CommandParam("Digit", "Dtmf");           
            CommandParam[] parameters = new CommandParam[] { param };
            // Template command used only for its Id in GetFocusedConnection; the connection's own
            // Dtmf command replaces it.
            var command = new Command("Dtmf", (int)CallCommandType.Out, "Dtmf", "Dtmf", parameters);
            AudioConnection audioConnection = GetFocusedConnection(command);
            if (audioConnection != null)
            {
                command = audioConnection.CommandManager.GetCommand("Dtmf");
                if (command != null)
                {
                    param = command.GetParam("Digit");
                    if (param == null)
                    {
                        param = command.GetParam("Dtmf.Digit");
                    }
                    if (param == null)
                    {
                        Failure.DoFailure("No Param found", "InvokeNumpad - Dtmf");
                        // This return also skips raising MouseClickEvent, so listeners are not
                        // told about the click in this case.
                        return;
                    }
                    param.Value = m_ActionCode;
                    command.Invoke();
                }
            }
            // Raised even when no connection or command was found and nothing was sent.
            OnMouseClickEvent(e);
        }
      

        public event EventHandler MouseOutOfMenuDialogEvent; // Redefining the EventHandler so that it uses the Base class rather than the Derived class
        protected virtual void OnMouseOutOfMenuDialogEvent(EventArgs e)
        {
            if (MouseOutOfMenuDialogEvent != null)
            {
                MouseOutOfMenuDialogEvent(this, e);
            }
        }

        public event EventHandler MouseClickEvent; // Redefining the EventHandler so that it uses the Base class rather than the Derived class
        protected virtual void OnMouseClickEvent(EventArgs e)
        {
            if (MouseClickEvent != null)
            {
                MouseClickEvent(this, e);
            }
        }

        /// <summary>
        /// Same rule as in the options menu: if any audio connection offers TeamPickUp, it returns
        /// the last connection without it; otherwise it returns the focused connection only if it
        /// has a command with the template's Id.
        /// </summary>
        private AudioConnection GetFocusedConnection(Siemens.OptiClient.Common.Commands.Command command)
        {
            AudioConnection focusedConnection = 
                AudioConnectionManager.GetFocusedConnection();

            if (focusedConnection == null)
            {
                return null;
            }

            bool conferenceInProgress = false;
            AudioConnection realConnection = null;

            foreach( Connection connection in ConnectionManager.Connections )
            {
                AudioConnection call = connection as AudioConnection;
                if( call != null && call.CommandManager.ContainsKey( "TeamPickUp" ) )
                {
                    conferenceInProgress = true;
                }
                else if (call != null)
                {
                    realConnection = call;
                }
            }

            if( conferenceInProgress )
            {
                return realConnection;
            }

            Command currentCommand =  focusedConnection.CommandManager.GetCommand(command.Id);
            if (currentCommand != null && command != null && 
                currentCommand.Id == command.Id )
            {
                return focusedConnection;
            }
            else
            {
                return null;
            }
        }

        private void labelToggleSelfView_MouseHover(object sender, EventArgs e)
        {
            BackColor = Color.Gainsboro;
        }

        /// <summary>
        /// Resets the hover color and lets the containing menu know that the pointer left this
        /// entry.
        /// </summary>
        private void labelToggleSelfView_MouseLeave(object sender, EventArgs e)
        {
            BackColor = Color.White;
            OnMouseOutOfMenuDialogEvent(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The picture box and the button are wired to the same click, leave and hover handlers, so
        /// the icon behaves like part of the button.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelToggleSelfView = new Siemens.Windows.Forms.NewButton();
            this.pictureboxSelfView = new Siemens.OptiClient.Forms.Picturebox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSelfView)).BeginInit();
            this.SuspendLayout();
            // 
            // labelToggleSelfView
            // 
            this.labelToggleSelfView.AutoSize = true;
            this.labelToggleSelfView.BackColor = System.Drawing.Color.Transparent;
            this.labelToggleSelfView.DisableAccessibility = false;
            this.labelToggleSelfView.FlatAppearance.BorderSize = 0;
            this.labelToggleSelfView.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.labelToggleSelfView.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.labelToggleSelfView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelToggleSelfView.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelToggleSelfView.Location = new System.Drawing.Point(20, 0);
            this.labelToggleSelfView.MinimumSize = new System.Drawing.Size(147, 29);
            this.labelToggleSelfView.Name = "labelToggleSelfView";
            this.labelToggleSelfView.OriginalImage = null;
            this.labelToggleSelfView.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.labelToggleSelfView.Size = new System.Drawing.Size(147, 29);
            this.labelToggleSelfView.TabIndex = 0;
            this.labelToggleSelfView.Text = "Self View";
            this.labelToggleSelfView.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelToggleSelfView.UseVisualStyleBackColor = false;
            this.labelToggleSelfView.Click += new System.EventHandler(this.labelToggleSelfView_Click);
            this.labelToggleSelfView.MouseLeave += new System.EventHandler(this.labelToggleSelfView_MouseLeave);
            this.labelToggleSelfView.MouseHover += new System.EventHandler(this.labelToggleSelfView_MouseHover);
            // 
            // pictureboxSelfView
            // 
            this.pictureboxSelfView.Image = Siemens.OptiClient.Windows.Properties.Resources.selfView;
            this.pictureboxSelfView.Location = new System.Drawing.Point(3, 6);
            this.pictureboxSelfView.Name = "pictureboxSelfView";
            this.pictureboxSelfView.Size = new System.Drawing.Size(17, 17);
            this.pictureboxSelfView.TabIndex = 2;
            this.pictureboxSelfView.TabStop = false;
            this.pictureboxSelfView.Click += new System.EventHandler(this.labelToggleSelfView_Click);
            this.pictureboxSelfView.MouseLeave += new System.EventHandler(this.labelToggleSelfView_MouseLeave);
            this.pictureboxSelfView.MouseHover += new System.EventHandler(this.labelToggleSelfView_MouseHover);
            // 
            // MyVideo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pictureboxSelfView);
            this.Controls.Add(this.labelToggleSelfView);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimumSize = new System.Drawing.Size(150, 29);
            this.Name = "MyVideo";
            this.Size = new System.Drawing.Size(170, 32);
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSelfView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
