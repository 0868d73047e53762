using System;
using System.IO;
using Siemens.OptiClient.Dlc;

/// <summary>
/// Fills a copy of DeploymentStatus.xml (beside the exe) as the DLC's status document of a file
/// deployment, saves it to the given file (default: the temp folder) and prints it.
/// </summary>
static class Program
{
	static int Main(string[] args)
	{
		string sFile = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "DeploymentStatus.xml");
		File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeploymentStatus.xml"), sFile, true);

		StatusDocument status = new StatusDocument(sFile);
		if(!status.IsValid())
		{
			Console.WriteLine("Not a status document: " + sFile);
			return 1;
		}
		status.InitFileDeploymentStatus();
		status.SetDeploymentFileName("ringtone.wav");
		status.SetDeploymentType("ringer-file");
		status.SetDeploymentStatus("deployed");
		status.SetSoftwareVersion("1.0");
		status.Save();

		Console.WriteLine("Saved " + sFile + ": status " + new StatusDocument(sFile).GetDeploymentStatus());
		Console.WriteLine(File.ReadAllText(sFile));
		return 0;
	}
}
