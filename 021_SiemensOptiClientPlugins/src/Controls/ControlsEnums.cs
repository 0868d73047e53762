/*
 * Enumerations that describe how plugin controls attach, align, draw borders and title bars, save
 * settings, and which form they target.
 */
namespace Siemens.OptiClient.Plugins.Controls
{
	public enum AttachMode
	{
		Unknown			= 0,
		Free			= 1,
		Bar				= 2,
		CenterScreen	= 3,
		PermanentRight	= 4
	}

	public enum BarAlignment
	{
		Underneath	= 0,
		Overhead	= 1
	}

	public enum BarControlAlignment
	{
		Left	= 0,
		Right	= 1
	}

	public enum FreeControlBorderStyle
	{
		None			= 0,
		FixedWindow		= 1,
		FixedDialog		= 2,
		SizableWindow	= 3,
		SizableDialog	= 4,
		Single			= 5,
		ThreeD			= 6
	}

	/// <summary>
	/// UserRequest and Normal are aliases of ApplicationRuntime, so all three compare equal; only
	/// startup and shutdown are distinct values.
	/// </summary>
	public enum PluginControlReason
	{
		ApplicationStartup	= 0,
		ApplicationShutdown	= 1,
		ApplicationRuntime	= 2,
		UserRequest			= ApplicationRuntime,
		Normal				= ApplicationRuntime
	}

	public enum SaveSettingsType
	{
		Never				= 0,
		OnlyWhenClosingApp	= 1,
		Always				= 2
	}

	public enum TargetForm
	{
		BoxForm				= 0,
		MainForm			= 1,
		MainFormFromBoxForm	= 2
	}

	public enum TitleBarStyle
	{
		Top		= 0,
		Left	= 1,
		None	= 2
	}
}
