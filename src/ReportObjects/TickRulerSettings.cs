/*
 * Holds the formatting of a measuring ruler drawn along one edge of a box: its position, tick
 * spacing and length in millimeters, colors, number font and line width. SaveToXml and LoadFromXml
 * move these values to and from a RulerSettings element using the same attribute names, so
 * renaming one side breaks round trips. MakeCopy duplicates the values, optionally onto another
 * edge. DrawTickRuler converts the millimeter values to pixels at the target DPI and draws the
 * base line. It then walks from the start point to the end point twice, first placing short ticks
 * at each small step, then long ticks at each large step, labeling some of the long ones.
 */
using System.Xml;
using System.Globalization;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace Imaging.Reports.ReportObjects
{
    /// <summary>
    /// Encapsulates the formatting information for a tick ruler
    /// </summary>
    public class TickRulerSettings
    {
        public TickRulerSettings()
        {
            mLocation = TickRulerLocation.Left;
        }

        public TickRulerSettings(TickRulerLocation location)
        {
            mLocation = location;
        }

        /// <summary>
        /// The edge the ruler sits on; DrawTickRuler uses it to choose the axis ticks point along
        /// and the axis they are stepped along.
        /// </summary>
        private TickRulerLocation mLocation;
        private bool mActive;
        private bool mDrawOutside;
        /// <summary>
        /// First number printed by DrawTickRuler; it grows by LargeTick per large tick, and values
        /// of 0 or below are not printed.
        /// </summary>
        private int mStartDistance;
        /// <summary>
        /// Spacing between ticks along the ruler in millimeters; DrawTickRuler steps by these, so
        /// both need to be positive for its drawing loops to advance.
        /// </summary>
        private int mSmallTickDistance = 1;
        private int mLargeTickDistance = 10;
        private int mNumberingInterval = 1;
        private Color mTickColor = Color.White;
        private Color mNumberColor = Color.White;
        private Font mNumberFont = FontFactory.CreateFont("Verdana", 8.0f);
        /// <summary>
        /// Tick lengths in millimeters, measured across the ruler; with the defaults a large tick
        /// is twice as long as a small one.
        /// </summary>
        private int mSmallTickSize = 2;
        private int mLargeTickSize = 4;
        /// <summary>
        /// Pen width in millimeters: 0.25 mm at 300 DPI is 0.25 × 0.0394 × 300 ≈ 2.96 pixels.
        /// </summary>
        private float mLineWidth = 0.25f;

        /// <summary>
        /// Gets or sets the tick ruler location
        /// </summary>
        public TickRulerLocation Location
        {
            get { return mLocation; }
            set { mLocation = value; }
        }

        /// <summary>
        /// Gets or sets whether the tick ruler is active
        /// </summary>
        public bool Active
        {
            get { return mActive; }
            set { mActive = value; }
        }

        /// <summary>
        /// Gets or sets whether to draw the ticks outside the bounding box
        /// </summary>
        public bool DrawOutside
        {
            get { return mDrawOutside; }
            set { mDrawOutside = value; }
        }

        /// <summary>
        /// Gets or sets the small tick distance (in millimeters)
        /// </summary>
        public int SmallTick
        {
            get { return mSmallTickDistance; }
            set { mSmallTickDistance = value; }
        }

        /// <summary>
        /// Gets or sets the large tick distance (in millimeters)
        /// </summary>
        public int LargeTick
        {
            get { return mLargeTickDistance; }
            set { mLargeTickDistance = value; }
        }

        /// <summary>
        /// Gets or sets the small tick size
        /// </summary>
        public int SmallTickSize
        {
            get { return mSmallTickSize; }
            set { mSmallTickSize = value; }
        }

        /// <summary>
        /// Gets or sets the large tick size
        /// </summary>
        public int LargeTickSize
        {
            get { return mLargeTickSize; }
            set { mLargeTickSize = value; }
        }

        /// <summary>
        /// Gets or sets the numbering interval (1=numbers on every large tick, 
        /// 2=numbers on every other large tick, 3=numbers on every third large tick, etc.)
        /// </summary>
        public int NumberingInterval
        {
            get { return mNumberingInterval; }
            set { mNumberingInterval = value; }
        }

        /// <summary>
        /// Gets or sets the start value to use for the ruler
        /// </summary>
        public int Start
        {
            get { return mStartDistance; }
            set { mStartDistance = value; }
        }

        /// <summary>
        /// Gets or sets the tick color
        /// </summary>
        public Color TickColor
        {
            get { return mTickColor; }
            set { mTickColor = value; }
        }

        /// <summary>
        /// Gets or sets the number color
        /// </summary>
        public Color NumberColor
        {
            get { return mNumberColor; }
            set { mNumberColor = value; }
        }

        /// <summary>
        /// Gets or sets the number font
        /// </summary>
        public Font NumberFont
        {
            get { return mNumberFont; }
            set { mNumberFont = value; }
        }

        /// <summary>
        /// Gets or sets the tick line width (in millimeters)
        /// </summary>
        public float LineWidth
        {
            get { return mLineWidth; }
            set { mLineWidth = value; }
        }

        /// <summary>
        /// Serializes the ruler settings to an xml element
        /// </summary>
        /// <param name="xmlDoc">XMLDocument to create the element</param>
        /// <returns>XMLElement</returns>
        public XmlElement SaveToXml(XmlDocument xmlDoc)
        {
            // CreateElement does not insert the element into xmlDoc, so the caller has to append
            // the returned element itself.
            XmlElement rulerSettingsElem = xmlDoc.CreateElement("RulerSettings");

            XmlAttribute locAttr = xmlDoc.CreateAttribute("Location");
            
            // Location is written as its name so that LoadFromXml can match the same four strings.
            switch (mLocation)
            {
                case TickRulerLocation.Left:
                    locAttr.Value = "Left";
                    break;
                case TickRulerLocation.Right:
                    locAttr.Value = "Right";
                    break;
                case TickRulerLocation.Top:
                    locAttr.Value = "Top";
                    break;
                case TickRulerLocation.Bottom:
                    locAttr.Value = "Bottom";
                    break;
            }

            rulerSettingsElem.Attributes.Append(locAttr);

            XmlAttribute activeAttr = xmlDoc.CreateAttribute("Active");
            // Booleans are written as lowercase "true" or "false", the exact text LoadFromXml
            // compares against.
            if (mActive)
                activeAttr.Value = "true";
            else
                activeAttr.Value = "false";

            rulerSettingsElem.Attributes.Append(activeAttr);

            XmlAttribute drawOutsideAttr = xmlDoc.CreateAttribute("DrawOutside");
            if (mDrawOutside)
                drawOutsideAttr.Value = "true";
            else
                drawOutsideAttr.Value = "false";
            rulerSettingsElem.Attributes.Append(drawOutsideAttr);
            
            XmlAttribute smallTickAttr = xmlDoc.CreateAttribute("SmallTick");
            smallTickAttr.Value = mSmallTickDistance.ToString();
            rulerSettingsElem.Attributes.Append(smallTickAttr);

            XmlAttribute largeTickAttr = xmlDoc.CreateAttribute("LargeTick");
            largeTickAttr.Value = mLargeTickDistance.ToString();
            rulerSettingsElem.Attributes.Append(largeTickAttr);

            XmlAttribute smallTickSizeAttr = xmlDoc.CreateAttribute("SmallTickSize");
            smallTickSizeAttr.Value = mSmallTickSize.ToString();
            rulerSettingsElem.Attributes.Append(smallTickSizeAttr);

            XmlAttribute largeTickSizeAttr = xmlDoc.CreateAttribute("LargeTickSize");
            largeTickSizeAttr.Value = mLargeTickSize.ToString();
            rulerSettingsElem.Attributes.Append(largeTickSizeAttr);

            // The attribute is named NumberInterval, not NumberingInterval; LoadFromXml reads the
            // same name, so both must change together.
            XmlAttribute numberingIntervalAttr = xmlDoc.CreateAttribute("NumberInterval");
            numberingIntervalAttr.Value = mNumberingInterval.ToString();
            rulerSettingsElem.Attributes.Append(numberingIntervalAttr);

            XmlAttribute startAttr = xmlDoc.CreateAttribute("Start");
            startAttr.Value = mStartDistance.ToString();
            rulerSettingsElem.Attributes.Append(startAttr);

            XmlAttribute tickColorAttr = xmlDoc.CreateAttribute("TickColor");
            // Colors are stored as their 32-bit ARGB integer; opaque colors have the top byte set
            // and come out negative, so the default white is written as -1.
            tickColorAttr.Value = mTickColor.ToArgb().ToString();
            rulerSettingsElem.Attributes.Append(tickColorAttr);

            XmlAttribute numberColorAttr = xmlDoc.CreateAttribute("NumberColor");
            numberColorAttr.Value = mNumberColor.ToArgb().ToString();
            rulerSettingsElem.Attributes.Append(numberColorAttr);

            // The font goes in a child element holding name, size and style, the three values
            // LoadFromXml passes to FontFactory to rebuild it.
            XmlElement fontElem = xmlDoc.CreateElement("NumberFont");
            XmlAttribute fontNameAttr = xmlDoc.CreateAttribute("Name");
            fontNameAttr.Value = mNumberFont.Name;
            fontElem.Attributes.Append(fontNameAttr);

            XmlAttribute fontSizeAttr = xmlDoc.CreateAttribute("Size");
            // Size and LineWidth are written with the invariant culture, so they parse on any
            // machine.
            fontSizeAttr.Value = mNumberFont.Size.ToString(CultureInfo.InvariantCulture);
            fontElem.Attributes.Append(fontSizeAttr);

            XmlAttribute styleAttr = xmlDoc.CreateAttribute("FontStyle");
            // Only single styles have a name here; a combined style such as Bold | Italic matches
            // no case, so no style name is written and LoadFromXml falls back to Regular.
            switch (mNumberFont.Style)
            {
                case FontStyle.Regular:
                    styleAttr.Value = "Regular";
                    break;
                case FontStyle.Bold:
                    styleAttr.Value = "Bold";
                    break;
                case FontStyle.Italic:
                    styleAttr.Value = "Italic";
                    break;
                case FontStyle.Strikeout:
                    styleAttr.Value = "Strikeout";
                    break;
                case FontStyle.Underline:
                    styleAttr.Value = "Underline";
                    break;
            }

            fontElem.Attributes.Append(styleAttr);
            
            rulerSettingsElem.AppendChild(fontElem);

            XmlAttribute lineWidthAttr = xmlDoc.CreateAttribute("LineWidth");
            lineWidthAttr.Value = mLineWidth.ToString(CultureInfo.InvariantCulture);
            rulerSettingsElem.Attributes.Append(lineWidthAttr);

            return rulerSettingsElem;
        }

        /// <summary>
        /// Initializes the ruler settings from an xml element definition
        /// </summary>
        /// <param name="settingsElem">Xml element representing the tick ruler settings</param>
        public void LoadFromXml(XmlElement settingsElem)
        {
            // Each value is read only when its attribute is present; a missing attribute leaves
            // the field as it was, so a partial element overlays the current settings.
            XmlAttribute locAttr = settingsElem.Attributes["Location"];
            if (locAttr != null)
            {
                // Unrecognized location text leaves mLocation unchanged.
                switch(locAttr.Value)
                {
                    case "Left":
                        mLocation = TickRulerLocation.Left;
                        break;
                    case "Right":
                        mLocation = TickRulerLocation.Right;
                        break;
                    case "Top":
                        mLocation = TickRulerLocation.Top;
                        break;
                    case "Bottom":
                        mLocation = TickRulerLocation.Bottom;
                        break;
                }
            }

            XmlAttribute activeAttr = settingsElem.Attributes["Active"];
            if (activeAttr != null)
            {
                // The comparison is case-sensitive, so "True" or "1" load as false.
                if (activeAttr.Value == "true")
                    mActive = true;
                else
                    mActive = false;
            }

            XmlAttribute drawOutsideAttr = settingsElem.Attributes["DrawOutside"];
            if (drawOutsideAttr != null)
            {
                if (drawOutsideAttr.Value == "true")
                    mDrawOutside = true;
                else
                    mDrawOutside = false;
            }

            XmlAttribute smallTickAttr = settingsElem.Attributes["SmallTick"];
            if (smallTickAttr != null)
            {
                // TryParse writes its out field even on failure, so a present but unparsable value
                // such as "abc" sets the field to 0 instead of keeping the old value; the same
                // holds for each integer attribute below.
                int.TryParse(smallTickAttr.Value, out mSmallTickDistance);
            }

            XmlAttribute largeTickAttr = settingsElem.Attributes["LargeTick"];
            if (largeTickAttr != null)
            {
                int.TryParse(largeTickAttr.Value, out mLargeTickDistance);
            }

            XmlAttribute smallTickSizeAttr = settingsElem.Attributes["SmallTickSize"];
            if (smallTickSizeAttr != null)
            {
                int.TryParse(smallTickSizeAttr.Value, out mSmallTickSize);
            }

            XmlAttribute largeTickSizeAttr = settingsElem.Attributes["LargeTickSize"];
            if (largeTickSizeAttr != null)
            {
                int.TryParse(largeTickSizeAttr.Value, out mLargeTickSize);
            }

            XmlAttribute numberingIntervalAttr = settingsElem.Attributes["NumberInterval"];
            if (numberingIntervalAttr != null)
            {
                int.TryParse(numberingIntervalAttr.Value, out mNumberingInterval);
            }

            XmlAttribute startAttr = settingsElem.Attributes["Start"];
            if (startAttr != null)
            {
                int.TryParse(startAttr.Value, out mStartDistance);
            }

            XmlAttribute tickColorAttr = settingsElem.Attributes["TickColor"];
            if (tickColorAttr != null)
            {
                int argb;
                // If parsing fails argb is 0, and Color.FromArgb(0) gives fully transparent black.
                int.TryParse(tickColorAttr.Value, out argb);
                mTickColor = Color.FromArgb(argb);
            }

            XmlAttribute numberColorAttr = settingsElem.Attributes["NumberColor"];
            if (numberColorAttr != null)
            {
                int argb;
                int.TryParse(numberColorAttr.Value, out argb);
                mNumberColor = Color.FromArgb(argb);
            }

            XmlElement fontElem = settingsElem["NumberFont"];
            if (fontElem != null)
            {
                // When the NumberFont element exists, any missing part falls back to Verdana, 8
                // and Regular rather than to the current font's values.
                string fontName = "Verdana";
                float fontSize = 8.0f;
                FontStyle fontStyle = FontStyle.Regular;

                XmlAttribute fontNameAttr = fontElem.Attributes["Name"];
                if (fontNameAttr != null)
                {
                    fontName = fontNameAttr.Value;
                }

                XmlAttribute fontSizeAttr = fontElem.Attributes["Size"];
                if (fontSizeAttr != null)
                {
                    // The invariant parse reads the format SaveToXml writes; the second parse uses
                    // the current culture and accepts text such as "8,5" where that culture uses a
                    // comma. If both fail, fontSize ends at 0.
                    if (!float.TryParse(fontSizeAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out fontSize))
                        float.TryParse(fontSizeAttr.Value, out fontSize);
                }

                XmlAttribute fontStyleAttr = fontElem.Attributes["FontStyle"];
                if (fontStyleAttr != null)
                {
                    switch (fontStyleAttr.Value)
                    {
                        case "Regular":
                            fontStyle = FontStyle.Regular;
                            break;
                        case "Bold":
                            fontStyle = FontStyle.Bold;
                            break;
                        case "Italic":
                            fontStyle = FontStyle.Italic;
                            break;
                        case "Strikeout":
                            fontStyle = FontStyle.Strikeout;
                            break;
                        case "Underline":
                            fontStyle = FontStyle.Underline;
                            break;
                    }
                }

                // A new font is built whenever the element exists, even when only some of its
                // attributes were present.
                mNumberFont = FontFactory.CreateFont(fontName, fontSize, fontStyle);
            }

            XmlAttribute lineWidthAttr = settingsElem.Attributes["LineWidth"];
            if (lineWidthAttr != null)
            {
                // Same two-step parse as the font size; if neither succeeds the line width becomes
                // 0.
                if (!float.TryParse(lineWidthAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out mLineWidth))
                    float.TryParse(lineWidthAttr.Value, out mLineWidth);
            }
        }

        /// <summary>
        /// Returns a copy of the tick ruler settings
        /// </summary>
        /// <returns>Copy of the TickRulerSettings</returns>
        public TickRulerSettings MakeCopy()
        {
            // Keeps the current location.
            return MakeCopy(this.Location);
        }

        /// <summary>
        /// Returns a copy of the tick ruler settings
        /// </summary>
        /// <param name="location">Location to apply to the copy</param>
        /// <returns>Copy of the TickRulerSettings</returns>
        public TickRulerSettings MakeCopy(TickRulerLocation location)
        {
            // Location comes from the argument, so a caller can reuse one set of settings on
            // another edge; every other property is taken from this instance.
            TickRulerSettings copy = new TickRulerSettings(location);
            copy.Active = this.Active;
            copy.DrawOutside = this.DrawOutside;
            copy.LargeTick = this.LargeTick;
            copy.LargeTickSize = this.LargeTickSize;
            copy.LineWidth = this.LineWidth;
            copy.NumberColor = this.NumberColor;
            // Font is a reference type, so the copy and the original share one Font object.
            copy.NumberFont = this.NumberFont;
            copy.NumberingInterval = this.NumberingInterval;
            copy.SmallTick = this.SmallTick;
            copy.SmallTickSize = this.SmallTickSize;
            copy.Start = this.Start;
            copy.TickColor = this.TickColor;

            return copy;
        }

        /// <summary>
        /// Draws a tick ruler on the supplied Graphics context with the given settings
        /// </summary>
        /// <param name="g">Graphics context to draw on</param>
        /// <param name="DPI">The DPI of the Graphics context</param>
        /// <param name="screenDPI">The DPI of the destination screen</param>
        /// <param name="rulerStart">Starting point of the ruler</param>
        /// <param name="rulerEnd">Ending point of the ruler</param>
        /// <param name="settings">The TickRulerSettings used to define the layout of the ruler</param>
        public void DrawTickRuler(Graphics g, int DPI, int screenDPI, Point rulerStart, Point rulerEnd,
            TickRulerSettings settings)
        {
            // Every value used below is read from the settings argument, not from this instance's
            // fields.
            g.SmoothingMode = SmoothingMode.AntiAlias;
            System.Drawing.Drawing2D.InterpolationMode currentInterpolationMode = g.InterpolationMode;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            // Draw the main ruler line
            Pen tickPen = new Pen(settings.TickColor, settings.LineWidth * 0.0394f * DPI);
            // The pen width above uses mm × 0.0394 × DPI (millimeters to inches to pixels); every
            // millimeter value below is converted the same way.
            g.DrawLine(tickPen, rulerStart, rulerEnd);

            // Calculate the tick start and end points
            // First assume drawing just small ticks
            float smallTickStartX = 5;
            float smallTickStartY = 5;

            float smallTickMoveX = 10;
            float smallTickMoveY = 10;

            // Special case where we are drawing the large ticks,
            // in addition to the small ones
            float emphasizedTickStartX = DPI;
            float emphasizedTickStartY = DPI;

            float emphasizedTickMoveX = DPI * 5;
            float emphasizedTickMoveY = DPI * 5;

            PointF numberingMovements = new 
                PointF();

            // Now calculate the ticks representation in pixels, based on the
            // settings 
            switch (settings.Location)
            {
                case TickRulerLocation.Left:
                    if (settings.DrawOutside)
                    {
                        // Left with DrawOutside points ticks toward negative X; inside they point
                        // toward positive X. At 300 DPI a 2 mm small tick is 2 × 0.0394 × 300 ≈
                        // 23.6 pixels long.
                        smallTickStartX = (settings.SmallTickSize * 0.0394f * DPI) * -1;
                        smallTickStartY = 0;

                        smallTickMoveX = (settings.LargeTickSize * 0.0394f * DPI) * -1;
                        smallTickMoveY = 0;
                    }
                    else
                    {
                        smallTickStartX = (settings.SmallTickSize * 0.0394f * DPI);
                        smallTickStartY = 0;

                        smallTickMoveX = (settings.LargeTickSize * 0.0394f * DPI);
                        smallTickMoveY = 0;
                    }

                    // Labels start at the large-tick tip, so their offset equals the large tick
                    // vector.
                    numberingMovements = new PointF(smallTickMoveX, 0);

                    emphasizedTickStartX = 0;
                    emphasizedTickStartY = (settings.SmallTick * 0.0394f * DPI);
                    // The step along Y is negated when the ruler runs upward, so walking from the
                    // start point heads toward the end point.
                    if (rulerStart.Y > rulerEnd.Y) emphasizedTickStartY *= -1;

                    emphasizedTickMoveX = 0;
                    emphasizedTickMoveY = (settings.LargeTick * 0.0394f * DPI);
                    if (rulerStart.Y > rulerEnd.Y) emphasizedTickMoveY *= -1;
                    break;
                case TickRulerLocation.Right:
                    if (settings.DrawOutside)
                    {
                        // Right mirrors Left: outside is positive X, inside is negative X.
                        smallTickStartX = (settings.SmallTickSize * 0.0394f * DPI);
                        smallTickStartY = 0;

                        smallTickMoveX = (settings.LargeTickSize * 0.0394f * DPI);
                        smallTickMoveY = 0;
                    }
                    else
                    {
                        smallTickStartX = (settings.SmallTickSize * 0.0394f * DPI) * -1;
                        smallTickStartY = 0;

                        smallTickMoveX = (settings.LargeTickSize * 0.0394f * DPI) * -1;
                        smallTickMoveY = 0;
                    }

                    numberingMovements = new PointF(smallTickMoveX, 0);

                    emphasizedTickStartX = 0;
                    emphasizedTickStartY = (settings.SmallTick * 0.0394f * DPI);
                    if (rulerStart.Y > rulerEnd.Y) emphasizedTickStartY *= -1;

                    emphasizedTickMoveX = 0;
                    emphasizedTickMoveY = (settings.LargeTick * 0.0394f * DPI);
                    if (rulerStart.Y > rulerEnd.Y) emphasizedTickMoveY *= -1;
                    break;
                case TickRulerLocation.Top:
                    // Top and Bottom swap the axes: ticks point along Y and steps run along X,
                    // with outside being negative Y for Top and positive Y for Bottom.
                    if (settings.DrawOutside)
                    {
                        smallTickStartX = 0;
                        smallTickStartY = (settings.SmallTickSize * 0.0394f * DPI) * -1;

                        smallTickMoveX = 0;
                        smallTickMoveY = (settings.LargeTickSize * 0.0394f * DPI) * -1;
                    }
                    else
                    {
                        smallTickStartX = 0;
                        smallTickStartY = (settings.SmallTickSize * 0.0394f * DPI);

                        smallTickMoveX = 0;
                        smallTickMoveY = (settings.LargeTickSize * 0.0394f * DPI);
                    }

                    numberingMovements = new PointF(0, smallTickMoveY);

                    // Example: SmallTick 1 and LargeTick 10 at 300 DPI give steps of about 11.8
                    // and 118.2 pixels.
                    emphasizedTickStartX = (settings.SmallTick * 0.0394f * DPI);
                    if (rulerStart.X > rulerEnd.X) emphasizedTickStartX *= -1;
                    emphasizedTickStartY = 0;

                    emphasizedTickMoveX = (settings.LargeTick * 0.0394f * DPI);
                    if (rulerStart.X > rulerEnd.X) emphasizedTickMoveX *= -1;
                    emphasizedTickMoveY = 0;
                    break;
                case TickRulerLocation.Bottom:
                    if (settings.DrawOutside)
                    {
                        smallTickStartX = 0;
                        smallTickStartY = (settings.SmallTickSize * 0.0394f * DPI);

                        smallTickMoveX = 0;
                        smallTickMoveY = (settings.LargeTickSize * 0.0394f * DPI);
                    }
                    else
                    {
                        smallTickStartX = 0;
                        smallTickStartY = (settings.SmallTickSize * 0.0394f * DPI) * -1;

                        smallTickMoveX = 0;
                        smallTickMoveY = (settings.LargeTickSize * 0.0394f * DPI) * -1;
                    }

                    numberingMovements = new PointF(0, smallTickMoveY);

                    emphasizedTickStartX = (settings.SmallTick * 0.0394f * DPI);
                    if (rulerStart.X > rulerEnd.X) 
                        emphasizedTickStartX *= -1;
                    emphasizedTickStartY = 0;

                    emphasizedTickMoveX = (settings.LargeTick * 0.0394f * DPI);
                    if (rulerStart.X > rulerEnd.X) 
                        emphasizedTickMoveX *= -1;
                    emphasizedTickMoveY = 0;
                    break;
            }

            // negativeWalk is set when either coordinate of the start exceeds the end. For a
            // horizontal or vertical ruler the coordinate that is not stepped stays equal to the
            // end's, so only the stepped one ends the loops.
            PointF drawLocation = new PointF(rulerStart.X, rulerStart.Y);
            bool negativeWalk = false;
            if (rulerStart.X > rulerEnd.X || rulerStart.Y > rulerEnd.Y)
                negativeWalk = true;

            // First pass: a small tick at the start point and at every small step that does not
            // pass the end; with a zero step the position never changes and the loop does not end.
            for (; negativeWalk ? drawLocation.X >= rulerEnd.X && drawLocation.Y >= rulerEnd.Y :
                drawLocation.X <= rulerEnd.X && drawLocation.Y <= rulerEnd.Y; )
            {
                g.DrawLine(tickPen, drawLocation.X, drawLocation.Y, drawLocation.X + smallTickStartX,
                    drawLocation.Y + smallTickStartY);

                drawLocation = new PointF(drawLocation.X + emphasizedTickStartX,
                    drawLocation.Y + emphasizedTickStartY);
            }

            // The second pass restarts at the ruler start and draws large ticks over the small
            // ones, so shared positions show the longer tick.
            drawLocation = new PointF(rulerStart.X, rulerStart.Y);

            // tick counts millimeters walked along the ruler and numVal is the printed value; both
            // grow by LargeTick per step.
            int tick = 0;
            int numVal = settings.Start;
            SolidBrush nb = new SolidBrush(settings.NumberColor);
            // The scale factor DPI / screenDPI is computed in floating point; for example
            // 300/96 gives 3.125 and 72/96 gives 0.75.
            Font numberFont = FontFactory.CreateFont(settings.NumberFont.Name,
                settings.NumberFont.SizeInPoints * ((float)DPI / screenDPI),
                settings.NumberFont.Style);

            for (; negativeWalk ? drawLocation.X >= rulerEnd.X && drawLocation.Y >= rulerEnd.Y :
                drawLocation.X <= rulerEnd.X && drawLocation.Y <= rulerEnd.Y; )
            {
                g.DrawLine(tickPen, drawLocation.X, drawLocation.Y, drawLocation.X + smallTickMoveX,
                    drawLocation.Y + smallTickMoveY);

                // tick is always a multiple of LargeTick, so this numbers every
                // NumberingInterval-th large tick. Example: Start 0, LargeTick 10, interval 2
                // gives tick 0 skipped by numVal > 0, tick 10 failing the modulo, and tick 20
                // printing 20. A product of 0 throws DivideByZeroException.
                if (numVal > 0 && tick % (settings.NumberingInterval * settings.LargeTick) == 0)
                {
                    // Measuring with the scaled font makes the centering and shifting below match
                    // what DrawString draws.
                    SizeF measurement = g.MeasureString(numVal.ToString(), numberFont);

                    PointF sl;
                    // Left and Right rulers have a horizontal label offset, so the label starts at
                    // the tick tip and is centered vertically on it; Top and Bottom center it
                    // horizontally instead.
                    if (numberingMovements.X != 0)
                    {
                        sl = new PointF(drawLocation.X + numberingMovements.X,
                         drawLocation.Y - (measurement.Height / 2));
                    }
                    else
                    {
                        sl = new PointF(drawLocation.X - (measurement.Width / 2),
                          drawLocation.Y + numberingMovements.Y);
                    }

                    // When the tick points toward negative X or Y, the label is moved back by its
                    // own width or height so it ends at the tick tip instead of covering the tick.
                    if (settings.Location == TickRulerLocation.Left && settings.DrawOutside)
                    {
                        sl.X -= measurement.Width;
                    }
                    else if (settings.Location == TickRulerLocation.Right && !settings.DrawOutside)
                    {
                        sl.X -= measurement.Width;
                    }
                    else if (settings.Location == TickRulerLocation.Top && settings.DrawOutside)
                    {
                        sl.Y -= measurement.Height;
                    }
                    else if (settings.Location == TickRulerLocation.Bottom && !settings.DrawOutside)
                    {
                        sl.Y -= measurement.Height;
                    }

                    g.DrawString(numVal.ToString(), numberFont, nb, sl);
                }

                // Ticks and labels share drawLocation, so the labels follow the ruler direction
                // chosen above.
                drawLocation = new PointF(drawLocation.X + emphasizedTickMoveX,
                    drawLocation.Y + emphasizedTickMoveY);

                tick += settings.LargeTick;
                numVal += settings.LargeTick;
            }

            // SmoothingMode is set to Default rather than to its value on entry, while
            // InterpolationMode gets back its saved value.
            g.SmoothingMode = SmoothingMode.Default;
            g.InterpolationMode = currentInterpolationMode;
        }
    }
}
