/*
 * Lays out a table of ceph measurements as a report object: group header rows, measurement rows
 * with value, norm and standard deviation columns, and summary text rows. Next to the numbers it
 * draws either a textual deviation column or a graph of each measurement's deviation from its
 * norm. Rows come from a CephWrap, which is taken from a linked ReportImage, assigned directly, or
 * found as an image file on disk during the first draw; LoadCephMeasurements flattens the selected
 * analysis into the row list that Draw walks. If the rows overflow the object's height and
 * splitting is allowed, Draw adds a new page with copies of this page's objects and a continuation
 * list that starts at the first row that didn't fit. Settings round-trip through LoadFromXml and
 * SaveToXml, and a context menu and a property dialog change them at run time.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

using Imaging.Ceph;
using Imaging.Utility;

namespace Imaging.Reports.ReportObjects
{
    /// <summary>
    /// X, Y, Width and Height come from ReportObjectBase in page units; Draw multiplies them by the
    /// DPI it is given. The class's own state is the ceph source, the flattened rows, the split
    /// chain and the display settings below.
    /// </summary>
    public class ReportCephMeasurementsList : ReportObjectBase
    {
        #region member data

        /// <summary>
        /// Source of the analyses and measurements. It stays null until it is linked, assigned or
        /// found, and each Draw tries again to obtain one while it is still null.
        /// </summary>
        private CephWrap _CephWrap = null;
        /// <summary>
        /// Report-level ID of the ReportImage whose ceph data this list shows. Guid.Empty means
        /// there is no link, and Draw then falls back to looking for the current patient's image
        /// file.
        /// </summary>
        private Guid _LinkedImageGuid = Guid.Empty;
        /// <summary>
        /// Continuation list that Draw places on the page it adds when rows overflow. While this is
        /// set, later draws only update its start row and never add another page.
        /// </summary>
        private ReportCephMeasurementsList _NextSplitListSegment = null;
        /// <summary>
        /// Index into _MeasurementDisplayList of the first row drawn. It is 0 for the original list
        /// and the overflowing row's index for a continuation segment.
        /// </summary>
        private int _StartMeasurementDisplayIndex = 0;
        /// <summary>
        /// When false, rows that don't fit below the bottom edge are simply not drawn.
        /// </summary>
        private bool _AllowSplit = false;
        /// <summary>
        /// Rows in drawing order: each analysis group adds one header item and then one item per
        /// measurement. An empty list makes Draw show the placeholder.
        /// </summary>
        private List<CephMeasurementItem> _MeasurementDisplayList = new List<CephMeasurementItem>();
        /// <summary>
        /// Size is in points; Draw rescales it by DPI.X relative to _ScreenDPI for each output
        /// device.
        /// </summary>
        private Font _Font = new Font("Verdana", 6.5f);
        private bool _ShowValues = true;
        private int _ValueDecimalPoints = 2;
        private bool _MeasurementsInColor = true;
        private bool _ShowWiggleGram = true;
        /// <summary>
        /// Width factor for the deviation line. Draw multiplies it by 0.039 and DPI.X, so 0.3 at
        /// 100 DPI gives a pen about 1.17 pixels wide.
        /// </summary>
        private float _WiggleLineWidth = 0.3f;
        private Color _WiggleLineColor = Color.Red;
        /// <summary>
        /// Font for the numbers printed along each row's graph scale; it is scaled the same way as
        /// _Font.
        /// </summary>
        private Font _WiggleScaleFont = new Font("Verdana", 4.0f);
        /// <summary>
        /// Width factor for the scale axis, ticks and outline, scaled like _WiggleLineWidth: 0.2 at
        /// 100 DPI gives about 0.78 pixels.
        /// </summary>
        private float _WiggleScaleLineWidth = 0.2f;
        private Color _WiggleScaleLineColor = Color.Black;
        private Color _WiggleScaleFontColor = Color.Black;

        #endregion

        #region construction

        public ReportCephMeasurementsList()
        {
            // Records the object kind in the type name held by the base class.
            this._Type = "ReportCephMeasurementsList";
        }

        #endregion

        #region properties

        /// <summary>
        /// The setter resolves the ID through Parent at once, so Parent must already be set before
        /// it is assigned. A ReportImage match supplies its ceph data and rebuilds the rows. Any
        /// other result clears both the wrapper and the rows but keeps the ID, so that Draw can
        /// retry the link later.
        /// </summary>
        public System.Guid LinkedImageGuid
        {
            get { return this._LinkedImageGuid; }
            set
            {
                this._LinkedImageGuid = value;
                //attempt to link the ref lines to selected image
                ReportObjectBase o = Parent.GetObjectForID(_LinkedImageGuid);
                if (o != null && o.GetType() == typeof(ReportImage))
                {
                    this._CephWrap = ((ReportImage)o).GetCephData();
                    this.LoadCephMeasurements();
                    return;
                }
                this._CephWrap = null;
                this._MeasurementDisplayList.Clear();

            }
        }
        /// <summary>
        /// Assigning rebuilds the rows from the new wrapper straight away; assigning null leaves an
        /// empty row list.
        /// </summary>
        public CephWrap CephData
        {
            get { return this._CephWrap; }
            set
            {
                this._CephWrap = value;
                this.LoadCephMeasurements();
            }
        }

        /// <summary>
        /// Reads and writes the wrapper's analysis name, and returns an empty string when there is
        /// no wrapper. A set with no wrapper attached is dropped. Otherwise it rebuilds the rows,
        /// pushes the same name to the linked image's ceph data and makes that data reload, so the
        /// image and the table stay on one analysis. It then marks the report dirty.
        /// </summary>
        public string SelectedAnalysis
        {
            get
            {
                if (this._CephWrap != null)
                    return this._CephWrap.AnalysisName;
                return "";
            }
            set
            {
                if (this._CephWrap != null)
                {
                    this._CephWrap.AnalysisName = value;
                    LoadCephMeasurements();

                    if (!this._LinkedImageGuid.Equals(Guid.Empty))
                    {
                        ReportObjectBase o = Parent.GetObjectForID(_LinkedImageGuid);
                        if (o != null && o.GetType() == typeof(ReportImage))
                        {
                            ((ReportImage)o).GetCephData().AnalysisName = this._CephWrap.AnalysisName;
                            ((ReportImage)o).GetCephData().LoadCephData();
                        }


                    }
                    Parent.IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Raises the change event on set. The stored size is in points and is scaled by Draw for
        /// each device.
        /// </summary>
        public Font Font
        {
            get { return this._Font; }
            set
            {
                this._Font = value;
                RaiseChangedEvent();
            }
        }
        /// <summary>
        /// Hides or shows the Value, Norm and Std Dev numbers. The textual deviation column also
        /// depends on it, but the graph does not.
        /// </summary>
        public bool ShowValues
        {
            get { return _ShowValues; }
            set
            {
                _ShowValues = value;
            }
        }
        /// <summary>
        /// Digits after the decimal point for every number in the table. It also sets the width of
        /// each value column, because Draw measures a sample number formatted with this many
        /// digits. It is also the rounding precision used when Draw counts the asterisks.
        /// </summary>
        public int NumbersDecimalPoints
        {
            get { return this._ValueDecimalPoints; }
            set { this._ValueDecimalPoints = value; }
        }

        /// <summary>
        /// Switches the right-hand area between the drawn deviation graph (true) and the textual
        /// Dev Norm column with asterisks (false).
        /// </summary>
        public bool ShowWiggle
        {
            get { return this._ShowWiggleGram; }
            set { this._ShowWiggleGram = value; }
        }

        public float WiggleLineWidth
        {
            get { return _WiggleLineWidth; }
            set
            {
                this._WiggleLineWidth = value;
                RaiseChangedEvent();
            }
        }

        public Color WiggleLineColor
        {
            get
            {
                return _WiggleLineColor;
            }
            set
            {
                this._WiggleLineColor = value;
                RaiseChangedEvent();
            }
        }

        public Font WiggleScaleFont
        {
            get { return _WiggleScaleFont; }
            set
            {
                this._WiggleScaleFont = value;
                RaiseChangedEvent();
            }
        }

        public Color WiggleScaleFontColor
        {
            get { return _WiggleScaleFontColor; }
            set
            {
                _WiggleScaleFontColor = value;
                RaiseChangedEvent();
            }
        }


        public float WiggleScaleLineWidth
        {
            get { return _WiggleScaleLineWidth; }
            set
            {
                _WiggleScaleLineWidth = value;
                RaiseChangedEvent();
            }
        }

        public Color WiggleScaleLineColor
        {
            get { return _WiggleScaleLineColor; }
            set
            {
                _WiggleScaleLineColor = value;
                RaiseChangedEvent();
            }
        }

        /// <summary>
        /// First row that Draw renders. For a continuation segment Draw sets it to the row index
        /// where the previous segment ran out of room.
        /// </summary>
        public int StartMeasurementIndex
        {
            get { return this._StartMeasurementDisplayIndex; }
            set { this._StartMeasurementDisplayIndex = value; }
        }

        /// <summary>
        /// Draw always turns this on for the continuation lists it creates, so a long analysis can
        /// chain across further pages.
        /// </summary>
        public bool AllowPageSplit
        {
            get { return this._AllowSplit; }
            set { this._AllowSplit = value; }
        }

        /// <summary>
        /// When true, measurement rows with enough landmarks use each measurement's own colour for
        /// the name and the values.
        /// </summary>
        public bool UseColors
        {
            get { return this._MeasurementsInColor; }
            set { this._MeasurementsInColor = value; }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Replaces the row list with a new list built from the wrapper's current analysis. Each
        /// group gives a header item that carries the group name, followed by one item per
        /// measurement. Summary measurements become text-only items that hold the measurement
        /// description. With no wrapper, or no analysis under the current name, the list stays
        /// empty.
        /// </summary>
        private void LoadCephMeasurements()
        {
            //load the actual measurements for display

            this._MeasurementDisplayList = new List<CephMeasurementItem>();
            if (this._CephWrap != null)
            {
                Analysis a = this._CephWrap.GetAnalysisData(this._CephWrap.AnalysisName);
                if (a != null)
                {
                    List<AnalysisMeasurementGroup> displayGroups = a.MeasurementGroups;
                    foreach (AnalysisMeasurementGroup g in displayGroups)
                    {
                        CephMeasurementItem groupItem = new CephMeasurementItem();
                        groupItem.GroupHeader = g.Name;
                        this._MeasurementDisplayList.Add(groupItem);
                        foreach (Imaging.Ceph.Measurement m in g.Measurements)
                        {
                            if (!m.IsSummaryMeasurement)
                            {
                                CephMeasurementItem item = new CephMeasurementItem(m);
                                this._MeasurementDisplayList.Add(item);
                            }
                            else
                            {
                                CephMeasurementItem item = new CephMeasurementItem();
                                item.SummaryText = m.Description;
                                this._MeasurementDisplayList.Add(item);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Copies position, size, lock state and display settings, and hands the same wrapper to
        /// the copy; the copy's CephData setter then builds the copy's own row list. The link ID,
        /// start row and continuation segment are not copied, so the split code in Draw sets the
        /// link and start row itself. Font and colour values are assigned as they are, so both
        /// objects refer to the same Font instances.
        /// </summary>
        public override ReportObjectBase MakeCopy()
        {
            ReportCephMeasurementsList theCopy = new ReportCephMeasurementsList();
            theCopy.CephData = this._CephWrap;
            theCopy.X = this.X;
            theCopy.Y = this.Y;
            theCopy.Z = this.Z;
            theCopy.Width = this.Width;
            theCopy.Height = this.Height;
            theCopy.Locked = this.Locked;

            theCopy.Font = this.Font;
            theCopy.ShowValues = this.ShowValues;
            theCopy.NumbersDecimalPoints = this.NumbersDecimalPoints;
            theCopy.UseColors = this.UseColors;
            theCopy.ShowWiggle = this.ShowWiggle;
            theCopy.WiggleLineWidth = this.WiggleLineWidth;
            theCopy.WiggleLineColor = this.WiggleLineColor;
            theCopy.WiggleScaleFont = this.WiggleScaleFont;
            theCopy.WiggleScaleFontColor = this.WiggleScaleFontColor;
            theCopy.WiggleScaleLineWidth = this.WiggleScaleLineWidth;
            theCopy.WiggleScaleLineColor = this.WiggleScaleLineColor;
            theCopy.AllowPageSplit = this.AllowPageSplit;

            return theCopy;
        }

        /// <summary>
        /// Draws the list into g at the given DPI. It first tries to obtain a wrapper, then draws
        /// either the placeholder or the table row by row from StartMeasurementIndex, and splits
        /// onto a new page when rows overflow. The caught exception is discarded, so a failure
        /// part-way leaves whatever was already drawn and ends this object's drawing.
        /// </summary>
        public override void Draw(System.Drawing.Graphics g, System.Drawing.Point DPI, bool toPrinter)
        {
            try
            {
                // LoadFromXml stores only the link ID and does not resolve it, so the link is
                // resolved here on the first draw that finds no wrapper.
                if (this._CephWrap == null)
                {
                    //attempt to link to an image
                    if (_LinkedImageGuid != System.Guid.Empty)
                    {
                        ReportObjectBase o = Parent.GetObjectForID(_LinkedImageGuid);
                        if (o != null && o.GetType() == typeof(ReportImage))
                        {
                            this._CephWrap = ((ReportImage)o).GetCephData();
                            this.LoadCephMeasurements();
                        }
                    }
                    else
                    {
                        // With no link, looks in the working directory for the current patient's
                        // image file: the patient ID, then the timepoint padded to two digits,
                        // then ".I01". Timepoint 3 gives "<ID>03.I01" and timepoint 12 gives
                        // "<ID>12.I01". The ReportImage built here is kept only long enough to
                        // read its ceph data.
                        string patientID = VeltalorPatientInfoStrings.Get().PatientID;
                        int timepoint = VeltalorPatientInfoStrings.Get().TP;
                        string workingDir = ZalneDor.GetIniString("Environment", "Working");

                        string filePath = workingDir + "\\" + patientID + (timepoint >= 10 ? timepoint.ToString() : "0" + timepoint.ToString()) + ".I01";
                        if (File.Exists(filePath))
                        {
                            ReportImage img = new ReportImage(Guid.NewGuid());
                            img.SetImageType(0, 1);
                            img.MisarioPatientID = patientID;
                            img.MisarioPatientTimepoint = timepoint;
                            if (img.HasCephData)
                            {
                                this._CephWrap = img.GetCephData();
                                this.LoadCephMeasurements();
                            }
                        }
                    }
                }
                // With no rows, draws a centred grey message and a dashed outline over the
                // object's bounds, so the empty object still shows where it sits on the page.
                if (this._MeasurementDisplayList.Count <= 0)
                {
                    //no data
                    StringFormat f = new StringFormat();
                    f.Alignment = StringAlignment.Center;
                    f.LineAlignment = StringAlignment.Center;
                    g.DrawString("NO MEASUREMENTS LOADED",
                        new Font("Arial", (float)(24 * DPI.X / Parent.DPI)), Brushes.Gray,
                        new RectangleF(DPI.X * this.X, DPI.Y * this.Y, DPI.X * this._Width, DPI.Y * this._Height),
                        f);

                    Pen p = new Pen(Brushes.Gray);
                    p.DashStyle = DashStyle.Dash;
                    g.DrawRectangle(p, new Rectangle((int)(DPI.X * this.X), (int)(DPI.Y * this.Y), (int)(DPI.X * this._Width), (int)(DPI.Y * this._Height)));
                }
                else
                {
                    // Fonts are sized for the output device: the size in points times DPI.X over
                    // _ScreenDPI. A 6.5 pt font drawn at twice _ScreenDPI is created at size 13.
                    Font drawFont = FontFactory.CreateFont(_Font.FontFamily, _Font.SizeInPoints * ((float)DPI.X / _ScreenDPI), _Font.Style);
                    Font groupFont = FontFactory.CreateFont(_Font.FontFamily, (_Font.SizeInPoints - 3) * ((float)DPI.X / _ScreenDPI), _Font.Style);
                    Font wigTextFont = FontFactory.CreateFont(_WiggleScaleFont.FontFamily, _WiggleScaleFont.SizeInPoints * ((float)DPI.X / _ScreenDPI), _WiggleScaleFont.Style);

                    // Every value column is as wide as this sample number formatted with the
                    // chosen number of digits, so all columns have the same width and their
                    // numbers line up right-aligned.
                    float valueNumber = -22222.223f;
                    SizeF s = g.MeasureString(valueNumber.ToString("N" + this._ValueDecimalPoints.ToString()), drawFont);
                    SizeF num = g.MeasureString("1. ", drawFont);
                    float fieldWidth = s.Width;
                    // The name column gets whatever width is left after the value area. That is
                    // six field widths with both values and graph (three numbers plus a
                    // three-column graph band), three for the graph alone, five for values with
                    // the Dev Norm and asterisk columns, and none when neither is shown. Example:
                    // 4 inches at 100 DPI is 400 px; with fieldWidth 40 and both on, the name
                    // column is 400 - 240 = 160 px.
                    float nameWidth = Width * DPI.X;
                    if (_ShowWiggleGram)
                    {
                        if (_ShowValues)
                            nameWidth -= fieldWidth * 6;
                        else
                            nameWidth -= fieldWidth * 3;

                    }
                    else
                    {
                        if (_ShowValues)
                            nameWidth -= fieldWidth * 5;
                    }
                    // When the columns are wider than the object, the name column falls back to
                    // one field width and the columns run past the right edge, where the bounds
                    // clip cuts them off.
                    if (nameWidth < 0)
                        nameWidth = fieldWidth;

                    // Limits the title row and everything up to the first row's ResetClip to the
                    // object's bounds.
                    g.Clip = new Region(new RectangleF(
                        this.X * DPI.X,
                        this.Y * DPI.X,
                        this.Width * DPI.X,
                        this.Height * DPI.X));

                    // Title row. "Dev Norm" is drawn only when the graph is off, because with the
                    // graph on that area holds the graph. The titles are drawn whether or not
                    // ShowValues is set.
                    float currentLineTop = Y * DPI.X;
                    float currentValueStart = X * DPI.X + nameWidth;
                    //name and value titles
                    StringFormat vf = new StringFormat();
                    vf.Alignment = StringAlignment.Far;
                    vf.LineAlignment = StringAlignment.Near;
                    g.DrawString("Value", drawFont, Brushes.Black, new RectangleF(currentValueStart, currentLineTop, fieldWidth, s.Height), vf);
                    currentValueStart += fieldWidth;
                    g.DrawString("Norm", drawFont, Brushes.Black, new RectangleF(currentValueStart, currentLineTop, fieldWidth, s.Height), vf);
                    currentValueStart += fieldWidth;
                    g.DrawString("Std Dev", drawFont, Brushes.Black, new RectangleF(currentValueStart, currentLineTop, fieldWidth, s.Height), vf);
                    currentValueStart += fieldWidth;
                    if (!this.ShowWiggle)
                        g.DrawString("Dev Norm", drawFont, Brushes.Black, new RectangleF(currentValueStart, currentLineTop, fieldWidth, s.Height), vf);

                    // Data rows start one row height below the titles.
                    currentLineTop += s.Height;

                    // Pen for the deviation line. Its width is the stored factor times 0.039 times
                    // DPI.X.
                    Pen p = new Pen(new SolidBrush(_WiggleLineColor), this._WiggleLineWidth * 0.039f * DPI.X);
                    // Centre of the graph, which is where each row's norm sits. It starts 1.5
                    // field widths right of the name column, so the 2.5-column scale is centred in
                    // a three-column band, and moves three more columns right when the values are
                    // shown. Example: X 0.5 in at 100 DPI, name column 160 px, fieldWidth 40 gives
                    // 50 + 160 + 60 + 120 = 390.
                    float valuesTop = X * DPI.X + nameWidth + fieldWidth * 1.5f;
                    if (_ShowValues)
                        valuesTop += fieldWidth * 3;

                    // Last point of the deviation line. Each graphed row draws a segment from here
                    // to its own point and then moves it, so the line runs unbroken through every
                    // row drawn.
                    PointF currentSplinePoint = new PointF(valuesTop, currentLineTop);

                    // Pen shared by the scale axis, the ±1 deviation outline and the ticks.
                    Pen dev_p = new Pen(new SolidBrush(_WiggleScaleLineColor), this._WiggleScaleLineWidth * 0.039f * DPI.X);

                    // These points carry the previous row's axis positions: currentTickTop for the
                    // centre axis, and currentTickMid1 and currentTickMid2 for the left and right
                    // outline. All three start at the centre, at the top of the first data row.
                    PointF currentTickTop = new PointF(valuesTop, currentLineTop);
                    PointF currentTickMid1 = new PointF(valuesTop, currentLineTop);
                    PointF currentTickMid2 = new PointF(valuesTop, currentLineTop);

                    // The scale is 2.5 field widths wide, and one tenth of it stands for one
                    // standard deviation, so the scale spans ±5 deviations. With fieldWidth 40
                    // that is 100 px wide and 10 px per deviation.
                    float scaleWidth = fieldWidth * 2.5f;
                    float increment = scaleWidth / 10;

                    //draw measurements
                    for (int i = this._StartMeasurementDisplayIndex; i < this._MeasurementDisplayList.Count; i++)
                    {
                        // Rows are drawn from the start index until the list ends or the next row
                        // would cross the bottom edge.
                        CephMeasurementItem item = this._MeasurementDisplayList[i];
                        // Check if we are out of bounds
                        if ((currentLineTop + s.Height) > (Y * DPI.X + this.Height * DPI.X))
                        {
                            // On the first overflow, and only when splitting is allowed, builds
                            // the continuation page. Later draws skip this block and only refresh
                            // the existing segment's start row.
                            if (_NextSplitListSegment == null)
                            {
                                //create a copy and add to page
                                if (!this._AllowSplit)
                                    break;
                                // The new page copies this page's width, height, DPI and page
                                // settings, so the continuation prints on the same paper layout.
                                ReportPage p2 = new ReportPage(this._ParentPage.Parent);
                                p2.PageWidth = this._ParentPage.PageWidth;
                                p2.PageHeight = this._ParentPage.PageHeight;
                                p2.DPI = this._ParentPage.DPI;
                                p2.SetPageSettings(this._ParentPage.GetPageSettings(), false);

                                ReportImage r1 = null;
                                // Every object on the page except measurement lists is copied to
                                // the new page, so the continuation repeats the surrounding
                                // layout. For the copy of the linked image, the ceph display flag
                                // and analysis are carried over and the tracing is aligned
                                // top-left, so that its tracing matches the source image.
                                foreach (ReportObjectBase o in this._ParentPage.GetAllObjects())
                                {
                                    if (o.GetType() != typeof(ReportCephMeasurementsList))
                                    {
                                        ReportObjectBase o2 = o.MakeCopy();
                                        p2.AddReportObject(o2);
                                        //syncronise the image traces
                                        if (o.GetType() == typeof(ReportImage) && ((ReportImage)o).ID == this._LinkedImageGuid)
                                        {
                                            r1 = (ReportImage)o2;
                                            if (r1.HasCephData && ((ReportImage)o).HasCephData)
                                            {
                                                r1.GetCephData().ShowImage = ((ReportImage)o).GetCephData().ShowImage;
                                                r1.GetCephData().AnalysisName = ((ReportImage)o).GetCephData().AnalysisName;
                                                r1.AlignTracingOffsetToControl(TracingAlignment.TOP_LEFT);
                                                r1.ClipToBorder = ((ReportImage)o).ClipToBorder;
                                                r1.Draw11 = true;
                                            }
                                        }
                                    }
                                }

                                // The continuation is a copy of this list, linked to the copied
                                // image when one was found. Its analysis is set after the link
                                // because SelectedAnalysis needs a wrapper to take effect.
                                ReportCephMeasurementsList l2 = (ReportCephMeasurementsList)this.MakeCopy();
                                p2.AddReportObject(l2);
                                if (r1 != null)
                                {
                                    l2.LinkedImageGuid = r1.ID;
                                }
                                l2.SelectedAnalysis = this.SelectedAnalysis;
                                l2.AllowPageSplit = true;
                                this._NextSplitListSegment = l2;
                                // The continuation starts at row i, the first row that did not fit
                                // here.
                                this._NextSplitListSegment.StartMeasurementIndex = i;

                                // Adds the page to the report and refreshes the report view so the
                                // new page and the page list appear.
                                _ParentPage.Parent.AddPage(p2);
                                _ParentPage.Parent.PageListDisplay.Visible = true;
                                _ParentPage.Parent.ZoomToPage(0);
                                _ParentPage.Parent.UpdateLayout();
                                _ParentPage.Parent.Invalidate();
                            }
                            // Rewritten on every draw, so if this list is resized and more or
                            // fewer rows fit, the continuation picks up at the row where this
                            // segment now stops.
                            this._NextSplitListSegment.StartMeasurementIndex = i;
                            break;
                        }
                        else
                        {
                            // A group header gets a blank line above it unless it is the first
                            // data row. That row's top is exactly Y plus one row height, so the
                            // comparison is false there and no gap is added under the titles.
                            if (item.IsGroupHeader && currentLineTop > Y * DPI.X + s.Height)
                            {
                                currentLineTop += s.Height;
                            }
                        }


                        // Rows other than group headers are clipped to the name column,
                        // intersected with the bounds clip, so that long descriptions stop before
                        // the value columns. They are also indented by the width of "1. ", while
                        // headers start flush left.
                        float currentNameStart = X * DPI.X;
                        if (!item.IsGroupHeader)
                        {
                            Region savedR = g.Clip;
                            Region newR = new Region(new RectangleF(currentNameStart, currentLineTop, nameWidth, s.Height));
                            newR.Intersect(savedR);
                            g.Clip = newR;
                        }
                        if (!item.IsGroupHeader)
                            currentNameStart += num.Width;

                        StringFormat f = new StringFormat();
                        f.Alignment = StringAlignment.Near;

                        SolidBrush textBrush;
                        // A measurement row uses the measurement's own colour only when it has
                        // enough landmarks and colours are on; otherwise it is black. The same
                        // brush later colours that row's numbers and asterisks.
                        if (item.Measurement != null)
                        {
                            if (item.HasSufficientLandmarks && UseColors)
                                textBrush = new SolidBrush(item.Measurement.Color);
                            else
                                textBrush = new SolidBrush(Color.Black);

                            g.DrawString(item.Measurement.Description, drawFont, textBrush, new PointF(currentNameStart, currentLineTop), f);
                        }
                        else //group banner
                        {
                            textBrush = new SolidBrush(Color.Black);
                            if (!item.IsSummaryItem)
                                g.DrawString(item.GroupHeader, drawFont, textBrush, new PointF(currentNameStart, currentLineTop), f);
                            else
                            {
                                // Summary text drops all clipping so it can run across the whole
                                // row width instead of stopping at the name column.
                                g.ResetClip();
                                g.DrawString(item.SummaryText, drawFont, textBrush, new PointF(currentNameStart, currentLineTop), f);
                            }



                        }

                        // insufficientInfo is set when the flag bit is set or the standard
                        // deviation is exactly -2; such rows show a percentage from the norm in
                        // place of a deviation. percentDeviation is (value - norm) / |norm| × 100,
                        // rounded: value 95 against norm 100 gives -5.
                        bool insufficientInfo = false;
                        int percentDeviation = 0;
                        if (item.Measurement != null)
                        {
                            if ((item.Measurement.Flags & 0x00080000) != 0 || item.Measurement.StdDeviation == -2)
                                insufficientInfo = true;
                            percentDeviation = (int)(Math.Round((item.Measurement.MeasurementValue - item.Measurement.NormValue) / Math.Abs(item.Measurement.NormValue) * 100));
                        }

                        // Removes all clipping, including the object's bounds, for the rest of
                        // this row and the rows after it.
                        g.ResetClip();
                        //draw the values
                        currentValueStart = X * DPI.X + nameWidth;
                        // Numbers are drawn only on measurement rows, and only with ShowValues on.
                        // Each number is right-aligned in its own field.
                        if (!item.IsGroupHeader && !item.IsSummaryItem && _ShowValues)
                        {
                            StringFormat f2 = new StringFormat();
                            f2.Alignment = StringAlignment.Far;
                            if (item.HasSufficientLandmarks)
                            {
                                string mNum = item.Measurement.MeasurementValue.ToString("N" + this._ValueDecimalPoints.ToString());
                                string nNum = "";
                                string sNum = "";
                                // The branch order decides the third column. Insufficient info
                                // comes first, so a deviation of -2 shows "-5%"-style text, not
                                // "N/A". A zero deviation shows the norm with "N/A". Any other
                                // negative deviation shows "N/A" for both, or the norm when it is
                                // non-zero. Otherwise the norm and the deviation are shown.
                                if (insufficientInfo)
                                {
                                    nNum = item.Measurement.NormValue.ToString("N" + this._ValueDecimalPoints.ToString());
                                    sNum = String.Format("{0}%", percentDeviation);
                                }
                                else if (item.Measurement.StdDeviation == 0)
                                {
                                    nNum = item.Measurement.NormValue.ToString("N" + this._ValueDecimalPoints.ToString());
                                    sNum = "N/A";
                                }
                                else if (item.Measurement.StdDeviation < 0)
                                {
                                    if (item.Measurement.NormValue == 0)
                                        nNum = "N/A";
                                    else
                                        nNum = item.Measurement.NormValue.ToString("N" + this._ValueDecimalPoints.ToString());
                                    sNum = "N/A";
                                }
                                else
                                {
                                    nNum = item.Measurement.NormValue.ToString("N" + this._ValueDecimalPoints.ToString());
                                    sNum = item.Measurement.StdDeviation.ToString("N" + this._ValueDecimalPoints.ToString());
                                }

                                // After these three draws currentValueStart stays on the Std Dev
                                // column, which the deviation-column code below relies on.
                                g.DrawString(mNum, drawFont, textBrush, new RectangleF(currentValueStart, currentLineTop, fieldWidth, s.Height), f2);
                                currentValueStart += fieldWidth;
                                g.DrawString(nNum, drawFont, textBrush, new RectangleF(currentValueStart, currentLineTop, fieldWidth, s.Height), f2);
                                currentValueStart += fieldWidth;
                                g.DrawString(sNum, drawFont, textBrush, new RectangleF(currentValueStart, currentLineTop, fieldWidth, s.Height), f2);
                            }
                            else
                            {
                                // Without enough landmarks, a single message spans the three value
                                // columns and is drawn in black.
                                g.DrawString("** Insufficient Landmarks **", drawFont, Brushes.Black, new RectangleF(currentValueStart, currentLineTop, fieldWidth * 3, s.Height), f2);
                            }
                        }

                        if (!item.IsSummaryItem)
                        {

                            if (!this._ShowWiggleGram)
                            {
                                // The textual deviation is shown only on measurement rows with
                                // values shown, enough landmarks and no insufficient-info marking.
                                // Its columns sit after Std Dev: the deviation right-aligned, then
                                // the asterisks left-aligned.
                                if (!item.IsGroupHeader && this._ShowValues && item.HasSufficientLandmarks && !insufficientInfo)
                                {
                                    currentValueStart += fieldWidth;
                                    if (item.Measurement.StdDeviation > 0)
                                    {
                                        // Deviation in standard-deviation units, with one asterisk
                                        // per whole unit. Value 110, norm 100, deviation 4 gives
                                        // 2.50; rounding to 2 digits keeps 2.5, and the cast to
                                        // int gives 2, so "**". Negative deviations get asterisks
                                        // too, because the count takes the absolute value.
                                        float percent = (item.Measurement.MeasurementValue - item.Measurement.NormValue) / item.Measurement.StdDeviation;

                                        int count = Math.Abs((int)Math.Round(percent, NumbersDecimalPoints));
                                        string asterisks = new string('*', count);
                                        StringFormat f1 = new StringFormat();
                                        f1.Alignment = StringAlignment.Near;
                                        StringFormat f2 = new StringFormat();
                                        f2.Alignment = StringAlignment.Far;
                                        g.DrawString(percent.ToString("N" + this._ValueDecimalPoints.ToString()), drawFont, textBrush, new RectangleF(currentValueStart, currentLineTop, fieldWidth, s.Height), f2);
                                        currentValueStart += fieldWidth;
                                        g.DrawString(" " + asterisks, drawFont, textBrush, new RectangleF(currentValueStart, currentLineTop, fieldWidth, s.Height), f1);

                                    }
                                    else
                                    {
                                        // With a zero or negative standard deviation there is no
                                        // deviation to express, so the column shows "N/A".
                                        StringFormat f3 = new StringFormat();
                                        f3.Alignment = StringAlignment.Far;
                                        g.DrawString("N/A", drawFont, textBrush, new RectangleF(currentValueStart, currentLineTop, fieldWidth, s.Height), f3);
                                    }
                                }
                            }
                            else
                            {
                                // Graph mode. The centre axis is extended from the previous row's
                                // top to this row's bottom, then this row's top is remembered, so
                                // consecutive rows form one vertical line. Summary rows skip this
                                // whole block, so the next row's segments span across them.
                                g.DrawLine(dev_p, currentTickTop.X, currentTickTop.Y, currentTickTop.X, currentLineTop + s.Height);
                                currentTickTop.Y = currentLineTop;
                                // On a group header, both outline lines and the deviation line
                                // return to the centre at this row's middle, so each group's graph
                                // starts from the norm.
                                if (item.IsGroupHeader)
                                {
                                    //just draw line thick along top
                                    PointF p3 = new PointF(valuesTop, currentLineTop + s.Height / 2);
                                    PointF p4 = new PointF(valuesTop, currentLineTop + s.Height / 2);
                                    g.DrawLine(dev_p, currentTickMid1, p3);
                                    currentTickMid1 = p3;
                                    g.DrawLine(dev_p, currentTickMid2, p4);
                                    currentTickMid2 = p4;

                                    PointF p5 = new PointF(valuesTop, currentLineTop + s.Height / 2);
                                    g.DrawLine(p, currentSplinePoint, p5);
                                    currentSplinePoint = p5;


                                }
                                else if (item.Measurement.StdDeviation > 0)
                                {
                                    // Pixels per measurement unit: one standard deviation maps to
                                    // one increment. A deviation of 3 with a 10 px increment gives
                                    // about 3.33 px per unit.
                                    float factor = increment / item.Measurement.StdDeviation;

                                    //draw tick top
                                    g.DrawLine(dev_p, new PointF(valuesTop - scaleWidth / 2, currentLineTop + s.Height / 2), new PointF(valuesTop + scaleWidth / 2, currentLineTop + s.Height / 2));
                                    // The outline passes through points one standard deviation
                                    // either side of the centre, joined to the previous row's
                                    // outline points.
                                    PointF p3 = new PointF(valuesTop - increment, currentLineTop + s.Height / 2);
                                    PointF p4 = new PointF(valuesTop + increment, currentLineTop + s.Height / 2);
                                    g.DrawLine(dev_p, currentTickMid1, p3);
                                    currentTickMid1 = p3;
                                    g.DrawLine(dev_p, currentTickMid2, p4);
                                    currentTickMid2 = p4;

                                    float graphicOffset = 0.0195f * DPI.X;    //0.0195 inches

                                    // Tick step: the first of 1, 2, 5, 10, 15, 20 … that is not
                                    // below the standard deviation. A deviation of 3 goes 1 → 2 →
                                    // 5, and 12 goes to 15. A norm above 10 raises a step of 1 or
                                    // 2 to 5.
                                    float sta = 1;
                                    while (sta < item.Measurement.StdDeviation)
                                    {
                                        if (sta == 1)
                                            sta = 2;
                                        else if (sta == 2)
                                            sta = 5;
                                        else
                                            sta += 5;
                                    }
                                    if (item.Measurement.NormValue > 10 && sta < 5)
                                        sta = 5;
                                    //work out the first increment down the display
                                    float firstScaleVal = item.Measurement.NormValue - (scaleWidth / 2) / factor;
                                    float firstScaleValIncrement = 0;
                                    // The first tick value is the smallest multiple of the step at
                                    // or above the left end for positive values: 65 with step 5
                                    // stays 65, and 63 becomes 65. For negative values the loop
                                    // walks down past the end and then steps back up one step: -7
                                    // with step 5 reaches -10 and returns -5.
                                    if (firstScaleVal >= 0)
                                    {
                                        while (firstScaleValIncrement < firstScaleVal)
                                            firstScaleValIncrement += sta;
                                    }
                                    else
                                    {
                                        while (firstScaleValIncrement > firstScaleVal)
                                            firstScaleValIncrement -= sta;
                                        firstScaleValIncrement += sta;
                                    }

                                    //get the width of text
                                    SizeF txtSize = g.MeasureString(firstScaleValIncrement.ToString("N0"), wigTextFont);
                                    // Labels go on every nth tick, where n grows until a label is
                                    // narrower than 80% of n tick gaps. At 3.33 px per unit and
                                    // step 5 the ticks are 16.7 px apart, so a label narrower than
                                    // 13.3 px is shown on every tick.
                                    int scaleTextSkip = 1;
                                    while (txtSize.Width > (scaleTextSkip * sta * factor * 0.8f)) //not too crowded
                                        scaleTextSkip++;

                                    float currScaleVal = firstScaleValIncrement;
                                    int scaleSkipCounter = 1;
                                    // In the normal direction values rise left to right, and the
                                    // first tick lies (norm - first) × factor left of the centre.
                                    // Example: 390 - 15 × 3.33 = 340, the left edge; ticks then
                                    // follow every 16.7 px with labels 65, 70 … 90, stopping
                                    // before the right edge at 440.
                                    if (item.Measurement.ReverseWiggle == false)
                                    {
                                        float tickPos = valuesTop - ((item.Measurement.NormValue - firstScaleValIncrement) * factor);
                                        while (tickPos < valuesTop + (scaleWidth / 2))
                                        {
                                            PointF t1 = new PointF(tickPos, currentLineTop + s.Height / 2);
                                            PointF t2 = new PointF(tickPos, currentLineTop + s.Height / 2 - graphicOffset);

                                            g.DrawLine(dev_p, t1, t2);

                                            // Each label is centred on its tick and sits just
                                            // above the row's middle line; the tick itself rises
                                            // 0.0195 inch from that line.
                                            if (scaleSkipCounter % scaleTextSkip == 0)
                                            {
                                                txtSize = g.MeasureString(currScaleVal.ToString("N0"), wigTextFont);
                                                g.DrawString(currScaleVal.ToString("N0"), wigTextFont, new SolidBrush(_WiggleScaleFontColor), new PointF(tickPos - txtSize.Width / 2, currentLineTop + s.Height / 2 - txtSize.Height));
                                            }
                                            scaleSkipCounter++;

                                            tickPos += sta * factor;
                                            currScaleVal += sta;
                                        }

                                    }
                                    else
                                    {
                                        // In the reversed direction the scale is mirrored: the
                                        // first tick lies right of the centre, and tick values
                                        // rise from right to left.
                                        float tickPos = valuesTop + ((item.Measurement.NormValue - firstScaleValIncrement) * factor);
                                        while (tickPos > valuesTop - (scaleWidth / 2))
                                        {
                                            PointF t1 = new PointF(tickPos, currentLineTop + s.Height / 2);
                                            PointF t2 = new PointF(tickPos, currentLineTop + s.Height / 2 - graphicOffset);

                                            g.DrawLine(dev_p, t1, t2);

                                            if (scaleSkipCounter % scaleTextSkip == 0)
                                            {
                                                txtSize = g.MeasureString(currScaleVal.ToString("N0"), wigTextFont);
                                                g.DrawString(currScaleVal.ToString("N0"), wigTextFont, new SolidBrush(_WiggleScaleFontColor), new PointF(tickPos - txtSize.Width / 2, currentLineTop + s.Height / 2 - txtSize.Height));
                                            }
                                            scaleSkipCounter++;
                                            tickPos -= sta * factor;
                                            currScaleVal += sta;
                                        }
                                    }


                                    // The row's point sits (value - norm) × factor from the
                                    // centre. It is zero without enough landmarks, limited to half
                                    // the scale (±5 deviations), and mirrored when reversed.
                                    // Example: value 90 gives 33.3 px, so x = 423.3; value 100
                                    // gives 66.7 px, which is limited to 50, so x = 440.
                                    float offset = (item.Measurement.MeasurementValue - item.Measurement.NormValue) * factor;
                                    if (!item.HasSufficientLandmarks)
                                        offset = 0;
                                    if (offset > scaleWidth / 2)
                                        offset = scaleWidth / 2;
                                    else if (offset < (scaleWidth / 2) * -1)
                                        offset = (scaleWidth / 2) * -1;

                                    if (item.Measurement.ReverseWiggle)
                                        offset *= -1;

                                    PointF p2 = new PointF(valuesTop + offset, currentLineTop + s.Height / 2);
                                    g.DrawLine(p, currentSplinePoint, p2);
                                    currentSplinePoint = p2;

                                }
                                else
                                {
                                    // With a zero or negative standard deviation the row has no
                                    // scale, and the line passes through the centre. The outline
                                    // points are left unchanged, so the next row's outline
                                    // segments span this row.
                                    PointF p5 = new PointF(valuesTop, currentLineTop + s.Height / 2);
                                    g.DrawLine(p, currentSplinePoint, p5);
                                    currentSplinePoint = p5;
                                }

                            }

                        }

                        // Every drawn row, header or summary included, advances by exactly one row
                        // height; headers after the first also get the extra gap added above.
                        currentLineTop += s.Height;
                    }
                    // Clears clipping so later drawing on g is not limited by this object.
                    g.ResetClip();
                }

                // On screen only, a selected linked list shows a green line from its top-left
                // corner to the linked image's top-left corner, marking the link.
                if (!toPrinter && this.Selected && _LinkedImageGuid != Guid.Empty)
                {
                    ReportObjectBase o = Parent.GetObjectForID(_LinkedImageGuid);
                    if (o != null && o.GetType() == typeof(ReportImage))
                        g.DrawLine(Pens.Green, new PointF(DPI.X * X, DPI.Y * Y), new PointF(DPI.X * o.X, DPI.Y * o.Y));
                }
                // The base drawing runs after the table, so whatever it draws lies on top.
                base.Draw(g, DPI, toPrinter);

            }
            catch (Exception) { }
        }

        #region xml

        /// <summary>
        /// Reads the elements that SaveToXml writes; each one is optional, and a missing element
        /// leaves the current value. The link ID is stored without being resolved, because Draw
        /// resolves it. The analysis goes through SelectedAnalysis, so it is applied only when a
        /// wrapper is already attached.
        /// </summary>
        public override void LoadFromXml(XmlElement objElement, int fileFormat)
        {
            base.LoadFromXml(objElement, fileFormat);
            XmlElement linkedE = objElement["LinkedImage"];
            if (linkedE != null)
            {
                XmlAttribute a = linkedE.Attributes["ID"];
                if (a != null)
                    this._LinkedImageGuid = new System.Guid(a.Value);
            }

            XmlElement aE = objElement["Analysis"];
            if (aE != null)
                this.SelectedAnalysis = ((XmlElement)objElement["Analysis"]).InnerText;

            XmlElement sV = objElement["ShowValues"];
            if (sV != null)
                this.ShowValues = Boolean.Parse(((XmlElement)objElement["ShowValues"]).InnerText);

            XmlElement sW = objElement["ShowWiggle"];
            if (sW != null)
                this.ShowWiggle = Boolean.Parse(((XmlElement)objElement["ShowWiggle"]).InnerText);

            // Missing font attributes fall back to Verdana, size 12, Regular. Style tokens are
            // split on commas, compared case-insensitively against bold, italic, strikeout and
            // underline, and OR-ed together.
            XmlElement f = objElement["Font"];
            if (f != null)
            {
                string fontName;
                float fontSize;
                FontStyle fontStyle;
                fontName = "Verdana";
                fontSize = 12;
                fontStyle = FontStyle.Regular;

                XmlAttribute n = f.Attributes["Name"];
                if (n != null)
                    fontName = n.Value;

                XmlAttribute s = f.Attributes["Size"];
                if (s != null)
                    float.TryParse(s.Value, out fontSize);

                XmlAttribute fs = f.Attributes["Style"];
                if (fs != null)
                {
                    string[] styleArr = fs.Value.Split(",".ToCharArray());
                    foreach (string ss in styleArr)
                    {
                        if (ss.ToLower() == "bold")
                            fontStyle |= FontStyle.Bold;
                        if (ss.ToLower() == "italic")
                            fontStyle |= FontStyle.Italic;
                        if (ss.ToLower() == "strikeout")
                            fontStyle |= FontStyle.Strikeout;
                        if (ss.ToLower() == "underline")
                            fontStyle |= FontStyle.Underline;
                    }
                }
                this._Font = FontFactory.CreateFont(fontName, fontSize, fontStyle);
            }
            XmlElement w = objElement["Wiggle"];
            if (w != null)
            {
                // The line colour is applied only when R, G and B are all present. A component
                // that byte.TryParse rejects counts as 0. Only three components are read, so the
                // colour always reloads opaque.
                XmlElement wl = w["WiggleLine"];
                if (wl != null)
                {
                    XmlAttribute width = wl.Attributes["LineWidth"];
                    if (width != null)
                        float.TryParse(width.Value, out this._WiggleLineWidth);
                    XmlAttribute rA = wl.Attributes["R"];
                    XmlAttribute gA = wl.Attributes["G"];
                    XmlAttribute bA = wl.Attributes["B"];
                    if (rA != null && gA != null && bA != null)
                    {
                        byte r = 0;
                        byte b = 0;
                        byte g = 0;
                        byte.TryParse(rA.Value, out r);
                        byte.TryParse(gA.Value, out g);
                        byte.TryParse(bA.Value, out b);
                        this._WiggleLineColor = Color.FromArgb(r, g, b);
                    }

                }
                // The scale font follows the same rules as the list font. LineWidth is an
                // attribute on WiggleScale itself, while LineColor and FontColor are child
                // elements.
                XmlElement ws = w["WiggleScale"];
                if (ws != null)
                {
                    XmlElement f2 = ws["Font"];
                    if (f2 != null)
                    {
                        string fontName;
                        float fontSize;
                        FontStyle fontStyle;
                        fontName = "Verdana";
                        fontSize = 12;
                        fontStyle = FontStyle.Regular;

                        XmlAttribute n = f2.Attributes["Name"];
                        if (n != null)
                            fontName = n.Value;

                        XmlAttribute s = f2.Attributes["Size"];
                        if (s != null)
                            float.TryParse(s.Value, out fontSize);

                        XmlAttribute fs = f2.Attributes["Style"];
                        if (fs != null)
                        {
                            string[] styleArr = fs.Value.Split(",".ToCharArray());
                            foreach (string ss in styleArr)
                            {
                                if (ss.ToLower() == "bold")
                                    fontStyle |= FontStyle.Bold;
                                if (ss.ToLower() == "italic")
                                    fontStyle |= FontStyle.Italic;
                                if (ss.ToLower() == "strikeout")
                                    fontStyle |= FontStyle.Strikeout;
                                if (ss.ToLower() == "underline")
                                    fontStyle |= FontStyle.Underline;
                            }
                        }
                        this._WiggleScaleFont = FontFactory.CreateFont(fontName, fontSize, fontStyle);
                    }
                    XmlAttribute width = ws.Attributes["LineWidth"];
                    if (width != null)
                        float.TryParse(width.Value, out this._WiggleScaleLineWidth);
                    XmlElement lc = ws["LineColor"];
                    if (lc != null)
                    {
                        XmlAttribute rA = lc.Attributes["R"];
                        XmlAttribute gA = lc.Attributes["G"];
                        XmlAttribute bA = lc.Attributes["B"];
                        if (rA != null && gA != null && bA != null)
                        {
                            byte r = 0;
                            byte b = 0;
                            byte g = 0;
                            byte.TryParse(rA.Value, out r);
                            byte.TryParse(gA.Value, out g);
                            byte.TryParse(bA.Value, out b);
                            this._WiggleScaleLineColor = Color.FromArgb(r, g, b);
                        }
                    }
                    XmlElement fc = ws["FontColor"];
                    if (fc != null)
                    {
                        XmlAttribute rA = fc.Attributes["R"];
                        XmlAttribute gA = fc.Attributes["G"];
                        XmlAttribute bA = fc.Attributes["B"];
                        if (rA != null && gA != null && bA != null)
                        {
                            byte r = 0;
                            byte b = 0;
                            byte g = 0;
                            byte.TryParse(rA.Value, out r);
                            byte.TryParse(gA.Value, out g);
                            byte.TryParse(bA.Value, out b);
                            this._WiggleScaleFontColor = Color.FromArgb(r, g, b);
                        }
                    }
                }
            }


        }
        /// <summary>
        /// Writes the layout that LoadFromXml reads. LinkedImage with its ID appears only when a
        /// link is set. Analysis is always written, and is empty with no wrapper. ShowValues and
        /// ShowWiggle are written as "True"/"False" text that Boolean.Parse reads back. These are
        /// followed by the list font and a Wiggle element holding WiggleLine and WiggleScale.
        /// </summary>
        public override void SaveToXml(ref XmlElement objElement)
        {
            base.SaveToXml(ref objElement);

            if (!this._LinkedImageGuid.Equals(System.Guid.Empty))
            {
                XmlElement linkedE = objElement.OwnerDocument.CreateElement("LinkedImage");
                XmlAttribute id = objElement.OwnerDocument.CreateAttribute("ID");
                id.Value = this._LinkedImageGuid.ToString();
                linkedE.Attributes.Append(id);
                objElement.AppendChild(linkedE);
            }



            XmlElement anaE = objElement.OwnerDocument.CreateElement("Analysis");
            XmlText anaT = objElement.OwnerDocument.CreateTextNode(SelectedAnalysis);
            anaE.AppendChild(anaT);
            objElement.AppendChild(anaE);

            XmlElement sv = objElement.OwnerDocument.CreateElement("ShowValues", this.ShowValues.ToString());
            XmlText svT = objElement.OwnerDocument.CreateTextNode(this.ShowValues.ToString());
            sv.AppendChild(svT);
            objElement.AppendChild(sv);

            XmlElement sw = objElement.OwnerDocument.CreateElement("ShowWiggle", this._ShowWiggleGram.ToString());
            XmlText swT = objElement.OwnerDocument.CreateTextNode(this.ShowWiggle.ToString());
            sw.AppendChild(swT);
            objElement.AppendChild(sw);

            // The font is stored by name, by its Size value, and by the text form of its style
            // enum.
            XmlElement f = objElement.OwnerDocument.CreateElement("Font");
            XmlAttribute name = objElement.OwnerDocument.CreateAttribute("Name");
            name.Value = this._Font.Name;
            f.Attributes.Append(name);
            XmlAttribute size = objElement.OwnerDocument.CreateAttribute("Size");
            size.Value = this._Font.Size.ToString();
            f.Attributes.Append(size);
            XmlAttribute style = objElement.OwnerDocument.CreateAttribute("Style");
            style.Value = this._Font.Style.ToString();
            f.Attributes.Append(style);
            objElement.AppendChild(f);

            XmlElement w = objElement.OwnerDocument.CreateElement("Wiggle");
            XmlElement wl = objElement.OwnerDocument.CreateElement("WiggleLine");
            XmlAttribute lw = objElement.OwnerDocument.CreateAttribute("LineWidth");
            lw.Value = this._WiggleLineWidth.ToString();
            wl.Attributes.Append(lw);
            // The line colour is stored as separate R, G and B byte attributes; the alpha channel
            // is not written.
            XmlAttribute r = objElement.OwnerDocument.CreateAttribute("R");
            r.Value = this.WiggleLineColor.R.ToString();
            wl.Attributes.Append(r);
            XmlAttribute gc = objElement.OwnerDocument.CreateAttribute("G");
            gc.Value = this.WiggleLineColor.G.ToString();
            wl.Attributes.Append(gc);
            XmlAttribute b = objElement.OwnerDocument.CreateAttribute("B");
            b.Value = this.WiggleLineColor.B.ToString();
            wl.Attributes.Append(b);
            w.AppendChild(wl);

            // Mirrors the structure that LoadFromXml expects: the Font and the colour children are
            // elements, and LineWidth is an attribute on WiggleScale.
            XmlElement ws = objElement.OwnerDocument.CreateElement("WiggleScale");
            XmlElement f2 = objElement.OwnerDocument.CreateElement("Font");
            XmlAttribute name2 = objElement.OwnerDocument.CreateAttribute("Name");
            name2.Value = this._WiggleScaleFont.Name;
            f2.Attributes.Append(name2);
            XmlAttribute size2 = objElement.OwnerDocument.CreateAttribute("Size");
            size2.Value = this._WiggleScaleFont.Size.ToString();
            f2.Attributes.Append(size2);
            XmlAttribute style2 = objElement.OwnerDocument.CreateAttribute("Style");
            style2.Value = this._WiggleScaleFont.Style.ToString();
            f2.Attributes.Append(style2);
            ws.AppendChild(f2);
            XmlAttribute lw2 = objElement.OwnerDocument.CreateAttribute("LineWidth");
            lw2.Value = this._WiggleScaleLineWidth.ToString();
            ws.Attributes.Append(lw2);
            XmlElement lc = objElement.OwnerDocument.CreateElement("LineColor");
            XmlAttribute r2 = objElement.OwnerDocument.CreateAttribute("R");
            r2.Value = this._WiggleScaleLineColor.R.ToString();
            lc.Attributes.Append(r2);
            XmlAttribute gc2 = objElement.OwnerDocument.CreateAttribute("G");
            gc2.Value = this._WiggleScaleLineColor.G.ToString();
            lc.Attributes.Append(gc2);
            XmlAttribute b2 = objElement.OwnerDocument.CreateAttribute("B");
            b2.Value = this._WiggleScaleLineColor.B.ToString();
            lc.Attributes.Append(b2);
            ws.AppendChild(lc);
            XmlElement fc = objElement.OwnerDocument.CreateElement("FontColor");
            XmlAttribute rA = objElement.OwnerDocument.CreateAttribute("R");
            rA.Value = this._WiggleScaleFontColor.R.ToString();
            fc.Attributes.Append(rA);
            XmlAttribute gA = objElement.OwnerDocument.CreateAttribute("G");
            gA.Value = this._WiggleScaleFontColor.G.ToString();
            fc.Attributes.Append(gA);
            XmlAttribute bA = objElement.OwnerDocument.CreateAttribute("B");
            bA.Value = this._WiggleScaleFontColor.B.ToString();
            fc.Attributes.Append(bA);
            ws.AppendChild(fc);
            w.AppendChild(ws);
            objElement.AppendChild(w);
        }

        #endregion

        #region snapshot

        /// <summary>
        /// The snapshot holds only the owning page, so undoing can only move the list back to the
        /// page it was on.
        /// </summary>
        internal override IUndoSnapshotData SaveSnapshot()
        {
            MeasurementSnapshotData snapshot = new MeasurementSnapshotData();
            snapshot.ParentPage = this.Parent;
            return snapshot;
        }

        /// <summary>
        /// Moves the list back to the snapshot's page only when that page is set and differs from
        /// the current parent; snapshots of any other type are ignored.
        /// </summary>
        internal override void RestoreFromSnapshotData(IUndoSnapshotData snapshot)
        {
            if (snapshot.GetType() == typeof(MeasurementSnapshotData) && snapshot.ParentPage != null && snapshot.ParentPage != this.Parent)
            {
                this.Parent.RemoveReportObject(this);
                snapshot.ParentPage.AddReportObject(this);
            }
        }

        #endregion

        #region context menu

        /// <summary>
        /// The menu is rebuilt on each request, with check marks showing the current Locked, graph
        /// and values settings. The Analysis submenu lists the wrapper's available analyses, each
        /// tagged with its own name, and is disabled when there is no wrapper or no analysis.
        /// </summary>
        internal override ContextMenu GetContextMenu(PageUnit unit)
        {
            ContextMenu m = new ContextMenu();

            MenuItem l = new MenuItem("Locked");
            if (this.Locked)
                l.Checked = true;
            l.Click += new EventHandler(mnuLocked_Click);
            m.MenuItems.Add(l);

            m.MenuItems.Add("-");

            MenuItem aM = new MenuItem("Analysis");
            if (this._CephWrap != null && _CephWrap.AvailableAnalyses.Count > 0)
            {
                foreach (string kvp in _CephWrap.AvailableAnalyses)
                {
                    MenuItem subM = new MenuItem(kvp);
                    subM.Tag = kvp;
                    subM.Click += new EventHandler(mnuAnalySelection_Click);
                    aM.MenuItems.Add(subM);
                }

            }
            else
            {
                aM.Enabled = false;
            }
            m.MenuItems.Add(aM);
            m.MenuItems.Add("-");
            MenuItem wiggle = new MenuItem("Show Wigglegram");
            if (this._ShowWiggleGram)
                wiggle.Checked = true;
            wiggle.Click += new EventHandler(mnuShowWiggleGram_Click);
            m.MenuItems.Add(wiggle);
            MenuItem val = new MenuItem("Show Values");
            if (this._ShowValues)
                val.Checked = true;
            val.Click += new EventHandler(mnuShowValues_Click);
            m.MenuItems.Add(val);
            m.MenuItems.Add("-");

            MenuItem d = new MenuItem("Delete");
            d.Click += new EventHandler(mnuDelete_Click);
            m.MenuItems.Add(d);

            m.MenuItems.Add("-");

            MenuItem p = new MenuItem("Properties");
            p.Click += new EventHandler(mnuProps_Click);
            m.MenuItems.Add(p);

            return m;
        }

        private void mnuLocked_Click(object sender, EventArgs e)
        {
            this.Locked = !Locked;
        }

        /// <summary>
        /// Removes the list from its owning page and marks that page dirty.
        /// </summary>
        private void mnuDelete_Click(object sender, EventArgs e)
        {
            _ParentPage.RemoveReportObject(this);
            _ParentPage.IsDirty = true;
        }

        /// <summary>
        /// Points a new property dialog at this list, registers it with the dialog manager, and
        /// takes an undo snapshot before showing it without blocking.
        /// </summary>
        private void mnuProps_Click(object sender, EventArgs e)
        {
            ReportCephMeasurementsListPropDialog dlg = new ReportCephMeasurementsListPropDialog();
            dlg.SetTarget(this);
            ReportControl.PropDialogManager.SetShownPropDialog(dlg, this);
            ReportControl.UndoRedoManager.TakeSnapshot(this);
            dlg.Show();
        }

        private void mnuShowValues_Click(object sender, EventArgs e)
        {
            // The menu item's check mark holds the current value, so negating it flips the
            // setting; the report is then marked dirty.
            _ShowValues = !((MenuItem)sender).Checked;
            this.Parent.IsDirty = true;
        }


        private void mnuShowWiggleGram_Click(object sender, EventArgs e)
        {
            _ShowWiggleGram = !((MenuItem)sender).Checked;
            this.Parent.IsDirty = true;
        }

        private void mnuAnalySelection_Click(object sender, EventArgs e)
        {
            // The tag holds the analysis name. Setting SelectedAnalysis rebuilds the rows and
            // switches the linked image to the same analysis.
            string tag = ((MenuItem)sender).Tag.ToString();
            this.SelectedAnalysis = tag;
        }

        #endregion

        /// <summary>
        /// Opens the same property dialog as the menu item; the handler does not use its sender or
        /// arguments, so passing nulls is enough.
        /// </summary>
        internal override void ShowProperties()
        {
            mnuProps_Click(null, null);
        }
    }
}
