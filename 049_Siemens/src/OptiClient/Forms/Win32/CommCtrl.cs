using System;
using System.Runtime.InteropServices;

namespace Siemens.OptiClient.Forms.Win32 {
    /// <summary>Common Controls Win32 API declarations</summary>
    /// <remarks>Specific Common Control declarations are contained in other classes</remarks>
    internal sealed class CommCtrl
    {
        // Define for use with InitCommonControlsEx function
        public const int ICC_WIN95_CLASSES = 0x000000ff;     // Load Win95 "old" classes, toolbar, tooltips

        // Define tooltip class name
        public const string TOOLTIPS_CLASS = "tooltips_class32";

        // Define user-defined user-level Windows messages
        private const int WM_USER = 0x0400;

        /// <summary>Values that represents the length of time, in milliseconds, the ToolTip is shown when the pointer is stationary on a tool</summary>
        public enum ToolTipDelayTimes
        {
            /// <summary>Reset all delay time values to their default values</summary>
            TTDT_AUTOMATIC = 0,
            /// <summary>Length of time it takes for subsequent ToolTip windows to appear as the pointer moves from one tool to another</summary>
            TTDT_RESHOW = 1,
            /// <summary>Length of time the ToolTip window remains visible if the pointer is stationary on a tool that has a ToolTip</summary>
            TTDT_AUTOPOP = 2,
            /// <summary>Length of time the pointer must remain stationary within a tool's bounding rectangle before the ToolTip window appears</summary>
            TTDT_INITIAL = 3
        }


        /// <summary>
        /// Struct defines tooltip control messages
        /// </summary>
        public enum ToolTipMessages
        {
            /// <summary>Activates or deactivates a ToolTip control</summary>
            TTM_ACTIVATE = (WM_USER + 1),
            /// <summary>
            /// These values are message ids sent to the tooltip control, so they must match the
            /// common controls header exactly; their order in the enum does not matter.
            /// </summary>
            TTM_GETBUBBLESIZE = (WM_USER + 30),
            TTM_ADJUSTRECT = (WM_USER + 31),
            TTM_TRACKACTIVATE = (WM_USER + 17),
            TTM_TRACKPOSITION = (WM_USER + 18),

            /// <summary>Sets the initial, reshow, and autopop durations for a ToolTip control</summary>
            TTM_SETDELAYTIME = (WM_USER + 3),
            TTM_GETDELAYTIME = (WM_USER + 21),
            /// <summary>Registers a tool with a ToolTip control</summary>
            TTM_ADDTOOL = (WM_USER + 4),
            /// <summary>Removes a tool from a ToolTip control</summary>
            TTM_DELTOOL = (WM_USER + 5),
            /// <summary>Sets a new bounding rectangle for a tool</summary>
            TTM_NEWTOOLRECT = (WM_USER + 6),
            /// <summary>Gets TOOLINFO information for a tool</summary>
            TTM_GETTOOLINFO = (WM_USER + 8),
            /// <summary>Sets TOOLINFO information for a tool</summary>
            TTM_SETTOOLINFO = (WM_USER + 9),
            TTM_GETCURRENTTOOL = (WM_USER + 15),
            TTM_RELAYEVENT = (WM_USER + 7),
            TTM_SETMAXTIPWIDTH = (WM_USER + 24),
            TTM_GETMAXTIPWIDTH = (WM_USER + 25),
            TTM_POP = (WM_USER + 28),
            TTM_UPDATE = (WM_USER + 29),
            TTM_POPUP = (WM_USER + 34),

            /// <summary>Sets the text color for tooltip text</summary>
            TTM_SETTIPTEXTCOLOR = (WM_USER + 20),
            /// <summary>Gets the text color for tooltip text</summary>
            TTM_GETTIPTEXTCOLOR = (WM_USER + 23),
            /// <summary>Sets the background color for tooltip text</summary>
            TTM_SETTIPBKCOLOR = (WM_USER + 19),
            /// <summary>Gets the background color for tooltip text</summary>
            TTM_GETTIPBKCOLOR = (WM_USER + 22),

            /// <summary>Sets the margins for a ToolTip control</summary>
            TTM_SETMARGIN = (WM_USER + 26),
            TTM_GETMARGIN = (WM_USER + 27),
            TTM_GETTEXT = (WM_USER + 11),
            TTM_HITTEST = (WM_USER + 10),
            TTM_SETTITLE = (WM_USER + 32),
            TTM_UPDATETIPTEXT = (WM_USER + 12),
            TTM_GETTITLE = (WM_USER + 35),

            /// <summary>Retrieves the number of tools contained by a ToolTip control</summary>
            TTM_GETTOOLCOUNT = (WM_USER + 13),
            TTM_ENUMTOOLS = (WM_USER + 14),
            TTM_WINDOWFROMPOINT = (WM_USER + 16)
        }

        /// <summary>
        /// These flags are combined into TOOLINFO.uFlags.
        /// </summary>
        [Flags]
        public enum ToolTipFlags
        {
            TTF_IDISHWND = 0x0001,
            TTF_CENTERTIP = 0x0002,
            TTF_RTLREADING = 0x0004,
            TTF_SUBCLASS = 0x0010,
            TTF_TRACK = 0x0020,
            TTF_ABSOLUTE = 0x0080,
            TTF_TRANSPARENT = 0x0100,
            TTF_PARSELINKS = 0x1000,
            TTF_DI_SETITEM = 0x8000
        }

        /// <summary>
        /// Window style bits passed when the tooltip window is created.
        /// </summary>
        [Flags]
        public enum ToolTipStyles
        {
            TTS_ALWAYSTIP = 0x01,
            TTS_NOPREFIX = 0x02,
            TTS_NOANIMATE = 0x10,
            TTS_NOFADE = 0x20,
            TTS_BALLOON = 0x40,
            TTS_CLOSE = 0x80
        }

        /// <summary>Contains information about a tool in a ToolTip control</summary>
        public struct TOOLINFO
        {
            /// <summary>
            /// cbSize must be set to the marshalled size of this struct before it is sent, or the
            /// control rejects the message.
            /// </summary>
            public int  cbSize;
            public int  uFlags;
            public IntPtr   hWnd;
            public IntPtr   uId;
            public RECT rect;
            public IntPtr   hinst;
            /// <summary>
            /// Marshalled as an ANSI string, so it only works with the ANSI (A) versions of the
            /// tooltip messages.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string   lpszText;
            public uint lParam;
        }

        /// <summary>Win32 Common Controls Initialization Function</summary>
        /// <param name="lpInitCtrls">An INITCOMMONCONTROLSEX structure that identifies the classes of controls to register</param>
        /// <returns>TRUE if successful, otherwise FALSE</returns>
        [DllImport("comctl32.dll")]
        public static extern bool InitCommonControlsEx(
            ref INITCOMMONCONTROLSEX lpInitCtrls  // Pointer to an INITCOMMONCONTROLSEX structure
         );
    }
}
