namespace Siemens.Windows.Forms
{
	/// <summary>
	/// A window docked at an edge of the screen.
	/// </summary>
	public class AppBarForm : Form
	{
		/// <summary>
		/// The screen edges the window docks at.
		/// </summary>
		public enum AppBarEdges
		{
			Left,
			Right
		}
	}
}
