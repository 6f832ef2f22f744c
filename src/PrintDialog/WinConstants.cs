using System;

namespace Imaging.Reports.PrintDialog
{
    /// <summary>
    /// Window messages and button states the print dialog hook sends and handles, with the values
    /// from the Windows headers. The two hook messages are ushort to match the hook's msg
    /// parameter; the rest are uint to match SendMessage.
    /// </summary>
    internal static class WinConstants
    {
        public const ushort WM_INITDIALOG = 0x0110;
        public const ushort WM_DESTROY = 0x0002;
        public const uint WM_SETTEXT = 0x000C;
        public const uint WM_GETTEXT = 0x000D;
        public const uint WM_GETTEXTLENGTH = 0x000E;
        public const uint BM_GETCHECK = 0x00F0;
        public const uint BM_SETCHECK = 0x00F1;
        public const uint BST_UNCHECKED = 0x0000;
        public const uint BST_CHECKED = 0x0001;
    }
}
