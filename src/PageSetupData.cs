/*
 * Holds a report's page settings (paper, orientation, units, margins, background color, template
 * name and printer) and converts them to and from an XML element. The constructor seeds the paper
 * choice from the system locale's paper size. PaperWidth and PaperHeight then take dimensions from
 * a standard-size table indexed by PaperSizeIndex, or from custom values when the index falls
 * outside it, and swap them when the orientation is not portrait. Assigning a non-empty
 * DefaultPrinter queries that printer and fills the hard margins. FromXml builds an instance
 * through the property setters, so the order in which it assigns them matters, and ToXml writes
 * matching elements.
 */
namespace Imaging.Reports
{
    using System;
    using System.Text;
    using System.Drawing.Printing;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Xml;
    using System.Globalization;

    public class PageSetupData {
        /// <summary>
        /// Win32 call that writes the requested locale value as text into the buffer and returns
        /// the number of characters written, or 0 on failure.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetLocaleInfo")]
        static extern int GetLocaleInfo(uint Locale, uint LCType, [Out] StringBuilder lpLCData, int cchData);
        const uint LOCALE_SYSTEM_DEFAULT = 0x0400;
        /// <summary>
        /// Asks GetLocaleInfo for the locale's default paper size as a numeric code.
        /// </summary>
        public const uint LOCALE_IPAPERSIZE = 0x100A;

        /// <summary>
        /// Names are in the same order as the rows of _StandardDimensions, so a name's position is
        /// its PaperSizeIndex value. FromXml and ToXml use these names.
        /// </summary>
        private static string[] _PaperSizes = { "Letter", "Legal", "A3", "A4", "A5" };
        /// <summary>
        /// Each row holds the portrait width, then the portrait height, matching inch sizes (Letter
        /// is 8.5 by 11). The width and height getters swap the columns for landscape.
        /// </summary>
        private static float[,] _StandardDimensions = { { 8.5f, 11 }, { 8.5f, 14 }, { 11.702f, 16.548f }, { 8.274f, 11.702f }, { 5.8312f, 8.274f } };

        // Sets some levels of defaults
        #region Constructors
        public PageSetupData()
        {
            StringBuilder szDefSize = new StringBuilder(256);
            // The buffer's capacity is passed as the character limit, so the call cannot write
            // past it.
            int result = GetLocaleInfo(LOCALE_SYSTEM_DEFAULT, LOCALE_IPAPERSIZE, szDefSize, szDefSize.Capacity);

            int defaultPageSizeCode;
            // A result of 0 or unparsable text leaves PaperSizeIndex at its default of 0, which is
            // Letter.
            if (result > 0 && int.TryParse(szDefSize.ToString().Trim(), out defaultPageSizeCode)) {
                // Locale codes are compared with PaperKind values. Only Letter, Legal, A3 and A4
                // are matched, so any other code leaves Letter selected and A5 is never chosen
                // here.
                switch (defaultPageSizeCode) {
                  case (int)PaperKind.Letter: PaperSizeIndex = 0; break;
                  case (int)PaperKind.Legal: PaperSizeIndex = 1; break;
                  case (int)PaperKind.A3: PaperSizeIndex = 2; break;
                  case (int)PaperKind.A4: PaperSizeIndex = 3; break;
                }
            }
        }

        #endregion

        #region Properties
        string _TemplateName = "";
        public string TemplateName {
            get { return _TemplateName; }
            set { _TemplateName = value; }
        }

        PageOrientation _Orientation;
        public PageOrientation Orientation {
            get { return _Orientation; }
            set { _Orientation = value; }
        }

        PageUnit _MeasurementUnit;
        public PageUnit Units {
            get { return _MeasurementUnit; }
            set { _MeasurementUnit = value; }
        }

        Color _BGColor = Color.White;
        public Color BackgroundColor {
            get { return _BGColor; }
            set { _BGColor = value; }
        }

        /// <summary>
        /// Values 0 to 4 select a standard size. -1 marks a custom size and is the only value for
        /// which the width and height setters store anything. Other out-of-range values read the
        /// custom dimensions but cannot set them. Nothing checks the range on assignment.
        /// </summary>
        int _SelectedPaperIndex;
        public int PaperSizeIndex {
            get { return _SelectedPaperIndex; }
            set { _SelectedPaperIndex = value; }
        }

