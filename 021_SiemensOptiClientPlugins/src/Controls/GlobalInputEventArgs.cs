/*
 * Carries one keyboard input to global input members: either a key code marked as down or up, or a
 * typed character marked as a key press.
 */
using System;
using System.Windows.Forms;

namespace Siemens.OptiClient.Plugins.Controls
{
	public class GlobalInputEventArgs : EventArgs
	{
		public GlobalInputEventArgs(Keys eKey, bool bDown)
		{
			m_eKey = eKey;
			if (bDown)
			{
				m_eMode = InputType.KeyDown;
			}
			else
			{
				m_eMode = InputType.KeyUp;
			}
		}

		/// <summary>
		/// KeyCode stays at Keys.None here, just as the key constructor leaves KeyChar at '\0'.
		/// </summary>
		public GlobalInputEventArgs(char cChar)
		{
			m_eMode = InputType.KeyPress;
			m_cChar = cChar;
		}
		
		public Keys KeyCode
		{
			get
			{
				return m_eKey;
			}
		}
		
		public char KeyChar
		{
			get
			{
				return m_cChar;
			}
		}
		
		public InputType Type
		{
			get
			{
				return m_eMode;
			}
		}
		
		private Keys m_eKey;
		
		private char m_cChar;
		
		private InputType m_eMode;
	}
}
