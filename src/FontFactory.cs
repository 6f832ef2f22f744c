/*
 * Builds GDI+ fonts for reports so that a bad face name, family or size does not surface as an
 * exception. Each CreateFont overload first tries the requested font, then the generic sans serif
 * family at the requested size, and last a 12-point generic sans serif font. ParseLogFontIniEntry
 * turns a comma-delimited LOGFONT-style entry into a face name, point size and style. It converts
 * the pixel height to points using the display's vertical DPI read through gdi32, then hands the
 * result to the name-based CreateFont overload.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Leadtools.Drawing;


namespace Imaging.Reports
{
    // Font factory for printed reports, falling back to a generic sans serif font when a font cannot be created.
    internal class FontFactory
    {
        /// <summary>
        /// Use DLL imports to obtain DPI information
        /// </summary>
        [DllImport("gdi32.dll")]
        static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
        [DllImport("gdi32.dll")]
        static extern IntPtr CreateDC(string lpszDriver, string lpszDevice, string lpszOutput, IntPtr lpInitData);
        [DllImport("gdi32.dll")]
        static extern bool DeleteDC(IntPtr hdc);
        /// <summary>
        /// Index passed to GetDeviceCaps; 90 is the GDI LOGPIXELSY index, which returns the
        /// device's pixels per logical inch along the vertical axis.
        /// </summary>
        private static int LOGPIXELSY = 90;

        /// <summary>
        /// Derives a font from baseFont with another style; only baseFont's size is carried into
        /// the fallbacks, never its family.
        /// </summary>
        public static Font CreateFont(Font baseFont, FontStyle fontStyle)
        {
            Font fontBase = new Font(FontFamily.GenericSansSerif, baseFont.Size, fontStyle);

            try
            {
                fontBase = new Font(baseFont, fontStyle);
                return fontBase;
            }
            catch (System.Exception)
            {
                try
                {
                    fontBase = new Font(FontFamily.GenericSansSerif, baseFont.Size, fontStyle);
                    return fontBase;
                }
                catch { }
            }
            finally
            {
                // Runs on every exit, but a return inside try or catch has already captured its
                // value, so this 12-point font reaches the caller only when both attempts above
                // threw.
                fontBase = new Font(FontFamily.GenericSansSerif, 12, fontStyle);
            }

            return fontBase;
        }

        /// <summary>
        /// Used by ParseLogFontIniEntry. A size the Font constructor rejects, such as zero or
        /// negative, also fails the sans serif retry at that same size, so such input always ends
        /// at the 12-point font.
        /// </summary>
        public static Font CreateFont(string fontName, float fontSize, FontStyle fontStyle)
        {
            Font fontBase = new Font(FontFamily.GenericSansSerif, 12, fontStyle);

            try
            {
                fontBase = new Font(fontName, fontSize, fontStyle);
                return fontBase;
            }
            catch (System.Exception)
            {
                try
                {
                    fontBase = new Font(FontFamily.GenericSansSerif, fontSize, fontStyle);
                    return fontBase;
                }
                catch { }
            }
            finally
            {
                fontBase = new Font(FontFamily.GenericSansSerif, 12, fontStyle);
            }

            return fontBase;
        }

        /// <summary>
        /// Style-less variant of the name overload; every fallback uses the regular style.
        /// </summary>
        public static Font CreateFont(string fontName, float fontSize)
        {
            Font fontBase = new Font(FontFamily.GenericSansSerif, 12);

            try
            {
                fontBase = new Font(fontName, fontSize);
                return fontBase;
            }
            catch (System.Exception)
            {
                try
                {
                    fontBase = new Font(FontFamily.GenericSansSerif, fontSize);
                    return fontBase;
                }
                catch { }
            }
            finally
            {
                fontBase = new Font(FontFamily.GenericSansSerif, 12);
            }

            return fontBase;
        }

        /// <summary>
        /// Same three-step order taking a FontFamily: the retry keeps fontSize and fontStyle, and
        /// the last resort keeps only fontStyle.
        /// </summary>
        public static Font CreateFont(FontFamily fontFamily, float fontSize, FontStyle fontStyle)
        {
            Font fontBase = new Font(FontFamily.GenericSansSerif, 12, fontStyle);

            try
            {
                fontBase = new Font(fontFamily, fontSize, fontStyle);
                return fontBase;
            }
            catch (System.Exception)
            {
                try
                {
                    fontBase = new Font(FontFamily.GenericSansSerif, fontSize, fontStyle);
                    return fontBase;
                }
                catch { }
            }
            finally
            {
                fontBase = new Font(FontFamily.GenericSansSerif, 12, fontStyle);
            }
            return fontBase;
        }

        /// <summary>
        /// Style-less FontFamily variant with the same fallback order.
        /// </summary>
        public static Font CreateFont(FontFamily fontFamily, float fontSize)
        {
            Font fontBase = new Font(FontFamily.GenericSansSerif, 12);

            try
            {
                fontBase = new Font(fontFamily, fontSize);
                return fontBase;
            }
            catch (System.Exception)
            {
                try
                {
                    fontBase = new Font(FontFamily.GenericSansSerif, fontSize);
                    return fontBase;
                }
                catch { }
            }
            finally
            {
                fontBase = new Font(FontFamily.GenericSansSerif, 12);
            }
            return fontBase;
        }


        /// <summary>
        /// Parses a comma delimited font entry generated from Win32 API's LOGFONT{} structure
        /// </summary>
        /// <param name="iniEntry">
        /// Comma delimited entry: height, weight, italic, (unused), face name
        /// </param>
        /// <returns>Returns a properly initialized Font object</returns>
        public static Font ParseLogFontIniEntry(string iniEntry)
        {
            // Defaults that stand when the entry has too few fields to reach the index that sets
            // them: 12 points, regular, Verdana.
            float fontSize = 12;
            FontStyle fontStyle = FontStyle.Regular;
            string fontName = "Verdana";

            // Only positions 0, 1, 2 and 4 are read and extra fields are ignored; a face name that
            // itself contains a comma is cut at that comma.
            string[] settings = iniEntry.Split(",".ToCharArray());
            for (int i = 0; i < settings.Length; i++)
            {
                string setting = settings[i].Trim();
                switch (i)
                {
                    case 0:
                        try
                        {
                            float sizeEm;
                            // A failed parse leaves sizeEm at 0, which produces a size of 0 below.
                            float.TryParse(setting, out sizeEm);

                            IntPtr dc = CreateDC("DISPLAY", null, null, IntPtr.Zero);
                            float pixelsToInches = GetDeviceCaps(dc, LOGPIXELSY);
                            // Converts a height in pixels to points as pixels * 72 / dpi, negated
                            // so the negative heights LOGFONT uses for character height become
                            // positive. Example: -16 at 96 dpi gives -16 * 72 / 96 = -12, which
                            // becomes 12 points. A zero or positive height gives a size Font
                            // rejects, so CreateFont falls back to 12 points.
                            fontSize = (sizeEm * 72) / pixelsToInches * -1; //create font as -1 * height
                            DeleteDC(dc);
                        }
                        catch (System.Exception)
                        {
                        }
                        break;
                    case 1:
                        int fontWeight = 400; //default is normal
                        // TryParse sets fontWeight to 0 when parsing fails, so an unreadable
                        // weight counts as not bold; only weights above 400, such as 700, add
                        // Bold.
                        int.TryParse(setting, out fontWeight);

                        if (fontWeight > 400)
                            fontStyle |= FontStyle.Bold;
                        break;
                    case 2:
                        int fontItalic = 0; //default is no italics
                        // Any positive value turns italic on; an unreadable value parses to 0 and
                        // leaves it off.
                        int.TryParse(setting, out fontItalic);
                        if (fontItalic > 0)
                            fontStyle |= FontStyle.Italic;
                        break;
                    case 4: //fontFace
                        fontName = setting;
                        break;
                }
            }

            // Goes through the name overload so an unknown face or an unusable size ends in its
            // fallbacks.
            return CreateFont(fontName, fontSize, fontStyle);
        }
    }
}
