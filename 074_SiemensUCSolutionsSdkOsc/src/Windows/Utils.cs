using System;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using OpenScape.Logger;

namespace Siemens.UCSolutions.Sdk.Osc.Windows {
    /// <summary>
    /// Static helpers for checking or stopping a process in the caller's session and for reading
    /// registry values under a fixed set of roots.
    /// </summary>
    public class Utils {

        /// <summary>
        /// Same as isProcessRunningEx; killprocess decides whether a matching process in this
        /// session is closed or killed before returning true.
        /// </summary>
        public static bool isProcessRunningAndKill(String processName, String user, String domain, bool ignoreUserCheck, bool killprocess)
        {
            return isProcessRunningEx(processName, user, domain, ignoreUserCheck, killprocess);
        }

        public static bool isProcessRunning(String processName, String user, String domain, bool ignoreUserCheck)
        {
            return isProcessRunningEx(processName, user, domain, ignoreUserCheck, false);
        }

        public static bool isProcessRunning(String processName, String user, String domain)
        {
            return isProcessRunningEx(processName, user, domain, false, false);
        }

        /// <summary>
        /// Returns true as soon as one process with the given name runs in the caller's session.
        /// The user and domain are lowered into an owner string, but the shown loop compares only
        /// session IDs, so ignoreUserCheck has no effect here.
        /// </summary>
        public static bool isProcessRunningEx(String processName, String user, String domain, bool ignoreUserCheck, bool killProcess)
        {
            log.debug("Check whether the given process is running: " + processName + " ignoreOwner (" + ignoreUserCheck +")");

            bool isErrorShown = true;

            // Null and empty names get distinct exception types so callers can tell the two cases
            // apart.
            if(String.IsNullOrEmpty(processName)) {
                if(processName == null)
                    throw new ArgumentNullException("Process name must not be null.");
                else
                    throw new ArgumentException("Process name must not be empty.");
            }

            // The last four characters are cut off as the extension, so a name of four characters
            // or fewer would leave nothing to search for. For example, "app.exe" becomes "app".
            if(processName.Length <= 4)
                throw new ArgumentException("Process name must have a file extension.");

            // The current process
            int mySessionId = Process.GetCurrentProcess().SessionId;

            // Remove the file extension (".exe" -> 4 characters)
            processName = processName.Substring(0, processName.Length - 4);

            // Convert process name to lower case
            processName = processName.ToLower();

            log.debug("Searching the process: " + processName + ". Session ID is " + mySessionId);

            // Convert user name to lower case
            user = user.ToLower();
            // user and domain must not be null, because ToLower is called on them without a check.
            domain = domain.ToLower();

            String fillProcessOwner = domain + "\\" + user;

            // Only search for the process with the specified name
            Process[] processesByName = System.Diagnostics.Process.GetProcessesByName(processName);

            log.debug("Number of processes found: " + processesByName.Length);

            // Check all found processes
            foreach(Process currentProcess in processesByName) {
                // Reading SessionId or HasExited can throw for a process that has exited or cannot
                // be accessed. The error is caught so the loop goes on with the next process.
                try {

                    log.debug("Checking process " + currentProcess.Id + " from session ID (" + currentProcess.SessionId + ")");

                    // Check whether the session ID of the process is the current session ID
                    if(currentProcess.SessionId == mySessionId) {
                        log.debug("Process: " + currentProcess.ProcessName + " matches the current session ID: " + mySessionId);

                        // The process is first asked to close its main window and gets five
                        // seconds to exit. Only if it is still running is it killed.
                        if(killProcess == true)
                        {
                            log.debug("Stopping current process: " + currentProcess.ProcessName);
                            //Bug fix 101039
                            currentProcess.CloseMainWindow();
                            // This blocks the calling thread for the full five seconds, even if
                            // the process exits sooner.
                            System.Threading.Thread.Sleep(5000);
                            if (currentProcess.HasExited == false)
                            {
                                log.debug("Killing current process: " + currentProcess.ProcessName);
                                //Bug fix 101039
                                currentProcess.Kill();
                            }
                            
                        }
                        // Returns at the first match in the session, so at most one process is
                        // stopped per call.
                        return true;
                    }
                } 
                catch(Exception e) {
                    // Only the first failure is logged, so the log is not flooded when many
                    // processes fail.
                    if(isErrorShown) {
                        log.debug("Open Token failed for the process: " + currentProcess.ProcessName + " error: " + e.Message);
                        isErrorShown = false;
                    }
                }
            }

            log.debug("The process " + processName + " was not found");

            return false;
        }

        /**
         * This function reads the string at the keyName inside the subKey inside root.
         * @param root the root key
         * @param subKey the sub key
         * @param keyName the key
         * @return the value at the key, null if no value or the given default value.
         */
        public static String readRegistryString(RegistryRoots root, String subKey, String keyName, String defaultValue) {

            // A value of another registry type, such as DWORD, is treated as missing, and
            // defaultValue is returned.
            Object keyValue = readRegistryItem(root, subKey, keyName);
            if(keyValue != null && keyValue is string)
                return (string)keyValue;
            else
                return defaultValue;
        }

        /**
         * This function reads the string at the keyName inside the subKey inside root.
         * @param root the root key
         * @param subKey the sub key
         * @param keyName the key
         * @return the value at the key, null if not value found.
         */
        public static String readRegistry(RegistryRoots root, String subKey, String keyName) {

            Object keyValue = readRegistryItem(root, subKey, keyName);
            if(keyValue != null && keyValue is string)
                return (string)keyValue;
            else
                return null;
        }

