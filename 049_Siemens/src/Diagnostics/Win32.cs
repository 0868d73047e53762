/*
 * Wraps Windows P/Invoke calls and routes the program's trace output to a native trace DLL. The
 * static Trace class initialises that DLL once, in its static constructor. It derives an
 * application name and registry path from the entry assembly or the process, registers a callback
 * that reports whether a trace monitor is attached, and adds a TraceListener that forwards
 * System.Diagnostics.Trace output to the DLL. WriteLine then chooses between OutputDebugString,
 * System.Diagnostics.Trace or dropping the text, based on three static flags: native init
 * succeeded, a managed listener is present, and a monitor is attached.
 */
using System;

using System.Xml.Serialization;
using System.Xml;
using System.Data;
using System.IO;
using System.Text;


#region Namespace Win32
	using System.IO.Ports;
	using System.Runtime.InteropServices; 
#endregion

#region public class Win32
/// <summary>
/// Holds raw user32 and kernel32 imports together with the message, system-command, desktop-access
/// and user-object-information constants used with them; window handles are passed as int in some
/// imports and as IntPtr in others.
/// </summary>
public class Win32 
{
	public const int WM_SYSCOMMAND=0x112;
    /// <summary>
    /// 0x1001 lies in the WM_USER range (0x0400 to 0x7FFF) that Windows leaves for
    /// application-defined messages.
    /// </summary>
    public const int MSG_MINE = 0x1001;

	/// <summary>
	/// Values for wParam of WM_SYSCOMMAND, e.g. SendMessage(hWnd, WM_SYSCOMMAND, SC_SCREENSAVE, 0).
	/// </summary>
	public const int SC_CLOSE=0xF060;
	public const int SC_MINIMIZE=0xF020;
	public const int SC_SCREENSAVE=0xF040;

	[DllImport("user32.dll")]
	public static extern int FindWindow(string lpClassName, string lpWindowName);

	[DllImport("user32.dll")]
	public static extern int SendMessage(int hWnd, uint Msg, int  wParam, int lParam);

	[DllImport("kernel32.dll")]
	public static extern bool Beep(uint Freq, uint Duration);

    [DllImport("user32.dll")]
    public static extern int PostMessage(IntPtr window, int message, int wparam, int lparam);

    [DllImport("user32.dll")]
    public static extern bool IsWindow(IntPtr hWnd);

    [DllImport("user32.dll")]
    public static extern bool IsWindowVisible(IntPtr hWnd);

    [DllImport("user32.dll")]
    public static extern bool GetClientRect(IntPtr hWnd, ref RECT rect);

    [DllImport("user32.dll")]
    public static extern IntPtr GetDesktopWindow();

    [DllImport("user32.dll")]
    public static extern IntPtr OpenInputDesktop(int dwFlags, bool fInherit, int dwDesiredAccess);

    /// <summary>
    /// Copies up to nLength bytes of the UOI_* item selected by nIndex into pvInfo; when the buffer
    /// is too small the call fails and lpnLengthNeeded receives the required size, so a first call
    /// can size the buffer for a second.
    /// </summary>
    [DllImport("user32.dll")]
    public static extern int GetUserObjectInformation(IntPtr hObj, int nIndex, IntPtr pvInfo, int nLength, ref int lpnLengthNeeded);

    [DllImport("user32.dll")]
    public static extern int CloseDesktop(IntPtr hDesktop);

    /// <summary>
    /// Access-right flags, combined with bitwise OR, for the dwDesiredAccess argument of
    /// OpenInputDesktop.
    /// </summary>
    public const int READ_CONTROL = 0x20000;
    public const int DESKTOP_READOBJECTS = 0x0001;
    public const int DESKTOP_CREATEWINDOW = 0x0002;
    public const int DESKTOP_CREATEMENU = 0x0004;
    public const int DESKTOP_HOOKCONTROL = 0x0008;
    public const int DESKTOP_JOURNALRECORD = 0x0010;
    public const int DESKTOP_JOURNALPLAYBACK = 0x0020;
    public const int DESKTOP_ENUMERATE = 0x0040;
    public const int DESKTOP_WRITEOBJECTS = 0x0080;
    public const int DESKTOP_SWITCHDESKTOP = 0x0100;

