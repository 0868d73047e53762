namespace Siemens.Windows.Forms
{
	/// <summary>
	/// The base of the client's own windows and popups.
	/// </summary>
	public class Form : System.Windows.Forms.Form
	{
	}

	/// <summary>
	/// The base of the client's own user controls.
	/// </summary>
	public class UserControl : System.Windows.Forms.UserControl
	{
	}
}
