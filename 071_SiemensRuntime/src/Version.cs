/*
 * Turns the running runtime version into a readable .NET 2.0 service pack label by comparing the
 * revision of build 2.0.50727 against fixed thresholds; any other runtime gives an empty string.
 */
using System;

namespace Siemens.Runtime
{
    public class Version
    {
        public Version()
        {
        }

        /// <summary>
        /// Inspects the system in and resturns the .NET installed 
        /// patch level.
        /// </summary>
        /// <returns>string containing .NET version and patch level</returns>
        public static string GetDotNetVersionString()
        {
            System.Version ver = System.Environment.Version;
            // Only the 2.0.50727 runtime is classified; for example, version 4.0.30319 skips this
            // block.
            if (ver.Major == 2 && ver.Minor == 0 && ver.Build == 50727)
            {
                // The checks ascend, so each "<" test catches revisions between the previous exact
                // match and the next one; for example, revision 2000 returns "> 2.0 SP1 (Server
                // 2008 and Vista SP1)".
                if (ver.Revision < 1433)
                    return "< 2.0 SP1";
                if (ver.Revision == 1433)
                    return "2.0 SP1";
                if (ver.Revision == 1434)
                    return "2.0 SP1 (Server 2008 and Vista SP1)";
                if (ver.Revision < 3053)
                    return "> 2.0 SP1 (Server 2008 and Vista SP1)";
                if (ver.Revision == 3053)
                    return "2.0 SP2";
                if (ver.Revision < 3082)
                    return "> 2.0 SP2";
                if (ver.Revision == 3082)
                    return "2.0 SP2 (installed with 3.5 SP1)";
                if (ver.Revision < 4918)
                    return "> 2.0 SP2 (installed with 3.5 SP1)";
                if (ver.Revision == 4918)
                    return "2.0 SP2 (installed with Windows 7 RC)";

            }
            // 2.0.50727 revisions above 4918 match no branch and also end up here.
            return "";
        }
    }
}