        /// <summary>
        /// The custom size is held in portrait terms: _CustomDimX is the width when portrait and
        /// the height when landscape.
        /// </summary>
        float _CustomDimX;
        float _CustomDimY;
        float _MarginTop;
        float _MarginBottom;
        float _MarginLeft;
        float _MarginRight;
        public float PaperWidth {
            get {
                // For a standard size the table gives the result, with columns swapped for
                // landscape. For example, index 3 (A4) in landscape returns 11.702.
                if (_SelectedPaperIndex >= 0 && _SelectedPaperIndex < _PaperSizes.Length) {
                    if (_Orientation == PageOrientation.Portrait)
                        return _StandardDimensions[_SelectedPaperIndex, 0];
                    else
                        return _StandardDimensions[_SelectedPaperIndex, 1];
                }
                else {
                    if (_Orientation == PageOrientation.Portrait)
                        return _CustomDimX;
                    else
                        return _CustomDimY;
                }
            }
            set {
                // The value is stored as the portrait width, whatever the current orientation.
                // While a standard size is selected the assignment is silently dropped.
                if (_SelectedPaperIndex == -1)
                    _CustomDimX = value;
            }
        }
        public float PaperHeight {
            get {
                // Mirrors PaperWidth with the columns reversed. For example, Letter in landscape
                // returns 8.5.
                if (_SelectedPaperIndex >= 0 && _SelectedPaperIndex < _PaperSizes.Length) {
                    if (_Orientation == PageOrientation.Portrait)
                        return _StandardDimensions[_SelectedPaperIndex, 1];
                    else
                        return _StandardDimensions[_SelectedPaperIndex, 0];
                }
                else {
                    if (_Orientation == PageOrientation.Portrait)
                        return _CustomDimY;
                    else
                        return _CustomDimX;
                }
            }
            set {
                // Stored as the portrait height; dropped unless PaperSizeIndex is -1.
                if (_SelectedPaperIndex == -1)
                    _CustomDimY = value;
            }
        }
        public float MarginTop {
            get { return _MarginTop; }
            set { _MarginTop = value; }
        }
        public float MarginBottom{
            get { return _MarginBottom; }
            set { _MarginBottom = value; }
        }
        public float MarginLeft {
            get { return _MarginLeft; }
            set { _MarginLeft = value; }
        }
        public float MarginRight {
            get { return _MarginRight; }
            set { _MarginRight = value; }
        }

        /// <summary>
        /// The four hard margins are filled in inches by the DefaultPrinter setter. Their own
        /// setters let callers override them.
        /// </summary>
        float _HardMarginTop;
        public float HardMarginTop {
          get { return _HardMarginTop; }
          set { _HardMarginTop = value; }
        }

        float _HardMarginBottom;
        public float HardMarginBotttom {
          get { return _HardMarginBottom; }
          set { _HardMarginBottom = value; }
        }

        float _HardMarginLeft;
        public float HardMarginLeft {
          get { return _HardMarginLeft; }
          set { _HardMarginLeft = value; }
        }

        float _HardMarginRight;
        public float HardMarginRight {
          get { return _HardMarginRight; }
          set { _HardMarginRight = value; }
        }

        string _DefaultPrinter = "";
        public string DefaultPrinter {
            get { return _DefaultPrinter; }
            set {
                _DefaultPrinter = value;
                // Only a non-empty name triggers the printer query. Assigning an empty name leaves
                // the hard margins as they were.
                if (_DefaultPrinter != "") {
                  // Any exception from the printer calls, such as one caused by an unknown printer
                  // name, is swallowed. The hard margins then keep their previous values, because
                  // they are assigned only after every query has succeeded.
                  try {
                    PrinterSettings ps = new PrinterSettings();
                    ps.PrinterName = _DefaultPrinter;
                    ps.CreateMeasurementGraphics();
                    // PrintableArea and Bounds are in hundredths of an inch, so dividing by 100
                    // below yields inches.
                    RectangleF area = ps.DefaultPageSettings.PrintableArea;
                    float width;
                    float height;
                    if (ps.DefaultPageSettings.Landscape) {
                      width = ps.DefaultPageSettings.Bounds.Height;
                      height = ps.DefaultPageSettings.Bounds.Width;
                    }
                    else {
                      width = ps.DefaultPageSettings.Bounds.Width;
                      height = ps.DefaultPageSettings.Bounds.Height;
                    }
                    _HardMarginLeft = area.Left / 100f;
                    // The right margin is whatever lies beyond the printable rectangle. For
                    // example, a width of 850 with area.Left 25 and area.Width 800 gives
                    // (850-25-800)/100 = 0.25 inch.
                    _HardMarginRight = (width - area.Left - area.Width) / 100f;
                    _HardMarginTop = area.Top / 100f;
                    _HardMarginBottom = (height - area.Top - area.Height) / 100f;
                    
                  }
                  catch { }
                }
            }
        }

