/*
 * Property panels and a line annotation that share one AnnotationProperties bag. LabelProperties
 * and LineProperties copy values between their WPF controls and that bag in both directions. They
 * raise a parameterless PropertiesChanged callback when the user edits something, and an _Updating
 * flag mutes it while SetAnnotationProperties fills the controls. LineAnnotation keeps a line's
 * end points and stroke style, draws itself through WPF or GDI+, snaps to horizontal or vertical
 * under Shift, and round-trips through a byte array. Dash styles use one fixed order everywhere:
 * Solid, Dash, DashDot, DashDotDot, Dot, as combo indices 0 to 4 and as stored codes 1 to 5.
 */
namespace Imaging.Reports.AnnotationDialog
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;

    /// <summary>
    /// Label properties dialog
    /// </summary>
    public partial class LabelProperties : UserControl, IPropertiesControl, IComponentConnector
    {
        /// <summary>
        /// Backing delegate for OnPropertiesChanged; it is null while nobody is subscribed, so each
        /// raise checks it first.
        /// </summary>
        private PropertiesChanged p;

        /// <summary>
        /// LabelProperties constructor. Initializes default values
        /// </summary>
        public LabelProperties()
        {
            this.InitializeComponent();

            //default values
            this.TxtFontName.Text = "Verdana";
            this.FontSizeValue.Value = 12;
            // Index 0 of the border combo maps to a solid border in GetAnnotationProperties.
            this.BorderStyle.SelectedIndex = 0;
        }

        /// <summary>
        /// Constructs AnnotationProperties object using the input from the controls
        /// </summary>
        /// <returns>AnnotationProperties object</returns>
        public AnnotationProperties GetAnnotationProperties()
        {
            AnnotationProperties tmp = new AnnotationProperties();

            // Relies on ColorBtn.Fill being a SolidColorBrush; the handlers in this class only
            // ever assign one, and a different brush type would make this cast throw.
            tmp.FontColor = ((SolidColorBrush)ColorBtn.Fill).Color;
            tmp.FontName = TxtFontName.Text;
            tmp.FontSize = (float)FontSizeValue.Value;
            // Style flags are packed as bits: 1 bold, 2 italic, 4 underline, 8 strikethrough, so
            // bold plus underline gives 1 | 4 = 5. SetAnnotationProperties decodes the same bits,
            // so the two must change together. Reading IsChecked.Value assumes two-state
            // checkboxes, since Value on a null nullable throws.
            byte fontStyle = 0;
            if (FontStyleBold.IsChecked.Value)
                fontStyle |= 1; //bold

            if (FontStyleItalic.IsChecked.Value)
                fontStyle |= 2; //italic

            if (FontStyleUnderline.IsChecked.Value)
                fontStyle |= 4; //underline

            if (FontStyleStrikethrough.IsChecked.Value)
                fontStyle |= 8; //strikethrough

            tmp.FontStyle = fontStyle;

            if (ShowBorder.IsChecked.Value)
                tmp.ShowBorder = true;
            else
                tmp.ShowBorder = false;

            tmp.BorderColor = ((SolidColorBrush)BorderColorBtn.Fill).Color;
            tmp.BorderWidth = (float)BorderWidthValue.Value;

            // An index outside 0 to 4, such as -1 for no selection, matches no case and leaves
            // BorderDashStyle at whatever AnnotationProperties starts with.
            switch (BorderStyle.SelectedIndex)
            {
                case 0:
                    tmp.BorderDashStyle = DashStyles.Solid;
                    break;
                case 1:
                    tmp.BorderDashStyle = DashStyles.Dash;
                    break;
                case 2:
                    tmp.BorderDashStyle = DashStyles.DashDot;
                    break;
                case 3:
                    tmp.BorderDashStyle = DashStyles.DashDotDot;
                    break;
                case 4:
                    tmp.BorderDashStyle = DashStyles.Dot;
                    break;
            }
            return tmp;
        }

        /// <summary>
        /// Set while SetAnnotationProperties pushes values into the controls, so change handlers
        /// that check it do not report those programmatic edits as user changes.
        /// </summary>
        bool _Updating;
        /// <summary>
        /// Sets the properties of the controls according to the input AnnotationProperties
        /// </summary>
        /// <param name="props">AnnotationProperties object</param>
        public void SetAnnotationProperties(AnnotationProperties props)
        {
            _Updating = true;

            this.ColorBtn.Fill = new SolidColorBrush(props.FontColor);
            this.TxtFontName.Text = props.FontName;
            this.FontSizeValue.Value = props.FontSize;
            // All four boxes are cleared before the bit tests, because the tests below only ever
            // check boxes; without this a style absent from props would stay checked from an
            // earlier call.
            this.FontStyleBold.IsChecked = false;
            this.FontStyleItalic.IsChecked = false;
            this.FontStyleUnderline.IsChecked = false;
            this.FontStyleStrikethrough.IsChecked = false;

            if ((props.FontStyle & 1) != 0)
                this.FontStyleBold.IsChecked = true;

            if ((props.FontStyle & 2) != 0)
                this.FontStyleItalic.IsChecked = true;

            if ((props.FontStyle & 4) != 0)
                this.FontStyleUnderline.IsChecked = true;

            if ((props.FontStyle & 8) != 0)
                this.FontStyleStrikethrough.IsChecked = true;

            this.ShowBorder.IsChecked = props.ShowBorder;
            this.BorderColorBtn.Fill = new SolidColorBrush(props.BorderColor);
            this.BorderWidthValue.Value = props.BorderWidth;

            // Compared by reference against the shared DashStyles instances; a style not among the
            // five leaves the combo's current selection untouched.
            if (props.BorderDashStyle == DashStyles.Solid)
                this.BorderStyle.SelectedIndex = 0;
            else if (props.BorderDashStyle == DashStyles.Dash)
                this.BorderStyle.SelectedIndex = 1;
            else if (props.BorderDashStyle == DashStyles.DashDot)
                this.BorderStyle.SelectedIndex = 2;
            else if (props.BorderDashStyle == DashStyles.DashDotDot)
                this.BorderStyle.SelectedIndex = 3;
            else if (props.BorderDashStyle == DashStyles.Dot)
                this.BorderStyle.SelectedIndex = 4;

            _Updating = false;
        }

        /// <summary>
        /// Returns "Label" as a string
        /// </summary>
        /// <returns>"Label"</returns>
        public string GetAnnotationType()
        {
            return "Label";
        }

        public event PropertiesChanged OnPropertiesChanged
        {
            // Lock-free subscribe: read the current delegate, build the combined one, and publish
            // it only if the field still holds what was read. If another thread swapped in a
            // different delegate meanwhile, CompareExchange returns that one and the loop retries
            // from it, so no subscription is lost.
            add
            {
                PropertiesChanged handler = p;
                PropertiesChanged comparand;
                do
                {
                    comparand = handler;
                    PropertiesChanged value2 = (PropertiesChanged)Delegate.Combine(comparand, value);
                    handler = Interlocked.CompareExchange<PropertiesChanged>(ref p, value2, comparand);
                }
                while (handler != comparand);
            }
            // Same retry loop as add, using Delegate.Remove; removing a handler that is not
            // subscribed leaves the field as it was.
            remove
            {
                PropertiesChanged handler = p;
                PropertiesChanged comparand;
                do
                {
                    comparand = handler;
                    PropertiesChanged value2 = (PropertiesChanged)Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange<PropertiesChanged>(ref p, value2, comparand);
                }
                while (handler != comparand);
            }
        }

        private void SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Notifications are skipped while _Updating is set, so filling the panel from an
            // annotation does not echo back as an edit.
            if (!this._Updating && (p != null))
            {
                p();
            }
        }

        /// <summary>
        /// The color dialog is modal, and only its RGB is kept, so the result is fully opaque. p is
        /// raised after the dialog is disposed, whether or not the user confirmed.
        /// </summary>
        private void ColorBtn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Forms.ColorDialog cd = new System.Windows.Forms.ColorDialog();
            if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.ColorBtn.Fill = new SolidColorBrush(Color.FromRgb(cd.Color.R, cd.Color.G, cd.Color.B));
            }
            cd.Dispose();
            if (p != null)
                p();
        }

        private void BorderColorBtn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Forms.ColorDialog cd = new System.Windows.Forms.ColorDialog();
            if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.BorderColorBtn.Fill = new SolidColorBrush(Color.FromRgb(cd.Color.R, cd.Color.G, cd.Color.B));
            }
            cd.Dispose();
            if (p != null)
                p();
        }

        /// <summary>
        /// Seeds the font dialog with the current name, size and style so it opens on the present
        /// choice, mirroring the four style checkboxes into System.Drawing.FontStyle flags. On OK
        /// the chosen font's name, size and flags are copied back and p is raised; on cancel
        /// nothing changes and p is not raised.
        /// </summary>
        private void FontSelectBtn_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FontDialog fd = new System.Windows.Forms.FontDialog();
            System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
            if (this.FontStyleBold.IsChecked.Value)
                style |= System.Drawing.FontStyle.Bold;

            if (this.FontStyleItalic.IsChecked.Value)
                style |= System.Drawing.FontStyle.Italic;

            if (this.FontStyleUnderline.IsChecked.Value)
                style |= System.Drawing.FontStyle.Underline;

            if (this.FontStyleStrikethrough.IsChecked.Value)
                style |= System.Drawing.FontStyle.Strikeout;

            System.Drawing.Font dlgFont = new System.Drawing.Font(this.TxtFontName.Text, (float)this.FontSizeValue.Value, style);
            fd.Font = dlgFont;
            if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.TxtFontName.Text = fd.Font.Name;
                this.FontSizeValue.Value = fd.Font.Size;
                this.FontStyleBold.IsChecked = fd.Font.Bold;
                this.FontStyleItalic.IsChecked = fd.Font.Italic;
                this.FontStyleUnderline.IsChecked = fd.Font.Underline;
                this.FontStyleStrikethrough.IsChecked = fd.Font.Strikeout;

                if (p != null)
                    p();
            }
        }

        /// <summary>
        /// Same _Updating guard as SelectionChanged, here for the dash-style combo and the two
        /// numeric inputs below.
        /// </summary>
        private void BorderStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!_Updating && (p != null))
                p();
        }

        private void FontSizeValue_OnValueChanged(object sender, double val)
        {
            if (!_Updating && (p != null))
                p();
        }

        private void BorderWidthValue_OnValueChanged(object sender, double val)
        {
            if (!_Updating && (p != null))
                p();
        }
    }

    /// <summary>
    /// Straight-line annotation. Points are kept in unscaled annotation coordinates and mapped to
    /// the screen only when drawn; the default style is a 2-wide solid red stroke.
    /// </summary>
    internal class LineAnnotation : AnnotationBase
    {
        Point _StartPoint = new Point();
        Point _EndPoint = new Point();
        Color _StrokeColor = Colors.Red;
        float _StrokeWidth = 2;
        DashStyle _StrokeDashStyle = DashStyles.Solid;

        public Color StrokeColor
        {
            get
            {
                return _StrokeColor;
            }
            set
            {
                _StrokeColor = value;
            }
        }

        public float StrokeWidth
        {
            get
            {
                return _StrokeWidth;
            }
            set
            {
                _StrokeWidth = value;
            }
        }
        public DashStyle StrokeDashStyle
        {
            get
            {
                return _StrokeDashStyle;
            }
            set
            {
                _StrokeDashStyle = value;
            }
        }

        public override Point StartPoint
        {
            get
            {
                return this._StartPoint;
            }

            set
            {
                this._StartPoint = value;
            }
        }

        public override Point EndPoint
        {
            get
            {
                return this._EndPoint;
            }

            set
            {
                this._EndPoint = value;
            }
        }

        /// <summary>
        /// Snaps to whichever axis the line already leans toward, moving the end that was not
        /// dragged so the handle under the pointer stays put. With start (0,0) and end (50,10),
        /// |dx| 50 &gt; |dy| 10 gives a horizontal line, and dragging Start sets end to (50,0).
        /// Equal spans, including a zero-length line, go vertical.
        /// </summary>
        public override void AdjustShapeWithShift(AnnotationDragHandle draggedHandle)
        {
            Point tmp = this.StartPoint;
            if (Math.Abs(tmp.X - this.EndPoint.X) > Math.Abs(this.StartPoint.Y - this.EndPoint.Y))
            {
                //make it horizontal
                if (draggedHandle == AnnotationDragHandle.Start)
                    _EndPoint.Y = _StartPoint.Y;
                else
                    _StartPoint.Y = _EndPoint.Y;
            }
            else
            {
                //make it vertical
                if (draggedHandle == AnnotationDragHandle.Start)
                    _EndPoint.X = _StartPoint.X;
                else
                    _StartPoint.X = _EndPoint.X;
            }
        }

        /// <summary>
        /// Maps stored points into the destination rectangle: each coordinate is multiplied by the
        /// destination-to-source size ratio, then offset by the destination origin. With a 400-wide
        /// source drawn 800 wide at X 50, the scale is 2, so a 2-wide stroke draws 4 wide and a
        /// start X of 10 lands at 70. Only the horizontal ratio scales the stroke width.
        /// </summary>
        public override void Draw(DrawingContext dc, int imageDPI, Rect imageSrcRect, Rect imageDestRect)
        {
            //calc current scale
            double scaleWidth = imageDestRect.Width / imageSrcRect.Width;
            double scaleHeight = imageDestRect.Height / imageSrcRect.Height;
            float strokeWidth = (float)(_StrokeWidth * scaleWidth);

            Pen aPen;
            // Selected lines draw in the selection brush instead of their own color, and also get
            // square handles at both ends.
            if (!Selected)
            {
                aPen = new Pen(new SolidColorBrush(_StrokeColor), strokeWidth);
            }
            else
            {
                aPen = new Pen(GetSelectionBrush(), strokeWidth);
            }

            aPen.DashStyle = _StrokeDashStyle;

            Point start = new Point(_StartPoint.X * scaleWidth, _StartPoint.Y * scaleHeight);
            Point end = new Point(_EndPoint.X * scaleWidth, _EndPoint.Y * scaleHeight);
            start.Offset(imageDestRect.X, imageDestRect.Y);
            end.Offset(imageDestRect.X, imageDestRect.Y);
            dc.DrawLine(aPen, start, end);

            if (this.Selected)
            {
                //the drag handles
                Pen dragHandlePen = new Pen(GetSelectionBrush(), 1 * AnnotationBase._ScaleFactor);
                // Handles are 6 by 6 units multiplied by _ScaleFactor, centered on each end point
                // by subtracting half the side (3 units) from X and Y.
                dc.DrawRectangle(null, dragHandlePen,
                    new Rect(start.X - 3 * AnnotationBase._ScaleFactor,
                             start.Y - 3 * AnnotationBase._ScaleFactor,
                             6 * AnnotationBase._ScaleFactor,
                             6 * AnnotationBase._ScaleFactor));
                dc.DrawRectangle(null, dragHandlePen,
                    new Rect(end.X - 3 * AnnotationBase._ScaleFactor,
                             end.Y - 3 * AnnotationBase._ScaleFactor,
                             6 * AnnotationBase._ScaleFactor,
                             6 * AnnotationBase._ScaleFactor));
            }
        }

        /// <summary>
        /// GDI+ counterpart of the WPF Draw, using the same scale and offset arithmetic so both
        /// outputs line up. It ignores Selected and draws no handles. It takes the color without
        /// its alpha, because FromArgb with three arguments is opaque. It also turns on
        /// anti-aliasing on the caller's Graphics, which stays set after return.
        /// </summary>
        public override void Draw(System.Drawing.Graphics g, int imageDPI, System.Drawing.RectangleF imageSrcRect, System.Drawing.RectangleF imageDestRect)
        {
            //calc current scale
            double scaleWidth = imageDestRect.Width / imageSrcRect.Width;
            double scaleHeight = imageDestRect.Height / imageSrcRect.Height;
            float strokeWidth = (float)(_StrokeWidth * scaleWidth);

            System.Drawing.Pen aPen = new System.Drawing.Pen(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(_StrokeColor.R, _StrokeColor.G, _StrokeColor.B)), strokeWidth);
            aPen.DashStyle = GetGdiDashStyle(_StrokeDashStyle);

            System.Drawing.PointF start = new System.Drawing.PointF((float)(_StartPoint.X * scaleWidth), (float)(_StartPoint.Y * scaleHeight));
            System.Drawing.PointF end = new System.Drawing.PointF((float)(_EndPoint.X * scaleWidth), (float)(_EndPoint.Y * scaleHeight));

            start.X += imageDestRect.X;
            start.Y += imageDestRect.Y;
            end.X += imageDestRect.X;
            end.Y += imageDestRect.Y;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.DrawLine(aPen, start, end);
        }

        /// <summary>
        /// Layout, 25 bytes: type byte (1 = line), R, G, B, float width, dash code byte (1..5, or 0
        /// for an unrecognised style), then start X, Y and end X, Y as floats. LoadAnnotation reads
        /// the same order, so the two must change together.
        /// </summary>
        public override byte[] CreateFooterTagData()
        {
            // Writes through a BinaryWriter into an in-memory stream, so each float takes 4
            // little-endian bytes and each colour channel a single byte.
            BinaryWriter bw = new BinaryWriter(new MemoryStream());

            //first byte tells the Annotation type
            //1=Line
            byte b = 1;
            bw.Write(b);

            // rest is Line related Annotation stuff
            bw.Write(this._StrokeColor.R);
            bw.Write(this._StrokeColor.G);
            bw.Write(this._StrokeColor.B);
            bw.Write(this._StrokeWidth);


            // Dash codes are the combo indices plus one, which keeps 0 free for a style outside
            // the five.
            if (this._StrokeDashStyle == DashStyles.Solid)
                bw.Write((byte)1);
            else if (this._StrokeDashStyle == DashStyles.Dash)
                bw.Write((byte)2);
            else if (this._StrokeDashStyle == DashStyles.DashDot)
                bw.Write((byte)3);
            else if (this._StrokeDashStyle == DashStyles.DashDotDot)
                bw.Write((byte)4);
            else if (this._StrokeDashStyle == DashStyles.Dot)
                bw.Write((byte)5);
            else
                bw.Write((byte)0);

            // Points are narrowed from double to float here, so a reloaded point may differ from
            // the saved one in the low digits.
            bw.Write((float)_StartPoint.X);
            bw.Write((float)_StartPoint.Y);
            bw.Write((float)_EndPoint.X);
            bw.Write((float)_EndPoint.Y);

            return ((MemoryStream)bw.BaseStream).ToArray();
        }

        /// <summary>
        /// Reads back the layout CreateFooterTagData writes. A first byte other than 1 leaves every
        /// field as it was, and a dash code outside 1 to 5 keeps the current style. An array
        /// shorter than 25 bytes makes BinaryReader throw EndOfStreamException part way, after some
        /// fields may already be overwritten.
        /// </summary>
        public override void LoadAnnotation(byte[] footerTagData)
        {
            // use a reader to go thru the data
            BinaryReader br = new BinaryReader(new MemoryStream(footerTagData));
            // first byte says what kind of annotation we have
            byte b = br.ReadByte();
            switch (b)
            {
                case 1: // line
                    byte r, g, bl;
                    r = br.ReadByte();
                    g = br.ReadByte();
                    bl = br.ReadByte();
                    // FromRgb gives an opaque color, matching the three channel bytes that were
                    // saved.
                    _StrokeColor = Color.FromRgb(r, g, bl);
                    _StrokeWidth = br.ReadSingle();
                    b = br.ReadByte();
                    switch (b)
                    {
                        case 1:
                            _StrokeDashStyle = DashStyles.Solid;
                            break;
                        case 2:
                            _StrokeDashStyle = DashStyles.Dash;
                            break;
                        case 3:
                            _StrokeDashStyle = DashStyles.DashDot;
                            break;
                        case 4:
                            _StrokeDashStyle = DashStyles.DashDotDot;
                            break;
                        case 5:
                            _StrokeDashStyle = DashStyles.Dot;
                            break;
                    }
                    _StartPoint.X = br.ReadSingle();
                    _StartPoint.Y = br.ReadSingle();
                    _EndPoint.X = br.ReadSingle();
                    _EndPoint.Y = br.ReadSingle();
                    break;
            }
        }

        public override AnnotationType AnnotationType
        {
            get
            {
                return AnnotationType.Line;
            }
        }

        /// <summary>
        /// Hit test along the stroke widened by the shared _LineHitTestPen. pt must be in the same
        /// unscaled coordinates as StartPoint and EndPoint, since no image scale or offset is
        /// applied here.
        /// </summary>
        public override bool IsMouseOver(Point pt)
        {
            LineGeometry lg = new LineGeometry(StartPoint, EndPoint);
            return lg.StrokeContains(AnnotationBase._LineHitTestPen, pt);
        }

        public override void ChangeProperties(IPropertiesControl props)
        {
            // Acts only when the control's exact runtime type is LineProperties; any other panel,
            // including a subclass, is ignored and the line keeps its style.
            if (props.GetType() == typeof(LineProperties))
            {
                AnnotationProperties tmp = props.GetAnnotationProperties();
                SetProperties(tmp);
            }
        }

        /// <summary>
        /// Starts from the control's current values so fields a line does not use carry over
        /// unchanged. It then overwrites the three stroke fields and pushes the result back into
        /// the control.
        /// </summary>
        public override void FillPropertiesControl(IPropertiesControl props)
        {
            AnnotationProperties ap = props.GetAnnotationProperties();
            ap.StrokeColor = StrokeColor;
            ap.StrokeDashStyle = StrokeDashStyle;
            ap.StrokeWidth = StrokeWidth;
            props.SetAnnotationProperties(ap);
        }

        /// <summary>
        /// Copies only the three stroke fields; any font or border values in props are ignored.
        /// </summary>
        public override void SetProperties(AnnotationProperties props)
        {
            StrokeColor = props.StrokeColor;
            StrokeDashStyle = props.StrokeDashStyle;
            StrokeWidth = props.StrokeWidth;
        }

    }

    public partial class LineProperties : UserControl, IPropertiesControl, IComponentConnector
    {
        /// <summary>
        /// Subscriber list for OnPropertiesChanged, null when empty; _Updating mutes it during
        /// programmatic updates.
        /// </summary>
        private PropertiesChanged q;
        private bool _Updating;

        /// <summary>
        /// Same lock-free CompareExchange retry pattern that LabelProperties uses for its event.
        /// </summary>
        public event PropertiesChanged OnPropertiesChanged
        {
            add
            {
                PropertiesChanged handler = q;
                PropertiesChanged comparand;
                do
                {
                    comparand = handler;
                    PropertiesChanged value2 = (PropertiesChanged)Delegate.Combine(comparand, value);
                    handler = Interlocked.CompareExchange<PropertiesChanged>(ref q, value2, comparand);
                }
                while (handler != comparand);
            }
            remove
            {
                PropertiesChanged handler = q;
                PropertiesChanged comparand;
                do
                {
                    comparand = handler;
                    PropertiesChanged value2 = (PropertiesChanged)Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange<PropertiesChanged>(ref q, value2, comparand);
                }
                while (handler != comparand);
            }
        }

        /// <summary>
        /// LineProperties constructor. Initializes default values
        /// </summary>
        public LineProperties()
        {
            InitializeComponent();
            // Index 0 selects a solid pen in GetAnnotationProperties.
            PenStyle.SelectedIndex = 0;
        }

        /// <summary>
        /// Constructs AnnotationProperties object using the input from the controls
        /// </summary>
        /// <returns>AnnotationProperties object</returns>
        public AnnotationProperties GetAnnotationProperties()
        {
            AnnotationProperties tmp = new AnnotationProperties();

            // The cast relies on ColorBtn.Fill being a SolidColorBrush, which the setters here
            // always assign.
            tmp.StrokeColor = ((SolidColorBrush)ColorBtn.Fill).Color;
            tmp.StrokeWidth = (float)PenWidthValue.Value;

            // An unselected or out-of-range index leaves StrokeDashStyle at the
            // AnnotationProperties default.
            switch (this.PenStyle.SelectedIndex)
            {
                case 0:
                    tmp.StrokeDashStyle = DashStyles.Solid;
                    break;
                case 1:
                    tmp.StrokeDashStyle = DashStyles.Dash;
                    break;
                case 2:
                    tmp.StrokeDashStyle = DashStyles.DashDot;
                    break;
                case 3:
                    tmp.StrokeDashStyle = DashStyles.DashDotDot;
                    break;
                case 4:
                    tmp.StrokeDashStyle = DashStyles.Dot;
                    break;

            }
            
            return tmp;
        }

        /// <summary>
        /// Sets the properties of the controls according to the input AnnotationProperties
        /// </summary>
        /// <param name="props">AnnotationProperties object</param>
        public void SetAnnotationProperties(AnnotationProperties props)
        {
            // Mutes the PenWidthValue and PenStyle change handlers while the controls are filled,
            // so loading a line's style is not reported as a user edit.
            _Updating = true;

            this.ColorBtn.Fill = new SolidColorBrush(props.StrokeColor);
            this.PenWidthValue.Value = props.StrokeWidth;

            // Reference comparison with the five shared DashStyles; any other style keeps the
            // current combo selection.
            if (props.StrokeDashStyle == DashStyles.Solid)
                this.PenStyle.SelectedIndex = 0;
            else if (props.StrokeDashStyle == DashStyles.Dash)
                this.PenStyle.SelectedIndex = 1;
            else if (props.StrokeDashStyle == DashStyles.DashDot)
                this.PenStyle.SelectedIndex = 2;
            else if (props.StrokeDashStyle == DashStyles.DashDotDot)
                this.PenStyle.SelectedIndex = 3;
            else if (props.StrokeDashStyle == DashStyles.Dot)
                this.PenStyle.SelectedIndex = 4;

            _Updating = false;
        }

        /// <summary>
        /// Returns "Line" as a string
        /// </summary>
        /// <returns>"Line"</returns>
        public string GetAnnotationType()
        {
            return "Line";
        }

        /// <summary>
        /// Reads and writes the color swatch directly; the setter calls nothing that raises q.
        /// </summary>
        public Color PenColor
        {
            get
            {
                return ((SolidColorBrush)ColorBtn.Fill).Color;
            }
            set
            {
                ColorBtn.Fill = new SolidColorBrush(value);
            }
        }

        public double PenWidth
        {
            get
            {
                return PenWidthValue.Value;
            }
            // Wrapped in _Updating so a programmatic width change is not reported through q.
            set
            {
                _Updating = true;
                PenWidthValue.Value = value;
                _Updating = false;
            }
        }

        /// <summary>
        /// As in LabelProperties, only the RGB is kept, and q is raised whether or not the dialog
        /// was confirmed.
        /// </summary>
        private void ColorBtn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Forms.ColorDialog cd = new System.Windows.Forms.ColorDialog();
            if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.ColorBtn.Fill = new SolidColorBrush(Color.FromRgb(cd.Color.R, cd.Color.G, cd.Color.B));
            }
            cd.Dispose();
            if (q != null)
                q();
        }

        /// <summary>
        /// Guarded by _Updating so the PenWidth setter and SetAnnotationProperties stay silent.
        /// </summary>
        private void PenWidthValue_OnValueChanged(object sender, double val)
        {
            if (!_Updating && (q != null))
                q();
        }

        private void PenStyleValue_SelectionChanged(object sender, EventArgs e)
        {
            if (!_Updating && (q != null))
                q();
        }
    }
}
