/*
 * Draws a report-page ledger of maxilla and mandible movement values, in an A-P column and a Vert
 * column, from a treatment plan read beside an image file, with the image's notes listed below it
 * as a numbered list. LoadTxSimInfo fills the plan and notes fields from an image path, and Draw
 * lays them out on a grid of rows whose height comes from the measured font, with positions in
 * page units times DPI. SaveToXml and LoadFromXml add only appearance settings (background, grid
 * lines, font and colours) to what the base class handles, so the plan, notes and notes flag come
 * back only through a fresh LoadTxSimInfo call. The context-menu handlers toggle locking, delete
 * the object or open its property dialog, and each change to the page marks it dirty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Imaging.Ceph;

namespace Imaging.Reports.ReportObjects
    {
    /***************************************
    * A class for rendering a ceph ledger.
    * /**************************************/
    public class ReportTxSimLedger : ReportObjectBase
        {
        /// <summary>
        /// Exposed through CephData and shared by reference with copies from MakeCopy; Draw and the
        /// XML methods here do not read it.
        /// </summary>
        private CephWrap _CephWrap = null;
        /// <summary>
        /// Stays null until LoadTxSimInfo finds a plan in the file; while it is null, Draw still
        /// draws the headers and divider lines but leaves every value row empty.
        /// </summary>
        private TxPlanArnett _TxArnettData = null;
        /// <summary>
        /// Set only by LoadTxSimInfo; when true, Draw lists the image notes starting at row 15,
        /// below the ledger.
        /// </summary>
        private bool _ShowOPs = true;
        /// <summary>
        /// Text taken from the image footer; Draw splits it on '\n' and numbers each piece from 1.
        /// </summary>
        private string _ImageNotes = "";

        //Background fill properties
        private bool _FillBackground = true;
        /// <summary>
        /// Used only when _FillBackground is true; only R, G and B are saved, and Color.FromArgb(r,
        /// g, b) on load gives an opaque colour.
        /// </summary>
        private Color _BackgroundColor = Color.White;

        /// <summary>
        /// Draw multiplies this by 0.039 and by DPI.X to get the pen width in device units; for
        /// example, 0.25 * 0.039 * 96 gives a pen about 0.94 units wide.
        /// </summary>
        private float _LedgerLineWidth = 0.25f;
        private Color _LedgerLineColor = Color.Black;
        /// <summary>
        /// The size is held as the point size at screen DPI, and Draw rescales it for the target
        /// DPI; LoadFromXml falls back to 12, not 9, when a Font element has no Size.
        /// </summary>
        private Font _LedgerFont = FontFactory.CreateFont("Verdana", 9);
        /// <summary>
        /// One colour serves the headers, labels, values and numbered notes alike.
        /// </summary>
        private Color _LedgerColor = Color.Black;

        /// <summary>
        /// Sets the type tag held in the base class; every other setting keeps the field defaults
        /// above.
        /// </summary>
        public ReportTxSimLedger()
            {
            _Type = "ReportTxSimLedger";
            }

        #region Properties
        public CephWrap CephData
            {
            get { return _CephWrap; }
            set { _CephWrap = value; }
            }

        public bool FillBackground
            {
            get { return _FillBackground; }
            set { _FillBackground = value; }
            }

        public Color BackgroundColor
            {
            get { return _BackgroundColor; }
            set { _BackgroundColor = value; }
            }

        public float LedgerLineWidth
            {
            get { return _LedgerLineWidth; }
            set { _LedgerLineWidth = value; }
            }
        public Color LedgerLineColor
            {
            get { return _LedgerLineColor; }
            set { _LedgerLineColor = value; }
            }
        /// <summary>
        /// The setter keeps the given Font instance itself, and MakeCopy shares that same instance
        /// with the copy.
        /// </summary>
        public Font Font
            {
            get { return _LedgerFont; }
            set { _LedgerFont = value; }
            }
        public Color FontColor
            {
            get { return _LedgerColor; }
            set { _LedgerColor = value; }
            }
        #endregion Properties

        /// <summary>
        /// If TxPlanIO cannot initialize from the file, _TxArnettData keeps whatever it held
        /// before, so a second call for a file without a plan leaves the earlier plan on show,
        /// while the notes are replaced on every call.
        /// </summary>
        public void LoadTxSimInfo(string imageFilePath, bool showOPs)
            {
            _ShowOPs = showOPs;

            TxPlanIO txPlanIO = new TxPlanIO(imageFilePath);
            if (txPlanIO.InitializedFromFile)
                {
                _TxArnettData = txPlanIO.ArnettPlan;
                }

            MisarioImageFooterInfo footerInfo = new MisarioImageFooterInfo(imageFilePath);
            _ImageNotes = footerInfo.GetImageNotes();
            }


        /// <summary>
        /// Copies geometry, lock state and every field here; reference-type values such as the
        /// CephWrap, the plan and the Font are shared rather than cloned, so changing one of those
        /// objects shows in both the original and the copy.
        /// </summary>
        public override ReportObjectBase MakeCopy()
            {
            ReportTxSimLedger copy = new ReportTxSimLedger();
            copy.SetParent(_ParentPage);
            copy.X = X;
            copy.Y = Y;
            copy.Z = Z;
            copy.Width = Width;
            copy.Height = Height;
            copy.Locked = Locked;
            copy._CephWrap = _CephWrap;
            copy._TxArnettData = _TxArnettData;
            copy._ShowOPs = _ShowOPs;
            copy._ImageNotes = _ImageNotes;
            copy._FillBackground = _FillBackground;
            copy._BackgroundColor = _BackgroundColor;
            copy._LedgerLineWidth = _LedgerLineWidth;
            copy._LedgerLineColor = _LedgerLineColor;
            copy._LedgerFont = _LedgerFont;
            copy._LedgerColor = _LedgerColor;

            return copy;
            }

        /// <summary>
        /// Builds a new menu on every call: Locked (checked when the object is locked), Delete and
        /// Properties, with "-" entries that WinForms shows as separator lines between them.
        /// </summary>
        internal override ContextMenu GetContextMenu(PageUnit unit)
            {
            ContextMenu msg = new ContextMenu();

            MenuItem mnu_locked = new MenuItem("Locked");
            if (this.Locked)
                mnu_locked.Checked = true;
            mnu_locked.Click += new EventHandler(mnuLocked_Click);
            msg.MenuItems.Add(mnu_locked);

            msg.MenuItems.Add("-");
            MenuItem mnu_delete = new MenuItem("Delete");
            mnu_delete.Click += new EventHandler(mnuDelete_Click);
            msg.MenuItems.Add(mnu_delete);


            msg.MenuItems.Add("-");
            MenuItem mnu_props = new MenuItem("Properties");
            mnu_props.Click += new EventHandler(mnuProps_Click);
            msg.MenuItems.Add(mnu_props);

            return msg;
            }

        /// <summary>
        /// The undo snapshot is taken before the dialog is shown, so undo returns to the state
        /// before any edit made in the dialog; Show is modeless and returns at once.
        /// </summary>
        void mnuProps_Click(object sender, EventArgs e)
            {
            ReportTxSimLedgerPropDialog propDialog = new ReportTxSimLedgerPropDialog();
            propDialog.SetTarget(this);
            ReportControl.PropDialogManager.SetShownPropDialog(propDialog, this);
            ReportControl.UndoRedoManager.TakeSnapshot((ReportObjectBase)this);
            propDialog.Show();
            }

        /// <summary>
        /// Needs _ParentPage to be set; the object removes itself from that page and marks the page
        /// dirty so the change gets saved.
        /// </summary>
        void mnuDelete_Click(object sender, EventArgs e)
            {
            this._ParentPage.RemoveReportObject(this);
            _ParentPage.IsDirty = true;
            }

        /// <summary>
        /// Flips the lock flag, which GetContextMenu reads to tick the Locked item, and marks the
        /// page dirty.
        /// </summary>
        void mnuLocked_Click(object sender, EventArgs e)
            {
            this.Locked = !this.Locked;
            _ParentPage.IsDirty = true;
            }
        /// <summary>
        /// Passes null for both arguments; mnuProps_Click reads neither of them.
        /// </summary>
        internal override void ShowProperties()
            {
            mnuProps_Click(null, null);
            }

        /// <summary>
        /// Columns take half, a quarter and a quarter of Width; for example, with X=1, Width=4 and
        /// DPI.X=100, col0 spans 100–300, col1 spans 300–400 and col2 spans 400–500, ending at
        /// (X+Width)*DPI.X. Rows are multiples of one measured line height.
        /// </summary>
        public override void Draw(Graphics g, Point DPI, bool toPrinter)
            {
            if (this._Visible)
                {
                // Scales the point size by DPI.X/_ScreenDPI so text keeps its size relative to the
                // DPI-scaled layout; if DPI.X is twice _ScreenDPI, a 9 pt font becomes 18 pt.
                Font font = FontFactory.CreateFont(this._LedgerFont.FontFamily, ((_LedgerFont.SizeInPoints) * ((float)DPI.X / _ScreenDPI)), this._LedgerFont.Style);
                // The height of this sample string sets the height of every row, so the whole grid
                // grows or shrinks with the font.
                SizeF sizeLabel = g.MeasureString("TEST", font);
                float lineHeight = sizeLabel.Height;
                float col0Left = this.X * DPI.X;
                float col0Top = this.Y * DPI.Y;
                float col0Width = ((this.Width / 2) * DPI.X);
                float col1Left = col0Left + (this.Width / 2) * DPI.X;
                float col1Width = ((this.Width / 4) * DPI.X);
                float col2Left = col1Left + col1Width;
                float col2Width = col1Width;
                // Assigning Clip replaces any clip the caller had set, and text or notes running
                // past Height are cut off; ResetClip at the end then clears the clip completely
                // instead of restoring the caller's.
                RectangleF clipRect = new RectangleF((this.X * DPI.X), (this.Y * DPI.Y), (this.Width * DPI.X), (this.Height * DPI.Y));
                g.Clip = new Region(clipRect);
                if (_FillBackground)
                    {
                    g.FillRectangle(new SolidBrush(_BackgroundColor), new RectangleF((this.X * DPI.X), (this.Y * DPI.Y), (this.Width * DPI.X), (this.Height * DPI.Y)));
                    }
                // Pen and brushes are built fresh for each draw from the current settings.
                Pen pen = new Pen(new SolidBrush(_LedgerLineColor), (float)(_LedgerLineWidth * 0.039 * DPI.X));
                // Row map: row 0 holds the maxilla header, rows 2–5 the maxilla values, row 7 the
                // mandible header, rows 9–13 the mandible values and row 15 onward the notes. The
                // centre line runs over rows 0–5 and again over rows 7–13, leaving row 6 open.
                g.DrawLine(pen, ((this.X * DPI.X)) + (this.Width / 2) * DPI.X, (this.Y * DPI.Y), (this.X * DPI.X) + (this.Width / 2) * DPI.X, (this.Y * DPI.Y) + (lineHeight * 6)); //vert dividing line at top
                // Rule under the maxilla header, at the bottom of row 0.
                g.DrawLine(pen, ((this.X * DPI.X)), (this.Y * DPI.Y) + lineHeight, ((this.X + this.Width) * DPI.X), (this.Y * DPI.Y) + lineHeight); //horz dividing line titling ledger columns
                g.DrawLine(pen, ((this.X * DPI.X)) + (this.Width / 2) * DPI.X, (this.Y * DPI.Y) + lineHeight * 7, (this.X * DPI.X) + (this.Width / 2) * DPI.X, (this.Y * DPI.Y) + (lineHeight * 14)); //row totals dividing lines
                // Rule under the mandible header, at the bottom of row 7.
                g.DrawLine(pen, ((this.X * DPI.X)), (this.Y * DPI.Y) + lineHeight * 8, ((this.X + this.Width) * DPI.X), (this.Y * DPI.Y) + lineHeight * 8); //hor dividing line after mandible totals

                // Far alignment right-aligns the column titles and numbers inside their
                // quarter-width cells.
                StringFormat fmt = new StringFormat();
                fmt.Alignment = StringAlignment.Far;

                g.DrawString("Maxilla", font, new SolidBrush(_LedgerColor), new RectangleF((float)(col0Left), (float)(col0Top), (float)(col0Width), (float)lineHeight));
                g.DrawString("A-P", font, new SolidBrush(_LedgerColor), new RectangleF((float)(col1Left), (float)(col0Top), (float)(col1Width), (float)lineHeight), fmt);
                g.DrawString("Vert", font, new SolidBrush(_LedgerColor), new RectangleF((float)(col2Left), (float)(col0Top), (float)(col2Width), (float)lineHeight), fmt);

                g.DrawString("Mandible", font, new SolidBrush(_LedgerColor), new RectangleF((float)(col0Left), (float)(col0Top + lineHeight * 7), (float)(col0Width), (float)lineHeight));
                g.DrawString("A-P", font, new SolidBrush(_LedgerColor), new RectangleF((float)(col1Left), (float)(col0Top + lineHeight * 7), (float)(col1Width), (float)lineHeight), fmt);
                g.DrawString("Vert", font, new SolidBrush(_LedgerColor), new RectangleF((float)(col2Left), (float)(col0Top + lineHeight * 7), (float)(col2Width), (float)lineHeight), fmt);

                // Values start at row 2, leaving row 1 empty below the header rule.
                float currHeight = col0Top + (lineHeight * 2);
                if (null != _TxArnettData)
                {
                    //Maxilla
                    g.DrawString("ANS", font, new SolidBrush(_LedgerColor), new RectangleF((float)(col0Left), (currHeight), (float)col0Width, (float)lineHeight));
                    // "N1" formats with one decimal place and culture group separators; for
                    // example, -3.27 becomes "-3.3".
                    g.DrawString(_TxArnettData.m_HMaxillaAns.ToString("N1"), font, new SolidBrush(_LedgerColor), new RectangleF((float)(col1Left), (currHeight), (float)(col1Width), (float)lineHeight), fmt);
                    g.DrawString(_TxArnettData.m_VMaxillaAns.ToString("N1"), font, new SolidBrush(_LedgerColor), new RectangleF((float)(col2Left), (currHeight), (float)(col2Width), (float)lineHeight), fmt);

                    currHeight += lineHeight;
                    g.DrawString("PNS", font, new SolidBrush(_LedgerColor), new RectangleF((float)(col0Left), (currHeight), (float)col0Width, (float)lineHeight));
                    g.DrawString(_TxArnettData.m_HMaxillaPns.ToString("N1"), font, new SolidBrush(_LedgerColor), new RectangleF((float)(col1Left), (currHeight), (float)(col1Width), (float)lineHeight), fmt);
                    g.DrawString(_TxArnettData.m_VMaxillaPns.ToString("N1"), font, new SolidBrush(_LedgerColor), new RectangleF((float)(col2Left), (currHeight), (float)(col2Width), (float)lineHeight), fmt);

                    currHeight += lineHeight;
                    g.DrawString("Mx1 tip", font, new SolidBrush(_LedgerColor), new RectangleF((float)(col0Left), (currHeight), (float)col0Width, (float)lineHeight));
                    g.DrawString(_TxArnettData.m_HMaxillaMx1Tip.ToString("N1"), font, new SolidBrush(_LedgerColor), new RectangleF((float)(col1Left), (currHeight), (float)(col1Width), (float)lineHeight), fmt);
                    g.DrawString(_TxArnettData.m_VMaxillaMx1Tip.ToString("N1"), font, new SolidBrush(_LedgerColor), new RectangleF((float)(col2Left), (currHeight), (float)(col2Width), (float)lineHeight), fmt);

                    currHeight += lineHeight;
                    g.DrawString("Molar MB cusp tip", font, new SolidBrush(_LedgerColor), new RectangleF((float)(col0Left), (currHeight), (float)col0Width, (float)lineHeight));
                    g.DrawString(_TxArnettData.m_HMaxillaMx1MolarMBCuspTip.ToString("N1"), font, new SolidBrush(_LedgerColor), new RectangleF((float)(col1Left), (currHeight), (float)(col1Width), (float)lineHeight), fmt);
                    g.DrawString(_TxArnettData.m_VMaxillaMx1MolarMBCuspTip.ToString("N1"), font, new SolidBrush(_LedgerColor), new RectangleF((float)(col2Left), (currHeight), (float)(col2Width), (float)lineHeight), fmt);

                    //Mandible
                    currHeight += lineHeight * 4;
                    g.DrawString("Md1 tip", font, new SolidBrush(_LedgerColor), new RectangleF((float)(col0Left), (currHeight), (float)col0Width, (float)lineHeight));
                    g.DrawString(_TxArnettData.m_HMandibleMd1Tip.ToString("N1"), font, new SolidBrush(_LedgerColor), new RectangleF((float)(col1Left), (currHeight), (float)(col1Width), (float)lineHeight), fmt);
                    g.DrawString(_TxArnettData.m_VMandibleMd1Tip.ToString("N1"), font, new SolidBrush(_LedgerColor), new RectangleF((float)(col2Left), (currHeight), (float)(col2Width), (float)lineHeight), fmt);

                    currHeight += lineHeight;
                    g.DrawString("Molar MB cusp tip", font, new SolidBrush(_LedgerColor), new RectangleF((float)(col0Left), (currHeight), (float)col0Width, (float)lineHeight));
                    g.DrawString(_TxArnettData.m_HMandibleMx1MolarMBCuspTip.ToString("N1"), font, new SolidBrush(_LedgerColor), new RectangleF((float)(col1Left), (currHeight), (float)(col1Width), (float)lineHeight), fmt);
                    g.DrawString(_TxArnettData.m_VMandibleMx1MolarMBCuspTip.ToString("N1"), font, new SolidBrush(_LedgerColor), new RectangleF((float)(col2Left), (currHeight), (float)(col2Width), (float)lineHeight), fmt);

                    currHeight += lineHeight;
                    g.DrawString("B point", font, new SolidBrush(_LedgerColor), new RectangleF((float)(col0Left), (currHeight), (float)col0Width, (float)lineHeight));
                    g.DrawString(_TxArnettData.m_HMandibleBPoint.ToString("N1"), font, new SolidBrush(_LedgerColor), new RectangleF((float)(col1Left), (currHeight), (float)(col1Width), (float)lineHeight), fmt);
                    g.DrawString(_TxArnettData.m_VMandibleBPoint.ToString("N1"), font, new SolidBrush(_LedgerColor), new RectangleF((float)(col2Left), (currHeight), (float)(col2Width), (float)lineHeight), fmt);

                    currHeight += lineHeight;
                    g.DrawString("Pog", font, new SolidBrush(_LedgerColor), new RectangleF((float)(col0Left), (currHeight), (float)col0Width, (float)lineHeight));
                    g.DrawString(_TxArnettData.m_HMandiblePog.ToString("N1"), font, new SolidBrush(_LedgerColor), new RectangleF((float)(col1Left), (currHeight), (float)(col1Width), (float)lineHeight), fmt);
                    g.DrawString(_TxArnettData.m_VMandiblePog.ToString("N1"), font, new SolidBrush(_LedgerColor), new RectangleF((float)(col2Left), (currHeight), (float)(col2Width), (float)lineHeight), fmt);

                    currHeight += lineHeight;
                    // Genioplasty falls on row 13, the last row inside the lower centre line that
                    // ends at row 14.
                    g.DrawString("Genioplasty", font, new SolidBrush(_LedgerColor), new RectangleF((float)(col0Left), (currHeight), (float)col0Width, (float)lineHeight));
                    g.DrawString(_TxArnettData.m_HGenioPlasty.ToString("N1"), font, new SolidBrush(_LedgerColor), new RectangleF((float)(col1Left), (currHeight), (float)(col1Width), (float)lineHeight), fmt);
                    g.DrawString(_TxArnettData.m_VGenioPlasty.ToString("N1"), font, new SolidBrush(_LedgerColor), new RectangleF((float)(col2Left), (currHeight), (float)(col2Width), (float)lineHeight), fmt);
                }

                if (_ShowOPs)
                    {
                    // Notes start at row 15 whether or not plan values were drawn. Split on an
                    // empty string yields one empty piece, so empty notes still draw "1. ", and a
                    // trailing newline adds one more numbered line.
                    currHeight = col0Top + lineHeight * 15;
                    String[] parts = _ImageNotes.Split("\n".ToCharArray());
                    int cur = 1;
                    foreach (String comment in parts)
                        {
                        // Each note line spans the full object width instead of the first column
                        // only.
                        g.DrawString(cur + ". " + comment, font, new SolidBrush(_LedgerColor), new RectangleF((float)(col0Left), (currHeight), (float)(this.Width * DPI.X), (float)lineHeight));
                        currHeight += lineHeight;
                        cur++;
                        }
                    }


                // Clears the clip set above before the base class draws its own part.
                g.ResetClip();
                }

            // Runs even when the object is not visible, so the base class decides what it draws in
            // that case.
            base.Draw(g, DPI, toPrinter);
            }


        /// <summary>
        /// Appends three child elements after the base content: Background, GridLines and Font;
        /// each colour is written as separate decimal R, G and B attributes.
        /// </summary>
        public override void SaveToXml(ref XmlElement objElement)
            {
            base.SaveToXml(ref objElement);

            //Save Background fill
            XmlElement bkEl = objElement.OwnerDocument.CreateElement("Background");
            XmlAttribute attF = objElement.OwnerDocument.CreateAttribute("FillBackground");
            if (_FillBackground)
                attF.Value = "true";
            else
                attF.Value = "false";
            bkEl.Attributes.Append(attF);

            XmlAttribute attR = objElement.OwnerDocument.CreateAttribute("R");
            attR.Value = _BackgroundColor.R.ToString();
            bkEl.Attributes.Append(attR);
            XmlAttribute attG = objElement.OwnerDocument.CreateAttribute("G");
            attG.Value = _BackgroundColor.G.ToString();
            bkEl.Attributes.Append(attG);
            XmlAttribute attB = objElement.OwnerDocument.CreateAttribute("B");
            attB.Value = _BackgroundColor.B.ToString();
            bkEl.Attributes.Append(attB);

            objElement.AppendChild(bkEl);

            XmlElement gridEl = objElement.OwnerDocument.CreateElement("GridLines");
            XmlAttribute attW = objElement.OwnerDocument.CreateAttribute("Width");
            // Written with the current culture's number format, and LoadFromXml reads it back with
            // float.TryParse under the current culture.
            attW.Value = _LedgerLineWidth.ToString();
            gridEl.Attributes.Append(attW);
            attR = objElement.OwnerDocument.CreateAttribute("R");
            attR.Value = _LedgerLineColor.R.ToString();
            gridEl.Attributes.Append(attR);
            attG = objElement.OwnerDocument.CreateAttribute("G");
            attG.Value = _LedgerLineColor.G.ToString();
            gridEl.Attributes.Append(attG);
            attB = objElement.OwnerDocument.CreateAttribute("B");
            attB.Value = _LedgerLineColor.B.ToString();
            gridEl.Attributes.Append(attB);

            objElement.AppendChild(gridEl);


            XmlElement fontEl = objElement.OwnerDocument.CreateElement("Font");
            XmlAttribute attName = objElement.OwnerDocument.CreateAttribute("Name");
            attName.Value = _LedgerFont.Name;
            fontEl.Attributes.Append(attName);
            XmlAttribute attSize = objElement.OwnerDocument.CreateAttribute("Size");
            attSize.Value = _LedgerFont.Size.ToString();
            fontEl.Attributes.Append(attSize);
            XmlAttribute attStyle = objElement.OwnerDocument.CreateAttribute("Style");
            // Flag enum names are joined with ", ", so Bold | Italic is saved as "Bold, Italic",
            // which LoadFromXml splits on commas.
            attStyle.Value = _LedgerFont.Style.ToString();
            fontEl.Attributes.Append(attStyle);
            attR = objElement.OwnerDocument.CreateAttribute("R");
            attR.Value = _LedgerColor.R.ToString();
            fontEl.Attributes.Append(attR);
            attG = objElement.OwnerDocument.CreateAttribute("G");
            attG.Value = _LedgerColor.G.ToString();
            fontEl.Attributes.Append(attG);
            attB = objElement.OwnerDocument.CreateAttribute("B");
            attB.Value = _LedgerColor.B.ToString();
            fontEl.Attributes.Append(attB);

            objElement.AppendChild(fontEl);
            }

        /// <summary>
        /// Every element and attribute is optional: a missing element leaves its fields unchanged,
        /// except that a present Font element always replaces the font.
        /// </summary>
        public override void LoadFromXml(XmlElement objElement, int fileFormat)
            {
            base.LoadFromXml(objElement, fileFormat);
            XmlElement backgroundEl = objElement["Background"];
            if (backgroundEl != null)
                {
                XmlAttribute attF = backgroundEl.Attributes["FillBackground"];
                if (attF != null)
                    {
                    // Any value other than the exact lowercase "true" turns the fill off.
                    if (attF.Value == "true")
                        _FillBackground = true;
                    else
                        _FillBackground = false;
                    }

                XmlAttribute attR = backgroundEl.Attributes["R"];
                XmlAttribute attG = backgroundEl.Attributes["G"];
                XmlAttribute attB = backgroundEl.Attributes["B"];
                // The colour changes only when all three attributes exist; a component that fails
                // to parse, such as R="300" or a non-number, becomes 0 because TryParse sets its
                // out value to 0 on failure.
                if (attR != null && attG != null && attB != null)
                    {
                    byte r = 0, g = 0, b = 0;

                    Byte.TryParse(attR.Value, out r);
                    Byte.TryParse(attG.Value, out g);
                    Byte.TryParse(attB.Value, out b);

                    _BackgroundColor = Color.FromArgb(r, g, b);
                    }
                }

            XmlElement gridEl = objElement["GridLines"];
            if (gridEl != null)
                {
                XmlAttribute attW = gridEl.Attributes["Width"];
                if (attW != null)
                    {
                    // TryParse writes straight into the field, so an unparsable width sets it to 0
                    // rather than keeping the old value.
                    float.TryParse(attW.Value, out _LedgerLineWidth);
                    }

                XmlAttribute attR = gridEl.Attributes["R"];
                XmlAttribute attG = gridEl.Attributes["G"];
                XmlAttribute attB = gridEl.Attributes["B"];
                if (attR != null && attG != null && attB != null)
                    {
                    byte r = 0, g = 0, b = 0;

                    Byte.TryParse(attR.Value, out r);
                    Byte.TryParse(attG.Value, out g);
                    Byte.TryParse(attB.Value, out b);

                    _LedgerLineColor = Color.FromArgb(r, g, b);
                    }
                }

            XmlElement fontEl = objElement["Font"];
            if (fontEl != null)
                {
                // Fallbacks used when the Font element lacks an attribute; they do not come from
                // the current _LedgerFont.
                string fname = "Verdana";
                float fsize = 12;
                FontStyle fstyle = FontStyle.Regular;

                XmlAttribute attName = fontEl.Attributes["Name"];
                if (attName != null)
                    {
                    fname = attName.Value;
                    }

                XmlAttribute attSize = fontEl.Attributes["Size"];
                if (attSize != null)
                    {
                    // A failed parse leaves fsize at 0 rather than the fallback of 12.
                    float.TryParse(attSize.Value, out fsize);
                    }

                XmlAttribute attStyle = fontEl.Attributes["Style"];
                if (attStyle != null)
                    {
                    // Names match without regard to case after trimming; "Regular" and unknown
                    // names add nothing, so the style stays Regular unless a known flag appears.
                    String[] styleParts = attStyle.Value.Split(",".ToCharArray());
                    foreach (String part in styleParts)
                        {
                        String s = part.Trim();
                        if (s.ToLower() == "bold")
                            fstyle |= FontStyle.Bold;

                        if (s.ToLower() == "italic")
                            fstyle |= FontStyle.Italic;

                        if (s.ToLower() == "strikeout")
                            fstyle |= FontStyle.Strikeout;

                        if (s.ToLower() == "underline")
                            fstyle |= FontStyle.Underline;
                        }
                    }

                // The font is rebuilt here even when the Font element has no attributes, using the
                // fallbacks above.
                _LedgerFont = FontFactory.CreateFont(fname, fsize, fstyle);



                XmlAttribute attR = fontEl.Attributes["R"];
                XmlAttribute attG = fontEl.Attributes["G"];
                XmlAttribute attB = fontEl.Attributes["B"];
                // Same rule as the background colour: the colour is set only when all three
                // attributes exist, and a component that fails to parse becomes 0.
                if (attR != null && attG != null && attB != null)
                    {
                    byte r = 0, g = 0, b = 0;

                    Byte.TryParse(attR.Value, out r);
                    Byte.TryParse(attG.Value, out g);
                    Byte.TryParse(attB.Value, out b);

                    _LedgerColor = Color.FromArgb(r, g, b);
                    }
                }

            }

        }
    }
