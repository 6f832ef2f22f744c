#region Using Directives

using System;

#endregion

namespace Imaging.Reports.ReportObjects
{
    /// <summary>
    /// Reads the printer's unprintable margins once, at construction, and exposes them in
    /// hundredths of an inch.
    /// </summary>
    internal class PrinterHardMargins 
    {
        const int PHYSICALOFFSETX = 112;
        const int PHYSICALOFFSETY = 113;

        int mHardMarginX;
        int mHardmarhinY;


        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int capindex);


        
        public PrinterHardMargins(System.Drawing.Graphics printerGraphics)

         {
             // The device context must be released before the Graphics object is used again, so
             // ReleaseHdc comes before the resolution is read.
             IntPtr hdc = printerGraphics.GetHdc();

             mHardMarginX = GetDeviceCaps(hdc, PHYSICALOFFSETX);
             mHardmarhinY = GetDeviceCaps(hdc, PHYSICALOFFSETY);

            //
            // Release the handle we created
            printerGraphics.ReleaseHdc(hdc);


            // Converts the physical offset from device pixels to hundredths of an inch, the
            // default GDI+ page unit for printing. For example, 75 pixels at 300 dpi gives 25.
            this.mHardMarginX = (int)((100.0 * (double)this.mHardMarginX) / (double)printerGraphics.DpiX);
            this.mHardmarhinY = (int)((100.0 * (double)this.mHardmarhinY) / (double)printerGraphics.DpiY);
        }

        public int HardMarginX
        {
            get { return this.mHardMarginX; }

        }

        public int HardMarginY
        {
            get { return this.mHardmarhinY; }

        }
    }
}
