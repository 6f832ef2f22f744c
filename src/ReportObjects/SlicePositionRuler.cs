/*
 * Draws numbered tick rulers over a scaled image and saves and restores their appearance as XML.
 * SlicePositionRuler keeps the style settings and a list of SliceGroupMarks. Each group is a run
 * of evenly spaced ticks, given by a start point, a tick count and a pixel step in original-image
 * coordinates. Draw maps every group into the destination rectangle, turns millimetre sizes into
 * pixels through MmPerPixel and the output DPI, and draws ticks, labels, an optional background
 * and group numbers. SaveToXml writes one settings element with a SliceGroup child per group, and
 * LoadFromXml reads the same names back and replaces the group list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

namespace Imaging.Reports.ReportObjects
{
    public class SlicePositionRuler
    {
        /// <summary>
        /// Midline state is only stored, saved, loaded and copied; Draw does not read it.
        /// </summary>
        bool _HasMidline = false;
        float _MidlinePixelX = 0f;
        /// <summary>
        /// Millimetres covered by one original-image pixel. Draw divides tick lengths by it, and at
        /// the default 0 the float division yields infinity instead of throwing.
        /// </summary>
        float _MmPerPixel = 0f;

        /// <summary>
        /// When true, Draw only draws ticks whose 1-based index lies between its startIndex and
        /// endIndex, inclusive.
        /// </summary>
        bool _ShowViewedOnly = false;

        public bool ShowRuler
        {
            get { return _ShowRuler; }
            set { _ShowRuler = value; }
        }
        public bool ShowViewedOnly
        {   // defaults to false, user must turn on
            get { return _ShowViewedOnly; }
            set { _ShowViewedOnly = value; }
        }
        public bool HasMidline
        {
            get { return _HasMidline; }
            set { _HasMidline = value; }
        }
        public float MidlinePixel
        {
            get { return _MidlinePixelX; }
            set { _MidlinePixelX = value; }
        }
        public float MmPerPixel
        {
            get { return _MmPerPixel; }
            set { _MmPerPixel = value; }
        }
        /// <summary>
        /// Groups are drawn in the order added. The list itself is exposed through SliceGroups, so
        /// callers can also change it there.
        /// </summary>
        public void AddGroup(SliceGroupMarks group)
        {
            _SliceGroups.Add(group);
        }
        public List<SliceGroupMarks> SliceGroups { get { return _SliceGroups; } }
        public Color RulerColor
        {
            get { return _RulerColor; }
            set { _RulerColor = value; }
        }
        public float LineWidth
        {   // line width is in mm, need to convert to pixels
            get { return _LineWidth; }
            set { _LineWidth = value; }
        }
        public Color FontColor
        {
            get { return _FontColor; }
            set { _FontColor = value; }
        }

        public float FontSize
        {
            get { return _FontSize; }
            set { _FontSize = value; }
        }
        public string FontName
        {
            get { return _FontName; }
            set { _FontName = value; }
        }
        FontStyle _FontStyle = FontStyle.Regular;
        public FontStyle FontStyle
        {
            get { return _FontStyle; }
            set { _FontStyle = value; }
        }
        /// <summary>
        /// Every tick whose 1-based index is a multiple of this value is drawn long and numbered,
        /// as are the first and last ticks. A value of 0 makes Draw's modulo test throw.
        /// </summary>
        public int LargeTickInterval
        {
            get { return _LargetickInterval; }
            set { _LargetickInterval = value; }
        }
        public bool ShowRulerBaseLine
        {
            get { return _ShowRulerBaseLine; }
            set { _ShowRulerBaseLine = value; }
        }
        public float SmallTickLength
        {
            get { return _SmallTickLength; }
            set { _SmallTickLength = value; }
        }
        public float LargeTickLength
        {
            get { return _LargeTickLength; }
            set { _LargeTickLength = value; }
        }

        /// <summary>
        /// Stores the position and also moves every group already held to it; groups added later
        /// keep their own StartY.
        /// </summary>
        public void SetYPosition(float yPos)
        {  
            _yPos = yPos;
            foreach (SliceGroupMarks group in _SliceGroups)
                group.StartY = yPos;
        }
        /// <summary>
        /// Returns the stored value. LoadFromXml sets it from the Position attribute without moving
        /// the groups, so it can differ from the groups' StartY.
        /// </summary>
        public float GetYPosition()
        {
            return _yPos;
        }
        public bool ShowBackground
        {
            get { return _ShowBackground; }
            set { _ShowBackground = value; }
        }
        public Color BackgroundColor
        {
            get { return _BackgroundColor; }
            set { _BackgroundColor = value; }
        }
        bool _FlipVertically = false;
        public bool FlipVertically
        {
            get { return _FlipVertically; }
            set { _FlipVertically = value; }
        }
        public bool RotateNumbers
        {
            get { return _RotateNumbers; }
            set { _RotateNumbers = value; }
        }
        /// <summary>
        /// Selects where Draw puts a group's "(n)" label and how the background box is widened.
        /// </summary>
        SliceRulerGroupNumberPosition _GroupNumberPosition;
        public SliceRulerGroupNumberPosition GroupNumberPosition
        {
            get { return _GroupNumberPosition; }
            set { _GroupNumberPosition = value; }
        }

        /// <summary>
        /// Draws each group with its own pen and font. Original-image coordinates are scaled by
        /// destRect.Width over originalImageSize.Width and offset by destRect's top-left corner;
        /// the same factor is used for Y. DPI converts the millimetre line width and the font size
        /// to output pixels, and screenDPI is the resolution the font size refers to. startIndex,
        /// endIndex and hilightedSlices use 1-based tick indices. Any exception is caught and
        /// ignored, which ends drawing at the point where it was thrown.
        /// </summary>
        public void Draw(Graphics g, Rectangle destRect, Size originalImageSize, int DPI, int screenDPI, int startIndex, int endIndex, List<int> hilightedSlices)
        {
            try
            {
                if (_ShowRuler)
                {
                    foreach (SliceGroupMarks group in SliceGroups)
                    {
                        // For example, 0.3 mm at 300 DPI gives 0.3 × 0.03937 × 300 ≈ 3.54 pixels.
                        Pen rulerPen = new Pen(new SolidBrush(_RulerColor), _LineWidth * 0.03937f * DPI);    // .03937 in/mm
                        // A 2000-pixel-wide image drawn 1000 pixels wide gives 0.5, and this
                        // factor also scales StartY.
                        float m_ScaleFactor = (float)destRect.Width / (float)originalImageSize.Width;
                        PointF currentPoint = new PointF(group.StartX * m_ScaleFactor + destRect.Left, group.StartY * m_ScaleFactor + destRect.Top);
                        // Position of the last tick: with 20 ticks 30 pixels apart at scale 0.5,
                        // it lies 19 × 30 × 0.5 = 285 pixels right of the start.
                        PointF endPoint = new PointF(currentPoint.X + (group.TickCount - 1) * group.DeltaPxPerTick * m_ScaleFactor, currentPoint.Y);
                        // Tick lengths go from millimetres to original pixels to destination
                        // pixels. For example, 1 mm at 0.1 mm per pixel and scale 0.5 gives 10 ×
                        // 0.5 = 5 pixels.
                        float smalltick = SmallTickLength / MmPerPixel * m_ScaleFactor;
                        float largetick = LargeTickLength / MmPerPixel * m_ScaleFactor;
                        // Unflipped ticks hang downward from the ruler line with the numbers above
                        // it; flipping negates the lengths, so ticks point up and numbers go
                        // below.
                        if (_FlipVertically)
                        {
                            smalltick *= -1f;
                            largetick *= -1f;
                        }
                        // The DPI / screenDPI factor is taken in floating point, so 300 / 96 gives
                        // 3.125. A zero font size is replaced by the fallback below.
                        float fontHeight = this._FontSize * ((float)DPI / screenDPI);
                        if (fontHeight <= 0f)
                        {
                            fontHeight = 6f;    // use this as a default value, correct values are read in with settings
                        }
                        Font currentFont = FontFactory.CreateFont(_FontName, fontHeight, _FontStyle);

                        // The box spans the ruler line, one "99" text height on the number side
                        // and the large tick on the other. When a centered group number is shown,
                        // the box is extended a further 1.5 text heights on the number side, to
                        // cover where that label is drawn further down.
                        if (ShowBackground)
                        {
                            SizeF fontSize = g.MeasureString("99", currentFont);
                            PointF topLeft = new PointF(currentPoint.X, currentPoint.Y);
                            PointF botRight = new PointF(endPoint.X, endPoint.Y);
                            if (_FlipVertically)
                            {
                                topLeft.Y += largetick;
                                botRight.Y += fontSize.Height;
                                if (group.GroupNumber >= 0 && GroupNumberPosition == SliceRulerGroupNumberPosition.Center)
                                    botRight.Y += fontSize.Height * 1.5f;
                            }
                            else
                            {
                                topLeft.Y -= fontSize.Height;
                                botRight.Y += largetick;
                                if (group.GroupNumber >= 0 && GroupNumberPosition == SliceRulerGroupNumberPosition.Center)
                                    topLeft.Y -= fontSize.Height * 1.5f;
                            }
                            RectangleF RulerRect = new RectangleF(topLeft.X, topLeft.Y, botRight.X - topLeft.X, botRight.Y - topLeft.Y);
                            // Pads the box by half a two-digit label width on each side and 3
                            // pixels top and bottom. Side-placed group numbers get another full
                            // label width on each side.
                            RulerRect.Inflate(fontSize.Width / 2, 3);
                            if (GroupNumberPosition != SliceRulerGroupNumberPosition.Center)
                                RulerRect.Inflate(fontSize.Width, 0);
                            g.FillRectangle(new SolidBrush(_BackgroundColor), RulerRect);
                        }
                        // These hold the first and last visible tick for the baseline; if no tick
                        // is visible, both stay at the origin and the baseline has zero length.
                        PointF firstCenter = Point.Empty;
                        PointF lastCenter = Point.Empty;
                        bool isFirstObject = false;
                        // Ticks are numbered from 1, so with an interval of 5 and 12 ticks the
                        // long, numbered ticks are 1, 5, 10 and 12.
                        for (int i = 1; i <= group.TickCount; i++)
                        {
                            // The position still advances for skipped ticks at the end of the
                            // loop, so filtering never shifts the visible ones.
                            if (!ShowViewedOnly || (i >= startIndex && i <= endIndex))
                            {
                                if (!isFirstObject)
                                {
                                    firstCenter = new PointF(currentPoint.X, currentPoint.Y);
                                    isFirstObject = true;
                                }

                                lastCenter = new PointF(currentPoint.X, currentPoint.Y);
                                if (i % LargeTickInterval == 0 || i == 1 || i == group.TickCount)
                                {
                                    g.DrawLine(rulerPen, currentPoint.X, currentPoint.Y, currentPoint.X, currentPoint.Y + largetick);
                                    SizeF textSize = g.MeasureString(i.ToString(), currentFont);

                                    // The transform is saved, moved to the tick, turned -90
                                    // degrees so the text reads upward, then restored so later
                                    // drawing is unaffected. Unflipped, the string ends at the
                                    // ruler line and extends upward, centred on the tick by half
                                    // its height. Flipped, it is shifted down by its own length so
                                    // it lies below the line.
                                    if (_RotateNumbers)
                                    {
                                        Matrix origTx = g.Transform;
                                        if (!_FlipVertically)
                                            g.TranslateTransform(currentPoint.X - textSize.Height / 2, currentPoint.Y);
                                        else
                                            g.TranslateTransform(currentPoint.X - textSize.Width / 2, currentPoint.Y + textSize.Width);
                                        g.RotateTransform(-90);
                                        g.DrawString(i.ToString(), currentFont, new SolidBrush(_FontColor), new PointF(0f, 0f));

                                        g.Transform = origTx;
                                    }
                                    else if (!_FlipVertically)
                                    {
                                        // Unrotated labels are centered on the tick and sit just
                                        // above the line; flipped ones, in the next branch, hang
                                        // just below it.
                                        g.DrawString(i.ToString(), currentFont, new SolidBrush(_FontColor), new PointF(currentPoint.X - textSize.Width / 2, currentPoint.Y - textSize.Height));
                                    }
                                    else
                                    {
                                        g.DrawString(i.ToString(), currentFont, new SolidBrush(_FontColor), new PointF(currentPoint.X - textSize.Width / 2, currentPoint.Y));
                                    }
                                }
                                else
                                    g.DrawLine(rulerPen, currentPoint.X, currentPoint.Y, currentPoint.X, currentPoint.Y + smalltick);
                                // Highlighted ticks get an extra red line, twice the large tick
                                // length, drawn over the tick in the same direction.
                                if (hilightedSlices.Contains(i))
                                    g.DrawLine(new Pen(Color.Red), currentPoint.X, currentPoint.Y, currentPoint.X, currentPoint.Y + largetick * 2);
                            }
                            // Advances by the scaled step whether or not the tick was drawn.
                            currentPoint = new PointF(currentPoint.X + group.DeltaPxPerTick * m_ScaleFactor, currentPoint.Y);
                        }
                        if (_ShowRulerBaseLine)
                        {
                            g.DrawLine(rulerPen, firstCenter, lastCenter);
                        }
                        // The "(n)" label appears only when the group's number is 0 or more and
                        // the ruler holds more than one group.
                        if (group.GroupNumber >= 0 && SliceGroups.Count > 1)
                        {
                            string numText = "(" + group.GroupNumber.ToString() + ")";
                            SizeF textSize = g.MeasureString(numText, currentFont);
                            // Recomputes the group's start and end, because the loop moved
                            // currentPoint past the last tick.
                            currentPoint = new PointF(group.StartX * m_ScaleFactor + destRect.Left, group.StartY * m_ScaleFactor + destRect.Top);
                            endPoint = new PointF(currentPoint.X + (group.TickCount - 1) * group.DeltaPxPerTick * m_ScaleFactor, currentPoint.Y);
                            float textX;
                            float textY;
                            if (GroupNumberPosition == SliceRulerGroupNumberPosition.Center)
                            {
                                // A centered label sits midway along the ruler, 2.5 text heights
                                // above the line so it clears the tick numbers, or 1.5 heights
                                // below the line when flipped.
                                textX = currentPoint.X + (endPoint.X - currentPoint.X) / 2 - textSize.Width / 2;
                                if (_FlipVertically)
                                    textY = currentPoint.Y + textSize.Height * 1.5f;
                                else
                                    textY = currentPoint.Y - textSize.Height * 2.5f;
                            }
                            else
                            {
                                // Side placement centers the label vertically on the line. Left
                                // ends it at the first tick, and Right starts it a quarter of its
                                // width past the last tick.
                                textY = currentPoint.Y - textSize.Height / 2;
                                if (GroupNumberPosition == SliceRulerGroupNumberPosition.Left)
                                {
                                    textX = currentPoint.X - textSize.Width;
                                }
                                else  // right
                                {
                                    textX = endPoint.X + textSize.Width / 4;
                                }
                            }
                            g.DrawString(numText, currentFont, new SolidBrush(_FontColor), textX, textY);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Ruler-wide Y in original-image pixels as last set or loaded; Draw uses each group's
        /// StartY instead.
        /// </summary>
        float _yPos = 0f;
        List<SliceGroupMarks> _SliceGroups = new List<SliceGroupMarks>();
        bool _ShowRuler = true;
        Color _RulerColor = Color.Yellow;
        float _LineWidth = 0.3f; // mm
        Color _FontColor = Color.Yellow;
        float _FontSize = 8;
        string _FontName = "Verdana";
        int _LargetickInterval = 5;
        bool _ShowRulerBaseLine = true;
        float _SmallTickLength = 1; // mm
        float _LargeTickLength = 2; // mm
        bool _ShowBackground = false;
        Color _BackgroundColor = Color.Black;

        bool _RotateNumbers = true;
        /// <summary>
        /// Writes every setting as a string attribute on one element, then appends one SliceGroup
        /// child per group. Colors are stored as signed ARGB integers and booleans as "true" or
        /// "false". Numbers use the current culture's ToString, which matches the current-culture
        /// parsing in LoadFromXml. ShowViewedOnly is not written.
        /// </summary>
        public XmlElement SaveToXml(XmlDocument xmlDoc)
        {
            XmlElement settingsElem = xmlDoc.CreateElement("SlicePositionRulerSetttings");
            XmlAttribute rsAttrib = xmlDoc.CreateAttribute("ShowRuler");
            if (ShowRuler)
                rsAttrib.Value = "true";
            else
                rsAttrib.Value = "false";
            settingsElem.Attributes.Append(rsAttrib);

            XmlAttribute hmAttrib = xmlDoc.CreateAttribute("HasMidline");
            if (HasMidline)
                hmAttrib.Value = "true";
            else
                hmAttrib.Value = "false";
            settingsElem.Attributes.Append(hmAttrib);
            XmlAttribute mpxAttrib = xmlDoc.CreateAttribute("MidlinePixel");
            mpxAttrib.Value = MidlinePixel.ToString();
            settingsElem.Attributes.Append(mpxAttrib);
            XmlAttribute mmPerPixtrib = xmlDoc.CreateAttribute("mmPerPixel");
            mmPerPixtrib.Value = MmPerPixel.ToString();
            settingsElem.Attributes.Append(mmPerPixtrib);
            XmlAttribute rcAttrib = xmlDoc.CreateAttribute("RulerColor");
            rcAttrib.Value = RulerColor.ToArgb().ToString();
            settingsElem.Attributes.Append(rcAttrib);
            XmlAttribute lwAttrib = xmlDoc.CreateAttribute("LineWidth");
            lwAttrib.Value = LineWidth.ToString();
            settingsElem.Attributes.Append(lwAttrib);
            XmlAttribute fcAttrib = xmlDoc.CreateAttribute("FontColor");
            fcAttrib.Value = FontColor.ToArgb().ToString();
            settingsElem.Attributes.Append(fcAttrib);
            XmlAttribute fsAttrib = xmlDoc.CreateAttribute("FontSize");
            fsAttrib.Value = FontSize.ToString();
            settingsElem.Attributes.Append(fsAttrib);
            XmlAttribute fnAttrib = xmlDoc.CreateAttribute("FontName");
            fnAttrib.Value = FontName;
            settingsElem.Attributes.Append(fnAttrib);
            XmlAttribute fstyAttrib = xmlDoc.CreateAttribute("FontStyle");
            // Only single styles have a case; a combined value such as Bold | Italic matches none,
            // so no style name is set.
            switch (FontStyle)
            {
                case FontStyle.Bold:
                    fstyAttrib.Value = "Bold";
                    break;
                case FontStyle.Italic:
                    fstyAttrib.Value = "Italic";
                    break;
                case FontStyle.Regular:
                    fstyAttrib.Value = "Regular";
                    break;
                case FontStyle.Strikeout:
                    fstyAttrib.Value = "Strikeout";
                    break;
                case FontStyle.Underline:
                    fstyAttrib.Value = "Underline";
                    break;
            }
            settingsElem.Attributes.Append(fstyAttrib);
            XmlAttribute intAttrib = xmlDoc.CreateAttribute("LargeTickInterval");
            intAttrib.Value = LargeTickInterval.ToString();
            settingsElem.Attributes.Append(intAttrib);
            XmlAttribute brAttrib = xmlDoc.CreateAttribute("ShowRulerBaseLine");
            if (ShowRulerBaseLine)
                brAttrib.Value = "true";
            else
                brAttrib.Value = "false";
            settingsElem.Attributes.Append(brAttrib);
            XmlAttribute stAttrib = xmlDoc.CreateAttribute("SmallTickLength");
            stAttrib.Value = SmallTickLength.ToString();
            settingsElem.Attributes.Append(stAttrib);
            XmlAttribute ltAttrib = xmlDoc.CreateAttribute("LargeTickLength");
            ltAttrib.Value = LargeTickLength.ToString();
            settingsElem.Attributes.Append(ltAttrib);
            XmlAttribute sbAttrib = xmlDoc.CreateAttribute("ShowBackground");
            if (_ShowBackground)
                sbAttrib.Value = "true";
            else
                sbAttrib.Value = "false";
            settingsElem.Attributes.Append(sbAttrib);
            XmlAttribute bgcAttrib = xmlDoc.CreateAttribute("BackgroundColor");
            bgcAttrib.Value = _BackgroundColor.ToArgb().ToString();
            settingsElem.Attributes.Append(bgcAttrib);
            XmlAttribute fvAttrib = xmlDoc.CreateAttribute("FlipVertically");
            if (_FlipVertically)
                fvAttrib.Value = "true";
            else
                fvAttrib.Value = "false";
            settingsElem.Attributes.Append(fvAttrib);
            XmlAttribute rnAttrib = xmlDoc.CreateAttribute("RotateNumbers");
            if (_RotateNumbers)
                rnAttrib.Value = "true";
            else
                rnAttrib.Value = "false";
            settingsElem.Attributes.Append(rnAttrib);
            XmlAttribute gnpAttrib = xmlDoc.CreateAttribute("GroupNumberPosition");
            // Any value other than Left or Right is saved as "center".
            if (_GroupNumberPosition == SliceRulerGroupNumberPosition.Left)
                gnpAttrib.Value = "left";
            else if (_GroupNumberPosition == SliceRulerGroupNumberPosition.Right)
                gnpAttrib.Value = "right";
            else
                gnpAttrib.Value = "center";
            settingsElem.Attributes.Append(gnpAttrib);
            // Position comes from the first group's StartY, not from _yPos, and is formatted with
            // one decimal, so 120.46 is written as "120.5".
            if (this.SliceGroups.Count > 0)
            {
                float yPos = SliceGroups[0].StartY;
                XmlAttribute yPosAttrib = xmlDoc.CreateAttribute("Position");
                yPosAttrib.Value = yPos.ToString("N1");
                settingsElem.Attributes.Append(yPosAttrib);
            }

            foreach (SliceGroupMarks group in SliceGroups)
                settingsElem.AppendChild(group.SaveToXml(xmlDoc));
            return settingsElem;
        }
        /// <summary>
        /// Only attributes that are present change a setting; missing ones keep their current
        /// values. The group list is always cleared and rebuilt from SliceGroup child elements,
        /// even when there are none, and the element's own name is not checked.
        /// </summary>
        public void LoadFromXml(XmlElement settingsElem)
        {
            XmlAttribute rsAttrib = settingsElem.Attributes["ShowRuler"];
            if (rsAttrib != null)
            {
                // ShowRuler, HasMidline and ShowRulerBaseLine become true for any text other than
                // exactly "false". ShowBackground, FlipVertically and RotateNumbers below become
                // true only for "true", in any letter case.
                if (rsAttrib.Value == "false")
                    ShowRuler = false;
                else
                    ShowRuler = true;
            }
            XmlAttribute hmAttrib = settingsElem.Attributes["HasMidline"];
            if (hmAttrib != null)
            {
                if (hmAttrib.Value == "false")
                    HasMidline = false;
                else
                    HasMidline = true;
            }
            XmlAttribute mpxAttrib = settingsElem.Attributes["MidlinePixel"];
            if (mpxAttrib != null)
                float.TryParse(mpxAttrib.Value, out _MidlinePixelX);
            XmlAttribute mmPerPAttrib = settingsElem.Attributes["mmPerPixel"];
            if (mmPerPAttrib != null)
                float.TryParse(mmPerPAttrib.Value, out _MmPerPixel);
            XmlAttribute rcAttrib = settingsElem.Attributes["RulerColor"];
            if (rcAttrib != null)
            {
                Int32 i;
                // A failed parse leaves 0, which Color.FromArgb turns into fully transparent
                // black.
                Int32.TryParse(rcAttrib.Value, out i);
                RulerColor = Color.FromArgb(i);
            }
            XmlAttribute lwAttrib = settingsElem.Attributes["LineWidth"];
            if (lwAttrib != null)
            {
                float lw = 0;
                float.TryParse(lwAttrib.Value, out lw);
                LineWidth = lw;
            }
            XmlAttribute fcAttrib = settingsElem.Attributes["FontColor"];
            if (fcAttrib != null)
            {
                Int32 i;
                Int32.TryParse(fcAttrib.Value, out i);
                FontColor = Color.FromArgb(i);
            }
            XmlAttribute fsAttrib = settingsElem.Attributes["FontSize"];
            if (fsAttrib != null)
                float.TryParse(fsAttrib.Value, out _FontSize);
            XmlAttribute fnAttrib = settingsElem.Attributes["FontName"];
            if (fnAttrib != null)
                FontName = fnAttrib.Value;
            XmlAttribute fstyAttrib = settingsElem.Attributes["FontStyle"];

            if (fstyAttrib != null)
            {
                switch (fstyAttrib.Value)
                {
                    case "Bold":
                        FontStyle = FontStyle.Bold;
                        break;
                    case "Italic":
                        FontStyle = FontStyle.Italic;
                        break;
                    case "Regular":
                        FontStyle = FontStyle.Regular;
                        break;
                    case "Strikeout":
                        FontStyle = FontStyle.Strikeout;
                        break;
                    case "Underline":
                        FontStyle = FontStyle.Underline;
                        break;
                }
            }
            XmlAttribute intAttrib = settingsElem.Attributes["LargeTickInterval"];
            if (intAttrib != null)
                int.TryParse(intAttrib.Value, out _LargetickInterval);
            XmlAttribute lrAttrib = settingsElem.Attributes["ShowRulerBaseLine"];
            if (lrAttrib != null)
            {
                if (lrAttrib.Value == "false")
                    ShowRulerBaseLine = false;
                else
                    ShowRulerBaseLine = true;
            }
            XmlAttribute stAttrib = settingsElem.Attributes["SmallTickLength"];
            if (stAttrib != null)
                float.TryParse(stAttrib.Value, out _SmallTickLength);
            XmlAttribute ltAttrib = settingsElem.Attributes["LargeTickLength"];
            if (ltAttrib != null)
                float.TryParse(ltAttrib.Value, out _LargeTickLength);
            XmlAttribute sbAttrib = settingsElem.Attributes["ShowBackground"];
            if (sbAttrib != null)
            {
                if (sbAttrib.Value.ToLower() == "true")
                    _ShowBackground = true;
                else
                    _ShowBackground = false;
            }
            XmlAttribute bgcAttrib = settingsElem.Attributes["BackgroundColor"];
            if (bgcAttrib != null)
            {
                Int32 i = 0;
                Int32.TryParse(bgcAttrib.Value, out i);
                _BackgroundColor = Color.FromArgb(i);
            }
            XmlAttribute fvAttrib = settingsElem.Attributes["FlipVertically"];
            if (fvAttrib != null)
            {
                if (fvAttrib.Value.ToLower() == "true")
                    _FlipVertically = true;
                else
                    _FlipVertically = false;
            }
            XmlAttribute rnAttrib = settingsElem.Attributes["RotateNumbers"];
            if (rnAttrib != null)
            {
                if (rnAttrib.Value.ToLower() == "true")
                    _RotateNumbers = true;
                else
                    _RotateNumbers = false;
            }
            XmlAttribute yPosAttrib = settingsElem.Attributes["Position"];
            XmlAttribute gnpAttrib = settingsElem.Attributes["GroupNumberPosition"];
            if (gnpAttrib != null)
            {
                // The comparison ignores letter case, and any other value becomes Center.
                if (gnpAttrib.Value.ToLower() == "left")
                    _GroupNumberPosition = SliceRulerGroupNumberPosition.Left;
                else if (gnpAttrib.Value.ToLower() == "right")
                    _GroupNumberPosition = SliceRulerGroupNumberPosition.Right;
                else
                    _GroupNumberPosition = SliceRulerGroupNumberPosition.Center;
            }
            // Clearing first means the groups from the XML replace, rather than add to, any groups
            // already held.
            _SliceGroups.Clear();

            XmlNodeList groupList = settingsElem.SelectNodes("SliceGroup");
            foreach (XmlElement groupElem in groupList)
            {
                SliceGroupMarks group = new SliceGroupMarks();
                group.LoadFromXml(groupElem);
                AddGroup(group);
            }
            // Position is applied last and only sets _yPos; the loaded groups keep the Y values
            // from their own elements.
            if (yPosAttrib != null)
            {
                float.TryParse(yPosAttrib.Value, out _yPos);
            }
        }
        /// <summary>
        /// Builds a new ruler with the same style and midline values and an independent copy of
        /// each group. ShowRuler, ShowViewedOnly, GroupNumberPosition and the stored Y position are
        /// not copied and keep a new ruler's defaults.
        /// </summary>
        public SlicePositionRuler MakeCopy()
        {
            SlicePositionRuler copy = new SlicePositionRuler();
            copy.HasMidline = HasMidline;
            copy.MidlinePixel = MidlinePixel;
            copy.MmPerPixel = MmPerPixel;
            copy.RulerColor = RulerColor;
            copy.LineWidth = LineWidth;
            copy.FontColor = FontColor;
            copy.FontSize = FontSize;
            copy.FontName = FontName;
            copy.FontStyle = FontStyle;
            copy.LargeTickInterval = LargeTickInterval;
            copy.ShowRulerBaseLine = ShowRulerBaseLine;
            copy.SmallTickLength = SmallTickLength;
            copy.LargeTickLength = LargeTickLength;
            copy.ShowBackground = ShowBackground;
            copy.BackgroundColor = BackgroundColor;
            copy.FlipVertically = FlipVertically;
            copy.RotateNumbers = RotateNumbers;
            foreach (SliceGroupMarks g in SliceGroups)
            {
                copy.AddGroup(g.MakeCopy());
            }
            return copy;
        }
        /// <summary>
        /// Copies appearance only onto an existing ruler. The target's midline values, MmPerPixel,
        /// groups, ShowRuler, ShowViewedOnly and GroupNumberPosition are left as they are.
        /// </summary>
        public void CopySettings(SlicePositionRuler targetRuler)
        {
            // do not copy the start coordinates
            targetRuler.RulerColor = RulerColor;
            targetRuler.LineWidth = LineWidth;
            targetRuler.FontColor = FontColor;
            targetRuler.FontSize = FontSize;
            targetRuler.FontName = FontName;
            targetRuler.FontStyle = FontStyle;
            targetRuler.LargeTickInterval = LargeTickInterval;
            targetRuler.ShowRulerBaseLine = ShowRulerBaseLine;
            targetRuler.SmallTickLength = SmallTickLength;
            targetRuler.LargeTickLength = LargeTickLength;
            targetRuler.ShowBackground = ShowBackground;
            targetRuler.BackgroundColor = BackgroundColor;
            targetRuler.FlipVertically = FlipVertically;
            targetRuler.RotateNumbers = RotateNumbers;
        }
    }
    /// <summary>
    /// One run of evenly spaced ticks. StartPoint is the first tick in original-image pixels,
    /// TickCount is the number of ticks and DeltaPxPerTick is the spacing between neighbours.
    /// GroupNumber -1 means Draw shows no "(n)" label. IsUniformTicks is stored, copied and saved,
    /// but Draw does not read it.
    /// </summary>
    public class SliceGroupMarks
    {
        public PointF StartPoint { get { return _StartPoint; } set { _StartPoint = value; } }
        /// <summary>
        /// PointF is a struct, so the compiler rejects assigning StartPoint.X directly; these
        /// setters build a new point with one coordinate changed.
        /// </summary>
        public float StartX { get { return _StartPoint.X; } set { _StartPoint = new PointF(value, _StartPoint.Y); } }
        public float StartY { get { return _StartPoint.Y; } set { _StartPoint = new PointF(_StartPoint.X, value); } }
        PointF _StartPoint = new PointF();
        int _NumTicks = 0;
        public int TickCount { get { return _NumTicks; } set { _NumTicks = value; } }
        float _DeltaPxPerTick = 0f;
        public float DeltaPxPerTick { get { return _DeltaPxPerTick; } set { _DeltaPxPerTick = value; } }
        bool _IsUniformTicks = true;
        public bool IsUniformTicks { get { return _IsUniformTicks; } set { _IsUniformTicks = value; } }
        int _GroupNumber = -1;
        public int GroupNumber { get { return _GroupNumber; } set { _GroupNumber = value; } }
        /// <summary>
        /// Copies all six values into a new instance, rebuilding the start point through StartX and
        /// StartY.
        /// </summary>
        public SliceGroupMarks MakeCopy()
        {
            SliceGroupMarks markscp = new SliceGroupMarks()
                { StartX = StartX, 
                    StartY = StartY, 
                    TickCount = TickCount, 
                    DeltaPxPerTick = DeltaPxPerTick, 
                    IsUniformTicks = IsUniformTicks, 
                    GroupNumber = GroupNumber };
            return markscp;
        }
        

        /// <summary>
        /// Writes X, Y, TickCount, DeltaPxPerTick and IsUniformTicks. GroupNumber is not written,
        /// so a group loaded from this element keeps the default -1 and shows no label.
        /// </summary>
        public XmlElement SaveToXml(XmlDocument xmlDoc)
        {
            XmlElement groupElem = xmlDoc.CreateElement("SliceGroup");
            XmlAttribute xAttrib = xmlDoc.CreateAttribute("X");
            xAttrib.Value = StartX.ToString();
            groupElem.Attributes.Append(xAttrib);
            XmlAttribute yAttrib = xmlDoc.CreateAttribute("Y");
            yAttrib.Value = StartY.ToString();
            groupElem.Attributes.Append(yAttrib);
            XmlAttribute tcAttrib = xmlDoc.CreateAttribute("TickCount");
            tcAttrib.Value = TickCount.ToString();
            groupElem.Attributes.Append(tcAttrib);
            XmlAttribute ptAttrib = xmlDoc.CreateAttribute("DeltaPxPerTick");
            ptAttrib.Value = DeltaPxPerTick.ToString();
            groupElem.Attributes.Append(ptAttrib);
            XmlAttribute iuAttrib = xmlDoc.CreateAttribute("IsUniformTicks");
            if (IsUniformTicks)
                iuAttrib.Value = "true";
            else
                iuAttrib.Value = "false";
            groupElem.Attributes.Append(iuAttrib);
            return groupElem;
        }
        /// <summary>
        /// Missing attributes keep the current values. A number that does not parse gives 0 for X,
        /// Y, TickCount and DeltaPxPerTick; the last two are parsed straight into their fields.
        /// IsUniformTicks is true unless the text is exactly "false".
        /// </summary>
        public void LoadFromXml(XmlElement settingsElem)
        {
            XmlAttribute xAttrib = settingsElem.Attributes["X"];
            if (xAttrib != null)
            {
                float X = 0f;
                float.TryParse(xAttrib.Value, out X);
                StartX = X;
            }
            XmlAttribute yAttrib = settingsElem.Attributes["Y"];
            if (yAttrib != null)
            {
                float Y = 0f;
                float.TryParse(yAttrib.Value, out Y);
                StartY = Y;
            }
            XmlAttribute tcAttrib = settingsElem.Attributes["TickCount"];
            if (tcAttrib != null)
                int.TryParse(tcAttrib.Value, out _NumTicks);
            XmlAttribute ptAttrib = settingsElem.Attributes["DeltaPxPerTick"];
            if (ptAttrib != null)
                float.TryParse(ptAttrib.Value, out _DeltaPxPerTick);
            XmlAttribute iuAttrib = settingsElem.Attributes["IsUniformTicks"];
            if (iuAttrib != null)
            {
                if (iuAttrib.Value == "false")
                    IsUniformTicks = false;
                else
                    IsUniformTicks = true;
            }
        }
    }
}
