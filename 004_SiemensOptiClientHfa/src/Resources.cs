/*
 * Decodes the first embedded resource whose name contains the given file name, ignoring case,
 * returning null when nothing matches or decoding fails.
 */
using System;
using System.Drawing;
using System.Reflection;

namespace Siemens.OptiClient.Hfa
{
	public class Resources
	{
		#region public methods
		public static Image GetImage(string fileName)
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			string [] names = assembly.GetManifestResourceNames();
			for (int i = 0; i < names.Length; ++i)
			{
				// The match must start after index zero, so a resource name that begins with
				// fileName is skipped.
				if(names[i].ToUpper().IndexOf(fileName.ToUpper()) > 0)
				{
					try
					{
						return Image.FromStream(assembly.GetManifestResourceStream(names[i]));
					}
					catch
					{
						return null;
					}
				}
			}
			return null;
		}
		#endregion
	}
}
