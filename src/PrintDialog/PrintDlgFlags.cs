using System;

namespace Imaging.Reports.PrintDialog
{
    /// <summary>
    /// PD_* flags of the PRINTDLG structure, with the values from the Windows headers. They are
    /// int constants so they can be OR-ed into PRINTDLG.Flags.
    /// </summary>
    internal static class PrintDlgFlags
    {
        public const int NOPAGENUMS = 0x00000008;
        public const int COLLATE = 0x00000010;
        public const int ENABLEPRINTHOOK = 0x00001000;
        public const int DISABLEPRINTTOFILE = 0x00080000;
        public const int HIDEPRINTTOFILE = 0x00100000;
    }
}
