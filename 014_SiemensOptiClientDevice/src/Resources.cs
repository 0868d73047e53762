using System.Drawing;
using System.Reflection;

namespace Siemens.OptiClient.Device
{
	/// <summary>
	/// Images embedded in this assembly, found by their file name.
	/// </summary>
	public class Resources
	{
		public static Image GetImage(string fileName)
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			foreach (string name in assembly.GetManifestResourceNames())
			{
				if (name.ToUpper().EndsWith("." + fileName.ToUpper()))
				{
					try
					{
						return Image.FromStream(assembly.GetManifestResourceStream(name));
					}
					catch
					{
						return null;
					}
				}
			}
			return null;
		}
	}
}
