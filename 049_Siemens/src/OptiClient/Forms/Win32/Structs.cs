/*
 * Declares sequential-layout structures whose field order and sizes mirror native Win32 and
 * common-control structures, for passing to interop calls. The native side reads each field at its
 * offset, so fields must not be reordered, added or resized.
 */
using System;
using System.Runtime.InteropServices;

namespace Siemens.OptiClient.Forms.Win32
{
	/// <summary>
	/// Native structures passed to the User32 and CommCtrl declarations; the field order is the
	/// native layout.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct INITCOMMONCONTROLSEX
	{
		/// <summary>
		/// Size of the structure in bytes, which the caller fills in, e.g. with Marshal.SizeOf,
		/// before passing it.
		/// </summary>
		public int dwSize;
		public int dwICC;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct CWPSTRUCT
	{
		/// <summary>
		/// The native CWPSTRUCT lists lParam before wParam, and this order must stay as it is.
		/// </summary>
		public IntPtr lparam;
		public IntPtr wparam;
		public int message;
		public IntPtr hwnd;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct PAINTSTRUCT
	{
		public IntPtr hdc;
		public int fErase;
		public RECT rcPaint;
		public int fRestore;
		public int fIncUpdate;
		/// <summary>
		/// Marshalled inline as exactly 32 bytes, so the managed layout matches the native reserved
		/// block.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		public byte[] rgbReserved;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct RECTITEM
	{
		public int left;
		public int top;
		public int right;
		public int bottom;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct HDHITTESTINFO
	{
		/// <summary>
		/// The hit-test point, given as two separate ints in place of a POINT.
		/// </summary>
		public int ptX;
		public int ptY;
		public int flags;
		public int iItem;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct HDLAYOUT
	{
		/// <summary>
		/// Pointers to a caller-allocated RECT and WINDOWPOS that the header control reads and
		/// fills.
		/// </summary>
		public IntPtr prc;
		public IntPtr pwpos;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	internal struct HDITEM
	{
		public int mask;
		public int cxy;
		public IntPtr pszText;
		public IntPtr hbm;
		public int cchTextMax;
		public int fmt;
		public int lParam;
		public int iImage;
		public int iOrder;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	internal struct LVCOLUMN
	{
		public int mask;
		public int fmt;
		public int cx;
		public IntPtr pszText;
		public int cchTextMax;
		public int iSubItem;
		public int iImage;
		public int iOrder;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct DRAWITEMSTRUCT
	{
		public int CtlType;
		public int CtlID;
		public int itemID;
		public int itemAction;
		public int itemState;
		public IntPtr hwndItem;
		public IntPtr hDC;
		public RECT rcItem;
		public IntPtr itemData;
	}
}
