using System;
using System.Windows.Forms;

namespace Siemens.OptiClient.Forms
{
	/// <summary>
	/// Shows the wait cursor, on the given control or for the application, until disposed:
	/// using (new WaitCursor()) { ... }
	/// </summary>
	public class WaitCursor : IDisposable
	{
		private Control m_control;
		private Cursor m_cursorBefore;

		public WaitCursor() : this(null)
		{
		}

		public WaitCursor(Control control)
		{
			m_control = control;
			if (m_control != null)
			{
				m_cursorBefore = m_control.Cursor;
				m_control.Cursor = Cursors.WaitCursor;
			}
			else
			{
				m_cursorBefore = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
			}
		}

		/// <summary>
		/// Puts the cursor shown before back.
		/// </summary>
		public void Dispose()
		{
			if (m_control != null)
			{
				if (!m_control.IsDisposed)
					m_control.Cursor = m_cursorBefore;
			}
			else
			{
				Cursor.Current = m_cursorBefore;
			}
		}
	}
}
