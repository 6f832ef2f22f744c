/*
 * Win32 constants and marshalled types for the common print dialog and its hook: window message
 * and button-state codes, SetWindowPos z-order handles and flags, the PRINTDLG structure, a page
 * range pair and the dialog's result codes. The values are fixed by the Windows API and must not
 * be changed, because they are combined or compared as raw numbers when passed to native code.
 */
using System;
using System.Runtime.InteropServices;

namespace Imaging.Reports.PrintDialog
{
    internal class WndMsg
    {
        public const ushort WM_INITDIALOG = 0x110;
        public const ushort WM_DESTROY = 0x2;
        public const ushort WM_SIZE = 0x5;
        public const ushort WM_NOTIFY = 0x4E;
        public const ushort WM_SETFOCUS = 0x7;
        public const ushort WM_LBUTTONDOWN = 0x201;
        public const ushort WM_RBUTTONDOWN = 0x204;
        public const ushort WM_MOVE = 0x3;
        public const ushort WM_SETFONT = 0x30;
        public const ushort WM_GETFONT = 0x31;
        public const ushort WM_GETTEXTLENGTH = 0x000E;
        public const ushort WM_GETTEXT = 0x000D;
        public const ushort WM_SETTEXT = 0x000C;
        /// <summary>
        /// BM_GETCHECK returns one of the BST_ values below, and BM_SETCHECK takes one as its
        /// wParam.
        /// </summary>
        public const ushort BM_GETCHECK = 0x00F0;
        public const ushort BM_SETCHECK = 0x00F1;
        public const ushort BST_CHECKED = 0x0001;
        public const ushort BST_INDETERMINATE = 0x0002;
        public const ushort BST_UNCHECKED = 0x0000;
    }

    internal class WndZOrder
    {
        public const uint HWND_TOP = 0;
        public const uint HWND_BOTTOM = 1;
        /// <summary>
        /// These are the handle values -1 and -2 written as unsigned 32-bit numbers, passed as
        /// hWndInsertAfter.
        /// </summary>
        public const uint HWND_TOPMOST = 0xFFFFFFFF;
        public const uint HWND_NOTOPMOST = 0xFFFFFFFE;
    }

    internal class WndPos
    {
        /// <summary>
        /// Each SWP_ flag is a single bit meant to be ORed with others; for example, SWP_NOSIZE |
        /// SWP_NOMOVE = 0x0003 keeps size and position and leaves only the z-order to change.
        /// </summary>
        public static ushort SWP_NOSIZE = 0x0001;
        public static ushort SWP_NOMOVE = 0x0002;
        public static ushort SWP_NOZORDER = 0x0004;
        public static ushort SWP_NOREDRAW = 0x0008;
        public static ushort SWP_NOACTIVATE = 0x0010;
        public static ushort SWP_FRAMECHANGED = 0x0020;
        public static ushort SWP_SHOWWINDOW = 0x0040;
        public static ushort SWP_HIDEWINDOW = 0x0080;
        public static ushort SWP_NOCOPYBITS = 0x0100;
        public static ushort SWP_NOOWNERZORDER = 0x0200;
        public static ushort SWP_NOSENDCHANGING = 0x0400;
    }

    // ---------- structs and objects to marshal ---------- //
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 1), ComVisibleAttribute(false)]
    internal class PRINTDLG
    {
        /// <summary>
        /// Pack = 1 lays these fields out back to back in declaration order, so the field order and
        /// widths define the native layout; lStructSize tells the dialog which size to expect.
        /// </summary>
        public Int32 lStructSize;
        public IntPtr hwndOwner;
        public IntPtr hDevMode;
        public IntPtr hDevNames;
        public IntPtr hDC = IntPtr.Zero;
        public Int32 Flags;
        public Int16 FromPage;
        public Int16 ToPage;
        public Int16 MinPage;
        public Int16 MaxPage;
        public Int16 Copies;
        public IntPtr hInstance = IntPtr.Zero;
        public IntPtr lCustData = IntPtr.Zero;
        public PrintHookProc lpfnPrintHook;        // must be public for correct marshalling 
        public IntPtr lpfnSetupHook = IntPtr.Zero;
        public IntPtr lpPrintTemplateName = IntPtr.Zero;
        public IntPtr lpSetupTemplateName = IntPtr.Zero;
        public IntPtr hPrintTemplate = IntPtr.Zero;
        public IntPtr hSetupTemplate = IntPtr.Zero;
    }
    internal class PRINTPAGERANGE
    {
        public Int32 nFromPage;
        public Int32 nToPage;
    }
    /// <summary>
    /// These match the dwResultAction values that PrintDlgEx returns.
    /// </summary>
    internal class PD_RESULT
    {
        public const int PRINT = 1;
        public const int CANCEL = 0;
        public const int APPLY = 2;
    }
}
