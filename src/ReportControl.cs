/*
 * Hosts a Windows Forms editor that shows, lays out, prints and exports pages of report objects,
 * such as images, labels and groups. The pages live in _ReportPages, and LoadTemplate fills that
 * list from a .drt XML file, wiring each page's change and image-set events back to this control.
 * SetLayoutMode switches between report, layout and preview modes by hiding menu and toolbar
 * entries. The CurrentTemplateName and TemplateChanged setters read that same mode to build the
 * host window's title. The constructor starts the Leadtools raster codecs and DisposeControl shuts
 * them down, so DisposeControl is the explicit teardown that pairs with construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;

using Imaging.Reports.ReportObjects;
using Imaging.SQL;
using Leadtools;
using Leadtools.Codecs;
using Leadtools.ImageProcessing;
using System.ComponentModel;
using Imaging.Reports.PDF;
using System.IO;


namespace Imaging.Reports
{
    /// <summary>
    /// report building UI control -- holds a collection of template pages
    /// </summary>
    public partial class ReportControl : UserControl
    {
        /// <summary>
        /// Serves as both the thickness of the scroll bars laid out in the Load handler and the
        /// width subtracted from the client area in DispMargin.
        /// </summary>
        private const int SCROLLBAR_WIDTH = 20;
        /// <summary>
        /// Starts empty, so a title built before any template is loaded is just the mode prefix
        /// followed by nothing.
        /// </summary>
        private string _CurrentReportName = "";

        #region screen resolution stuff
        private int _ScreenDPI = -1;

        [DllImport("kernel32.dll")]
        private static extern int GetLocaleInfo(uint Locale, uint LCType,
            [Out] System.Text.StringBuilder lpLCData, int cchData);
        public const uint LOCALE_IPAPERSIZE = 0x100A;
        private const uint LOCALE_SYSTEM_DEFAULT = 0x0400;
        #endregion

        #region page list

        /// <summary>
        /// Page order in this list is display order; LoadTemplate appends pages in XML document
        /// order and numbers them from 1.
        /// </summary>
        private List<ReportPage> _ReportPages = new List<ReportPage>();
        /// <summary>
        /// A value of 1.0 means pages are drawn at unscaled size.
        /// </summary>
        private float _ViewMagnification = 1.0f;
        private VScrollBar _vScroll = new VScrollBar();
        private HScrollBar _hScroll = new HScrollBar();
        private int _VScrollOffset = 0;
        private int _HScrollOffset = 0;
        /// <summary>
        /// Written through the TemplateChanged property so that the window title gains or loses its
        /// trailing asterisk together with the flag.
        /// </summary>
        private bool _TemplateChanged = false;

        private PageListWindow _PageListWindow;
        #endregion

        #region enhance dialog
        private ImageEnhanceDialog _EnhanceDlg = null;
        #endregion

        #region progress dialog
        private ProgressDialog _ProgDlg = null;
        #endregion

        private FloatingListHolderDialog _ImageCacheHolderDialog;
        private FloatingListHolderDialog _PageListHolderDialog;
        
        /// <summary>
        /// These flags record the last value passed to SetShowAnnotations and SetShowAnonymizers
        /// respectively.
        /// </summary>
        private bool _ShowImageAnnotations = false;
        private bool _ShowImageAnonymizers = false;
        private bool _PrintMeasurements1to1 = false;

        /// <summary>
        /// Created at field initialisation so the constructor can assign its Parent before
        /// InitializeComponent runs.
        /// </summary>
        private ImageCacheWindow _ImageCache = new ImageCacheWindow();
        /// <summary>
        /// Started in the Load handler with a 250 ms interval, and stopped, disposed and set to
        /// null in DisposeControl.
        /// </summary>
        private System.Windows.Forms.Timer _DirtyPageTimer = new System.Windows.Forms.Timer();
        private Guid _ImageSetID = Guid.NewGuid(); // this is a guid to identify this set of images (compared against stored images to make sure any loaded images are the same)
        private Guid _ImageTMJRightGuid = Guid.NewGuid(); // this is the guid to identify the TMJ Right image templated as part of a full face TMJ image
        private Guid _ImageTMJLeftGuid = Guid.NewGuid(); // this is the guid to identify the TMJ Left image templated as part of a full face TMJ image

        /// <summary>
        /// The report objects the user currently has selected; drag and resize state below acts on
        /// this set.
        /// </summary>
        private List<ReportObjectBase> _SelectedObjects = new List<ReportObjectBase>();
        private bool _DraggingSelected = false;
        private ReportObjectBase _ResizeTarget = null;
        private DragDirection _ResizeDirection = DragDirection.None;
        private bool _Resizing = false;
        private bool _Shifting11Image = false;
        private Point _DragPoint = new Point(0, 0);
        private ReportCursorType _AddItemMode = ReportCursorType.None;
        private Cursor _AddItemCursor = null;

        private DragMarkupRectangle _DragRect = new DragMarkupRectangle();
        private PointF mOffsetBase = PointF.Empty;
        private bool mFetchedOffset = false;


        private RedirectMessageFilter _MessageFilter;

        private int _DraggedMeasurementID = -1;

        private DateTime _LastPasteCommand = DateTime.Now;

        /// <summary>
        /// Index into _PrintPageList of the next page to print.
        /// </summary>
        private int _PrintPageIndex = 0;
        private List<ReportPage> _PrintPageList = new List<ReportPage>();

        // hashtable of printer preset name (string) -> foreach preset page number (int) array of index of page at that page number from _PrintPageList
        // like "Standard":(1, {0,1}) - meaning the Standard preset print has one page, with page index 0 and 1 printed on the first printed page
        private Hashtable mPrintPresetPageMap = new Hashtable();

        // controls whether we copy the full res source image for export
        private bool _ExportHiRes = true;

        /// <summary>
        /// Six template names that match the default layouts offered under the File open-default
        /// and save-default menus.
        /// </summary>
        private string[] _ProtectedTemplateNames = {"Default Single Image","Default SideBySide", "Default SideBySide Vertical", 
                                                       "Default Measurements","Default Treatment Simulation", "Default Superimposition"};

        #region designer controls
        private MenuStrip mnuStrip;
        private ToolStrip toolStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem mnuFileOpentemplate;
        private ToolStripMenuItem mnuFileSaveastemplate;
        private ToolStripMenuItem mnuFileExit;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem mnuFilePrint;
        private ToolStripSeparator mnuFileExitSeparator;
        private System.Windows.Forms.PrintDialog printDialog;
        private ToolStripComboBox toolStripZoomCombo;
        private ToolStripButton toolBtnAddImage;
        private ToolStripButton toolBtnAddLabel;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem mnuFilePageSetup;
        private ToolStripButton toolBtnAddPage;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolBtnDelete;
        private ToolStripButton toolBtnLock;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem mnuViewMargins;
        private ToolStripMenuItem mnuViewPrintablearea;
        private ToolStripMenuItem formatToolStripMenuItem;
        private ToolStripMenuItem mnuFormatBGColor;
        private ToolStripMenuItem mnuFormatCornerRounding;
        private ToolStripButton toolBtnAlignLeft;
        private ToolStripButton toolBtnAlignRight;
        private ToolStripButton toolBtnAlignTop;
        private ToolStripButton toolBtnAlignBottom;
        private ToolStripButton toolBtnMakeSameWidth;
        private ToolStripButton toolBtnMakeSameHeight;
        private ToolStripButton toolBtnMakeSameWidthHeight;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem mnuViewImageList;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem mnuViewImageTitles;
        private ToolStripMenuItem mnuViewImageBorders;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem mnuFileSave;
        private ToolStripMenuItem mnuFileNew;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem mnuToolsImportINI;
        private ToolStripButton toolBtnAddCluster;
        private ToolStripMenuItem mnuEditSelectAll;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem mnuEditDelete;
        private ToolStripMenuItem mnuFormatAlign;
        private ToolStripMenuItem mnuFormatAlignLeft;
        private ToolStripMenuItem mnuFormatAlignRight;
        private ToolStripMenuItem mnuFormatAlignTop;
        private ToolStripMenuItem mnuFormatAlignBottom;
        private ToolStripMenuItem mnuFormatSize;
        private ToolStripMenuItem mnuFormatSizeWidth;
        private ToolStripMenuItem mnuFormatSizeHeight;
        private ToolStripMenuItem mnuFormatSizeBoth;
        private ToolStripMenuItem mnuViewPageList;
        private ToolStripMenuItem insertToolStripMenuItem;
        private ToolStripMenuItem mnuInsertLabel;
        private ToolStripMenuItem mnuInsertImage;
        private ToolStripMenuItem mnuInsertImageCluster;
        private ToolStripMenuItem mnuInsertLogoGroup;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem mnuEditCopyToClipBoard;
        private ToolStripMenuItem mnuFileSavePageToFile;
        private ToolStripMenuItem mnuFilePrintToPresets;
        private ToolStripButton toolBtnZoomIn;
        private ToolStripButton toolBtnZoomOut;
        private ToolStripMenuItem mnuFileExportReport;
        private ToolStripMenuItem mnuFileImportReport;
        private ToolStripSeparator mnuFileLogoSeparator;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem mnuInsertExistingLayout;
        private ToolStripMenuItem mnuFormatEnhance;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem mnuViewImgTitlesShowAll;
        private ToolStripMenuItem mnuViewImgTitlesHideAll;
        private ToolStripMenuItem mnuImgTitlesShowAll;
        private ToolStripMenuItem mnuImgTitlesHideAll;
        private ToolStripMenuItem mnuFormatHorizSpacing;
        private ToolStripMenuItem mnuFormatHorizSpacingEqual;
        private ToolStripMenuItem mnunFormatHorizSpacingIncrease;
        private ToolStripMenuItem mnuFormatHorizSpacingDecrease;
        private ToolStripMenuItem mnuFormatHorizSpacingRemove;
        private ToolStripMenuItem mnuFormatVertSpacing;
        private ToolStripMenuItem mnuFormatVertSpacingEqual;
        private ToolStripMenuItem mnuFormatVertSpacingIncrease;
        private ToolStripMenuItem mnuFormatVertSpacingDecrease;
        private ToolStripMenuItem mnuVertSpacingRemove;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem mnuFormatSnap;
        private ToolStripMenuItem marginToolStripMenuItem;
        private ToolStripMenuItem mnuFormatSnapMarginLeft;
        private ToolStripMenuItem mnuFormatSnapMarginRight;
        private ToolStripMenuItem mnuFormatSnapMarginTop;
        private ToolStripMenuItem mnuFormatSnapMarginBottom;
        private ToolStripMenuItem printerHardMarginToolStripMenuItem;
        private ToolStripMenuItem mnuFormatSnapHardLeft;
        private ToolStripMenuItem mnuFormatSnapHardRight;
        private ToolStripMenuItem mnuFormatSnapHardTop;
        private ToolStripMenuItem mnuFormatSnapHardBottom;
        private ToolStripMenuItem imageGalleryToolStripMenuItem1;
        private ToolStripMenuItem mnuImageListShowHide;
        private ToolStripMenuItem mnuImageListFillTemplate;
        private ToolStripMenuItem mnuImagelistFill;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripMenuItem mnuImageListClear;
        private ToolStripMenuItem groupsToolStripMenuItem;
        private ToolStripMenuItem mnuFileNewLogo;
        private ToolStripMenuItem mnuFileOpenLogo;
        private ToolStripSeparator toolStripSeparator19;
        private ToolStripMenuItem mnuFileSaveLogo;
        private ToolStripMenuItem mnuFileSaveLogoAs;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem mnuFileExitLogoLayout;
        private ToolStripMenuItem mnuEditRefresh;
        private ToolStripButton toolBtnZoomToFit;
        private ToolStripMenuItem mnuFileExportPDF;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripMenuItem mnuFormatOrder;
        private ToolStripMenuItem mnuFormatOrderToFron;
        private ToolStripMenuItem mnuFormatOrderToBack;
        private ToolStripButton toolBtnRefresh;
        private ToolStripMenuItem mnuFileSaveToMisario;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripLabel toolLabelWarning;
        private ToolStripButton toolBtnPrint;
        private ToolStripSeparator toolStripSeparator20;
        private ToolStripButton toolBtnOpen;
        private ToolStripButton toolBtnSave;
        private ToolStripMenuItem centerToolStripMenuItem;
        private ToolStripMenuItem mnuFormatCenterHoriz;
        private ToolStripMenuItem mnuFormatCenterVert;
        private ToolStripMenuItem mnuGroups;
        private ToolStripMenuItem mnuGroupsGroup;
        private ToolStripMenuItem mnuGroupsUngroup;
        private ToolStripSeparator toolStripSeparator21;
        private ToolStripMenuItem mnuGroupsInsert;
        private ToolStripMenuItem mnuGroupsManage;
        private ToolStripMenuItem mnuGroupsSaveAs;
        private ToolStripSeparator toolStripSeparator22;
        private ToolStripSeparator toolStripSeparator23;
        private ToolStripMenuItem mnuEditCut;
        private ToolStripMenuItem mnuEditCopy;
        private ToolStripMenuItem mnuEditPaste;
        private ToolStripDropDownButton toolBtnAddShape;
        private ToolStripMenuItem mnuAddShapeLine;
        private ToolStripMenuItem mnuAddShapeArrow;
        private ToolStripMenuItem mnuAddShapeEllipse;
        private ToolStripMenuItem mnuAddShapeRectangle;
        private ToolStripButton toolBtnAddMeasurements;
        private ToolStripSeparator toolStripSeparator24;
        private ToolStripMenuItem mnuViewHideLabels;
        private ToolStripMenuItem mnuInsertPage;
        private ToolStripMenuItem noGroupsDefinedToolStripMenuItem;
        private ToolStripMenuItem noGroupsDefinedToolStripMenuItem1;
        private ToolStripMenuItem mnuAddAnnotationLabel;
        private ToolStripMenuItem mnuToolsLinkLabels;
        private ToolStripMenuItem mnuToolsUnlinkLabels;
        private ToolStripMenuItem mnuFileOpenDefault;
        private ToolStripMenuItem mnuFileOpenDefaultSingleImage;
        private ToolStripMenuItem mnuFileOpenDefaultHorizontalSidebySide;
        private ToolStripMenuItem mnuFileOpenDefaultVerticalSideBySide;
        private ToolStripMenuItem mnuFileOpenDefaultMeasurements;
        private ToolStripMenuItem mnuFileOpenDefaultSuperimposition;
        private ToolStripMenuItem mnuEditUndo;
        private ToolStripMenuItem mnuEditRedo;
        private ToolStripSeparator toolStripSeparator25;
        private ToolStripMenuItem mnuFileOpenDefaultTxSim;
        private ToolStripMenuItem mnuFileSaveDefault;
        private ToolStripMenuItem mnuFileSaveDefaultSingleImage;
        private ToolStripMenuItem mnuFileSaveDefaultHorizSideBySide;
        private ToolStripMenuItem mnuFileSaveDefaultVertSideBySide;
        private ToolStripMenuItem mnuFileSaveDefaultCephMeas;
        private ToolStripMenuItem mnuFileSaveDefaultSuperimpose;
        private ToolStripMenuItem mnuFileSaveDefaultTxSim;
        private ToolStripMenuItem mnuInsertMeasurements;
        private ToolStripMenuItem mnuToolsLinkMeasurements;
        private ToolStripMenuItem mnuToolsUnlinkMeasurements;
        private System.Windows.Forms.Timer mImgListMenuTimer;
        #endregion


        /// <summary>
        /// Report control constructor - loads dialogs and controls, sets initial sizes and visability,
        /// sets up Leadtools codecs
        /// </summary>
        public ReportControl()
        {
            // Done before InitializeComponent, so the cache window already has this control as its
            // parent when the designer controls are built.
            _ImageCache.Parent = this;
            _PageListWindow = new PageListWindow(this);
            // Creates the menu and toolbar items, so it must run before any of the following lines
            // touch mnuFileExit, mnuFileExportPDF or toolStripZoomCombo, which are null until
            // then.
            InitializeComponent();
            mnuFileExit.Visible = false;
            mnuFileExitSeparator.Visible = false;
            // PDF export only available in WPF
            this.mnuFileExportPDF.Visible = false;

            this.toolStripZoomCombo.SelectedIndex = 3;

            // Paired with the Shutdown call at the end of DisposeControl.
            Leadtools.Codecs.RasterCodecs.Startup();
            _PrintMeasurements1to1 = false;
        }

        ~ReportControl()
        {

        }

        # region constructor/destructor support
        /// <summary>
        /// explicitly clean up memory used in this control
        /// </summary>
        public void DisposeControl()
        {
            // Each page is disposed but not removed, so after this call _ReportPages still holds
            // the disposed pages. DisposePages is the variant that also empties the list.
            foreach (ReportPage page in _ReportPages)
            {
                page.Dispose();
            }
            // UndoRedoManager is a static property, so the manager behind it is shared by every
            // ReportControl, and clearing it here clears the history for all of them.
            _UndoRedoManager.Clear();

            // Detaching the floating windows keeps them from referring back to this control after
            // teardown.
            _ImageCache.Parent = null;
            _PageListWindow.Parent = null;

            // stop and release the dirty page timer
            _DirtyPageTimer.Enabled = false;
            _DirtyPageTimer.Dispose();
            _DirtyPageTimer = null;

            // Each strip is removed from the Controls collection before it is disposed, then the
            // field is set to null.
            this.Controls.Remove(toolStrip);
            toolStrip.Dispose();
            toolStrip = null;
            this.Controls.Remove(mnuStrip);
            mnuStrip.Dispose();
            mnuStrip = null;

            Leadtools.Codecs.RasterCodecs.Shutdown();
        }

        /// <summary>
        /// Disposes every page and then empties the list, leaving the control with no pages. The
        /// undo/redo history is left untouched, so pair this with ClearUndoRedoStack when the old
        /// pages should not be restorable.
        /// </summary>
        public void DisposePages()
        {
            foreach (ReportPage page in _ReportPages)
            {
                page.Dispose();
            }
            _ReportPages.Clear();
        }

        public void ClearUndoRedoStack()
        {
            UndoRedoManager.Clear(); 
        }
        # endregion

        # region properties
        public bool PrintMeasurements1to1
        {
            get { return _PrintMeasurements1to1; }
            set { _PrintMeasurements1to1 = value; }
        }

        internal static UndoRedoActionManager UndoRedoManager
        {
            get { return _UndoRedoManager; }
        }

        internal static PropDialogManager PropDialogManager
        {
            get { return _PropDialogManager; }
        }

        /// <summary>
        /// Margin drawn around pages: 9% of the client width left after the vertical scroll bar,
        /// truncated to an int. For example, a width of 1020 gives (1020 - 20) * 0.09 = 90, and a
        /// width of 1031 gives 90.99, which truncates to 90.
        /// </summary>
        int DispMargin
        {
            get { return (int)(((double)(this.ClientRectangle.Width - SCROLLBAR_WIDTH)) * 0.09); }
        }
        #endregion

        # region position / play / design mode support
        /// <summary>
        /// set the mode of this report control - layout positioning mode, play mode, design(layout) mode
        /// </summary>
        /// <param name="mode"></param>
        public void SetLayoutMode(EditingMode mode)
        {
            // The global mode must be set first, because the CurrentTemplateName setter on the
            // next line reads it to choose the title prefix.
            LayoutMode.Mode = mode;

            // Assigning the current name to itself re-runs the setter, so the window title is
            // rebuilt for the new mode.
            CurrentTemplateName = _CurrentReportName;

            // Report mode hides only the measurements button and the default-template menus; every
            // other mode, including preview, goes through the else branch below.
            if (mode == EditingMode.Reports)
            {
                toolBtnAddMeasurements.Visible = false;
                this.mnuFileOpenDefault.Visible = false;
                this.mnuFileSaveDefault.Visible = false;
            }
            else
            {
                // This branch covers layout mode and preview mode alike.
                OptionsContainer.IsSaveStateOnExit = false; //don't save state to disk
                // This can only switch corner rounding on; a value of 0 or less leaves the
                // existing ReportSettings value as it was.
                if (ZalneDor.GetIniInt("defaults", "DisplayPhotoCornerRoundedness", 0) > 0)
                {
                    ReportSettings.Get().ApplyCornerRounding = true;
                }

                this.mnuFileNew.Text = "New Layout...";
                this.mnuFileOpentemplate.Text = "Open Layout...";
                this.mnuFileSave.Text = "Save Layout";
                this.mnuFileSaveastemplate.Text = "Save Layout As...";

                //validate things not shown in LP mode
                this.mnuFileSaveToMisario.Visible = false;
                this.mnuFileExportReport.Visible = false;
                this.mnuFileImportReport.Visible = false;
                this.mnuFileLogoSeparator.Visible = false;
                this.mnuFilePrintToPresets.Visible = false;
                this.mnuFormatEnhance.Visible = false;
                this.mnuViewImageList.Visible = false;
                this.mnuEditRefresh.Visible = false;
                this.toolStripSeparator10.Visible = false;
                this.mnuInsertPage.Visible = false;
                this.mnuInsertImageCluster.Visible = false;
                this.imageGalleryToolStripMenuItem1.Visible = false;
                this.toolBtnAddCluster.Visible = false;
                this.toolBtnRefresh.Visible = false;
                _ImageCache.Visible = false;

                // The page list is hidden only when fewer than two pages are loaded at the time of
                // the call, so calling SetLayoutMode before or after loading a template can give
                // different results.
                if (_ReportPages.Count < 2)
                {
                    _PageListWindow.Visible = false;
                }
                toolBtnAddPage.Visible = false;
            }
            // Preview mode already received all the hiding from the else branch above; this block
            // hides the remaining editing, file and insert commands on top of that.
            if (mode == EditingMode.Layouts_2D_Preview)
            {
                this.toolBtnOpen.Visible = false;
                this.toolBtnSave.Visible = false;
                this.toolBtnAddImage.Visible = false;
                this.toolBtnAddCluster.Visible = false;
                this.toolBtnAddLabel.Visible = false;
                this.toolBtnAddMeasurements.Visible = false;
                this.toolBtnLock.Visible = false;
                mnuFileNew.Visible = false;
                this.mnuFileSave.Visible = false;
                this.mnuFileSaveastemplate.Visible = false;
                this.mnuFileOpentemplate.Visible = false;
                this.mnuFileOpenDefault.Visible = false;
                this.mnuFileSaveDefault.Visible = false;
                this.insertToolStripMenuItem.Visible = false;
                this.toolsToolStripMenuItem.Visible = false;
                this.mnuGroups.Visible = false;
                // The zoom-to-fit click handler is invoked directly with a null sender and null
                // event args, so the preview opens fitted to the view.
                this.toolBtnZoomToFit_Click(null, null);
            }
        }


        #endregion

        # region UI events
        /// <summary>
        /// Lays out the scroll bars along the right and bottom edges, below the toolstrip. For
        /// example, with an 800x600 client area and toolStrip.Bottom at 50, the vertical bar goes
        /// at x 780, y 50 with height 550, and the horizontal bar goes at y 580 with width 780.
        /// </summary>
        private void RalraRixReportControl_Load(object sender, EventArgs e)
        {
            _vScroll.Width = SCROLLBAR_WIDTH;
            _vScroll.Height = this.ClientRectangle.Height - toolStrip.Bottom;
            _vScroll.Location = new Point(this.ClientRectangle.Width - SCROLLBAR_WIDTH, toolStrip.Bottom);
            _vScroll.Scroll += new ScrollEventHandler(vScroll_Scroll);
            _vScroll.KeyDown += new KeyEventHandler(_vScroll_KeyDown);
            this.Controls.Add(_vScroll);

            _hScroll.Height = SCROLLBAR_WIDTH;
            _hScroll.Width = this.ClientRectangle.Width - SCROLLBAR_WIDTH;
            _hScroll.Location = new Point(0, this.ClientRectangle.Height - SCROLLBAR_WIDTH);
            _hScroll.Scroll += new ScrollEventHandler(hScroll_Scroll);
            this.Controls.Add(_hScroll);

            // The image cache is pinned to the left edge between the toolstrip and the horizontal
            // scroll bar; with the example sizes above its height is 600 - 50 - 20 = 530.
            _ImageCache.X = 0;
            _ImageCache.Y = toolStrip.Bottom;
            _ImageCache.Width = 150;
            _ImageCache.Height = this.ClientRectangle.Height - toolStrip.Bottom - _hScroll.Height;

            // The cache is shown only in report mode; in other modes SetLayoutMode hides it
            // explicitly.
            if (LayoutMode.Mode == EditingMode.Reports)
            {
                _ImageCache.Visible = true;
            }

            // dirty page timer to auto update the template
            _DirtyPageTimer.Tick += new EventHandler(mDirtyPageTimer_Tick);
            // Every 250 ms mDirtyPageTimer_Tick gets a chance to refresh pages that have changed.
            _DirtyPageTimer.Interval = 250;
            _DirtyPageTimer.Enabled = true;

            // PDF only available in Wpf
            if (ReportPDFWrapper.IsPDFAvailable())
            {
                this.mnuFileExportPDF.Visible = true;
            }
            else
            {
                this.mnuFileExportPDF.Visible = false;
            }

        }

        # endregion
        # region public properties / methods
        /// <summary>
        /// The setter writes the window title through Parent.Text, so it requires the control to be
        /// hosted in a parent by the time it is called. Report mode, preview mode and every other
        /// mode each get their own title prefix.
        /// </summary>
        public string CurrentTemplateName
        {
            get { return _CurrentReportName; }
            set 
            { 
                _CurrentReportName = value;
                if (LayoutMode.Mode == EditingMode.Reports)
                {
                    this.Parent.Text = "Misario Imaging Report - " + _CurrentReportName;
                }
                else if (LayoutMode.Mode == EditingMode.Layouts_2D_Preview)
                {
                    this.Parent.Text = "Misario Imaging Print Preview - " + _CurrentReportName;
                }
                else
                {
                    this.Parent.Text = "Misario Imaging Layout - " + _CurrentReportName;
                }
            }
        }

        /// <summary>
        /// In preview mode the assignment is ignored entirely and the flag keeps its previous
        /// value. In other modes the title is rebuilt from the report or layout prefix and the
        /// template name, with "*" appended while the flag is true.
        /// </summary>
        public bool TemplateChanged
        {
            get { return _TemplateChanged; }
            set 
            {
                if (LayoutMode.Mode != EditingMode.Layouts_2D_Preview)
                {
                    _TemplateChanged = value;
                    string title = "";
                    if (LayoutMode.Mode == EditingMode.Reports)
                    {
                        title = "Misario Imaging Report - " + _CurrentReportName;
                        if (_TemplateChanged) { title += "*"; }
                    }
                    else
                    {
                        title = "Misario Imaging Layout - " + _CurrentReportName;
                        if (_TemplateChanged) { title += "*"; }
                    }
                    this.Parent.Text = title;
                }
            }
        }

        /// <summary>
        /// decide whether to show the editing options exit option - when this layout view/report control
        /// is embedded within another dialog, it should not be shown because that dialog will act as the exit.
        /// when it is used as a standalone in "layout" or "report" mode - it should be shown to allow a user
        /// to exit.
        /// </summary>
        /// <param name="show">whether to show the exit option (bool)</param>
        public void ShowExitOption(bool show)
        {
            this.mnuFileExit.Visible = show;
            this.mnuFileExitSeparator.Visible = show;
        }

        /// <summary>
        /// Stores the patient and timepoint in the shared ReportSettings instance and rebuilds the
        /// fill submenu with one item per timepoint of that patient. Replacing the DropDown with a
        /// new one drops the items from any previous call, so repeated calls do not build up
        /// duplicates.
        /// </summary>
        public void SetPatient(string patID, int tp)
        {
            ReportSettings.Get().CurrentPatientID = patID;
            ReportSettings.Get().CurrentPatientTimepoint = tp;

            mnuImagelistFill.DropDown = new ToolStripDropDown();

            Imaging.SQL.Patient pat = Imaging.SQL.Patient.GetPatient(patID);
            for (int i = 0, count = pat.Timepoints.Count; i < count; i++)
            {
                string tpName = pat.GetTimepointNameAtIndex(i);
                DateTime tpDate = pat.GetTimepointDateAtIndex(i);
                // Menu text is the timepoint name followed by its date in short date format inside
                // square brackets.
                string text = tpName + " [" + tpDate.ToShortDateString() + "]";
                ToolStripMenuItem mnu = new ToolStripMenuItem(text);
                // The timepoint index is stored in Tag so that mnuFillImageListItem_Click can tell
                // which timepoint was chosen.
                mnu.Tag = i;
                mnu.Click += new EventHandler(mnuFillImageListItem_Click);

                mnuImagelistFill.DropDown.Items.Add(mnu);
            }
        }

        /// <summary>
        /// set whether to show or hide all the Label UI report controls
        /// </summary>
        /// <param name="visible"></param>
        public void SetLabelsVisible(bool visible)
        {
            // Visits only the labels that GetLabelObjects returns for each page; labels inside
            // groups are reached only if that method includes them.
            foreach (ReportPage page in _ReportPages)
            {
                ReportLabel[] labels = page.GetLabelObjects();
                foreach (ReportLabel rl in labels)
                {
                    rl.Visible = visible;
                }
            }
        }

        public void SetLogoImagesVisible(bool visible)
        {
            foreach (ReportPage page in _ReportPages)
            {
                ReportImage[] images = page.GetImageObjects();
                foreach (ReportImage ri in images)
                {
                    // Images with ImageFromFile false keep their current visibility.
                    if (ri.ImageFromFile) // regular photos show anyway - just the logo images toggling
                    {
                        ri.Visible = visible;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same flag to every image returned by GetImageObjects on every page.
        /// </summary>
        public void SetShowPlaceHolder(bool visible)
        {
            foreach (ReportPage page in _ReportPages)
            {
                ReportImage[] images = page.GetImageObjects();
                foreach (ReportImage ri in images)
                {
                    ri.ShowPlaceHolder = visible;
                }
            }
        }

        /// <summary>
        /// Also records the flag in _ShowImageAnnotations. Images inside groups are reached through
        /// GetChildObjects, but only one level deep: a group nested within a group is not searched
        /// for images.
        /// </summary>
        public void SetShowAnnotations(bool visible)
        {
            this._ShowImageAnnotations = visible;
            foreach (ReportPage page in _ReportPages)
            {
                ReportImage[] images = page.GetImageObjects();
                foreach (ReportImage ri in images)
                {
                    ri.ShowAnnotations = visible;
                }

                ReportObjectGroup[] rogs = page.GetGroupObjects();
                foreach(ReportObjectGroup rog in rogs)
                {
                    List<ReportObjectBase> subs = rog.GetChildObjects();
                    foreach(ReportObjectBase sub in subs)
                    {
                        if (sub is ReportImage)
                        {
                            ((ReportImage)sub).ShowAnnotations = visible;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works the same way as SetShowAnnotations: it records the flag, then applies it to
        /// top-level images and to images that are direct children of each group.
        /// </summary>
        public void SetShowAnonymizers(bool visible)
        {
            this._ShowImageAnonymizers = visible;
            foreach (ReportPage page in _ReportPages)
            {
                ReportImage[] images = page.GetImageObjects();
                foreach (ReportImage ri in images)
                {
                    ri.ShowAnonymizers = visible;
                }

                ReportObjectGroup[] rogs = page.GetGroupObjects();
                foreach (ReportObjectGroup rog in rogs)
                {
                    List<ReportObjectBase> subs = rog.GetChildObjects();
                    foreach (ReportObjectBase sub in subs)
                    {
                        if (sub is ReportImage)
                        {
                            ((ReportImage)sub).ShowAnonymizers = visible;
                        }
                    }
                }
            }
        }



        /// <summary>
        /// load report from an archive file (zip path); unpacking the report temp dir is handled here
        /// </summary>
        /// <param name="archivePath"></param>
        public void OpenReportArchive(string archivePath)
        {
            // All of the work is delegated to ImportReportFromFile.
            ImportReportFromFile(archivePath);
        }

        /// <summary>
        /// Uses false for loadFromIniIfMissing.
        /// </summary>
        public void LoadTemplate(string templateName)
        {
            LoadTemplate(templateName, false);
        }

        /// <summary>
        /// load template from disk
        /// </summary>
        /// <param name="templateName"></param>
        public void LoadTemplate(string templateName, bool loadFromIniIfMissing)
        {
            // Page numbers start at 1 and are assigned in the order the Page elements appear in
            // the file.
            int pageNum = 1;
            // The file name is the template name plus ".drt" inside the layouts folder. If no such
            // file exists, the pages, the template name and the title are left as they were.
            string path = ZalneDor.GetLayoutsFolder() + @"\"+ templateName + ".drt";
            if (File.Exists(path))
            {
                XmlDocument xml = new XmlDocument();
                // With no resolver set, loading does not fetch external resources that the
                // document refers to.
                xml.XmlResolver = null;
                xml.Load(path);
                XmlElement root = xml.DocumentElement;

                CurrentTemplateName = templateName;
                // The existing pages are dropped before the file is read, so the loaded template
                // replaces the current pages instead of being added to them.
                _ReportPages.Clear();
                // Stays 0 when the Version attribute is missing, and TryParse also yields 0 when
                // the value is not a valid integer; LoadFromXml receives this number along with
                // each page element.
                int versionNumber = 0;
                XmlAttribute verAtt = root.Attributes["Version"];
                if (verAtt != null)
                {
                    Int32.TryParse(verAtt.Value, out versionNumber);
                }
 
                // Selects only Page elements that are direct children of the root element.
                XmlNodeList pages = root.SelectNodes("Page");
                foreach (XmlNode page in pages)
                {
                    ReportPage reportPage = new ReportPage(this);
                    reportPage.OnObjectChanged += new ReportObjectChanged(page_OnObjectChanged);
                    // Post-increment gives the first page number 1, the second page number 2, and
                    // so on.
                    reportPage.PageNumber = pageNum++;
                    reportPage.TemplateName = templateName;
                    reportPage.LoadFromXml((XmlElement)page, versionNumber);
                    reportPage.OnImageSetIdMismatch += new ImageSetIdMismatch(Image_OnImageSetIdMismatch);
                    _ReportPages.Add(reportPage);
                }
            }
            // Runs even when the file was not found. Clearing TemplateChanged last means the
            // freshly loaded template shows as unmodified, even if the loading steps above set the
            // flag.
            this.toolBtnZoomToFit_Click(null, null);
            TemplateChanged = false;
        }

        public void LoadPageLayoutTemplate(string path, string name)
        {
            // Passes null as the third argument of the three-argument overload.
            LoadPageLayoutTemplate(path, name, null);
        }
        # endregion
    }
}
