namespace Siemens.OptiClient.WorkgroupUtils.Toolbar
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Siemens.OptiClient.Common.Commands;
    using Siemens.OptiClient.Forms;
    using Siemens.OptiClient.WorkgroupUtils.DatagridView;


    /// <summary>
    /// A common Button with a <see cref="Command"/>
    /// </summary>
    class CommandButton : Siemens.OptiClient.Forms.Button
    {
        #region private fields

        private Command m_command = null;

        #endregion

        #region public methods

        /// <summary>
        /// Constructs a new CommandButton.
        /// </summary>
        public CommandButton()
        {
            InitializeComponent();
        }


        /// <summary>
        /// The button gets initialized.
        /// </summary>
        private void InitializeComponent()
        {
            this.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Dock = System.Windows.Forms.DockStyle.Left;
            this.DragSize = new System.Drawing.Size(4, 4);
            this.Location = new System.Drawing.Point(2, 2);
            this.Size = new System.Drawing.Size(24, 24);
            this.MinimumSize = new System.Drawing.Size(24, 24);
        }

        /// <summary>
        /// OnCommandChanged will set properties of the button
        /// to reflect the <see cref="Command"/>.
        /// </summary>
        private void OnCommandChanged()
        {
            // Commands without a manager id fall back to the "Workgroup.Conference" image
            // namespace, e.g. id "Dial" loads "Workgroup.Conference.Dial".
            string managerId = string.IsNullOrEmpty(this.Command.ManagerId) ?
                "Workgroup.Conference" : Command.ManagerId;

            // Get the image for the command
            BackImage = ImageResources.GetImage(managerId + "." + this.Command.Id);

            Name = this.Command.Id;
            ToolTipText = this.Command.TooltipText;
            Enabled = this.Command.Available;

            // The button width follows the image so differently sized icons are not clipped or
            // padded; without an image the 24 pixel size stays.
            if (BackImage != null)
            {
                Width = BackImage.Width;
            }
        }

        /// <summary>
        /// Register event into a <see cref="Command"/>
        /// </summary>
        /// <param name="command"></param>
        private void RegisterCommandEvents(Command command)
        {
            command.AvailableChanged += new EventHandler(Command_Changed);
            command.CheckedChanged += new EventHandler(Command_Changed);
            command.EnabledChanged += new EventHandler(Command_Changed);
            command.StateChanged += new EventHandler(Command_Changed);
            command.TextChanged += new EventHandler(Command_Changed);
            command.TooltipTextChanged += new EventHandler(Command_Changed);
        }

        /// <summary>
        /// Unregister event into a <see cref="Command"/>
        /// </summary>
        private void UnregisterCommandEvents(Command command)
        {
            command.AvailableChanged -= new EventHandler(Command_Changed);
            command.CheckedChanged -= new EventHandler(Command_Changed);
            command.EnabledChanged -= new EventHandler(Command_Changed);
            command.StateChanged -= new EventHandler(Command_Changed);
            command.TextChanged -= new EventHandler(Command_Changed);
            command.TooltipTextChanged -= new EventHandler(Command_Changed);
        }

        /// <summary>
        /// <see cref="Command"/> Event Handler when <see cref="Command"/> is changed
        /// </summary>
        private void Command_Changed(object sender, EventArgs e)
        {
            // Every command change re-applies all button properties, so one handler serves all six
            // events.
            this.OnCommandChanged();
        }

        #endregion

        #region public properties
        /// <summary>
        /// Gets sets the <see cref="Command"/> for this <see cref="CommandButton"/>
        /// </summary>
        public Command Command
        {
            set
            {
                // Assigning the same command again does nothing, which avoids subscribing its
                // handlers twice.
                if (m_command != value)
                {
                    // unregister old command events
                    if (m_command != null)
                    {
                        this.UnregisterCommandEvents(m_command);
                    }

                    m_command = value;
                    // Setting the property to null throws here, since OnCommandChanged and the
                    // registration both dereference the command.
                    this.OnCommandChanged();

                    // register new command events
                    this.RegisterCommandEvents(m_command);
                }
            }
            get
            {
                return m_command;
            }
        }

        #endregion
    }
}