        /// <summary>
        /// Defaults to true. MakeCopy copies it, but ToXml does not write it and FromXml does not
        /// read it.
        /// </summary>
        bool _IsMisarioScreenLayout=true;
        public bool IsMisarioLayout
        {
            get { return _IsMisarioScreenLayout; }
            set { _IsMisarioScreenLayout = value; }
        }
        
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns the same array the lookups use, so each position equals the PaperSizeIndex for
        /// that name.
        /// </summary>
        public static string[] GetPaperTypes() {
            return _PaperSizes;
        }

        public PageSetupData MakeCopy() {
            // The constructor's locale-based paper choice is overwritten when the index is copied
            // below.
            PageSetupData copy = new PageSetupData();
            copy.Orientation = this.Orientation;
            copy.Units = this.Units;
            copy.BackgroundColor = this.BackgroundColor;
            copy.PaperSizeIndex = this.PaperSizeIndex;
            // The fields are copied directly because the PaperWidth and PaperHeight setters would
            // drop values unless the index is -1. This also keeps custom values held while a
            // standard size is selected.
            copy._CustomDimX = this._CustomDimX;
            copy._CustomDimY = this._CustomDimY;
            copy.MarginTop = this.MarginTop;
            copy.MarginBottom = this.MarginBottom;
            copy.MarginLeft = this.MarginLeft;
            copy.MarginRight = this.MarginRight;
            // Hard margins are not copied. This setter recomputes them from the printer when the
            // name is non-empty; otherwise the copy keeps zero margins.
            copy.DefaultPrinter = this.DefaultPrinter;
            copy.IsMisarioLayout = this.IsMisarioLayout;
            copy.TemplateName = this.TemplateName;
            return copy;
        }


        #endregion

        #region Serialization Methods

