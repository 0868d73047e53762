/*
 * Static Win32 helpers around application instances: GetTheOtherInstance finds another running
 * process of the same executable, ActivateInstance restores its main window and brings it to the
 * front, falling back to ForceForegroundWindow, and IsActivated tells whether the calling thread
 * owns the foreground window. When a process reports no main window, ActivateInstance fills the
 * static fields m_iProcId and m_hWnd and lets EnumChildWindows call OnEnumWindow, which writes the
 * first matching window back into m_hWnd. Progress is written to the diagnostics trace under the
 * category "APPLT".
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using Microsoft.Win32;
using System.Diagnostics;
using Trace = Siemens.Diagnostics.Trace;

namespace Siemens.Runtime
{
    public class Application
    {
        /// <summary>
        /// Callback shape for EnumChildWindows; OnEnumWindow returns 1 so that the enumeration goes
        /// on over all windows.
        /// </summary>
        public delegate int WindowEnumProc(IntPtr hwnd, IntPtr lparam);

        [DllImport("user32.dll")]
        private extern static int AttachThreadInput(int idAttach, int iAttachTo, bool bFAttach);
        [DllImport("user32.dll")]
        extern static bool EnumChildWindows(IntPtr intptrWindowHandle, WindowEnumProc funcEnumCallback, IntPtr lParam);
        [DllImport("kernel32.dll")]
        private extern static int GetCurrentThreadId();
        [DllImport("user32.dll")]
        private extern static IntPtr GetDesktopWindow();
        [DllImport("user32.dll")]
        private extern static IntPtr GetForegroundWindow();
        [DllImport("user32.dll")]
        private extern static int GetWindowText(IntPtr intptrWindowHandle, StringBuilder buffer, int bufferLen);
        [DllImport("user32.dll")]
        private extern static int GetWindowThreadProcessId(IntPtr intptrWindowHandle, ref int iProcessId);
        /// <summary>
        /// Both entry points are SystemParametersInfoA: the Get form passes lParam by reference so
        /// the value can be read back, and the Set form passes it by value.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SystemParametersInfoA")]
        private extern static int GetSystemParametersInfo(int iAction, int iParam, ref int lParam, int lWinIni);
        [DllImport("user32.dll", EntryPoint = "SystemParametersInfoA")]
        private extern static int SetSystemParametersInfo(int iAction, int iParam, int lParam, int lWinIni);
        [DllImport("user32.dll")]
        private extern static int IsIconic(IntPtr intptrWindowHandle);
        [DllImport("user32.dll")]
        private extern static int IsWindowVisible(IntPtr intptrWindowHandle);
        [DllImport("user32.dll")]
        private extern static int OpenIcon(IntPtr intptrWindowHandle);
        [DllImport("user32.dll")]
        private extern static int SetForegroundWindow(IntPtr intptrWindowHandle);
        [DllImport("user32.dll")]
        private extern static int ShowWindow(IntPtr intptrWindowHandle, int iShowCommand);
        /// <summary>
        /// Show commands for ShowWindow: SW_RESTORE brings a minimized window back, and SW_SHOW
        /// just shows it.
        /// </summary>
        private const int SW_RESTORE = 9;
        private const int SPI_GETFOREGROUNDLOCKTIMEOUT = 0x2000;
        private const int SPI_SETFOREGROUNDLOCKTIMEOUT = 0x2001;
        private const int SPIF_SENDWININICHANGE = 0x2;
        private const int SPIF_UPDATEINIFILE = 0x1;
        private const int SPIF_SENDCHANGE = 0x2;
        private const int SW_SHOW = 5;

        /// <summary>
        /// State shared by ActivateInstance and the enumeration callback: m_iProcId is the process
        /// being searched, and m_hWnd is the first window found for it, zero until then.
        /// </summary>
        private static IntPtr m_hWnd = (IntPtr)0;
        private static int m_iProcId = 0;

        /// <summary>
        /// Private constructor: the class only has static members.
        /// </summary>
        private Application()
        {
        }
        //
		// ActivateInstance
		//
        public static bool ActivateInstance(Process processToActivate) // true = o.K.
        {
            // Runs in order: find the window, log its state, open it if minimized, show it if
            // hidden, bring it to the front, then check again; returns true only if the window
            // ends up not minimized, visible and in the foreground.
            TW("Starting to show main window of process " + processToActivate.ToString());

            IntPtr hWnd = processToActivate.MainWindowHandle;
            if (hWnd.ToInt32() == 0)
            {
                TW("No main window handle, so searching for main window via API");
                // The desktop window's children are the top-level windows, which are searched for
                // one owned by the process.
                hWnd = GetDesktopWindow();	// nein, das geht auch nicht, da die MdiForm unter einem anderen Desktop liegt
                // m_hWnd must be cleared before enumerating, since OnEnumWindow stops taking
                // windows once it is non-zero.
                m_hWnd = (IntPtr)0;
                m_iProcId = processToActivate.Id;
                EnumChildWindows(hWnd, new WindowEnumProc(OnEnumWindow), (IntPtr)0);
                if (m_iProcId != 0)
                {
                    hWnd = m_hWnd;
                }
            }
            if (hWnd.ToInt32() == 0)
            {
                TW("main window not found, no activation can be done");
                return false;
            }

            // This check only writes the window state to the trace; it changes nothing.
            if (IsWindowVisible(hWnd) == 0)
            {
                TW("Check-Result for " + hWnd.ToInt32().ToString() + ": main window is not visible");
            }
            else if (GetForegroundWindow() == hWnd)
            {
                TW("Check-Result for " + hWnd.ToInt32().ToString() + ": main window is visible and foreground");
            }
            else
            {
                TW("Check-Result for " + hWnd.ToInt32().ToString() + ": main window is visible, but not foreground");
            }
            // non-clientarea has icon (Windows draw problem), opening will make the non-clientarea visible
            if (IsIconic(hWnd) != 0)
            {
                TW("main window is iconic, so opening the icon");
                // A failed OpenIcon is only traced; the steps below still run.
                int iRetVal = OpenIcon(hWnd);
                if (iRetVal == 0)
                {
                    TW("Error while restoring window from icon");
                }
            }

            // is visible? (makes window visible if not)
            if (IsWindowVisible(hWnd) == 0)
            {
                // Only reached for a hidden window; ShowWindow with SW_RESTORE is skipped if that
                // window is already the foreground window.
                if (GetForegroundWindow() == hWnd)
                {
                    TW("the main window is visible and foreground");
                }
                else
                {
                    TW("making the main window visible with SW_RESTORE");
                    ShowWindow(hWnd, SW_RESTORE);
                }
            }
            else
            {
                TW("the main window is visible");
            }

            // make it foreground
            TW("now setting the main window to foreground - first the classic way");
            // SetForegroundWindow returns 0 when Windows refuses the switch; ForceForegroundWindow
            // then tries its registry-selected method, with show false because showing was done
            // above.
            int iReturn = SetForegroundWindow(hWnd);
            if (iReturn == 0)
            {
                TW("now setting the main window to foreground - second the new way");
                iReturn = (ForceForegroundWindow(hWnd, false) == true) ? 1 : 0;
                if (iReturn == 0)
                {
                    TW("Error bringing main window to front");
                    return false;
                }
            }

            if (IsWindowVisible(hWnd) == 0)
            {
                TW("Check-Result for " + hWnd.ToInt32().ToString() + ": main window is not visible");
            }
            else if (GetForegroundWindow() == hWnd)
            {
                TW("Check-Result for " + hWnd.ToInt32().ToString() + ": main window is visible and foreground");
            }
            else
            {
                TW("Check-Result for " + hWnd.ToInt32().ToString() + ": main window is visible, but not foreground");
            }

            // check if it is realy defined correct
            TW("checking, if window is realy visible");
            // The final verdict rests only on these three checks, not on the return values above:
            // a successful SetForegroundWindow still gives false if another window has taken the
            // foreground by now.
            if (IsIconic(hWnd) != 0)
            {
                TW("window is not visible, because it is already iconic");
                return false;
            }
            if (IsWindowVisible(hWnd) == 0)
            {
                TW("window is not visible, because IsWindowVisible failed");
                return false;
            }
            if (GetForegroundWindow() != hWnd)
            {
                TW("the main window is visible but not foreground");
                return false;
            }

            TW("window is visible and foreground, ActivateInstance has completed successfull");
            return true;
        }
        public static string GetPath() // returns the own path
        {
            return AppPath;
        }
        public static string AppPath
        {
            get
            {
                string ret;
                try
                {
                    // Directory of the entry assembly, always ending in a separator, e.g. C:\App
                    // becomes C:\App\, so callers can append a file name; any exception, such as a
                    // missing entry assembly, gives an empty string.
                    ret = new FileInfo(Assembly.GetEntryAssembly().Location).Directory.FullName;
                    if (ret.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                        return ret;
                    return ret = ret + System.IO.Path.DirectorySeparatorChar;
                }
                catch { }
                return "";
            }
        }
        /// <summary>
        /// Returns the first found other instance of this running process
        /// </summary>
        /// <param name="bCheckPath">check for identical directory/location of the files</param>
        /// <returns>null, no prior instance running or the process of the prior instance</returns>
        public static Process GetTheOtherInstance(bool bCheckPath) // returns null or the other running instance
        {
            // Walks the processes with the same name as this one, skipping its own Id, and returns
            // the first match. With bCheckPath the match must also run the same executable,
            // compared as an exact string of the entry assembly's location against the other
            // process's main module path.
            Process proc = Process.GetCurrentProcess();
            TW("searching for other opticlient processes named '" + proc.ProcessName + "'...");
            Process[] proclist = Process.GetProcessesByName(proc.ProcessName);
            foreach (Process procOther in proclist)
            {
                if (procOther.Id != proc.Id)
                {
                    TW("other process found, checking for location/path of this process");
                    // note: we cannot distinct a dev-instance of an opticlient (in src-dir) 
                    // versus a deployed instance of an opticlient because both instances are a running EXE
                    // and yes, we cannot distinct
                    if (bCheckPath == false)
                    {
                        TW("returning this process, because no path-check required");
                        return procOther;
                    }
                    if (Assembly.GetEntryAssembly().Location == procOther.MainModule.FileName)
                    {
                        TW("returning this process, because it is also in the same directory");
                        return procOther;
                    }
                    TW("this process is in another directory");
                }
            }
            TW("no process found");
            return null;
        }
        /// <summary>
        /// Returns the result of a check, if the own application has the focus
        /// </summary>
        public static bool IsActivated()
        {
            // GetWindowThreadProcessId returns the thread that created the foreground window and
            // puts the process id into iProcessId, which is not used. The result is true only when
            // that thread is the calling one, so another thread of this process also gives false.
            int iOwnThreadId = 0;
            int iWindowThreadId = 0;
            IntPtr hWnd;
            int iProcessId = 0;

            // get focus window
            hWnd = GetForegroundWindow();
            // get processid of window
            iWindowThreadId = GetWindowThreadProcessId(hWnd, ref iProcessId);
            // get own threadid
            iOwnThreadId = GetCurrentThreadId();

            return (iWindowThreadId == iOwnThreadId); // if true, then we are up front
        }
        private static int OnEnumWindow(IntPtr hwnd, IntPtr lParam)
        {
            // Once a window is recorded, later windows are ignored, so the first match in
            // enumeration order wins; returning 1 keeps EnumChildWindows going.
            if (((int)m_hWnd) != 0)
                return 1;
            int iProcessId = 0;
            // A zero result means the owner could not be read, and the window is skipped.
            if (GetWindowThreadProcessId(hwnd, ref iProcessId) != 0)
            {
                if (iProcessId == m_iProcId)
                {
                    m_hWnd = hwnd;
                }
            }
            return 1;
        }
        /// <summary>
        /// Brings the window into the foreground by setting the focus in a certain manner.
        /// The ordinary SetForegroundWindow() does not bring the window into the foreground in all situations.
        /// BringToFront() does not bring the window into the foreground in all situations.
        /// A workaround of setting TopMost to true and back may not keep the Zorder to another Topmost form.
        /// </summary>
        public static bool ForceForegroundWindow(IntPtr hWnd, bool show)
        {
            // Returns true at once if hWnd already has the foreground. Otherwise the method is
            // chosen by the SetForegroundMode value in the local-machine registry, default 0; any
            // value other than 0 or 1 gives false without trying.
            if (Trace.Active)
                TW("ForceForegroundWindow - hWnd = " + hWnd.ToString());
            if (hWnd == GetForegroundWindow())
            {
                return true;
            }
            int wpid;
            int fpid;
            bool success;
            int setforeground = Registry.ReadInt32(Registry.RegistryRoots.LocalMachine, "Software\\Siemens\\optiClient", "SetForegroundMode", 0);
            int iThr;
            switch (setforeground)
            {
                case 0: // method 0, default
                    iThr = 0;
                    // The return values are the thread ids of the foreground window and of hWnd;
                    // iThr only receives their process ids.
                    fpid = GetWindowThreadProcessId(GetForegroundWindow(), ref iThr);
                    wpid = GetWindowThreadProcessId(hWnd, ref iThr);
                    if (fpid != wpid)
                    {
                        // Attaching the foreground thread's input to the target thread lets
                        // SetForegroundWindow take effect across threads; the input is detached
                        // right after, whatever the result.
                        AttachThreadInput(fpid, wpid, true);
                        success = (SetForegroundWindow(hWnd) == 0) ? false : true;
                        if (Trace.Active) TW("SetForegroundWindow 0 Ret: " + success);
                        AttachThreadInput(fpid, wpid, false);
                    }
                    else
                    {
                        success = (SetForegroundWindow(hWnd) == 0) ? false : true;
                        if (Trace.Active) TW("SetForegroundWindow 0.1 Ret: " + success);
                    }
                    break;
                case 1:  // method 1, if 0 does not work
                    success = (SetForegroundWindow(hWnd) == 0) ? false : true;
                    if (Trace.Active) TW("SetForegroundWindow 1 Ret: " + success);
                    break;
                default:
                    if (Trace.Active) TW("ForceForegroundWindow - SetForegroundMode not known");
                    success = false;
                    break;
            }
            // With show set, the window is restored if minimized and shown otherwise, even when
            // the foreground switch failed.
            if (show)
            {
                if (IsIconic(hWnd) != 0)
                    ShowWindow(hWnd, SW_RESTORE);
                else
                    ShowWindow(hWnd, SW_SHOW);
            }
            return success;
        }
        /// <summary>
        /// Writes through System.Diagnostics.Trace rather than the Trace alias used in
        /// ForceForegroundWindow, and without checking Trace.Active.
        /// </summary>
        private static void TW(string sMsg)
        {
            System.Diagnostics.Trace.WriteLine(sMsg, "APPLT");
        }
    }
}
