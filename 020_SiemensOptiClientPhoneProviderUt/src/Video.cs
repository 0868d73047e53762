using System;
using System.Collections.Generic;
using System.IO;

namespace Siemens.OptiClient.PhoneProviderUtils
{
    /// <summary>
    /// The cameras of the machine, by the names their drivers give them (video4linux).
    /// </summary>
    public class Video
    {
        private const string DEVICES_PATH = "/sys/class/video4linux";

        private Video()
        {
        }

        /// <summary>
        /// Names of the cameras present; empty when there are none.
        /// </summary>
        public static string[] GetDevices()
        {
            List<string> listDevices = new List<string>();
            if (Directory.Exists(DEVICES_PATH))
            {
                string[] arrDevices = Directory.GetDirectories(DEVICES_PATH);
                Array.Sort(arrDevices);
                foreach (string sDevice in arrDevices)
                {
                    string sNameFile = Path.Combine(sDevice, "name");
                    if (File.Exists(sNameFile))
                    {
                        string sName = File.ReadAllText(sNameFile).Trim();
                        if (sName != "" && !listDevices.Contains(sName))
                        {
                            listDevices.Add(sName);
                        }
                    }
                }
            }
            return listDevices.ToArray();
        }

        /// <summary>
        /// True when a camera of that name is present.
        /// </summary>
        public static bool IsDeviceAvailable(string sName)
        {
            return !string.IsNullOrEmpty(sName) && Array.IndexOf(GetDevices(), sName) >= 0;
        }
    }
}
