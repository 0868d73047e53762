using System;
using System.Drawing;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Forms;

namespace Siemens.OptiClient.Plugins.Controls
{
	/// <summary>
	/// A bar button for a command: visible while the command is available, enabled while it is
	/// enabled, showing the checked or unchecked image (when given) after the command's checked
	/// state, and invoking the command when clicked.
	/// </summary>
	public class BarControlCommandButton : Siemens.OptiClient.Forms.Button
	{
		private Command m_command;
		private Image m_image;
		private Image m_imageChecked;
		private Image m_imageUnchecked;

		public BarControlCommandButton(Command command, Image image)
			: this(command, image, null, null)
		{
		}

		public BarControlCommandButton(Command command, Image image, Image imageChecked, Image imageUnchecked)
		{
			m_command = command;
			m_image = image;
			m_imageChecked = imageChecked;
			m_imageUnchecked = imageUnchecked;

			BackgroundType = ButtonBackgroundTypes.Picture;
			Size = new Size(26, 26);
			TabStop = false;

			m_command.AvailableChanged += new EventHandler(Command_Changed);
			m_command.EnabledChanged += new EventHandler(Command_Changed);
			m_command.CheckedChanged += new EventHandler(Command_Changed);
			m_command.TooltipTextChanged += new EventHandler(Command_Changed);
			UpdateFromCommand();
		}

		public Command Command
		{
			get { return m_command; }
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (m_command.Available && m_command.Enabled)
			{
				m_command.Invoke();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_command.AvailableChanged -= new EventHandler(Command_Changed);
				m_command.EnabledChanged -= new EventHandler(Command_Changed);
				m_command.CheckedChanged -= new EventHandler(Command_Changed);
				m_command.TooltipTextChanged -= new EventHandler(Command_Changed);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Commands change their state on any thread; the button follows on its own.
		/// </summary>
		private void Command_Changed(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler(Command_Changed), new object[] { sender, e });
				return;
			}
			UpdateFromCommand();
		}

		private void UpdateFromCommand()
		{
			Visible = m_command.Available;
			Enabled = m_command.Enabled;
			Checked = m_command.Checked;
			Image image = m_command.Checked ? m_imageChecked : m_imageUnchecked;
			BackImage = image != null ? image : m_image;
			ToolTipText = m_command.TooltipText;
		}
	}
}
