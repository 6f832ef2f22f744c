/*
 * Holds a text label annotation drawn over an image inside a rectangle given by two corner points
 * in image coordinates, with its text colour, optional dashed border and font settings. Keyboard
 * and text-input handlers edit the text at a caret index, and the WPF Draw renders the text, the
 * selection handles and the caret. The GDI+ Draw renders the same label for non-WPF output.
 * CreateFooterTagData and LoadAnnotation write and read one byte layout for the label. The WPF
 * Draw also records the measured text bounds that IsMouseOver hit-tests against, so hovering only
 * reports a hit after a WPF draw has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Input;

namespace Imaging.Reports.AnnotationDialog {
    internal class LabelAnnotation : AnnotationBase {
        #region Private members
        /// <summary>
        /// TopLeft and BottomRight are not kept ordered; every WPF Rect built from them is
        /// normalized, and the GDI+ Draw does the same by hand.
        /// </summary>
        private Color _TextColor = Colors.Red;
        private Point _TopLeft = new Point();
        private Point _BottomRight = new Point();
        private bool _ShowBorder;
        private Color _BorderStrokeColor = Colors.Red;
        private float _BorderStrokeWidth = 2;
        private DashStyle _BorderStrokeDashStyle = DashStyles.Solid;
        private string _FontName = "Verdana";
        private float _FontSize = 12f;
        private string _LabelText = "";
        /// <summary>
        /// Bit flags read by both Draw methods: 0x01 bold, 0x02 italic, 0x04 underline, 0x08
        /// strikethrough.
        /// </summary>
        private Byte _FontStyle = 0;
        /// <summary>
        /// Measured text bounds in image coordinates, set by the WPF Draw. It starts as Rect.Empty,
        /// whose Contains is false, so IsMouseOver reports no hit before the first draw.
        /// </summary>
        private Rect _TruePxRenderRect = Rect.Empty;
        /// <summary>
        /// Caret position as a character index into _LabelText, kept within 0.._LabelText.Length by
        /// the editing handlers.
        /// </summary>
        private int _CursorIndex = 0;
        #endregion
        #region Annotation Properties
        public override System.Windows.Point StartPoint {
            get { return _TopLeft; }
            set { _TopLeft = value; }
        }
        public override System.Windows.Point EndPoint {
            get { return _BottomRight; }
            set { _BottomRight = value; }
        }
        public override System.Windows.Point TopLeft {
            get { return _TopLeft; }
            set { _TopLeft = value; }
        }
        public override System.Windows.Point BottomRight {
            get { return _BottomRight; }
            set { _BottomRight = value; }
        }
        /// <summary>
        /// The getter combines the X of the bottom-right corner with the Y of the top-left corner;
        /// the setter splits a point back across the two stored corners.
        /// </summary>
        public override Point TopRight {
            get { return new Point(_BottomRight.X, _TopLeft.Y); }
            set {
                _BottomRight.X = value.X;
                _TopLeft.Y = value.Y;
            }
        }
        public override Point BottomLeft {
            get { return new Point(_TopLeft.X, _BottomRight.Y); }
            set {
                _TopLeft.X = value.X;
                _BottomRight.Y = value.Y;
            }
        }
    #endregion
        #region Public Properties
        public override bool Selected {
            get { return base.Selected; }
            // Selecting or deselecting puts the caret after the last character.
            set {
                base.Selected = value;
                _CursorIndex = _LabelText.Length;
            }
        }
        /// <summary>
        /// Setting Text keeps the caret where it is, clamped to the new length so that
        /// HandleKeyInput and Draw never see it past the end of the text.
        /// </summary>
        public string Text { get { return _LabelText; } set { _LabelText = value; _CursorIndex = Math.Min(_CursorIndex, _LabelText.Length); } }
        #endregion

        #region Annotation methods
        /// <summary>
        /// Left and Right are marked handled even at the ends of the text. Back and Delete are
        /// marked handled only when they remove a character. Back removes the character before the
        /// caret and moves the caret left, while Delete removes the character at the caret and
        /// leaves the caret where it is.
        /// </summary>
        public void HandleKeyInput(KeyEventArgs e) {
            switch (e.Key) {
                case Key.Left:
                    _CursorIndex = Math.Max(0, _CursorIndex - 1);
                    e.Handled = true;
                    break;
                case Key.Right:
                    _CursorIndex = Math.Min(_LabelText.Length, _CursorIndex + 1);
                    e.Handled = true;
                    break;
                case Key.Up:
                    break;
                case Key.Back:
                    if (_CursorIndex > 0) {
                        _LabelText = _LabelText.Remove(_CursorIndex - 1, 1);
                        _CursorIndex--;
                        e.Handled = true;
                    }
                    break;
                case Key.Delete:
                    if (_CursorIndex < _LabelText.Length) {
                        _LabelText = _LabelText.Remove(_CursorIndex, 1);
                        e.Handled = true;
                    }
                    break;

            }

        }
        /// <summary>
        /// Backspace arrives here as "\b" and is skipped because HandleKeyInput already deals with
        /// Key.Back. For example, with text "ab", caret 1 and input "X", the text becomes "aXb"
        /// with the caret at 2. Any carriage return anywhere in the text is turned into a line
        /// feed; this replacement keeps the length the same, so the caret arithmetic still holds.
        /// </summary>
        public void HandleTextInput(TextCompositionEventArgs e) {
            if (e.Text == "\b")
                return;
            if (_CursorIndex < _LabelText.Length) {
                _LabelText = _LabelText.Insert(_CursorIndex, e.Text).Replace("\r", "\n");
                _CursorIndex += e.Text.Length;
            } else {
                _LabelText = (_LabelText + e.Text).Replace("\r", "\n");
                _CursorIndex = _LabelText.Length;
            }
            e.Handled = true;

        }

        private System.Windows.Media.Brush GetCursorBrush() {
            return GetAnimatedBrush(Colors.Black, Colors.White, TimeSpan.FromSeconds(0.4));
        }
        /// <summary>
        /// Scales the stored image-space rectangle into destination pixels. For example, with a
        /// 1000-wide source drawn 500 wide, xRatio is 0.5, so a label from (100,40) to (300,80)
        /// becomes X 50 and width 100 before the destination offset is added. The font is drawn at
        /// _FontSize × 1.4 × xRatio, which gives 8.4 for size 12 at that ratio.
        /// </summary>
        public override void Draw(System.Windows.Media.DrawingContext dc, int imageDPI, System.Windows.Rect imageSrcrect, System.Windows.Rect imageDestRect) {
            var xRatio = (imageDestRect.Width / imageSrcrect.Width);    //Image render ratio
            var yRatio = (imageDestRect.Height / imageSrcrect.Height);  //Image render ratio

            var imageRenderRect = new Rect(_TopLeft, _BottomRight);
            imageRenderRect.X *= xRatio;
            imageRenderRect.Y *= yRatio;
            // Width and height never drop below 1 pixel, so MaxTextWidth and MaxTextHeight below
            // stay positive.
            imageRenderRect.Width = Math.Max(1, imageRenderRect.Width * xRatio);      //apply ratio so the x axis is correct
            imageRenderRect.Height = Math.Max(1, imageRenderRect.Height * yRatio);    //so that the y axis is correct
            imageRenderRect.Offset(imageDestRect.X, imageDestRect.Y);    //Move the image to where it shoudld render based off its current image render rect
            if (_ShowBorder) {
                // The border width scales with the horizontal ratio only.
                var strokeWidth = (float)(_BorderStrokeWidth * (imageDestRect.Width / imageSrcrect.Width));
                var pen = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(_BorderStrokeColor), strokeWidth);
                pen.DashStyle = _BorderStrokeDashStyle;
                dc.DrawRectangle(null, pen, imageRenderRect);
            }
            var formattedText = new FormattedText(_LabelText.Replace("\r", "\n"), System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, new Typeface(_FontName), this._FontSize * 1.4 * xRatio,
                new SolidColorBrush(_TextColor));
            if ((_FontStyle & 0x01) != 0) formattedText.SetFontWeight(System.Windows.FontWeights.Bold);
            if ((_FontStyle & 0x02) != 0) formattedText.SetFontStyle(System.Windows.FontStyles.Italic);
            TextDecorationCollection decorations = new TextDecorationCollection();
            if ((_FontStyle & 0x04) != 0) decorations.Add(TextDecorations.Underline);
            if ((_FontStyle & 0x08) != 0) decorations.Add(TextDecorations.Strikethrough);
            formattedText.SetTextDecorations(decorations);

            // The text wraps to the label's width and is cut off at its height instead of growing
            // the box.
            formattedText.MaxTextWidth = imageRenderRect.Width;
            formattedText.MaxTextHeight = imageRenderRect.Height;
            formattedText.Trimming = TextTrimming.None;
            dc.DrawText(formattedText, imageRenderRect.Location);
            // The measured text size is divided back by the ratios, so hit-testing in image
            // coordinates covers the drawn text rather than the whole label box.
            _TruePxRenderRect = new Rect(_TopLeft.X, _TopLeft.Y, formattedText.Width / xRatio, formattedText.Height / yRatio);
            //Draw a selection indicator around the label
            if (this.Selected) {
                // The outline and the 6×6 corner squares are centred on the rendered corners and
                // scaled by _ScaleFactor, so they stay the same visual size whatever the zoom.
                var selectionPen = new Pen(GetSelectionBrush(), 1f * _ScaleFactor);
                dc.DrawRectangle(null, selectionPen, imageRenderRect);
                dc.DrawRectangle(null, selectionPen, new Rect(imageRenderRect.Left - 3f * _ScaleFactor, imageRenderRect.Top - 3f * _ScaleFactor, 6f * _ScaleFactor, 6f * _ScaleFactor));
                dc.DrawRectangle(null, selectionPen, new Rect(imageRenderRect.Left - 3f * _ScaleFactor, imageRenderRect.Bottom - 3f * _ScaleFactor, 6f * _ScaleFactor, 6f * _ScaleFactor));
                dc.DrawRectangle(null, selectionPen, new Rect(imageRenderRect.Right - 3f * _ScaleFactor, imageRenderRect.Top - 3f * _ScaleFactor, 6f * _ScaleFactor, 6f * _ScaleFactor));
                dc.DrawRectangle(null, selectionPen, new Rect(imageRenderRect.Right - 3f * _ScaleFactor, imageRenderRect.Bottom - 3f * _ScaleFactor, 6f * _ScaleFactor, 6f * _ScaleFactor));
                var cursorPen = new Pen(GetCursorBrush(), 2f * _ScaleFactor);

                // With the caret after the last character, the line goes at the right edge of that
                // character's highlight box.
                if (_CursorIndex == _LabelText.Length && _LabelText.Length > 0) {
                    var geo = formattedText.BuildHighlightGeometry(imageRenderRect.Location, _LabelText.Length - 1, 1);
                    if (geo != null) {
                        var rrect = geo.GetRenderBounds(selectionPen);
                        dc.DrawLine(cursorPen, new Point(rrect.Right, rrect.Top), new Point(rrect.Right, rrect.Bottom));
                    }
                } else if (_CursorIndex == 0) {
                    var checkText = new FormattedText("A", System.Globalization.CultureInfo.CurrentCulture,
                       FlowDirection.LeftToRight, new Typeface(_FontName), this._FontSize * 1.4 * xRatio,
                       new SolidColorBrush(_TextColor));
                    var geo = checkText.BuildHighlightGeometry(imageRenderRect.Location, 0, 1);
                    if (geo != null) {
                        var rrect = geo.GetRenderBounds(selectionPen);
                        dc.DrawLine(cursorPen, new Point(rrect.Left, rrect.Top), new Point(rrect.Left, rrect.Bottom));
                    }
                } else {
                    // For a caret inside the text, the line is drawn at the left edge of the
                    // character that follows it.
                    var geo = formattedText.BuildHighlightGeometry(imageRenderRect.Location, _CursorIndex, 1);
                    if (geo != null) {
                        var rrect = geo.GetRenderBounds(selectionPen);
                        dc.DrawLine(cursorPen, new Point(rrect.Left, rrect.Top), new Point(rrect.Left, rrect.Bottom));
                    }
                }
            }
        }

        /// <summary>
        /// This mirrors the WPF Draw for GDI+ output. Colours lose their alpha channel, because
        /// only R, G and B are passed on. The font is sized as _FontSize × xRatio, without the 1.4
        /// factor used on screen, and no selection marks or caret are drawn.
        /// </summary>
        public override void Draw(System.Drawing.Graphics g, int imageDPI, System.Drawing.RectangleF imageSrcRect, System.Drawing.RectangleF imageDestRect) {
            double xRatio = (imageDestRect.Width / imageSrcRect.Width);    //Image render ratio
            double yRatio = (imageDestRect.Height / imageSrcRect.Height);  //Image render ratio

            // The corners are normalized the same way as the WPF Rect constructor, so inverted
            // corners give the same rectangle as on screen.
            var imageRenderRect = new System.Drawing.RectangleF((float)Math.Min(_TopLeft.X, _BottomRight.X), (float)Math.Min(_TopLeft.Y, _BottomRight.Y), (float)Math.Abs(_BottomRight.X - _TopLeft.X), (float)Math.Abs(_BottomRight.Y - _TopLeft.Y));
            imageRenderRect.X = (float)(imageRenderRect.X * xRatio);
            imageRenderRect.Y = (float)(imageRenderRect.Y * yRatio);
            imageRenderRect.Width = Math.Max(1, (float)(imageRenderRect.Width * xRatio));      //apply ratio so the x axis is correct
            imageRenderRect.Height = Math.Max(1, (float)(imageRenderRect.Height * yRatio));    //so that the y axis is correct
            imageRenderRect.Offset(imageDestRect.X, imageDestRect.Y);    //Move the image to where it shoudld render based off its current image render rect
            if (_ShowBorder) {
                var strokeWidth = (float)(_BorderStrokeWidth * (imageDestRect.Width / imageSrcRect.Width));
                var pen = new System.Drawing.Pen( new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(_BorderStrokeColor.R,_BorderStrokeColor.G,_BorderStrokeColor.B)), strokeWidth);
                pen.DashStyle = GetGdiDashStyle(_BorderStrokeDashStyle);
                g.DrawRectangle(pen,(float)imageRenderRect.X,(float)imageRenderRect.Y,(float)imageRenderRect.Width, (float)imageRenderRect.Height);
                
            }
            // Empty text draws nothing but the optional border.
            if (_LabelText != "") {
                var sFormat = new System.Drawing.StringFormat();
                sFormat.LineAlignment =System.Drawing.StringAlignment.Near;
                sFormat.Trimming =System.Drawing.StringTrimming.None;
                System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
                if ((_FontStyle & 0x01) != 0) fontStyle |= System.Drawing.FontStyle.Bold;
                if ((_FontStyle & 0x02) != 0) fontStyle |= System.Drawing.FontStyle.Italic;
                if ((_FontStyle & 0x04) != 0) fontStyle |= System.Drawing.FontStyle.Underline;
                if ((_FontStyle & 0x08) != 0) fontStyle |= System.Drawing.FontStyle.Strikeout;
                System.Drawing.Brush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(_TextColor.R,_TextColor.G,_TextColor.B));
                // Text is clipped to and wrapped inside imageRenderRect by DrawString with no
                // trimming, and aligned to the top.
                var font = new System.Drawing.Font(_FontName, (float)(_FontSize * xRatio), fontStyle);

                g.DrawString(_LabelText, font, brush, imageRenderRect, sFormat);
            }
        }

        /// <summary>
        /// Layout: a type byte 1, text RGB, four floats for the corners, a border flag byte, border
        /// RGB, a float width, a dash code byte, the UTF-16 font name with two zero bytes, a float
        /// size, the style byte, then the UTF-16 label text with two zero bytes. Alpha is not
        /// stored. LoadAnnotation must read these fields in exactly this order.
        /// </summary>
        public override byte[] CreateFooterTagData() {
            var ms = new System.IO.BinaryWriter(new System.IO.MemoryStream());

            //Byte 1: Annotation type
            System.Byte annotationType = 1; //Label object
            ms.Write(annotationType);
            ms.Write(_TextColor.R);
            ms.Write(_TextColor.G);
            ms.Write(_TextColor.B);
            ms.Write((float)_TopLeft.X);
            ms.Write((float)_TopLeft.Y);
            ms.Write((float)_BottomRight.X);
            ms.Write((float)_BottomRight.Y);
            if (_ShowBorder)
                ms.Write((Byte)1);
            else
                ms.Write((Byte)0);
            ms.Write(_BorderStrokeColor.R);
            ms.Write(_BorderStrokeColor.G);
            ms.Write(_BorderStrokeColor.B);
            ms.Write(_BorderStrokeWidth);
            //Write a byte representing the enum, kinda a hack since there is now casting between the double arrays and enum
            if (_BorderStrokeDashStyle == DashStyles.Solid) ms.Write((Byte)1);
            else if (_BorderStrokeDashStyle == DashStyles.Dash) ms.Write((Byte)2);
            else if (_BorderStrokeDashStyle == DashStyles.DashDot) ms.Write((Byte)3);
            else if (_BorderStrokeDashStyle == DashStyles.DashDotDot) ms.Write((Byte)4);
            else if (_BorderStrokeDashStyle == DashStyles.Dot) ms.Write((Byte)5);
            else ms.Write((Byte)0);
            UnicodeEncoding uniEncoding = new UnicodeEncoding();
            // UnicodeEncoding.GetBytes writes two bytes per UTF-16 code unit with no byte-order
            // mark, so "Arial" gives 10 bytes followed by the two-byte terminator.
            byte[] bytes = uniEncoding.GetBytes(_FontName);
            foreach (byte b in bytes)
                ms.Write(b);
            ms.Write((Byte)0);
            ms.Write((Byte)0);
            ms.Write(_FontSize);
            ms.Write(_FontStyle);
            bytes = uniEncoding.GetBytes(_LabelText);
            foreach (byte b in bytes)
                ms.Write(b);
            ms.Write((Byte)0);
            ms.Write((Byte)0);
            return ((MemoryStream)ms.BaseStream).ToArray();
        }
        
        /// <summary>
        /// Only type byte 1 is read. Any other first byte returns with every field unchanged.
        /// </summary>
        public override void LoadAnnotation(byte[] footerTagData) {
            var ms = new System.IO.BinaryReader(new System.IO.MemoryStream(footerTagData));
            Byte readType = ms.ReadByte();
            switch (readType) {
                case 1:
                    Byte red = ms.ReadByte();
                    Byte green = ms.ReadByte();
                    Byte blue = ms.ReadByte();
                    _TextColor = Color.FromRgb(red, green, blue);

                    _TopLeft.X = ms.ReadSingle();
                    _TopLeft.Y = ms.ReadSingle();
                    _BottomRight.X = ms.ReadSingle();
                    _BottomRight.Y = ms.ReadSingle();
                    Byte TmpValue = ms.ReadByte();
                    if (TmpValue == 0)
                        _ShowBorder = false;
                    else
                        _ShowBorder = true;
                    red = ms.ReadByte();
                    green = ms.ReadByte();
                    blue = ms.ReadByte();
                    _BorderStrokeColor = Color.FromRgb(red, green, blue);
                    _BorderStrokeWidth = ms.ReadSingle();
                    Byte StrokeType = ms.ReadByte();
                    // Code 0 or an unknown code falls through, so the style the object already had
                    // is kept.
                    switch (StrokeType) {
                        case 1: _BorderStrokeDashStyle = DashStyles.Solid; break;
                        case 2: _BorderStrokeDashStyle = DashStyles.Dash; break;
                        case 3: _BorderStrokeDashStyle = DashStyles.DashDot; break;
                        case 4: _BorderStrokeDashStyle = DashStyles.DashDotDot; break;
                        case 5: _BorderStrokeDashStyle = DashStyles.Dot; break;
                    }
                    List<byte> bytes = new List<byte>();
                    // Strings are read two bytes at a time until a zero pair. This keeps the
                    // reading aligned with the UTF-16 code units written by CreateFooterTagData,
                    // so a zero high or low byte inside a character does not end the string early.
                    byte[] sbytes = ms.ReadBytes(2); 
                    while (!(sbytes[0] == 0 && sbytes[1] == 0)) {
                        bytes.Add(sbytes[0]);
                        bytes.Add(sbytes[1]);
                        sbytes = ms.ReadBytes(2);
                    }
                    UnicodeEncoding uniEncoding = new UnicodeEncoding();
                    _FontName = uniEncoding.GetString(bytes.ToArray());
                    _FontSize = ms.ReadSingle();
                    _FontStyle = ms.ReadByte();

                    bytes = new List<byte>();
                    sbytes = ms.ReadBytes(2);
                    while (!(sbytes[0] == 0 && sbytes[1] == 0)) {
                        bytes.Add(sbytes[0]);
                        bytes.Add(sbytes[1]);
                        sbytes = ms.ReadBytes(2);
                    }
                    _LabelText = uniEncoding.GetString(bytes.ToArray());
                    break;
            }
        }
        public override AnnotationType AnnotationType { get { return Imaging.Reports.AnnotationDialog.AnnotationType.Label; } }
        /// <summary>
        /// This compares against the measured text bounds rather than the label rectangle, so empty
        /// space below or to the right of the text does not count as over the label.
        /// </summary>
        public override bool IsMouseOver(Point pt) {
            if (_TruePxRenderRect.Contains(pt))
                return true;
            return false;
        }
        public override AnnotationDragHandle HandleAtPoint(Point pt) {
            // Each corner is tested with an 8×8 box scaled by _ScaleFactor, in the order top-left,
            // bottom-right, bottom-left, top-right. A point inside overlapping boxes of a tiny
            // label gets the first match. Only after all four corners miss does a point inside the
            // rectangle move the whole object.
            var checkRect = new Rect(_TopLeft.X - 4f * _ScaleFactor, _TopLeft.Y - 4f * _ScaleFactor, 8f * _ScaleFactor, 8f * _ScaleFactor);
            if (checkRect.Contains(pt))
                return AnnotationDragHandle.TopLeft;
            checkRect = new Rect(_BottomRight.X - 4f * _ScaleFactor, _BottomRight.Y - 4f * _ScaleFactor, 8 * _ScaleFactor, 8 * _ScaleFactor);
            if (checkRect.Contains(pt))
                return AnnotationDragHandle.BottomRight;
            checkRect = new Rect(_TopLeft.X - 4f * _ScaleFactor, _BottomRight.Y - 4f * _ScaleFactor, 8 * _ScaleFactor, 8 * _ScaleFactor);
            if (checkRect.Contains(pt))
                return AnnotationDragHandle.BottomLeft;
            checkRect = new Rect(_BottomRight.X - 4f * _ScaleFactor, _TopLeft.Y - 4f * _ScaleFactor, 8 * _ScaleFactor, 8 * _ScaleFactor);
            if (checkRect.Contains(pt))
                return AnnotationDragHandle.TopRight;

            checkRect = new Rect(_TopLeft, _BottomRight);
            if (checkRect.Contains(pt))
                return AnnotationDragHandle.OffsetWholeObject;
            return AnnotationDragHandle.None;
        }
        public override void ChangeProperties(IPropertiesControl props) {
            // The exact runtime type must be LabelProperties; other property controls, including
            // subclasses, are ignored.
            if (props.GetType() == typeof(LabelProperties)) {
                var p = props.GetAnnotationProperties();
                this.SetProperties(p);
            }
        }
        /// <summary>
        /// The control's current property object is read first and only the label fields are
        /// overwritten, so any other fields it holds survive the write back.
        /// </summary>
        public override void FillPropertiesControl(IPropertiesControl props) {
            var p = props.GetAnnotationProperties();
            p.FontName = _FontName;
            p.FontSize = _FontSize;
            p.FontColor = _TextColor;
            p.FontStyle = _FontStyle;
            p.ShowBorder = _ShowBorder;
            p.BorderColor = _BorderStrokeColor;
            p.BorderWidth = _BorderStrokeWidth;
            p.BorderDashStyle = _BorderStrokeDashStyle;
            props.SetAnnotationProperties(p);
        }
        /// <summary>
        /// Only appearance is copied here; the corners, text and caret are left as they are.
        /// </summary>
        public override void SetProperties(AnnotationProperties props) {
            _FontName = props.FontName;
            _FontSize = props.FontSize;
            _FontStyle = props.FontStyle;
            _TextColor = props.FontColor;
            _ShowBorder = props.ShowBorder;
            _BorderStrokeColor = props.BorderColor;
            _BorderStrokeWidth = props.BorderWidth;
            _BorderStrokeDashStyle = props.BorderDashStyle;
        }
        #endregion
    }
}