        public static PageSetupData FromXml(XmlElement pageSetupElem) {

            // Starts from constructor defaults; each missing element or attribute leaves its
            // default in place.
            PageSetupData rptPageSetup = new PageSetupData();

            XmlElement defPrinterElem = pageSetupElem["DefaultPrinter"];
            if (defPrinterElem != null) {
                XmlAttribute printerAttrib = defPrinterElem.Attributes["PrinterName"];
                if (printerAttrib != null) {
                    // Setting the printer queries it immediately and fills the hard margins.
                    rptPageSetup.DefaultPrinter = printerAttrib.Value;
                }
            }

            XmlElement orientationElem = pageSetupElem["Orientation"];
            if (orientationElem != null) {
                XmlAttribute orientationAttrib = orientationElem.Attributes["Value"];
                if (orientationAttrib != null) {
                    // The match is exact. Any other value, including lowercase "portrait", gives
                    // Landscape.
                    if (orientationAttrib.Value == "Portrait") {
                        rptPageSetup.Orientation = PageOrientation.Portrait;
                    }
                    else {
                        rptPageSetup.Orientation = PageOrientation.Landscape;
                    }
                }
            }

            XmlElement unitsElem = pageSetupElem["Units"];
            if (unitsElem != null) {
                XmlAttribute unitsAttrib = unitsElem.Attributes["Value"];
                if (unitsAttrib != null) {
                    // Anything but "Inches" gives Millimeter, including the "Metric" that ToXml
                    // writes.
                    if (unitsAttrib.Value == "Inches") {
                        rptPageSetup.Units = PageUnit.Inches;
                    }
                    else {
                        rptPageSetup.Units = PageUnit.Millimeter;
                    }
                }
            }

            XmlElement paperElem = pageSetupElem["Paper"];
            if (paperElem != null) {
                XmlAttribute paperAttrib = paperElem.Attributes["Type"];
                if (paperAttrib != null) {
                    string typeAttrib = paperAttrib.Value;
                    // If its custom that we have to specific the extra two attributes
                    if (typeAttrib == "Custom") {
                        // The index must be set to -1 before width and height are assigned,
                        // because their setters ignore values for any other index.
                        rptPageSetup.PaperSizeIndex = -1;
                        XmlAttribute customWidthAttrib = paperElem.Attributes["Width"];
                        if (customWidthAttrib != null) {
                            // Width is stored as the portrait width, regardless of any Orientation
                            // read earlier.
                            rptPageSetup.PaperWidth = ParseFloat(customWidthAttrib.Value);
                        }
                        XmlAttribute customHeightAttrib = paperElem.Attributes["Height"];
                        if (customHeightAttrib != null) {
                            rptPageSetup.PaperHeight = ParseFloat(customHeightAttrib.Value);
                        }
                    }
                    else {
                        // The match is case-sensitive. An unknown name leaves the locale-derived
                        // index unchanged.
                        for (int i = 0; i < _PaperSizes.Length; i++) {
                            if (_PaperSizes[i] == typeAttrib) {
                                rptPageSetup.PaperSizeIndex = i;
                                break;
                            }
                        }
                    }
                }
            }

            XmlElement marginElem = pageSetupElem["Margins"];
            if (marginElem != null) {
                XmlAttribute topAttrib = marginElem.Attributes["Top"];
                if (topAttrib != null) {
                    rptPageSetup.MarginTop = ParseFloat(topAttrib.Value);
                }
                XmlAttribute bottomAttrib = marginElem.Attributes["Bottom"];
                if (bottomAttrib != null) {
                    rptPageSetup.MarginBottom = ParseFloat(bottomAttrib.Value);
                }
                XmlAttribute leftAttrib = marginElem.Attributes["Left"];
                if (leftAttrib != null) {
                    rptPageSetup.MarginLeft = ParseFloat(leftAttrib.Value);
                }
                XmlAttribute rightAttrib = marginElem.Attributes["Right"];
                if (rightAttrib != null) {
                    rptPageSetup.MarginRight = ParseFloat(rightAttrib.Value);
                }
            }

            // Load custom attributes
            XmlElement templateElem = pageSetupElem["TemplateName"];
            if (templateElem != null) {
                XmlAttribute templateAttrib = templateElem.Attributes["Name"];
                if (templateAttrib != null)
                    rptPageSetup.TemplateName = templateAttrib.Value;
            }

            XmlElement bgColorElem = pageSetupElem["BGColor"];
            if (bgColorElem != null) {
                XmlAttribute colorAttrib = bgColorElem.Attributes["Value"];
                if (colorAttrib != null) {
                    int color;
                    // The value is read as a signed decimal ARGB integer, as ToXml writes it. If
                    // parsing fails, color stays 0, which gives a color with all components zero.
                    int.TryParse(colorAttrib.Value, out color);
                    rptPageSetup.BackgroundColor = Color.FromArgb(color);
                }
            }

            return rptPageSetup;
        }

        /// <summary>
        /// Tries the invariant culture first, which reads the "F1" text ToXml writes, then the
        /// current culture. For example, under a culture with a comma decimal separator, "8,5"
        /// fails the first parse and reads as 8.5 in the second. If both fail, the result is 0.
        /// </summary>
        private static float ParseFloat(string text) {
            float value;
            if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                float.TryParse(text, out value);
            return value;
        }

