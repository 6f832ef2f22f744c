/*
 * Declares point and rectangle structs and a window-procedure-shaped callback delegate; field
 * order determines their memory layout when marshaled.
 */
namespace Imaging.Reports.PrintDialog
{
    using System;
    using System.Windows;

    internal struct POINT
    {
        public int X;
        public int Y;
    }

    internal struct POINTL
    {
        public int x;
        public int y;
    }

    internal delegate IntPtr PrintHookProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

    /// <summary>
    /// Stores edges, not size: width is right minus left.
    /// </summary>
    internal struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
