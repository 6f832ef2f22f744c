using System.Runtime.InteropServices;

namespace Imaging.Reports.GraphicsUtil
{
    /// <summary>
    /// The DLLVERSIONINFO structure that DllGetVersion fills; cbSize must hold its size before the call.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DLLVERSIONINFO
    {
        public int cbSize;
        public int dwMajorVersion;
        public int dwMinorVersion;
        public int dwBuildNumber;
        public int dwPlatformID;
    }
}