        /**
         * This function reads the integer at the keyName inside the subKey inside root.
         * @param root the root key
         * @param subKey the sub key
         * @param keyName the key
         * @return the value at the key, the given default value if not value found.
         */
        public static int readRegistryInt32(RegistryRoots root, String subKey, String keyName, int defaultValue) {

            Object keyValue = readRegistryItem(root, subKey, keyName);
            // Only a REG_DWORD value arrives as int; a QWORD or string value falls back to
            // defaultValue.
            if(keyValue != null && keyValue is int)
                return (int)keyValue;
            else
                return defaultValue;
        }

        /// <summary>
        /// Returns null when the root is not supported, the key is missing, or any exception
        /// occurs. Failures are logged, not thrown.
        /// </summary>
        private static Object readRegistryItem(RegistryRoots root, String subKey, String item) {

            Object keyValue = null;
            
            // subKey may be written with forward slashes; it is normalized to registry backslashes
            // first.
            try {

                // Replace / with \\
                subKey = subKey.Replace('/', '\\');
                RegistryKey rk = null;
                switch(root) {
                    case RegistryRoots.CURRENT_USER:
                        rk = Registry.CurrentUser;
                        break;
                    case RegistryRoots.LOCAL_MACHINE:
                        rk = Registry.LocalMachine;
                        break;
                    case RegistryRoots.CLASSES_ROOT:
                        rk = Registry.ClassesRoot;
                        break;
                    default:
                  
                        return null;
                }

                RegistryKey rkFound = OpenRegKeyEx(rk, subKey);

                if(rkFound != null)
                    keyValue = rkFound.GetValue(item, null);
                
            } catch (Exception e) {
                log.error("Unable to read Registrykey="+subKey+":"+item+", Exception="+e);
            }

            return keyValue;
        }

        /**
         * This method returns the installation path of OSC SDK.
         * @return the path; null if not found.
         */
        public static String getSDKInstallDir()
        {
            String m_szInstallDir = null;

            // CodeBase is a URI, so it is converted to a local path before taking the directory.
            // This gives the folder of this assembly, not of the host process.
            Uri uriCodeBase = new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            m_szInstallDir = System.IO.Path.GetDirectoryName(uriCodeBase.LocalPath);

            log.debug("Execute getSDKInstallDir() returns: " + m_szInstallDir);
    
            return m_szInstallDir;
        }

        /**
         * Gets the userdomainname for the current user.
         * @return {@link String} a userdomainname , null if not able to read the userdomainname of the windows.
         */
        public static String getUserDomainName()
        {
            return Environment.UserDomainName;
        }

        /**
         * Gets the username of the current user.
         * @return {@link String} a username , null if not able to read the username of the windows.
         */
        public static String getUserAccountName()
        {
            return Environment.UserName;
        }

        /**
         * join a string array with a seperator string.
         * @param seperator seperator
         * @param stringArray the input string to be joined
         * @return the resulted joined sting
         */
        public static String join(String seperator, String[] stringArray)
        {
          return string.Join(seperator, stringArray);
        }


        /// <summary>
        /// First tries the key as given, then tries again under the 32-bit redirection node. The
        /// retry lowers the whole path before inserting "Wow6432Node", which relies on registry key
        /// names being case-insensitive.
        /// </summary>
        private static RegistryKey OpenRegKeyEx(RegistryKey rk, String subKey)
        {
            try {
                RegistryKey foundKey = rk.OpenSubKey(subKey);
                if(foundKey != null) return foundKey;

                subKey = subKey.ToLower();
                // Only paths that contain "software\" are changed; any other path is retried
                // unchanged, and the retry finds nothing new.
                subKey = subKey.Replace("software\\", "software\\Wow6432Node\\");

                foundKey = rk.OpenSubKey(subKey);
                if(foundKey != null) return foundKey;

            }
            catch {
                // Access or security errors are treated like a missing key.
                return null;
            }

            return null;
        }

        [Flags]
        private enum TOKEN_ACCESS : uint {
            // This is the complete list of rights found in winnt.h.
            TOKEN_ASSIGN_PRIMARY = 0x00000001,
            TOKEN_DUPLICATE = 0x00000002,
            TOKEN_IMPERSONATE = 0x00000004,
            TOKEN_QUERY = 0x00000008,
            TOKEN_QUERY_SOURCE = 0x00000010,
            TOKEN_ADJUST_PRIVILEGES = 0x00000020,
            TOKEN_ADJUST_GROUPS = 0x00000040,
            TOKEN_ADJUST_DEFAULT = 0x00000080,
            TOKEN_ADJUST_SESSIONID = 0x00000100,
            TOKEN_READ = 0x00020008,
            TOKEN_WRITE = 0x000200E0,
            TOKEN_EXECUTE = 0x00020000
        }

        [DllImport("Advapi32.dll", SetLastError = true)]
        static extern int OpenProcessToken(IntPtr processHandle, TOKEN_ACCESS desiredAccess, out IntPtr tokenHandle);
        [DllImport("kernel32.dll", SetLastError = true)] [return: MarshalAs(UnmanagedType.Bool)]
        static extern bool CloseHandle(IntPtr handle);

        private static LogDispatcher log = LogDispatcher.Instance;
    }
}
