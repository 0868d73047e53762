namespace Siemens.OptiClient.Plugins
{
	/// <summary>
	/// This delegate is called after the dialog is initialized,
	/// but before it will be shown.
	/// </summary>
	public delegate void BeforeMsgBoxDelegate();

	/// <summary>
	/// The return values of the update check.
	/// </summary>
	public enum CheckResults
	{
		/// <summary>
		/// Negative values mean that no update is performed. Positive values mean that the update
		/// or setup should be started.
		/// </summary>
		PreventPermanent	= -3,
		PreventNow			= -2,
		NothingToDo			= -1,
		Unknwon				=  0,
		StartUpdate			=  1,
		StartSetup			=  2
	}
}