        public XmlElement ToXml(XmlDocument xmlDoc) {
            // Uses "PageSetup" as the element name.
            return this.ToXml(xmlDoc, "PageSetup");
        }
        public XmlElement ToXml(XmlDocument xmlDoc, string elementName) {

            XmlElement element = xmlDoc.CreateElement(elementName);

            // Output Paper
            XmlElement paperElem = xmlDoc.CreateElement("Paper");
            element.AppendChild(paperElem);
            // Any negative index is written as Custom. A non-negative index is written as the name
            // at that position.
            if (this._SelectedPaperIndex >= 0) {
                XmlAttribute typeAttrib = xmlDoc.CreateAttribute("Type");
                typeAttrib.Value = _PaperSizes[this._SelectedPaperIndex];
                paperElem.Attributes.Append(typeAttrib);
            }
            else {
                XmlAttribute typeAttrib = xmlDoc.CreateAttribute("Type");
                typeAttrib.Value = "Custom";
                paperElem.Attributes.Append(typeAttrib);

                XmlAttribute widthAttrib = xmlDoc.CreateAttribute("Width");
                // "F1" keeps one decimal place, so 8.274 is written as "8.3". Values read back can
                // therefore differ from those saved by up to 0.05.
                widthAttrib.Value = this._CustomDimX.ToString("F1", CultureInfo.InvariantCulture);
                paperElem.Attributes.Append(widthAttrib);

                XmlAttribute heightAttrib = xmlDoc.CreateAttribute("Height");
                heightAttrib.Value = this._CustomDimY.ToString("F1", CultureInfo.InvariantCulture);
                paperElem.Attributes.Append(heightAttrib);
            }

            // Output Orientation
            XmlElement orientationElem = xmlDoc.CreateElement("Orientation");
            element.AppendChild(orientationElem);
            XmlAttribute valueAttrib = xmlDoc.CreateAttribute("Value");
            if (this._Orientation == PageOrientation.Portrait)
                valueAttrib.Value = "Portrait";
            else
                valueAttrib.Value = "Landscape";
            orientationElem.Attributes.Append(valueAttrib);

            // Output Units
            XmlElement unitsElem = xmlDoc.CreateElement("Units");
            element.AppendChild(unitsElem);
            XmlAttribute unitsAttrib = xmlDoc.CreateAttribute("Value");
            if (this._MeasurementUnit == PageUnit.Inches)
                unitsAttrib.Value = "Inches";
            else
                unitsAttrib.Value = "Metric";
            unitsElem.Attributes.Append(unitsAttrib);

            // Output Margins
            XmlElement marginElem = xmlDoc.CreateElement("Margins");
            element.AppendChild(marginElem);
            XmlAttribute marginAttrib = xmlDoc.CreateAttribute("Top");
            // Margins use the same one-decimal format, so 0.33 is saved as "0.3".
            marginAttrib.Value = this._MarginTop.ToString("F1", CultureInfo.InvariantCulture);
            marginElem.Attributes.Append(marginAttrib);
            marginAttrib = xmlDoc.CreateAttribute("Bottom");
            marginAttrib.Value = this._MarginBottom.ToString("F1", CultureInfo.InvariantCulture);
            marginElem.Attributes.Append(marginAttrib);
            marginAttrib = xmlDoc.CreateAttribute("Left");
            marginAttrib.Value = this._MarginLeft.ToString("F1", CultureInfo.InvariantCulture);
            marginElem.Attributes.Append(marginAttrib);
            marginAttrib = xmlDoc.CreateAttribute("Right");
            marginAttrib.Value = this._MarginRight.ToString("F1", CultureInfo.InvariantCulture);
            marginElem.Attributes.Append(marginAttrib);

            // Save away custom attributes
            XmlElement templateElem = xmlDoc.CreateElement("TemplateName");
            XmlAttribute templateAttrib = xmlDoc.CreateAttribute("Name");
            templateAttrib.Value = this._TemplateName;
            templateElem.Attributes.Append(templateAttrib);
            element.AppendChild(templateElem);

            XmlElement colorElem = xmlDoc.CreateElement("BGColor");
            XmlAttribute colorAttrib = xmlDoc.CreateAttribute("Value");
            // ToArgb gives a signed value, so White is written as -1; FromXml parses it back with
            // int.TryParse.
            colorAttrib.Value = this._BGColor.ToArgb().ToString();
            colorElem.Attributes.Append(colorAttrib);
            element.AppendChild(colorElem);

            XmlElement defPrinterElem = xmlDoc.CreateElement("DefaultPrinter");
            XmlAttribute printerAttrib = xmlDoc.CreateAttribute("PrinterName");
            // The printer name is written even when empty. On load, an empty name makes the setter
            // skip the printer query.
            printerAttrib.Value = this._DefaultPrinter;
            defPrinterElem.Attributes.Append(printerAttrib);
            element.AppendChild(defPrinterElem);

            // Hard margins and IsMisarioLayout are not part of the element; on load, the hard
            // margins come only from the printer query.
            return element;
        }

        #endregion
    }
}
