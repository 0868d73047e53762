/*
 * Shows a row of buttons for the ids in DisplayedCommands, looked up in the CommandManager, and
 * raises CommandClick with the clicked button's command. Setting the manager hooks the text,
 * enabled and availability events of the commands it holds at that moment. Any such event, or a
 * change to a layout property, calls Rebuild, which discards all buttons and creates them again.
 * Commands that are unknown, unavailable or, with HideDisabledCommands, disabled get no button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Siemens.OptiClient.Common.Commands;
using UserControl = System.Windows.Forms.UserControl;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// A row of buttons, one for each displayed command of a command manager, in the order
    /// given; a click raises CommandClick with the command, which the handler invokes. The
    /// buttons follow the commands' text, availability and enabled state.
    /// </summary>
    public class CommandPanel : UserControl
    {
        private CommandManager m_commandManager;
        /// <summary>
        /// Never null, because the setter turns null into an empty array, so Rebuild loops over it
        /// without a check.
        /// </summary>
        private string[] m_displayedCommands = new string[0];
        private Size m_buttonSize = new Size(31, 31);
        private ImageLayout m_buttonImageLayout = ImageLayout.None;
        private bool m_hideDisabledCommands;
        private string m_imagePrefix;
        /// <summary>
        /// Left justification is the default and wins over RightJustified: buttons start at the
        /// right only when RightJustified is true and LeftJustified is false.
        /// </summary>
        private bool m_leftJustified = true;
        private bool m_rightJustified;

        public event EventHandler<CommandEventArgs> CommandClick;

        public Size ButtonSize
        {
            get { return m_buttonSize; }
            set { m_buttonSize = value; Rebuild(); }
        }

        public ImageLayout ButtonImageLayout
        {
            get { return m_buttonImageLayout; }
            set { m_buttonImageLayout = value; Rebuild(); }
        }

        public bool HideDisabledCommands
        {
            get { return m_hideDisabledCommands; }
            set { m_hideDisabledCommands = value; Rebuild(); }
        }

        /// <summary>
        /// The prefix of the images of the command buttons; null shows the commands' text.
        /// </summary>
        public string ImagePrefix
        {
            get { return m_imagePrefix; }
            set { m_imagePrefix = value; }
        }

        public bool LeftJustified
        {
            get { return m_leftJustified; }
            set { m_leftJustified = value; Rebuild(); }
        }

        public bool RightJustified
        {
            get { return m_rightJustified; }
            set { m_rightJustified = value; Rebuild(); }
        }

        /// <summary>
        /// The ids of the commands shown, in button order.
        /// </summary>
        public string[] DisplayedCommands
        {
            get { return m_displayedCommands; }
            set { m_displayedCommands = value ?? new string[0]; Rebuild(); }
        }

        public CommandManager CommandManager
        {
            get { return m_commandManager; }
            set
            {
                // The old manager's commands are unhooked first so that they no longer rebuild
                // this panel; only the commands in Items at this moment are hooked.
                if (m_commandManager != null)
                {
                    foreach (Command command in m_commandManager.Items)
                        Unhook(command);
                }
                m_commandManager = value;
                if (m_commandManager != null)
                {
                    foreach (Command command in m_commandManager.Items)
                        Hook(command);
                }
                Rebuild();
            }
        }

        private void Hook(Command command)
        {
            command.TextChanged += new EventHandler(Command_Changed);
            command.EnabledChanged += new EventHandler(Command_Changed);
            command.AvailableChanged += new EventHandler(Command_Changed);
        }

        private void Unhook(Command command)
        {
            // Removing a newly created delegate undoes Hook, because delegates compare equal by
            // target and method.
            command.TextChanged -= new EventHandler(Command_Changed);
            command.EnabledChanged -= new EventHandler(Command_Changed);
            command.AvailableChanged -= new EventHandler(Command_Changed);
        }

        private void Command_Changed(object sender, EventArgs e)
        {
            // Command events may arrive on another thread, so BeginInvoke queues Rebuild on the
            // control's thread without waiting for it.
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(Rebuild));
            else
                Rebuild();
        }

        /// <summary>
        /// Lays the buttons out again from the displayed commands.
        /// </summary>
        private void Rebuild()
        {
            // Every rebuild starts from an empty panel, and with no manager the panel stays empty.
            foreach (Control control in Controls)
                control.Dispose();
            Controls.Clear();
            if (m_commandManager == null)
                return;

            int x = 0;
            System.Collections.Generic.List<System.Windows.Forms.Button> buttons = new System.Collections.Generic.List<System.Windows.Forms.Button>();
            foreach (string id in m_displayedCommands)
            {
                Command command = m_commandManager.GetCommand(id);
                if (command == null || !command.Available || (m_hideDisabledCommands && !command.Enabled))
                    continue;
                System.Windows.Forms.Button button = new System.Windows.Forms.Button();
                button.Size = m_buttonSize;
                button.BackgroundImageLayout = m_buttonImageLayout;
                button.Text = command.Text;
                button.Enabled = command.Enabled;
                // With AutoSize a button can grow past ButtonSize to fit its text, so the layout
                // below uses PreferredSize and not Size.
                button.AutoSize = true;
                button.Tag = command;
                button.Click += new EventHandler(Button_Click);
                buttons.Add(button);
            }
            // Total width, with a 2-pixel gap after each button, is used only for right
            // justification. Preferred widths 40, 50 and 60 give 42+52+62 = 156, so in a 200-pixel
            // panel the buttons start at x = 44, 86 and 138. A panel narrower than the total
            // starts them at 0.
            int width = 0;
            foreach (System.Windows.Forms.Button button in buttons)
                width += button.PreferredSize.Width + 2;
            if (m_rightJustified && !m_leftJustified)
                x = Math.Max(0, Width - width);
            foreach (System.Windows.Forms.Button button in buttons)
            {
                button.Location = new Point(x, 0);
                x += button.PreferredSize.Width + 2;
                Controls.Add(button);
            }
        }

        private void Button_Click(object sender, EventArgs e)
        {
            // Tag holds the command set in Rebuild, so the handler receives the Command and not
            // the button.
            Command command = (Command)((Control)sender).Tag;
            if (CommandClick != null)
                CommandClick(this, new CommandEventArgs(command));
        }
    }
}