    /// <summary>
    /// nIndex values for GetUserObjectInformation.
    /// </summary>
    public const int UOI_FLAGS = 1;
    public const int UOI_NAME = 2;
    public const int UOI_TYPE = 3;
    public const int UOI_USER_SID = 4;

    /// <summary>
    /// Field order left, top, right, bottom matches the native RECT, so GetClientRect can fill it
    /// by ref. Width and Height are derived, e.g. left 10 and right 110 give Width 100. For a
    /// client rect, left and top are 0, so Right and Bottom equal the size.
    /// </summary>
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
        public int Left { get { return left; } }
        public int Top { get { return top; } }
        public int Right { get { return right; } }
        public int Bottom { get { return bottom; } }
        public int Width { get { return right - left; } }
        public int Height { get { return bottom - top; } }

    } // RECT

    } // class Win32

#endregion

#region Namespace Siemens.Siemens
    namespace Siemens.Diagnostics
    {
        /// <summary>
        /// W writes straight to System.Diagnostics.Trace with the given category, bypassing the
        /// flag checks of the Trace class below; TraceActive always returns true.
        /// </summary>
        public class T
        {
            public static void W(string sText, string sCategory)
            {
                System.Diagnostics.Trace.WriteLine(sText, sCategory);
            }
            public static bool TraceActive
            {
                get
                {
                    return true;
                }
            }
        } // T

    #region Class Bstrc20Tracelistener
    /// <summary>
    /// The static constructor of Trace adds this listener only after the native DLL has
    /// initialised. It forwards every managed trace write to the DLL, tagged with the current
    /// managed thread id, and uses DEBUG for overloads without a category. Write and WriteLine
    /// behave the same. Each call first checks Trace.Active, which resolves to the Trace class in
    /// this namespace, so output is dropped while that property is false.
    /// </summary>
    internal class Bstrc20TraceListener : System.Diagnostics.TraceListener
	{
		[DllImport("bstrc20.dll", CharSet = CharSet.Ansi)]
		static extern int TraceMsgDotNet(string sCategory, int iThreadNo, string sMessage, bool bOnlyWin, int iDirection, int iMessagegLength);

		public override void Write(string sMsg)
        {
			if (Trace.Active) 
				TraceMsgDotNet("DEBUG",System.Threading.Thread.CurrentThread.ManagedThreadId, sMsg, false, -1, 0);
		} // Write

        public override void Write(string sMsg,string sCat)
        {
            if (Trace.Active)
				TraceMsgDotNet(sCat,System.Threading.Thread.CurrentThread.ManagedThreadId, sMsg, false, -1, 0);
		} // Write

		public override void WriteLine(string sMsg)
        {
			if (Trace.Active) 
				TraceMsgDotNet("DEBUG",System.Threading.Thread.CurrentThread.ManagedThreadId, sMsg, false, -1, 0);
		} // Write

        public override void WriteLine(string sMsg,string sCat)
        {
            if (Trace.Active)
				TraceMsgDotNet(sCat,System.Threading.Thread.CurrentThread.ManagedThreadId, sMsg, false, -1, 0);
		} // Write
	} // Bstrc20TraceListener

    #endregion

    /// <summary>Trace-class based on opti1;dll and bstrc20.dll.
    /// Trace-code produced with .NET classes are usable in the trace-window doing so.
    /// This method allows widequals of trace-codes, mixed opti, serial and .NET codes.
    /// Important: all trace-codes have to start with a AppId. This is normally the first 
    /// two characters of your application. 
    /// Please pay attention to register that AppId in the kernel (regkern.exe).
    /// Refer to trace description.</summary>
    public static class Trace
    {
        /// <summary>
        /// Carries all diagnostics of the initialisation itself and serves as the fallback sink in
        /// WriteLine when no trace target is available.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        private static extern void OutputDebugString(string sMessage);


        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        private static extern bool Beep(int iFrequency, int iMilliSeconds);

        #region DLLImports

        /// <summary>
        /// Returns 0 on success; the static constructor and Init treat any other value as failure.
        /// </summary>
        [DllImport("bstrc20.dll", CharSet = CharSet.Ansi)]
        static extern short TraceInit(string sAppId, string sAppText, string sRegistryPath);

        [DllImport("bstrc20.dll", CharSet = CharSet.Ansi)]
        static extern int TraceFree(string sAppId);

        [DllImport("bstrc20.dll", CharSet = CharSet.Ansi)]
        static extern int TraceMsgDotNet(string sCategory, int iThreadNo, string sMessage, bool bOnlyWin, int iDirection, int iMessagegLength);

        /// <summary>
        /// The managed name differs from the native entry point given in EntryPoint.
        /// </summary>
        [DllImport("bstrc20.dll", EntryPoint = "IsTraceMonitor", CharSet = CharSet.Ansi)]
        static extern bool IsTraceMonitorAttached();

        /// <summary>
        /// Registers a native-to-managed callback; the delegate passed here must stay reachable for
        /// as long as the DLL may call it.
        /// </summary>
        [DllImport("bstrc20.dll", CharSet = CharSet.Ansi)]
        static extern bool CallbackInit(string sAppId, TraceCallBackDelegate fpCallback);

        private delegate int TraceCallBackDelegate(int iMessage, int iStatus);

        #endregion

        #region Private members

        /// <summary>
        /// AppId used by the static constructor for both TraceInit and CallbackInit.
        /// </summary>
        private const string m_sAppId="OC";

        /// <summary>
        /// Holding the delegate in a static field keeps it reachable, so the garbage collector
        /// cannot collect it while the native DLL still holds a pointer to it.
        /// </summary>
        private static TraceCallBackDelegate m_tracecallback;

        /// <summary>
        /// Changed only by DoTraceCallBack, when the DLL reports the monitor state.
        /// </summary>
        private static bool m_bMonitorActive= false;
        /// <summary>
        /// Set when, at the time the static constructor runs, a non-default managed listener exists
        /// or the default listener exists with a debugger attached; it is never re-evaluated
        /// afterwards.
        /// </summary>
        private static bool m_bListenerActive = false;
        /// <summary>
        /// Set when TraceInit returns 0, either here or in Init; cleared by every exception handler
        /// of the static constructor.
        /// </summary>
        private static bool m_bInit = false;

        /// <summary>
        /// Registry path computed in the static constructor and reused by Init and
        /// RegistryTracekey; it stays null if the constructor throws before assigning it.
        /// </summary>
        private static string m_sRegTracekey = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Runs once, before the first use of Trace. Order matters: the registry path is computed
        /// before TraceInit, and the callback is registered only after TraceInit succeeds. The
        /// listener scan happens before the native listener is added, so that listener never counts
        /// toward m_bListenerActive.
        /// </summary>
        static Trace()
        {
            try
            {
                OutputDebugString("Inititalising Trace-DLL" + Environment.NewLine);
                string sAppText = "Trace";
                string sRegistryPath = "Software\\Siemens";

                System.Reflection.Assembly a = System.Reflection.Assembly.GetEntryAssembly();
                // GetEntryAssembly is null when no managed executable started the current
                // AppDomain; in that case the process name and a fixed registry path replace the
                // assembly name.
                if (a == null)
                {
                    OutputDebugString("Trace - getEntryAssembly is null" + Environment.NewLine);

                    a = System.Reflection.Assembly.GetExecutingAssembly();
                    OutputDebugString("Trace - Assembly FullName: " + a.FullName + System.Environment.NewLine);
                    sAppText = a.FullName.Split(',')[0];
                    

                    // use workaround for optiClient in other AppDomain
                    OutputDebugString("Trace - use workaround for optiClient start in another AppDomain" + Environment.NewLine);

                    OutputDebugString("Calling assembly: " + System.Diagnostics.Process.GetCurrentProcess().ProcessName + System.Environment.NewLine);
                    sAppText = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
                    sRegistryPath = "Software\\Siemens\\OptiClient\\";
                    m_sRegTracekey = sRegistryPath;


                }else{
                    OutputDebugString("Trace - Assembly FullName: " + a.FullName + System.Environment.NewLine);
                    // FullName starts with the simple name before the first comma. For example,
                    // "My.App, Version=..." gives "My.App", and the registry path becomes
                    // Software\My\App.
                    sAppText = a.FullName.Split(',')[0];
                    sRegistryPath = "Software\\" + sAppText.Replace(".", "\\");
                }

                // Stored before TraceInit, so RegistryTracekey and Init have a path even if the
                // native call fails; the same path is also handed to the logging configuration.
                m_sRegTracekey = sRegistryPath;
                
                //specially created for Logging (uses the REGfile)
                Siemens.Diagnostics.Logging.LoggerConfiguration.RegistryPath = sRegistryPath;

                OutputDebugString("System-Path-Variable = '" + System.Environment.GetEnvironmentVariable("PATH") + "'" + System.Environment.NewLine);
                OutputDebugString("Trace - RegistryPath: " + sRegistryPath + System.Environment.NewLine);

                short iRes = TraceInit(m_sAppId, sAppText, sRegistryPath);

                OutputDebugString("Init of Trace-DLL returns " + iRes.ToString() + Environment.NewLine);
                if (iRes == 0)
                {
                    m_bInit = true;
                    System.Threading.Thread.Sleep(100);
                    m_tracecallback = new TraceCallBackDelegate(DoTraceCallBack);
                    CallbackInit(m_sAppId, m_tracecallback);
                }

                // find out on which .NET-tracelisteners are active
                OutputDebugString("Searching for .NET-TraceListeners" + Environment.NewLine);
                // Only the first qualifying listener matters. A DefaultTraceListener counts only
                // while a debugger is attached; any other listener counts at once.
                foreach (System.Diagnostics.TraceListener l in System.Diagnostics.Trace.Listeners)
                {
                    OutputDebugString("TraceListener '" + l.Name + "' found" + Environment.NewLine);
                    if (l is System.Diagnostics.DefaultTraceListener)
                    {
                        if (System.Diagnostics.Debugger.IsAttached)
                        {
                            OutputDebugString("DefaultTraceListener and Debugger attached" + Environment.NewLine);
                            m_bListenerActive = true;
                            break;
                        }
                    }
                    else
                    {
                        m_bListenerActive = true;
                        break;
                    }
                }
                OutputDebugString("bListenerActive: " + m_bListenerActive.ToString() + Environment.NewLine);
                OutputDebugString("bInit: " + m_bInit.ToString() + Environment.NewLine);

                // The native listener is added only when TraceInit succeeded, so
                // System.Diagnostics.Trace output reaches the DLL only in that case.
                if (m_bInit)
                {
                    Bstrc20TraceListener btl = new Bstrc20TraceListener();
                    System.Diagnostics.Trace.Listeners.Add(btl);
                }

            }
            catch (System.Configuration.ConfigurationErrorsException cex)
            {
                // ConfigurationErrorsException derives from ConfigurationException, so this
                // handler must come before the next one. Each failure kind signals with its own
                // beep pattern and leaves m_bInit false.
                OutputDebugString("Exception in Trace.ctor: " + cex.ToString() + Environment.NewLine);
                OutputDebugString("************************************************" + Environment.NewLine + Environment.NewLine);
                OutputDebugString("Probably the file machine.config in C:\\Windows\\Microsoft.NET\\Framework\\v2.0.50727\\CONFIG does not exist or is corrupt." + Environment.NewLine);
                OutputDebugString("************************************************" + Environment.NewLine + Environment.NewLine);
                Beep(3000, 200);
                System.Threading.Thread.Sleep(200);
                Beep(500, 200);
                System.Threading.Thread.Sleep(200);
                Beep(3000, 200);
                m_bInit = false;
            }
            catch (System.Configuration.ConfigurationException cex2)
            {
                OutputDebugString("Exception in Trace.ctor: " + cex2.ToString() + Environment.NewLine);
                Beep(500, 1000);
                System.Threading.Thread.Sleep(200);
                Beep(3000, 1000);
                m_bInit = false;
            }
            catch (Exception ex)
            {
                // Any other failure gives one long beep; flags already set before the exception
                // keep their values.
                OutputDebugString("Exception in Trace.ctor: " + ex.ToString() + Environment.NewLine);
                Beep(1000, 3000);
                m_bInit = false;
                return;
            }
        } // Ctor

        #endregion

        /// <summary>
        /// Registers a program's own AppId (e.g. "SP") with the trace tool, beside the client's.
        /// </summary>
        public static void Init(string sAppId)
        {
            // Registers an additional AppId under the process name, with the same registry path.
            // Success sets m_bInit but registers no callback and adds no listener. After a failed
            // static init, a successful call here therefore turns off the OutputDebugString
            // fallback in WriteLine.
            if (TraceInit(sAppId, System.Diagnostics.Process.GetCurrentProcess().ProcessName, m_sRegTracekey) == 0)
                m_bInit = true;
        }

        #region WriteLine

        /// <summary>
        /// Send a message to the trace tool. 
        /// If there is no dedicated trace tool running this class tries to send 
        /// the message to all .NET traceListeners.
        /// </summary>
        /// <param name="sText">Message to display in the trace-window.</param>
        public static void WriteLine(string sText, string sCategory)
        {
            // Line breaks in sText are replaced, because bNewLineAllowed is false.
            WriteLine(sText, sCategory, false);
        } // WriteLine

        /// <summary>
        /// Sends the message under the DEBUG category.
        /// </summary>
        public static void WriteLine(string sText)
        {
            // The internal overload turns the null category into DEBUG.
            WriteLine(sText, null, false);
        }

        /// <summary>
        /// Three outcomes. With neither native init nor a managed listener, the text goes to
        /// OutputDebugString with the category padded to 10 characters (DEBUG plus five spaces).
        /// With a listener or an attached monitor, it goes through System.Diagnostics.Trace to
        /// every listener, including the native one. Otherwise, when init succeeded but nothing
        /// listens, the text is dropped. Null text is ignored in all cases.
        /// </summary>
        internal static void WriteLine(string sText, string sCategory, bool bNewLineAllowed)
        {
            if (sText == null)
                return;

            if (sCategory == null || sCategory=="")
                sCategory = "DEBUG";

            if (!m_bInit && !m_bListenerActive)
            {
                OutputDebugString(sCategory.PadRight(10) + sText + Environment.NewLine);
                return;
            }

            if (m_bListenerActive || m_bMonitorActive)
            {
                // Unless allowed, each Environment.NewLine becomes " - ", so "a\r\nb" on Windows
                // is sent as "a - b" in a single trace entry.
                if (!bNewLineAllowed)
                    sText = sText.Replace(Environment.NewLine, " - ");

                System.Diagnostics.Trace.WriteLine(sText, sCategory);
            }
        } // WriteLine

        #endregion

        #region WriteObject

        /// <summary>Writes the specified <see cref="Object"/> to the Trace tool using <see cref="Trace.WriteLine">WriteLine</see>. 
        /// XML is the used format.</summary>
        /// <param name="o">The object to serialze.</param>
        /// <param name="sCategory">Category of the Trace output.</param>
        public static void WriteObject(object o, string sCategory)
        {
            // Serializes the object with an XmlSerializer for its runtime type into memory and
            // traces the UTF-8 text with line breaks kept. A null object, or a type XmlSerializer
            // cannot handle, throws inside the try and produces a problem message instead.
            try
            {
                if (Active)
                {
                    System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(o.GetType());
                    System.IO.MemoryStream stmResult = new System.IO.MemoryStream();
                    xs.Serialize(stmResult, o);
                    // MemoryStream.ToArray still returns the contents after Close.
                    stmResult.Close();
                    string s = System.Text.Encoding.UTF8.GetString(stmResult.ToArray());
                    WriteLine(s,sCategory, true);
                }
            }
            catch (System.Exception)
            {
                WriteLine("Problem: Object can not be serialized.", sCategory);
            }
        } // WriteObject

        #endregion

        /// <summary>Property to check if some one is listen to the actual traces to.</summary>
        /// <value>True if somone is listening, false if nobody or the TraceListener has not been initalized.</value>
        public static bool Active
        {
            get
            {
                // Bitwise OR of the flags. It is also true while native init has not succeeded, so
                // WriteObject still builds its text and WriteLine can fall back to
                // OutputDebugString.
                return (m_bMonitorActive | m_bListenerActive | (!m_bInit));
            }
        } // Active

        public static void Close()
        {
        }

        /// <summary>
        /// Called by the native DLL. Message 1 reports the monitor state, and status 1 marks it
        /// active. The method returns 1 for that message and 0 for any other.
        /// </summary>
        private static int DoTraceCallBack(int iMessage, int iStatus)
        {
            switch (iMessage)
            {
                case 1: m_bMonitorActive = iStatus == 1;
                    return 1;
            }
            return 0;
        }

        /// <summary>returns the tracekey in the registry</summary>
        /// <returns>the path to the tracekey-key in the registry</returns>
        public static string RegistryTracekey
        {
            get
            {
                // Appends \Trace, e.g. Software\My\App gives Software\My\App\Trace; a null base
                // gives just \Trace.
                return m_sRegTracekey + "\\Trace";
            }
        }
    }
    
    }
    #endregion
