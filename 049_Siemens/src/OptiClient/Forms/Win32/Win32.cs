/*
 * Declares P/Invoke signatures for user32 and gdi32 window, painting, hook and message calls, plus
 * a RECT laid out for marshalling. Many SendMessage overloads differ only in the type of lParam,
 * each marshalling a specific structure by reference, so a caller picks the overload that matches
 * the message sent. The delegate types HookProc and MyWndProc describe the callbacks passed to
 * SetWindowsHookEx and SetWindowLong.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using Siemens.Diagnostics;

//Library for the Win32 API
namespace Siemens.OptiClient.Forms.Win32
{
	#region public struct RECT

	/// <summary>
	/// Sequential layout keeps the field order left, top, right, bottom, matching the native RECT.
	/// The constructor takes left, right, top, bottom, which differs from the field order, so new
	/// RECT(0, 100, 0, 50) describes a 100 by 50 rectangle.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct RECT
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;

		public RECT(int left, int right, int top, int bottom)
		{
			Left = left;
			Right = right;
			Top = top;
			Bottom = bottom;
		} // Ctor
	} // RECT
	#endregion

	#region Win32API


	/// <summary>
	/// User32.dll Wrapper Class
	/// </summary>
	internal sealed class User32 
	{
        #region Constants
		/// <summary>
		/// The bit pattern 0x80000000 needs unchecked to fit an int; it equals int.MinValue.
		/// </summary>
		public const int CW_USEDEFAULT = unchecked((int)0x80000000); //-2147483648

		#region WindowStyles      
		public struct WindowStyles 
		{
			/// <summary>
			/// Creates a pop-up window.
			/// </summary>
			public const int WS_POPUP       = unchecked((int)0x80000000); //  -2,147,483,648
			/// <summary>
			/// -1 passed as hWndInsertAfter to SetWindowPos places the window above all non-topmost
			/// windows.
			/// </summary>
			public const int HWNT_TOPMOST	= -1;
			/// <summary>
			/// The window is a topmost window.
			/// </summary>
			public const int WS_EX_TOPMOST   = 0x00000008;

		}
		#endregion
        #endregion

		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWndControl, int Msg, int wParam, int lParam);

		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWndControl, int Msg, int wParam, ref CommCtrl.TOOLINFO lParam);

		/// <summary>
		/// Marshals the string as a null-terminated ANSI buffer passed in lParam.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int SendMessage(
			IntPtr hWndControl,
			int Msg,
			int wParam,
			[MarshalAs(UnmanagedType.LPStr)]string pszTitle);

		// <summary>
		/// Wrapper API for SetWindowLong
		/// </summary>
		[DllImport("User32", EntryPoint="SetWindowLong", SetLastError=true)]
		public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

		// <summary>
		/// Wrapper for GetWindowLong
		/// </summary>
		[DllImport("User32", EntryPoint="GetWindowLong", SetLastError=true)]
		public static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        
		/// <summary>
		/// SetLastError lets callers read the failure code through Marshal.GetLastWin32Error after
		/// a zero return.
		/// </summary>
		[DllImport("User32", EntryPoint="GetClientRect", SetLastError=true)]
		public static extern int GetClientRect(IntPtr hWnd, ref RECT lpRect);

		/// <summary>
		/// Wrapper for SetWindowPos
		/// </summary>
		[DllImport("User32", EntryPoint="SetWindowPos", SetLastError=true)]
		public static extern bool SetWindowPos (IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, int uFlags);

        /// <summary>
        /// A DC obtained here must be returned with ReleaseDC for the same window handle.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public extern static IntPtr GetWindowDC(IntPtr handle);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public extern static IntPtr ReleaseDC(IntPtr handle, IntPtr hDC);

        [DllImport("Gdi32.dll", CharSet = CharSet.Auto)]
        public extern static IntPtr CreateCompatibleDC(IntPtr hdc);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public extern static int CallWindowProc(IntPtr wndProc, IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public extern static bool UnhookWindowsHookEx(IntPtr hookHandle);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public extern static int GetWindowThreadProcessId(IntPtr hwnd, int ID);

        /// <summary>
        /// Copies at most maxCount characters of the class name into className and returns the
        /// number copied.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public extern static int GetClassName(IntPtr hwnd, char[] className, int maxCount);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public extern static int CallNextHookEx(IntPtr hookHandle, int code, IntPtr wparam, ref CWPSTRUCT cwp);

        /// <summary>
        /// Installs a managed window procedure and returns the previous one, which CallWindowProc
        /// takes to pass messages on. The delegate must stay referenced for as long as it is
        /// installed.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public extern static IntPtr SetWindowLong(IntPtr hwnd, int index, MyWndProc my);

        /// <summary>
        /// Installs a hook for threadID; the returned handle is what CallNextHookEx and
        /// UnhookWindowsHookEx take.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public extern static IntPtr SetWindowsHookEx(int type, HookProc hook, IntPtr instance, int threadID);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public extern static int GetUpdateRect(IntPtr hwnd, ref RECT rect, bool erase);

        /// <summary>
        /// Returns the whole window in screen coordinates, unlike GetClientRect, whose rectangle is
        /// client-relative.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public extern static bool GetWindowRect(IntPtr handle, ref RECT r);

        public delegate int HookProc(int code,IntPtr wparam,ref CWPSTRUCT cwp);

        public delegate int MyWndProc(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        /// <summary>
        /// BeginPaint and EndPaint must be paired with the same PAINTSTRUCT while handling a paint
        /// message.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public extern static IntPtr BeginPaint(IntPtr hWnd, ref PAINTSTRUCT ps);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public extern static bool EndPaint(IntPtr hWnd, ref PAINTSTRUCT ps);

        /// <summary>
        /// IntPtr overload for messages whose parameters or result are pointer-sized.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public extern static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public extern static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref RECTITEM r);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public extern static int SendMessage(IntPtr hWnd, int msg, int wParam, ref HDHITTESTINFO hti);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public extern static int SendMessage(IntPtr hWnd, int msg, int wParam, ref HDLAYOUT hdl);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public extern static int SendMessage(IntPtr hWnd, int msg, int wParam, ref HDITEM hdi);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public extern static int SendMessage(IntPtr hWnd, int msg, int wParam, ref LVCOLUMN lvc);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public extern static int SendMessage(IntPtr hWnd, int msg, int wParam, ref DRAWITEMSTRUCT dis);

	} // User32
	#endregion
}
