namespace Siemens.OptiClient.Plugins.Controls
{
  using System;
  using System.Drawing;
  using Siemens.OptiClient.Common.Commands;
  using Siemens.OptiClient.Forms;

  /// <summary>
  /// A bar button for a command: its checked and enabled state and tool tip follow the command, it
  /// shows while the command is available, and a click invokes the command.
  /// </summary>
  public class BarControlCommandButton : Button
  {
    private Command m_command;

    public BarControlCommandButton(Command command, Image image)
    {
      m_command = command;
      BackgroundType = ButtonBackgroundTypes.Transparent_Image;
      BackImage = image;
      Size = new Size(26, 26);
      TabStop = false;
      m_command.CheckedChanged += new EventHandler(Command_Changed);
      m_command.EnabledChanged += new EventHandler(Command_Changed);
      m_command.AvailableChanged += new EventHandler(Command_Changed);
      m_command.TooltipTextChanged += new EventHandler(Command_Changed);
      Command_Changed(this, EventArgs.Empty);
    }

    public Command Command
    {
      get { return m_command; }
    }

    protected override void OnClick(EventArgs e)
    {
      base.OnClick(e);
      if (m_command.Enabled)
      {
        m_command.Invoke();
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        m_command.CheckedChanged -= new EventHandler(Command_Changed);
        m_command.EnabledChanged -= new EventHandler(Command_Changed);
        m_command.AvailableChanged -= new EventHandler(Command_Changed);
        m_command.TooltipTextChanged -= new EventHandler(Command_Changed);
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The command may change on another thread; the button follows on its own.
    /// </summary>
    private void Command_Changed(object sender, EventArgs e)
    {
      if (InvokeRequired)
      {
        BeginInvoke(new EventHandler(Command_Changed), sender, e);
        return;
      }
      Checked = m_command.Checked;
      Enabled = m_command.Enabled;
      Visible = m_command.Available;
      ToolTipText = m_command.TooltipText;
    }
  }
}
