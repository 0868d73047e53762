using System;

namespace Siemens.OptiClient.SettingsFoldersTool
{
	/// <summary>
	/// Entry point of the settings-folders tool.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			SettingsFoldersTool.Main.Start();
		}
	}
}
