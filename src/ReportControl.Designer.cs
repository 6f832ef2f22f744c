namespace Imaging.Reports
{
    public partial class ReportControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }


        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportControl));
            mnuStrip = new System.Windows.Forms.MenuStrip();
            fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileNew = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileOpentemplate = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileOpenDefault = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileOpenDefaultSingleImage = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileOpenDefaultHorizontalSidebySide = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileOpenDefaultVerticalSideBySide = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileOpenDefaultMeasurements = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileOpenDefaultSuperimposition = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileOpenDefaultTxSim = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            mnuFileSave = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileSaveastemplate = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileSaveDefault = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileSaveDefaultSingleImage = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileSaveDefaultHorizSideBySide = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileSaveDefaultVertSideBySide = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileSaveDefaultCephMeas = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileSaveDefaultSuperimpose = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileSaveDefaultTxSim = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileLogoSeparator = new System.Windows.Forms.ToolStripSeparator();
            mnuFileSaveToMisario = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileExportReport = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileImportReport = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileSavePageToFile = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileExportPDF = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            mnuFilePageSetup = new System.Windows.Forms.ToolStripMenuItem();
            mnuFilePrint = new System.Windows.Forms.ToolStripMenuItem();
            mnuFilePrintToPresets = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileExitSeparator = new System.Windows.Forms.ToolStripSeparator();
            mnuFileExit = new System.Windows.Forms.ToolStripMenuItem();
            editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mnuEditUndo = new System.Windows.Forms.ToolStripMenuItem();
            mnuEditRedo = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
            mnuEditCopyToClipBoard = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            mnuEditCut = new System.Windows.Forms.ToolStripMenuItem();
            mnuEditCopy = new System.Windows.Forms.ToolStripMenuItem();
            mnuEditPaste = new System.Windows.Forms.ToolStripMenuItem();
            mnuEditDelete = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            mnuEditSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            mnuFormatEnhance = new System.Windows.Forms.ToolStripMenuItem();
            mnuEditRefresh = new System.Windows.Forms.ToolStripMenuItem();
            viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mnuViewMargins = new System.Windows.Forms.ToolStripMenuItem();
            mnuViewPrintablearea = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            mnuViewImageTitles = new System.Windows.Forms.ToolStripMenuItem();
            mnuViewImgTitlesShowAll = new System.Windows.Forms.ToolStripMenuItem();
            mnuViewImgTitlesHideAll = new System.Windows.Forms.ToolStripMenuItem();
            mnuViewImageBorders = new System.Windows.Forms.ToolStripMenuItem();
            mnuImgTitlesShowAll = new System.Windows.Forms.ToolStripMenuItem();
            mnuImgTitlesHideAll = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            mnuViewImageList = new System.Windows.Forms.ToolStripMenuItem();
            mnuViewPageList = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
            mnuViewHideLabels = new System.Windows.Forms.ToolStripMenuItem();
            insertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mnuInsertPage = new System.Windows.Forms.ToolStripMenuItem();
            mnuInsertLabel = new System.Windows.Forms.ToolStripMenuItem();
            mnuInsertImage = new System.Windows.Forms.ToolStripMenuItem();
            mnuInsertImageCluster = new System.Windows.Forms.ToolStripMenuItem();
            mnuInsertMeasurements = new System.Windows.Forms.ToolStripMenuItem();
            mnuInsertLogoGroup = new System.Windows.Forms.ToolStripMenuItem();
            noGroupsDefinedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            mnuInsertExistingLayout = new System.Windows.Forms.ToolStripMenuItem();
            formatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatBGColor = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatCornerRounding = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            mnuFormatAlign = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatAlignLeft = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatAlignRight = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatAlignTop = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatAlignBottom = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatSize = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatSizeWidth = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatSizeHeight = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatSizeBoth = new System.Windows.Forms.ToolStripMenuItem();
            centerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatCenterHoriz = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatCenterVert = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            mnuFormatHorizSpacing = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatHorizSpacingEqual = new System.Windows.Forms.ToolStripMenuItem();
            mnunFormatHorizSpacingIncrease = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatHorizSpacingDecrease = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatHorizSpacingRemove = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatVertSpacing = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatVertSpacingEqual = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatVertSpacingIncrease = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatVertSpacingDecrease = new System.Windows.Forms.ToolStripMenuItem();
            mnuVertSpacingRemove = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            mnuFormatOrder = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatOrderToFron = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatOrderToBack = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            mnuFormatSnap = new System.Windows.Forms.ToolStripMenuItem();
            marginToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatSnapMarginLeft = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatSnapMarginRight = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatSnapMarginTop = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatSnapMarginBottom = new System.Windows.Forms.ToolStripMenuItem();
            printerHardMarginToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatSnapHardLeft = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatSnapHardRight = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatSnapHardTop = new System.Windows.Forms.ToolStripMenuItem();
            mnuFormatSnapHardBottom = new System.Windows.Forms.ToolStripMenuItem();
            toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mnuToolsLinkLabels = new System.Windows.Forms.ToolStripMenuItem();
            mnuToolsUnlinkLabels = new System.Windows.Forms.ToolStripMenuItem();
            mnuToolsLinkMeasurements = new System.Windows.Forms.ToolStripMenuItem();
            mnuToolsUnlinkMeasurements = new System.Windows.Forms.ToolStripMenuItem();
            mnuToolsImportINI = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            imageGalleryToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            mnuImageListShowHide = new System.Windows.Forms.ToolStripMenuItem();
            mnuImageListFillTemplate = new System.Windows.Forms.ToolStripMenuItem();
            mnuImagelistFill = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            mnuImageListClear = new System.Windows.Forms.ToolStripMenuItem();
            groupsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileNewLogo = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileOpenLogo = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            mnuFileSaveLogo = new System.Windows.Forms.ToolStripMenuItem();
            mnuFileSaveLogoAs = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            mnuFileExitLogoLayout = new System.Windows.Forms.ToolStripMenuItem();
            mnuGroups = new System.Windows.Forms.ToolStripMenuItem();
            mnuGroupsGroup = new System.Windows.Forms.ToolStripMenuItem();
            mnuGroupsUngroup = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            mnuGroupsSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            mnuGroupsManage = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            mnuGroupsInsert = new System.Windows.Forms.ToolStripMenuItem();
            noGroupsDefinedToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            toolStrip = new System.Windows.Forms.ToolStrip();
            toolBtnOpen = new System.Windows.Forms.ToolStripButton();
            toolBtnSave = new System.Windows.Forms.ToolStripButton();
            toolBtnPrint = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            toolBtnAddPage = new System.Windows.Forms.ToolStripButton();
            toolBtnAddLabel = new System.Windows.Forms.ToolStripButton();
            toolBtnAddImage = new System.Windows.Forms.ToolStripButton();
            toolBtnAddCluster = new System.Windows.Forms.ToolStripButton();
            toolBtnAddMeasurements = new System.Windows.Forms.ToolStripButton();
            toolBtnAddShape = new System.Windows.Forms.ToolStripDropDownButton();
            mnuAddAnnotationLabel = new System.Windows.Forms.ToolStripMenuItem();
            mnuAddShapeLine = new System.Windows.Forms.ToolStripMenuItem();
            mnuAddShapeArrow = new System.Windows.Forms.ToolStripMenuItem();
            mnuAddShapeEllipse = new System.Windows.Forms.ToolStripMenuItem();
            mnuAddShapeRectangle = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            toolBtnRefresh = new System.Windows.Forms.ToolStripButton();
            toolBtnLock = new System.Windows.Forms.ToolStripButton();
            toolBtnDelete = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            toolBtnAlignLeft = new System.Windows.Forms.ToolStripButton();
            toolBtnAlignRight = new System.Windows.Forms.ToolStripButton();
            toolBtnAlignTop = new System.Windows.Forms.ToolStripButton();
            toolBtnAlignBottom = new System.Windows.Forms.ToolStripButton();
            toolBtnMakeSameWidth = new System.Windows.Forms.ToolStripButton();
            toolBtnMakeSameHeight = new System.Windows.Forms.ToolStripButton();
            toolBtnMakeSameWidthHeight = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            toolStripZoomCombo = new System.Windows.Forms.ToolStripComboBox();
            toolBtnZoomIn = new System.Windows.Forms.ToolStripButton();
            toolBtnZoomOut = new System.Windows.Forms.ToolStripButton();
            toolBtnZoomToFit = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            toolLabelWarning = new System.Windows.Forms.ToolStripLabel();
            printDialog = new System.Windows.Forms.PrintDialog();
            mnuStrip.SuspendLayout();
            toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuStrip
            // 
            mnuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { fileToolStripMenuItem, editToolStripMenuItem, viewToolStripMenuItem, insertToolStripMenuItem, formatToolStripMenuItem, toolsToolStripMenuItem, imageGalleryToolStripMenuItem1, groupsToolStripMenuItem, mnuGroups });
            mnuStrip.Location = new System.Drawing.Point(0, 0);
            mnuStrip.Name = "mnuStrip";
            mnuStrip.Size = new System.Drawing.Size(1156, 24);
            mnuStrip.TabIndex = 0;
            mnuStrip.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuFileNew, mnuFileOpentemplate, mnuFileOpenDefault, toolStripSeparator9, mnuFileSave, mnuFileSaveastemplate, mnuFileSaveDefault, mnuFileLogoSeparator, mnuFileSaveToMisario, mnuFileExportReport, mnuFileImportReport, mnuFileSavePageToFile, mnuFileExportPDF, toolStripSeparator4, mnuFilePageSetup, mnuFilePrint, mnuFilePrintToPresets, mnuFileExitSeparator, mnuFileExit });
            fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            fileToolStripMenuItem.Text = "File";
            fileToolStripMenuItem.DropDownOpening += new System.EventHandler(fileToolStripMenuItem_DropDownOpening);
            // 
            // mnuFileNew
            // 
            mnuFileNew.Name = "mnuFileNew";
            mnuFileNew.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
            mnuFileNew.Size = new System.Drawing.Size(221, 22);
            mnuFileNew.Text = "&New Template";
            mnuFileNew.Click += new System.EventHandler(mnuFileNew_Click);
            // 
            // mnuFileOpentemplate
            // 
            mnuFileOpentemplate.Name = "mnuFileOpentemplate";
            mnuFileOpentemplate.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
            mnuFileOpentemplate.Size = new System.Drawing.Size(221, 22);
            mnuFileOpentemplate.Text = "&Open Template...";
            mnuFileOpentemplate.Click += new System.EventHandler(mnuFileOpentemplate_Click);
            // 
            // mnuFileOpenDefault
            // 
            mnuFileOpenDefault.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuFileOpenDefaultSingleImage, mnuFileOpenDefaultHorizontalSidebySide, mnuFileOpenDefaultVerticalSideBySide, mnuFileOpenDefaultMeasurements, mnuFileOpenDefaultSuperimposition, mnuFileOpenDefaultTxSim });
            mnuFileOpenDefault.Name = "mnuFileOpenDefault";
            mnuFileOpenDefault.Size = new System.Drawing.Size(221, 22);
            mnuFileOpenDefault.Text = "Open Default Layout";
            // 
            // mnuFileOpenDefaultSingleImage
            // 
            mnuFileOpenDefaultSingleImage.Name = "mnuFileOpenDefaultSingleImage";
            mnuFileOpenDefaultSingleImage.Size = new System.Drawing.Size(204, 22);
            mnuFileOpenDefaultSingleImage.Text = "Single Image";
            mnuFileOpenDefaultSingleImage.Click += new System.EventHandler(mnuFileOpenDefaultSingleImage_Click);
            // 
            // mnuFileOpenDefaultHorizontalSidebySide
            // 
            mnuFileOpenDefaultHorizontalSidebySide.Name = "mnuFileOpenDefaultHorizontalSidebySide";
            mnuFileOpenDefaultHorizontalSidebySide.Size = new System.Drawing.Size(204, 22);
            mnuFileOpenDefaultHorizontalSidebySide.Text = "Horizontal Side by Side";
            mnuFileOpenDefaultHorizontalSidebySide.Click += new System.EventHandler(mnuFileOpenDefaultHorizontalSidebySide_Click);
            // 
            // mnuFileOpenDefaultVerticalSideBySide
            // 
            mnuFileOpenDefaultVerticalSideBySide.Name = "mnuFileOpenDefaultVerticalSideBySide";
            mnuFileOpenDefaultVerticalSideBySide.Size = new System.Drawing.Size(204, 22);
            mnuFileOpenDefaultVerticalSideBySide.Text = "Vertical Side by Side";
            mnuFileOpenDefaultVerticalSideBySide.Click += new System.EventHandler(mnuFileOpenDefaultVerticalSideBySide_Click);
            // 
            // mnuFileOpenDefaultMeasurements
            // 
            mnuFileOpenDefaultMeasurements.Name = "mnuFileOpenDefaultMeasurements";
            mnuFileOpenDefaultMeasurements.Size = new System.Drawing.Size(204, 22);
            mnuFileOpenDefaultMeasurements.Text = "Ceph Measurements";
            mnuFileOpenDefaultMeasurements.Click += new System.EventHandler(mnuFileOpenDefaultMeasurements_Click);
            // 
            // mnuFileOpenDefaultSuperimposition
            // 
            mnuFileOpenDefaultSuperimposition.Name = "mnuFileOpenDefaultSuperimposition";
            mnuFileOpenDefaultSuperimposition.Size = new System.Drawing.Size(204, 22);
            mnuFileOpenDefaultSuperimposition.Text = "Tracing Superimposition";
            mnuFileOpenDefaultSuperimposition.Visible = false;
            mnuFileOpenDefaultSuperimposition.Click += new System.EventHandler(mnuFileOpenDefaultSuperimposition_Click);
            // 
            // mnuFileOpenDefaultTxSim
            // 
            mnuFileOpenDefaultTxSim.Name = "mnuFileOpenDefaultTxSim";
            mnuFileOpenDefaultTxSim.Size = new System.Drawing.Size(204, 22);
            mnuFileOpenDefaultTxSim.Text = "Treatment Simulation";
            mnuFileOpenDefaultTxSim.Visible = false;
            mnuFileOpenDefaultTxSim.Click += new System.EventHandler(mnuFileOpenDefaultTxSim_Click);
            // 
            // toolStripSeparator9
            // 
            toolStripSeparator9.Name = "toolStripSeparator9";
            toolStripSeparator9.Size = new System.Drawing.Size(218, 6);
            // 
            // mnuFileSave
            // 
            mnuFileSave.Name = "mnuFileSave";
            mnuFileSave.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
            mnuFileSave.Size = new System.Drawing.Size(221, 22);
            mnuFileSave.Text = "&Save Template";
            mnuFileSave.Click += new System.EventHandler(mnuFileSave_Click);
            // 
            // mnuFileSaveastemplate
            // 
            mnuFileSaveastemplate.Name = "mnuFileSaveastemplate";
            mnuFileSaveastemplate.Size = new System.Drawing.Size(221, 22);
            mnuFileSaveastemplate.Text = "Save Template &As...";
            mnuFileSaveastemplate.Click += new System.EventHandler(mnuFileSaveastemplate_Click);
            // 
            // mnuFileSaveDefault
            // 
            mnuFileSaveDefault.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuFileSaveDefaultSingleImage, mnuFileSaveDefaultHorizSideBySide, mnuFileSaveDefaultVertSideBySide, mnuFileSaveDefaultCephMeas, mnuFileSaveDefaultSuperimpose, mnuFileSaveDefaultTxSim });
            mnuFileSaveDefault.Name = "mnuFileSaveDefault";
            mnuFileSaveDefault.Size = new System.Drawing.Size(221, 22);
            mnuFileSaveDefault.Text = "Save Default Layout";
            // 
            // mnuFileSaveDefaultSingleImage
            // 
            mnuFileSaveDefaultSingleImage.Name = "mnuFileSaveDefaultSingleImage";
            mnuFileSaveDefaultSingleImage.Size = new System.Drawing.Size(204, 22);
            mnuFileSaveDefaultSingleImage.Text = "Single Image";
            mnuFileSaveDefaultSingleImage.Click += new System.EventHandler(mnuFileSaveDefaultSingleImage_Click);
            // 
            // mnuFileSaveDefaultHorizSideBySide
            // 
            mnuFileSaveDefaultHorizSideBySide.Name = "mnuFileSaveDefaultHorizSideBySide";
            mnuFileSaveDefaultHorizSideBySide.Size = new System.Drawing.Size(204, 22);
            mnuFileSaveDefaultHorizSideBySide.Text = "Horizontal Side by Side";
            mnuFileSaveDefaultHorizSideBySide.Click += new System.EventHandler(mnuFileSaveDefaultHorizSideBySide_Click);
            // 
            // mnuFileSaveDefaultVertSideBySide
            // 
            mnuFileSaveDefaultVertSideBySide.Name = "mnuFileSaveDefaultVertSideBySide";
            mnuFileSaveDefaultVertSideBySide.Size = new System.Drawing.Size(204, 22);
            mnuFileSaveDefaultVertSideBySide.Text = "Vertical Side by Side";
            mnuFileSaveDefaultVertSideBySide.Click += new System.EventHandler(mnuFileSaveDefaultVertSideBySide_Click);
            // 
            // mnuFileSaveDefaultCephMeas
            // 
            mnuFileSaveDefaultCephMeas.Name = "mnuFileSaveDefaultCephMeas";
            mnuFileSaveDefaultCephMeas.Size = new System.Drawing.Size(204, 22);
            mnuFileSaveDefaultCephMeas.Text = "Ceph Measurements";
            mnuFileSaveDefaultCephMeas.Click += new System.EventHandler(mnuFileSaveDefaultCephMeas_Click);
            // 
            // mnuFileSaveDefaultSuperimpose
            // 
            mnuFileSaveDefaultSuperimpose.Name = "mnuFileSaveDefaultSuperimpose";
            mnuFileSaveDefaultSuperimpose.Size = new System.Drawing.Size(204, 22);
            mnuFileSaveDefaultSuperimpose.Text = "Tracing Superimposition";
            mnuFileSaveDefaultSuperimpose.Visible = false;
            mnuFileSaveDefaultSuperimpose.Click += new System.EventHandler(mnuFileSaveDefaultSuperimpose_Click);
            // 
            // mnuFileSaveDefaultTxSim
            // 
            mnuFileSaveDefaultTxSim.Name = "mnuFileSaveDefaultTxSim";
            mnuFileSaveDefaultTxSim.Size = new System.Drawing.Size(204, 22);
            mnuFileSaveDefaultTxSim.Text = "Treatment Simulation";
            mnuFileSaveDefaultTxSim.Visible = false;
            mnuFileSaveDefaultTxSim.Click += new System.EventHandler(mnuFileSaveDefaultTxSim_Click);
            // 
            // mnuFileLogoSeparator
            // 
            mnuFileLogoSeparator.Name = "mnuFileLogoSeparator";
            mnuFileLogoSeparator.Size = new System.Drawing.Size(218, 6);
            // 
            // mnuFileSaveToMisario
            // 
            mnuFileSaveToMisario.Name = "mnuFileSaveToMisario";
            mnuFileSaveToMisario.Size = new System.Drawing.Size(221, 22);
            mnuFileSaveToMisario.Text = "Save Report to Corvex 2D...";
            mnuFileSaveToMisario.Click += new System.EventHandler(mnuFileSaveToMisario_Click);
            // 
            // mnuFileExportReport
            // 
            mnuFileExportReport.Name = "mnuFileExportReport";
            mnuFileExportReport.Size = new System.Drawing.Size(221, 22);
            mnuFileExportReport.Text = "Export Report to File...";
            mnuFileExportReport.Visible = false;
            mnuFileExportReport.Click += new System.EventHandler(mnuFileExportReport_Click);
            // 
            // mnuFileImportReport
            // 
            mnuFileImportReport.Name = "mnuFileImportReport";
            mnuFileImportReport.Size = new System.Drawing.Size(221, 22);
            mnuFileImportReport.Text = "Import Report from File...";
            mnuFileImportReport.Visible = false;
            mnuFileImportReport.Click += new System.EventHandler(mnuFileImportReport_Click);
            // 
            // mnuFileSavePageToFile
            // 
            mnuFileSavePageToFile.Name = "mnuFileSavePageToFile";
            mnuFileSavePageToFile.Size = new System.Drawing.Size(221, 22);
            mnuFileSavePageToFile.Text = "Export Page to Image...";
            mnuFileSavePageToFile.Click += new System.EventHandler(mnuFileSavePageToFile_Click);
            // 
            // mnuFileExportPDF
            // 
            mnuFileExportPDF.Name = "mnuFileExportPDF";
            mnuFileExportPDF.Size = new System.Drawing.Size(221, 22);
            mnuFileExportPDF.Text = "Export to PDF...";
            mnuFileExportPDF.Visible = false;
            mnuFileExportPDF.Click += new System.EventHandler(mnuFileExportPDF_Click);
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new System.Drawing.Size(218, 6);
            // 
            // mnuFilePageSetup
            // 
            mnuFilePageSetup.Name = "mnuFilePageSetup";
            mnuFilePageSetup.Size = new System.Drawing.Size(221, 22);
            mnuFilePageSetup.Text = "Page Setup...";
            mnuFilePageSetup.Click += new System.EventHandler(mnuFilePageSetup_Click);
            // 
            // mnuFilePrint
            // 
            mnuFilePrint.Name = "mnuFilePrint";
            mnuFilePrint.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P;
            mnuFilePrint.Size = new System.Drawing.Size(221, 22);
            mnuFilePrint.Text = "&Print...";
            mnuFilePrint.Click += new System.EventHandler(mnuFilePrint_Click);
            // 
            // mnuFilePrintToPresets
            // 
            mnuFilePrintToPresets.Name = "mnuFilePrintToPresets";
            mnuFilePrintToPresets.Size = new System.Drawing.Size(221, 22);
            mnuFilePrintToPresets.Text = "Print to preset printer(s)";
            mnuFilePrintToPresets.Click += new System.EventHandler(mnuFilePrintToPresets_Click);
            // 
            // mnuFileExitSeparator
            // 
            mnuFileExitSeparator.Name = "mnuFileExitSeparator";
            mnuFileExitSeparator.Size = new System.Drawing.Size(218, 6);
            // 
            // mnuFileExit
            // 
            mnuFileExit.Name = "mnuFileExit";
            mnuFileExit.Size = new System.Drawing.Size(221, 22);
            mnuFileExit.Text = "Exit";
            mnuFileExit.Click += new System.EventHandler(mnuFileExit_Click);
            // 
            // editToolStripMenuItem
            // 
            editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuEditUndo, mnuEditRedo, toolStripSeparator25, mnuEditCopyToClipBoard, toolStripSeparator23, mnuEditCut, mnuEditCopy, mnuEditPaste, mnuEditDelete, toolStripSeparator1, mnuEditSelectAll, toolStripSeparator10, mnuFormatEnhance, mnuEditRefresh });
            editToolStripMenuItem.Name = "editToolStripMenuItem";
            editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            editToolStripMenuItem.Text = "Edit";
            editToolStripMenuItem.DropDownOpening += new System.EventHandler(editToolStripMenuItem_DropDownOpening);
            // 
            // mnuEditUndo
            // 
            mnuEditUndo.Name = "mnuEditUndo";
            mnuEditUndo.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z;
            mnuEditUndo.Size = new System.Drawing.Size(224, 22);
            mnuEditUndo.Text = "Undo";
            mnuEditUndo.Click += new System.EventHandler(mnuEditUndo_Click);
            // 
            // mnuEditRedo
            // 
            mnuEditRedo.Name = "mnuEditRedo";
            mnuEditRedo.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y;
            mnuEditRedo.Size = new System.Drawing.Size(224, 22);
            mnuEditRedo.Text = "Redo";
            mnuEditRedo.Click += new System.EventHandler(mnuEditRedo_Click);
            // 
            // toolStripSeparator25
            // 
            toolStripSeparator25.Name = "toolStripSeparator25";
            toolStripSeparator25.Size = new System.Drawing.Size(221, 6);
            // 
            // mnuEditCopyToClipBoard
            // 
            mnuEditCopyToClipBoard.Name = "mnuEditCopyToClipBoard";
            mnuEditCopyToClipBoard.Size = new System.Drawing.Size(224, 22);
            mnuEditCopyToClipBoard.Text = "Copy page to Clipboard";
            mnuEditCopyToClipBoard.Click += new System.EventHandler(mnuEditCopyToClipBoard_Click);
            // 
            // toolStripSeparator23
            // 
            toolStripSeparator23.Name = "toolStripSeparator23";
            toolStripSeparator23.Size = new System.Drawing.Size(221, 6);
            // 
            // mnuEditCut
            // 
            mnuEditCut.Name = "mnuEditCut";
            mnuEditCut.ShortcutKeyDisplayString = "Ctrl+X";
            mnuEditCut.Size = new System.Drawing.Size(224, 22);
            mnuEditCut.Text = "Cut";
            mnuEditCut.Click += new System.EventHandler(mnuEditCut_Click);
            // 
            // mnuEditCopy
            // 
            mnuEditCopy.Name = "mnuEditCopy";
            mnuEditCopy.ShortcutKeyDisplayString = "Ctrl+C";
            mnuEditCopy.Size = new System.Drawing.Size(224, 22);
            mnuEditCopy.Text = "Copy";
            mnuEditCopy.Click += new System.EventHandler(mnuEditCopy_Click);
            // 
            // mnuEditPaste
            // 
            mnuEditPaste.Name = "mnuEditPaste";
            mnuEditPaste.ShortcutKeyDisplayString = "Ctrl+V";
            mnuEditPaste.Size = new System.Drawing.Size(224, 22);
            mnuEditPaste.Text = "Paste";
            mnuEditPaste.Click += new System.EventHandler(mnuEditPaste_Click);
            // 
            // mnuEditDelete
            // 
            mnuEditDelete.Name = "mnuEditDelete";
            mnuEditDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            mnuEditDelete.Size = new System.Drawing.Size(224, 22);
            mnuEditDelete.Text = "Delete";
            mnuEditDelete.Click += new System.EventHandler(mnuEditDelete_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(221, 6);
            // 
            // mnuEditSelectAll
            // 
            mnuEditSelectAll.Name = "mnuEditSelectAll";
            mnuEditSelectAll.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A;
            mnuEditSelectAll.Size = new System.Drawing.Size(224, 22);
            mnuEditSelectAll.Text = "Select &All";
            mnuEditSelectAll.Click += new System.EventHandler(mnuEditSelectAll_Click);
            // 
            // toolStripSeparator10
            // 
            toolStripSeparator10.Name = "toolStripSeparator10";
            toolStripSeparator10.Size = new System.Drawing.Size(221, 6);
            // 
            // mnuFormatEnhance
            // 
            mnuFormatEnhance.Name = "mnuFormatEnhance";
            mnuFormatEnhance.Size = new System.Drawing.Size(224, 22);
            mnuFormatEnhance.Text = "Enhance Selected Image(s)...";
            mnuFormatEnhance.Click += new System.EventHandler(mnuFormatEnhance_Click);
            // 
            // mnuEditRefresh
            // 
            mnuEditRefresh.Name = "mnuEditRefresh";
            mnuEditRefresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
            mnuEditRefresh.Size = new System.Drawing.Size(224, 22);
            mnuEditRefresh.Text = "Load from Image Gallery";
            mnuEditRefresh.Click += new System.EventHandler(mnuEditRefresh_Click);
            // 
            // viewToolStripMenuItem
            // 
            viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuViewMargins, mnuViewPrintablearea, toolStripSeparator6, mnuViewImageTitles, mnuViewImageBorders, toolStripSeparator7, mnuViewImageList, mnuViewPageList, toolStripSeparator24, mnuViewHideLabels });
            viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            viewToolStripMenuItem.Text = "View";
            viewToolStripMenuItem.DropDownOpening += new System.EventHandler(viewToolStripMenuItem_DropDownOpening);
            // 
            // mnuViewMargins
            // 
            mnuViewMargins.Name = "mnuViewMargins";
            mnuViewMargins.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M;
            mnuViewMargins.Size = new System.Drawing.Size(183, 22);
            mnuViewMargins.Text = "&Margins";
            mnuViewMargins.Click += new System.EventHandler(mnuViewMargins_Click);
            // 
            // mnuViewPrintablearea
            // 
            mnuViewPrintablearea.Name = "mnuViewPrintablearea";
            mnuViewPrintablearea.Size = new System.Drawing.Size(183, 22);
            mnuViewPrintablearea.Text = "Printable Area";
            mnuViewPrintablearea.Click += new System.EventHandler(mnuViewPrintablearea_Click);
            // 
            // toolStripSeparator6
            // 
            toolStripSeparator6.Name = "toolStripSeparator6";
            toolStripSeparator6.Size = new System.Drawing.Size(180, 6);
            // 
            // mnuViewImageTitles
            // 
            mnuViewImageTitles.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuViewImgTitlesShowAll, mnuViewImgTitlesHideAll });
            mnuViewImageTitles.Name = "mnuViewImageTitles";
            mnuViewImageTitles.Size = new System.Drawing.Size(183, 22);
            mnuViewImageTitles.Text = "Image Titles";
            // 
            // mnuViewImgTitlesShowAll
            // 
            mnuViewImgTitlesShowAll.Name = "mnuViewImgTitlesShowAll";
            mnuViewImgTitlesShowAll.Size = new System.Drawing.Size(120, 22);
            mnuViewImgTitlesShowAll.Text = "Show All";
            mnuViewImgTitlesShowAll.Click += new System.EventHandler(mnuViewImgTitlesShowAll_Click);
            // 
            // mnuViewImgTitlesHideAll
            // 
            mnuViewImgTitlesHideAll.Name = "mnuViewImgTitlesHideAll";
            mnuViewImgTitlesHideAll.Size = new System.Drawing.Size(120, 22);
            mnuViewImgTitlesHideAll.Text = "Hide All";
            mnuViewImgTitlesHideAll.Click += new System.EventHandler(mnuViewImgTitlesHideAll_Click);
            // 
            // mnuViewImageBorders
            // 
            mnuViewImageBorders.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuImgTitlesShowAll, mnuImgTitlesHideAll });
            mnuViewImageBorders.Name = "mnuViewImageBorders";
            mnuViewImageBorders.Size = new System.Drawing.Size(183, 22);
            mnuViewImageBorders.Text = "Image Borders";
            // 
            // mnuImgTitlesShowAll
            // 
            mnuImgTitlesShowAll.Name = "mnuImgTitlesShowAll";
            mnuImgTitlesShowAll.Size = new System.Drawing.Size(120, 22);
            mnuImgTitlesShowAll.Text = "Show All";
            mnuImgTitlesShowAll.Click += new System.EventHandler(mnuImgTitlesShowAll_Click);
            // 
            // mnuImgTitlesHideAll
            // 
            mnuImgTitlesHideAll.Name = "mnuImgTitlesHideAll";
            mnuImgTitlesHideAll.Size = new System.Drawing.Size(120, 22);
            mnuImgTitlesHideAll.Text = "Hide All";
            mnuImgTitlesHideAll.Click += new System.EventHandler(mnuImgTitlesHideAll_Click);
            // 
            // toolStripSeparator7
            // 
            toolStripSeparator7.Name = "toolStripSeparator7";
            toolStripSeparator7.Size = new System.Drawing.Size(180, 6);
            // 
            // mnuViewImageList
            // 
            mnuViewImageList.Name = "mnuViewImageList";
            mnuViewImageList.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I;
            mnuViewImageList.Size = new System.Drawing.Size(183, 22);
            mnuViewImageList.Text = "&Image Gallery";
            mnuViewImageList.Click += new System.EventHandler(mnuViewImageList_Click);
            // 
            // mnuViewPageList
            // 
            mnuViewPageList.Name = "mnuViewPageList";
            mnuViewPageList.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G;
            mnuViewPageList.Size = new System.Drawing.Size(183, 22);
            mnuViewPageList.Text = "Page &Gallery";
            mnuViewPageList.Click += new System.EventHandler(mnuViewPageList_Click);
            // 
            // toolStripSeparator24
            // 
            toolStripSeparator24.Name = "toolStripSeparator24";
            toolStripSeparator24.Size = new System.Drawing.Size(180, 6);
            // 
            // mnuViewHideLabels
            // 
            mnuViewHideLabels.Name = "mnuViewHideLabels";
            mnuViewHideLabels.Size = new System.Drawing.Size(183, 22);
            mnuViewHideLabels.Text = "Hide Labels";
            mnuViewHideLabels.Click += new System.EventHandler(mnuViewHideLabels_Click);
            // 
            // insertToolStripMenuItem
            // 
            insertToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuInsertPage, mnuInsertLabel, mnuInsertImage, mnuInsertImageCluster, mnuInsertMeasurements, mnuInsertLogoGroup, toolStripSeparator11, mnuInsertExistingLayout });
            insertToolStripMenuItem.Name = "insertToolStripMenuItem";
            insertToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            insertToolStripMenuItem.Text = "Insert";
            insertToolStripMenuItem.DropDownOpening += new System.EventHandler(insertToolStripMenuItem_DropDownOpening);
            // 
            // mnuInsertPage
            // 
            mnuInsertPage.Name = "mnuInsertPage";
            mnuInsertPage.Size = new System.Drawing.Size(244, 22);
            mnuInsertPage.Text = "Page";
            mnuInsertPage.Click += new System.EventHandler(mnuInsertPage_Click);
            // 
            // mnuInsertLabel
            // 
            mnuInsertLabel.Name = "mnuInsertLabel";
            mnuInsertLabel.Size = new System.Drawing.Size(244, 22);
            mnuInsertLabel.Text = "Label";
            mnuInsertLabel.Click += new System.EventHandler(toolBtnAddLabel_Click);
            // 
            // mnuInsertImage
            // 
            mnuInsertImage.Name = "mnuInsertImage";
            mnuInsertImage.Size = new System.Drawing.Size(244, 22);
            mnuInsertImage.Text = "Image";
            mnuInsertImage.Click += new System.EventHandler(toolBtnAddImage_Click);
            // 
            // mnuInsertImageCluster
            // 
            mnuInsertImageCluster.Name = "mnuInsertImageCluster";
            mnuInsertImageCluster.Size = new System.Drawing.Size(244, 22);
            mnuInsertImageCluster.Text = "Cross sections";
            mnuInsertImageCluster.Click += new System.EventHandler(toolBtnAddCluster_Click);
            // 
            // mnuInsertMeasurements
            // 
            mnuInsertMeasurements.Name = "mnuInsertMeasurements";
            mnuInsertMeasurements.Size = new System.Drawing.Size(244, 22);
            mnuInsertMeasurements.Text = "Measurements Table";
            mnuInsertMeasurements.Click += new System.EventHandler(mnuInsertMeasurements_Click);
            // 
            // mnuInsertLogoGroup
            // 
            mnuInsertLogoGroup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { noGroupsDefinedToolStripMenuItem });
            mnuInsertLogoGroup.Name = "mnuInsertLogoGroup";
            mnuInsertLogoGroup.Size = new System.Drawing.Size(244, 22);
            mnuInsertLogoGroup.Text = "Group";
            mnuInsertLogoGroup.DropDownOpening += new System.EventHandler(mnuInsertLogoGroup_DropDownOpening);
            mnuInsertLogoGroup.Click += new System.EventHandler(mnuInsertLogoGroup_Click);
            // 
            // noGroupsDefinedToolStripMenuItem
            // 
            noGroupsDefinedToolStripMenuItem.Name = "noGroupsDefinedToolStripMenuItem";
            noGroupsDefinedToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            noGroupsDefinedToolStripMenuItem.Text = "No Groups Defined";
            // 
            // toolStripSeparator11
            // 
            toolStripSeparator11.Name = "toolStripSeparator11";
            toolStripSeparator11.Size = new System.Drawing.Size(241, 6);
            // 
            // mnuInsertExistingLayout
            // 
            mnuInsertExistingLayout.Name = "mnuInsertExistingLayout";
            mnuInsertExistingLayout.Size = new System.Drawing.Size(244, 22);
            mnuInsertExistingLayout.Text = "Page(s) from existing template...";
            mnuInsertExistingLayout.Click += new System.EventHandler(mnuInsertExistingLayout_Click);
            // 
            // formatToolStripMenuItem
            // 
            formatToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuFormatBGColor, mnuFormatCornerRounding, toolStripSeparator17, mnuFormatAlign, mnuFormatSize, centerToolStripMenuItem, toolStripSeparator14, mnuFormatHorizSpacing, mnuFormatVertSpacing, toolStripSeparator15, mnuFormatOrder, toolStripSeparator13, mnuFormatSnap });
            formatToolStripMenuItem.Name = "formatToolStripMenuItem";
            formatToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            formatToolStripMenuItem.Text = "Format";
            formatToolStripMenuItem.DropDownOpening += new System.EventHandler(formatToolStripMenuItem_DropDownOpening);
            // 
            // mnuFormatBGColor
            // 
            mnuFormatBGColor.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            mnuFormatBGColor.Name = "mnuFormatBGColor";
            mnuFormatBGColor.Size = new System.Drawing.Size(201, 22);
            mnuFormatBGColor.Text = "Background Color...";
            mnuFormatBGColor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            mnuFormatBGColor.Click += new System.EventHandler(mnuFormatBGColor_Click);
            // 
            // mnuFormatCornerRounding
            // 
            mnuFormatCornerRounding.Name = "mnuFormatCornerRounding";
            mnuFormatCornerRounding.Size = new System.Drawing.Size(201, 22);
            mnuFormatCornerRounding.Text = "Image Corner Rounding";
            mnuFormatCornerRounding.Click += new System.EventHandler(mnuFormatCornerRounding_Click);
            // 
            // toolStripSeparator17
            // 
            toolStripSeparator17.Name = "toolStripSeparator17";
            toolStripSeparator17.Size = new System.Drawing.Size(198, 6);
            // 
            // mnuFormatAlign
            // 
            mnuFormatAlign.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuFormatAlignLeft, mnuFormatAlignRight, mnuFormatAlignTop, mnuFormatAlignBottom });
            mnuFormatAlign.Name = "mnuFormatAlign";
            mnuFormatAlign.Size = new System.Drawing.Size(201, 22);
            mnuFormatAlign.Text = "Align";
            // 
            // mnuFormatAlignLeft
            // 
            mnuFormatAlignLeft.Name = "mnuFormatAlignLeft";
            mnuFormatAlignLeft.Size = new System.Drawing.Size(114, 22);
            mnuFormatAlignLeft.Text = "Left";
            mnuFormatAlignLeft.Click += new System.EventHandler(mnuFormatAlignLeft_Click);
            // 
            // mnuFormatAlignRight
            // 
            mnuFormatAlignRight.Name = "mnuFormatAlignRight";
            mnuFormatAlignRight.Size = new System.Drawing.Size(114, 22);
            mnuFormatAlignRight.Text = "Right";
            mnuFormatAlignRight.Click += new System.EventHandler(mnuFormatAlignRight_Click);
            // 
            // mnuFormatAlignTop
            // 
            mnuFormatAlignTop.Name = "mnuFormatAlignTop";
            mnuFormatAlignTop.Size = new System.Drawing.Size(114, 22);
            mnuFormatAlignTop.Text = "Top";
            mnuFormatAlignTop.Click += new System.EventHandler(mnuFormatAlignTop_Click);
            // 
            // mnuFormatAlignBottom
            // 
            mnuFormatAlignBottom.Name = "mnuFormatAlignBottom";
            mnuFormatAlignBottom.Size = new System.Drawing.Size(114, 22);
            mnuFormatAlignBottom.Text = "Bottom";
            mnuFormatAlignBottom.Click += new System.EventHandler(mnuFormatAlignBottom_Click);
            // 
            // mnuFormatSize
            // 
            mnuFormatSize.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuFormatSizeWidth, mnuFormatSizeHeight, mnuFormatSizeBoth });
            mnuFormatSize.Name = "mnuFormatSize";
            mnuFormatSize.Size = new System.Drawing.Size(201, 22);
            mnuFormatSize.Text = "Make Same Size";
            // 
            // mnuFormatSizeWidth
            // 
            mnuFormatSizeWidth.Name = "mnuFormatSizeWidth";
            mnuFormatSizeWidth.Size = new System.Drawing.Size(110, 22);
            mnuFormatSizeWidth.Text = "Width";
            mnuFormatSizeWidth.Click += new System.EventHandler(mnuFormatSizeWidth_Click);
            // 
            // mnuFormatSizeHeight
            // 
            mnuFormatSizeHeight.Name = "mnuFormatSizeHeight";
            mnuFormatSizeHeight.Size = new System.Drawing.Size(110, 22);
            mnuFormatSizeHeight.Text = "Height";
            mnuFormatSizeHeight.Click += new System.EventHandler(mnuFormatSizeHeight_Click);
            // 
            // mnuFormatSizeBoth
            // 
            mnuFormatSizeBoth.Name = "mnuFormatSizeBoth";
            mnuFormatSizeBoth.Size = new System.Drawing.Size(110, 22);
            mnuFormatSizeBoth.Text = "Both";
            mnuFormatSizeBoth.Click += new System.EventHandler(mnuFormatSizeBoth_Click);
            // 
            // centerToolStripMenuItem
            // 
            centerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuFormatCenterHoriz, mnuFormatCenterVert });
            centerToolStripMenuItem.Name = "centerToolStripMenuItem";
            centerToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            centerToolStripMenuItem.Text = "Center";
            // 
            // mnuFormatCenterHoriz
            // 
            mnuFormatCenterHoriz.Name = "mnuFormatCenterHoriz";
            mnuFormatCenterHoriz.Size = new System.Drawing.Size(138, 22);
            mnuFormatCenterHoriz.Text = "Horizontally";
            mnuFormatCenterHoriz.Click += new System.EventHandler(mnuFormatCenterHoriz_Click);
            // 
            // mnuFormatCenterVert
            // 
            mnuFormatCenterVert.Name = "mnuFormatCenterVert";
            mnuFormatCenterVert.Size = new System.Drawing.Size(138, 22);
            mnuFormatCenterVert.Text = "Vertically";
            mnuFormatCenterVert.Click += new System.EventHandler(mnuFormatCenterVert_Click);
            // 
            // toolStripSeparator14
            // 
            toolStripSeparator14.Name = "toolStripSeparator14";
            toolStripSeparator14.Size = new System.Drawing.Size(198, 6);
            // 
            // mnuFormatHorizSpacing
            // 
            mnuFormatHorizSpacing.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuFormatHorizSpacingEqual, mnunFormatHorizSpacingIncrease, mnuFormatHorizSpacingDecrease, mnuFormatHorizSpacingRemove });
            mnuFormatHorizSpacing.Name = "mnuFormatHorizSpacing";
            mnuFormatHorizSpacing.Size = new System.Drawing.Size(201, 22);
            mnuFormatHorizSpacing.Text = "Horizontal Spacing";
            // 
            // mnuFormatHorizSpacingEqual
            // 
            mnuFormatHorizSpacingEqual.Name = "mnuFormatHorizSpacingEqual";
            mnuFormatHorizSpacingEqual.Size = new System.Drawing.Size(135, 22);
            mnuFormatHorizSpacingEqual.Text = "Make Equal";
            mnuFormatHorizSpacingEqual.Click += new System.EventHandler(mnuFormatHorizSpacingEqual_Click);
            // 
            // mnunFormatHorizSpacingIncrease
            // 
            mnunFormatHorizSpacingIncrease.Name = "mnunFormatHorizSpacingIncrease";
            mnunFormatHorizSpacingIncrease.Size = new System.Drawing.Size(135, 22);
            mnunFormatHorizSpacingIncrease.Text = "Increase";
            mnunFormatHorizSpacingIncrease.Click += new System.EventHandler(mnunFormatHorizSpacingIncrease_Click);
            // 
            // mnuFormatHorizSpacingDecrease
            // 
            mnuFormatHorizSpacingDecrease.Name = "mnuFormatHorizSpacingDecrease";
            mnuFormatHorizSpacingDecrease.Size = new System.Drawing.Size(135, 22);
            mnuFormatHorizSpacingDecrease.Text = "Decrease";
            mnuFormatHorizSpacingDecrease.Click += new System.EventHandler(mnuFormatHorizSpacingDecrease_Click);
            // 
            // mnuFormatHorizSpacingRemove
            // 
            mnuFormatHorizSpacingRemove.Name = "mnuFormatHorizSpacingRemove";
            mnuFormatHorizSpacingRemove.Size = new System.Drawing.Size(135, 22);
            mnuFormatHorizSpacingRemove.Text = "Remove";
            mnuFormatHorizSpacingRemove.Click += new System.EventHandler(mnuFormatHorizSpacingRemove_Click);
            // 
            // mnuFormatVertSpacing
            // 
            mnuFormatVertSpacing.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuFormatVertSpacingEqual, mnuFormatVertSpacingIncrease, mnuFormatVertSpacingDecrease, mnuVertSpacingRemove });
            mnuFormatVertSpacing.Name = "mnuFormatVertSpacing";
            mnuFormatVertSpacing.Size = new System.Drawing.Size(201, 22);
            mnuFormatVertSpacing.Text = "Vertical Spacing";
            // 
            // mnuFormatVertSpacingEqual
            // 
            mnuFormatVertSpacingEqual.Name = "mnuFormatVertSpacingEqual";
            mnuFormatVertSpacingEqual.Size = new System.Drawing.Size(135, 22);
            mnuFormatVertSpacingEqual.Text = "Make Equal";
            mnuFormatVertSpacingEqual.Click += new System.EventHandler(mnuFormatVertSpacingEqual_Click);
            // 
            // mnuFormatVertSpacingIncrease
            // 
            mnuFormatVertSpacingIncrease.Name = "mnuFormatVertSpacingIncrease";
            mnuFormatVertSpacingIncrease.Size = new System.Drawing.Size(135, 22);
            mnuFormatVertSpacingIncrease.Text = "Increase";
            mnuFormatVertSpacingIncrease.Click += new System.EventHandler(mnuFormatVertSpacingIncrease_Click);
            // 
            // mnuFormatVertSpacingDecrease
            // 
            mnuFormatVertSpacingDecrease.Name = "mnuFormatVertSpacingDecrease";
            mnuFormatVertSpacingDecrease.Size = new System.Drawing.Size(135, 22);
            mnuFormatVertSpacingDecrease.Text = "Decrease";
            mnuFormatVertSpacingDecrease.Click += new System.EventHandler(mnuFormatVertSpacingDecrease_Click);
            // 
            // mnuVertSpacingRemove
            // 
            mnuVertSpacingRemove.Name = "mnuVertSpacingRemove";
            mnuVertSpacingRemove.Size = new System.Drawing.Size(135, 22);
            mnuVertSpacingRemove.Text = "Remove";
            mnuVertSpacingRemove.Click += new System.EventHandler(mnuVertSpacingRemove_Click);
            // 
            // toolStripSeparator15
            // 
            toolStripSeparator15.Name = "toolStripSeparator15";
            toolStripSeparator15.Size = new System.Drawing.Size(198, 6);
            // 
            // mnuFormatOrder
            // 
            mnuFormatOrder.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuFormatOrderToFron, mnuFormatOrderToBack });
            mnuFormatOrder.Name = "mnuFormatOrder";
            mnuFormatOrder.Size = new System.Drawing.Size(201, 22);
            mnuFormatOrder.Text = "Order";
            // 
            // mnuFormatOrderToFron
            // 
            mnuFormatOrderToFron.Name = "mnuFormatOrderToFron";
            mnuFormatOrderToFron.Size = new System.Drawing.Size(147, 22);
            mnuFormatOrderToFron.Text = "Bring to Front";
            mnuFormatOrderToFron.Click += new System.EventHandler(mnuFormatOrderToFron_Click);
            // 
            // mnuFormatOrderToBack
            // 
            mnuFormatOrderToBack.Name = "mnuFormatOrderToBack";
            mnuFormatOrderToBack.Size = new System.Drawing.Size(147, 22);
            mnuFormatOrderToBack.Text = "Send to Back";
            mnuFormatOrderToBack.Click += new System.EventHandler(mnuFormatOrderToBack_Click);
            // 
            // toolStripSeparator13
            // 
            toolStripSeparator13.Name = "toolStripSeparator13";
            toolStripSeparator13.Size = new System.Drawing.Size(198, 6);
            // 
            // mnuFormatSnap
            // 
            mnuFormatSnap.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { marginToolStripMenuItem, printerHardMarginToolStripMenuItem });
            mnuFormatSnap.Name = "mnuFormatSnap";
            mnuFormatSnap.Size = new System.Drawing.Size(201, 22);
            mnuFormatSnap.Text = "Snap To";
            // 
            // marginToolStripMenuItem
            // 
            marginToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuFormatSnapMarginLeft, mnuFormatSnapMarginRight, mnuFormatSnapMarginTop, mnuFormatSnapMarginBottom });
            marginToolStripMenuItem.Name = "marginToolStripMenuItem";
            marginToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            marginToolStripMenuItem.Text = "Margin";
            // 
            // mnuFormatSnapMarginLeft
            // 
            mnuFormatSnapMarginLeft.Name = "mnuFormatSnapMarginLeft";
            mnuFormatSnapMarginLeft.Size = new System.Drawing.Size(114, 22);
            mnuFormatSnapMarginLeft.Text = "Left";
            mnuFormatSnapMarginLeft.Click += new System.EventHandler(mnuFormatSnapMarginLeft_Click);
            // 
            // mnuFormatSnapMarginRight
            // 
            mnuFormatSnapMarginRight.Name = "mnuFormatSnapMarginRight";
            mnuFormatSnapMarginRight.Size = new System.Drawing.Size(114, 22);
            mnuFormatSnapMarginRight.Text = "Right";
            mnuFormatSnapMarginRight.Click += new System.EventHandler(mnuFormatSnapMarginRight_Click);
            // 
            // mnuFormatSnapMarginTop
            // 
            mnuFormatSnapMarginTop.Name = "mnuFormatSnapMarginTop";
            mnuFormatSnapMarginTop.Size = new System.Drawing.Size(114, 22);
            mnuFormatSnapMarginTop.Text = "Top";
            mnuFormatSnapMarginTop.Click += new System.EventHandler(mnuFormatSnapMarginTop_Click);
            // 
            // mnuFormatSnapMarginBottom
            // 
            mnuFormatSnapMarginBottom.Name = "mnuFormatSnapMarginBottom";
            mnuFormatSnapMarginBottom.Size = new System.Drawing.Size(114, 22);
            mnuFormatSnapMarginBottom.Text = "Bottom";
            mnuFormatSnapMarginBottom.Click += new System.EventHandler(mnuFormatSnapMarginBottom_Click);
            // 
            // printerHardMarginToolStripMenuItem
            // 
            printerHardMarginToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuFormatSnapHardLeft, mnuFormatSnapHardRight, mnuFormatSnapHardTop, mnuFormatSnapHardBottom });
            printerHardMarginToolStripMenuItem.Name = "printerHardMarginToolStripMenuItem";
            printerHardMarginToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            printerHardMarginToolStripMenuItem.Text = "Printer Hard Margin";
            // 
            // mnuFormatSnapHardLeft
            // 
            mnuFormatSnapHardLeft.Name = "mnuFormatSnapHardLeft";
            mnuFormatSnapHardLeft.Size = new System.Drawing.Size(114, 22);
            mnuFormatSnapHardLeft.Text = "Left";
            mnuFormatSnapHardLeft.Click += new System.EventHandler(mnuFormatSnapHardLeft_Click);
            // 
            // mnuFormatSnapHardRight
            // 
            mnuFormatSnapHardRight.Name = "mnuFormatSnapHardRight";
            mnuFormatSnapHardRight.Size = new System.Drawing.Size(114, 22);
            mnuFormatSnapHardRight.Text = "Right";
            mnuFormatSnapHardRight.Click += new System.EventHandler(mnuFormatSnapHardRight_Click);
            // 
            // mnuFormatSnapHardTop
            // 
            mnuFormatSnapHardTop.Name = "mnuFormatSnapHardTop";
            mnuFormatSnapHardTop.Size = new System.Drawing.Size(114, 22);
            mnuFormatSnapHardTop.Text = "Top";
            mnuFormatSnapHardTop.Click += new System.EventHandler(mnuFormatSnapHardTop_Click);
            // 
            // mnuFormatSnapHardBottom
            // 
            mnuFormatSnapHardBottom.Name = "mnuFormatSnapHardBottom";
            mnuFormatSnapHardBottom.Size = new System.Drawing.Size(114, 22);
            mnuFormatSnapHardBottom.Text = "Bottom";
            mnuFormatSnapHardBottom.Click += new System.EventHandler(mnuFormatSnapHardBottom_Click);
            // 
            // toolsToolStripMenuItem
            // 
            toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuToolsLinkLabels, mnuToolsUnlinkLabels, mnuToolsLinkMeasurements, mnuToolsUnlinkMeasurements, mnuToolsImportINI, toolStripSeparator8, optionsToolStripMenuItem });
            toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            toolsToolStripMenuItem.Text = "Tools";
            toolsToolStripMenuItem.DropDownOpening += new System.EventHandler(toolsToolStripMenuItem_DropDownOpening);
            toolsToolStripMenuItem.DropDownOpened += new System.EventHandler(toolsToolStripMenuItem_DropDownOpened);
            // 
            // mnuToolsLinkLabels
            // 
            mnuToolsLinkLabels.Name = "mnuToolsLinkLabels";
            mnuToolsLinkLabels.Size = new System.Drawing.Size(254, 22);
            mnuToolsLinkLabels.Text = "Link Label(s) to Image";
            mnuToolsLinkLabels.Click += new System.EventHandler(mnuToolsLinkLabels_Click);
            // 
            // mnuToolsUnlinkLabels
            // 
            mnuToolsUnlinkLabels.Name = "mnuToolsUnlinkLabels";
            mnuToolsUnlinkLabels.Size = new System.Drawing.Size(254, 22);
            mnuToolsUnlinkLabels.Text = "Unlink Label(s) from Image";
            mnuToolsUnlinkLabels.Click += new System.EventHandler(mnuToolsUnlinkLabels_Click);
            // 
            // mnuToolsLinkMeasurements
            // 
            mnuToolsLinkMeasurements.Name = "mnuToolsLinkMeasurements";
            mnuToolsLinkMeasurements.Size = new System.Drawing.Size(254, 22);
            mnuToolsLinkMeasurements.Text = "Link Measurements to Image";
            mnuToolsLinkMeasurements.Click += new System.EventHandler(mnuToolsLinkMeasurements_Click);
            // 
            // mnuToolsUnlinkMeasurements
            // 
            mnuToolsUnlinkMeasurements.Name = "mnuToolsUnlinkMeasurements";
            mnuToolsUnlinkMeasurements.Size = new System.Drawing.Size(254, 22);
            mnuToolsUnlinkMeasurements.Text = "Unlink Measurements from Image";
            mnuToolsUnlinkMeasurements.Click += new System.EventHandler(mnuToolsUnlinkMeasurements_Click);
            // 
            // mnuToolsImportINI
            // 
            mnuToolsImportINI.Name = "mnuToolsImportINI";
            mnuToolsImportINI.Size = new System.Drawing.Size(254, 22);
            mnuToolsImportINI.Text = "Import Corvex INI layouts..";
            mnuToolsImportINI.Visible = false;
            mnuToolsImportINI.Click += new System.EventHandler(mnuToolsImportINI_Click);
            // 
            // toolStripSeparator8
            // 
            toolStripSeparator8.Name = "toolStripSeparator8";
            toolStripSeparator8.Size = new System.Drawing.Size(251, 6);
            // 
            // optionsToolStripMenuItem
            // 
            optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            optionsToolStripMenuItem.Size = new System.Drawing.Size(254, 22);
            optionsToolStripMenuItem.Text = "Options...";
            optionsToolStripMenuItem.Click += new System.EventHandler(optionsToolStripMenuItem_Click);
            // 
            // imageGalleryToolStripMenuItem1
            // 
            imageGalleryToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuImageListShowHide, mnuImageListFillTemplate, mnuImagelistFill, toolStripSeparator18, mnuImageListClear });
            imageGalleryToolStripMenuItem1.Name = "imageGalleryToolStripMenuItem1";
            imageGalleryToolStripMenuItem1.Size = new System.Drawing.Size(91, 20);
            imageGalleryToolStripMenuItem1.Text = "Image Gallery";
            imageGalleryToolStripMenuItem1.DropDownOpening += new System.EventHandler(toolsToolStripMenuItem_DropDownOpening);
            // 
            // mnuImageListShowHide
            // 
            mnuImageListShowHide.Name = "mnuImageListShowHide";
            mnuImageListShowHide.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I;
            mnuImageListShowHide.Size = new System.Drawing.Size(221, 22);
            mnuImageListShowHide.Text = "Show";
            mnuImageListShowHide.Click += new System.EventHandler(mnuViewImageList_Click);
            // 
            // mnuImageListFillTemplate
            // 
            mnuImageListFillTemplate.Name = "mnuImageListFillTemplate";
            mnuImageListFillTemplate.Size = new System.Drawing.Size(221, 22);
            mnuImageListFillTemplate.Text = "Fill Template from Gallery";
            mnuImageListFillTemplate.Click += new System.EventHandler(mnuImageListFillTemplate_Click);
            // 
            // mnuImagelistFill
            // 
            mnuImagelistFill.Name = "mnuImagelistFill";
            mnuImagelistFill.Size = new System.Drawing.Size(221, 22);
            mnuImagelistFill.Text = "Fill from Corvex Timepoint";
            mnuImagelistFill.Click += new System.EventHandler(mnuFillImageListItem_Click);
            // 
            // toolStripSeparator18
            // 
            toolStripSeparator18.Name = "toolStripSeparator18";
            toolStripSeparator18.Size = new System.Drawing.Size(218, 6);
            // 
            // mnuImageListClear
            // 
            mnuImageListClear.Name = "mnuImageListClear";
            mnuImageListClear.Size = new System.Drawing.Size(221, 22);
            mnuImageListClear.Text = "Clear";
            mnuImageListClear.Click += new System.EventHandler(mnuImageListClear_Click);
            // 
            // groupsToolStripMenuItem
            // 
            groupsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuFileNewLogo, mnuFileOpenLogo, toolStripSeparator19, mnuFileSaveLogo, mnuFileSaveLogoAs, toolStripSeparator12, mnuFileExitLogoLayout });
            groupsToolStripMenuItem.Name = "groupsToolStripMenuItem";
            groupsToolStripMenuItem.Size = new System.Drawing.Size(95, 20);
            groupsToolStripMenuItem.Text = "Object Groups";
            groupsToolStripMenuItem.Visible = false;
            // 
            // mnuFileNewLogo
            // 
            mnuFileNewLogo.Name = "mnuFileNewLogo";
            mnuFileNewLogo.Size = new System.Drawing.Size(67, 22);
            // 
            // mnuFileOpenLogo
            // 
            mnuFileOpenLogo.Name = "mnuFileOpenLogo";
            mnuFileOpenLogo.Size = new System.Drawing.Size(67, 22);
            // 
            // toolStripSeparator19
            // 
            toolStripSeparator19.Name = "toolStripSeparator19";
            toolStripSeparator19.Size = new System.Drawing.Size(64, 6);
            // 
            // mnuFileSaveLogo
            // 
            mnuFileSaveLogo.Name = "mnuFileSaveLogo";
            mnuFileSaveLogo.Size = new System.Drawing.Size(67, 22);
            // 
            // mnuFileSaveLogoAs
            // 
            mnuFileSaveLogoAs.Name = "mnuFileSaveLogoAs";
            mnuFileSaveLogoAs.Size = new System.Drawing.Size(67, 22);
            // 
            // toolStripSeparator12
            // 
            toolStripSeparator12.Name = "toolStripSeparator12";
            toolStripSeparator12.Size = new System.Drawing.Size(64, 6);
            // 
            // mnuFileExitLogoLayout
            // 
            mnuFileExitLogoLayout.Name = "mnuFileExitLogoLayout";
            mnuFileExitLogoLayout.Size = new System.Drawing.Size(67, 22);
            // 
            // mnuGroups
            // 
            mnuGroups.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuGroupsGroup, mnuGroupsUngroup, toolStripSeparator21, mnuGroupsSaveAs, mnuGroupsManage, toolStripSeparator22, mnuGroupsInsert });
            mnuGroups.Name = "mnuGroups";
            mnuGroups.Size = new System.Drawing.Size(57, 20);
            mnuGroups.Text = "Groups";
            mnuGroups.DropDownOpening += new System.EventHandler(mnuGroups_DropDownOpening);
            // 
            // mnuGroupsGroup
            // 
            mnuGroupsGroup.Name = "mnuGroupsGroup";
            mnuGroupsGroup.Size = new System.Drawing.Size(204, 22);
            mnuGroupsGroup.Text = "Group Objects";
            mnuGroupsGroup.Click += new System.EventHandler(mnuGroupsGroup_Click);
            // 
            // mnuGroupsUngroup
            // 
            mnuGroupsUngroup.Name = "mnuGroupsUngroup";
            mnuGroupsUngroup.Size = new System.Drawing.Size(204, 22);
            mnuGroupsUngroup.Text = "Ungroup Objects";
            mnuGroupsUngroup.Click += new System.EventHandler(mnuGroupsUngroup_Click);
            // 
            // toolStripSeparator21
            // 
            toolStripSeparator21.Name = "toolStripSeparator21";
            toolStripSeparator21.Size = new System.Drawing.Size(201, 6);
            // 
            // mnuGroupsSaveAs
            // 
            mnuGroupsSaveAs.Name = "mnuGroupsSaveAs";
            mnuGroupsSaveAs.Size = new System.Drawing.Size(204, 22);
            mnuGroupsSaveAs.Text = "Save Group As...";
            mnuGroupsSaveAs.Click += new System.EventHandler(mnuGroupsSaveAs_Click);
            // 
            // mnuGroupsManage
            // 
            mnuGroupsManage.Name = "mnuGroupsManage";
            mnuGroupsManage.Size = new System.Drawing.Size(204, 22);
            mnuGroupsManage.Text = "Manage Stored Groups...";
            mnuGroupsManage.Visible = false;
            // 
            // toolStripSeparator22
            // 
            toolStripSeparator22.Name = "toolStripSeparator22";
            toolStripSeparator22.Size = new System.Drawing.Size(201, 6);
            // 
            // mnuGroupsInsert
            // 
            mnuGroupsInsert.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { noGroupsDefinedToolStripMenuItem1 });
            mnuGroupsInsert.Name = "mnuGroupsInsert";
            mnuGroupsInsert.Size = new System.Drawing.Size(204, 22);
            mnuGroupsInsert.Text = "Insert Group";
            mnuGroupsInsert.DropDownOpening += new System.EventHandler(mnuGroupsInsert_DropDownOpening);
            // 
            // noGroupsDefinedToolStripMenuItem1
            // 
            noGroupsDefinedToolStripMenuItem1.Name = "noGroupsDefinedToolStripMenuItem1";
            noGroupsDefinedToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
            noGroupsDefinedToolStripMenuItem1.Text = "No Groups Defined";
            // 
            // toolStrip
            // 
            toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolBtnOpen, toolBtnSave, toolBtnPrint, toolStripSeparator20, toolBtnAddPage, toolBtnAddLabel, toolBtnAddImage, toolBtnAddCluster, toolBtnAddMeasurements, toolBtnAddShape, toolStripSeparator3, toolBtnRefresh, toolBtnLock, toolBtnDelete, toolStripSeparator2, toolBtnAlignLeft, toolBtnAlignRight, toolBtnAlignTop, toolBtnAlignBottom, toolBtnMakeSameWidth, toolBtnMakeSameHeight, toolBtnMakeSameWidthHeight, toolStripSeparator5, toolStripZoomCombo, toolBtnZoomIn, toolBtnZoomOut, toolBtnZoomToFit, toolStripSeparator16, toolLabelWarning });
            toolStrip.Location = new System.Drawing.Point(0, 24);
            toolStrip.Name = "toolStrip";
            toolStrip.Size = new System.Drawing.Size(1156, 41);
            toolStrip.TabIndex = 1;
            toolStrip.Text = "toolStrip1";
            // 
            // toolBtnOpen
            // 
            toolBtnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnOpen.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnOpen.Image")));
            toolBtnOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnOpen.Name = "toolBtnOpen";
            toolBtnOpen.Size = new System.Drawing.Size(36, 38);
            toolBtnOpen.ToolTipText = "Open template";
            toolBtnOpen.Click += new System.EventHandler(toolBtnOpen_Click);
            // 
            // toolBtnSave
            // 
            toolBtnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnSave.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnSave.Image")));
            toolBtnSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnSave.Name = "toolBtnSave";
            toolBtnSave.Size = new System.Drawing.Size(36, 38);
            toolBtnSave.ToolTipText = "Save template";
            toolBtnSave.Click += new System.EventHandler(toolBtnSave_Click);
            // 
            // toolBtnPrint
            // 
            toolBtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnPrint.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnPrint.Image")));
            toolBtnPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnPrint.Name = "toolBtnPrint";
            toolBtnPrint.Size = new System.Drawing.Size(36, 38);
            toolBtnPrint.ToolTipText = "Print...";
            toolBtnPrint.Click += new System.EventHandler(toolBtnPrint_Click);
            // 
            // toolStripSeparator20
            // 
            toolStripSeparator20.Name = "toolStripSeparator20";
            toolStripSeparator20.Size = new System.Drawing.Size(6, 41);
            // 
            // toolBtnAddPage
            // 
            toolBtnAddPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnAddPage.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnAddPage.Image")));
            toolBtnAddPage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnAddPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnAddPage.Name = "toolBtnAddPage";
            toolBtnAddPage.Size = new System.Drawing.Size(36, 38);
            toolBtnAddPage.ToolTipText = "Add page";
            toolBtnAddPage.Click += new System.EventHandler(toolBtnAddPage_Click);
            // 
            // toolBtnAddLabel
            // 
            toolBtnAddLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnAddLabel.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnAddLabel.Image")));
            toolBtnAddLabel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnAddLabel.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnAddLabel.Name = "toolBtnAddLabel";
            toolBtnAddLabel.Size = new System.Drawing.Size(36, 38);
            toolBtnAddLabel.ToolTipText = "Add text label";
            toolBtnAddLabel.Click += new System.EventHandler(toolBtnAddLabel_Click);
            // 
            // toolBtnAddImage
            // 
            toolBtnAddImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnAddImage.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnAddImage.Image")));
            toolBtnAddImage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnAddImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnAddImage.Name = "toolBtnAddImage";
            toolBtnAddImage.Size = new System.Drawing.Size(36, 38);
            toolBtnAddImage.ToolTipText = "Add image";
            toolBtnAddImage.Click += new System.EventHandler(toolBtnAddImage_Click);
            // 
            // toolBtnAddCluster
            // 
            toolBtnAddCluster.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnAddCluster.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnAddCluster.Image")));
            toolBtnAddCluster.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnAddCluster.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnAddCluster.Name = "toolBtnAddCluster";
            toolBtnAddCluster.Size = new System.Drawing.Size(36, 38);
            toolBtnAddCluster.ToolTipText = "Add cross sections";
            toolBtnAddCluster.Click += new System.EventHandler(toolBtnAddCluster_Click);
            // 
            // toolBtnAddMeasurements
            // 
            toolBtnAddMeasurements.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnAddMeasurements.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnAddMeasurements.Image")));
            toolBtnAddMeasurements.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnAddMeasurements.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnAddMeasurements.Name = "toolBtnAddMeasurements";
            toolBtnAddMeasurements.Size = new System.Drawing.Size(36, 38);
            toolBtnAddMeasurements.ToolTipText = "Add ceph measurements";
            toolBtnAddMeasurements.Click += new System.EventHandler(toolBtnAddMeasurements_Click);
            // 
            // toolBtnAddShape
            // 
            toolBtnAddShape.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnAddShape.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuAddAnnotationLabel, mnuAddShapeLine, mnuAddShapeArrow, mnuAddShapeEllipse, mnuAddShapeRectangle });
            toolBtnAddShape.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnAddShape.Image")));
            toolBtnAddShape.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnAddShape.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnAddShape.Name = "toolBtnAddShape";
            toolBtnAddShape.Size = new System.Drawing.Size(45, 38);
            toolBtnAddShape.ToolTipText = "Add annotation";
            // 
            // mnuAddAnnotationLabel
            // 
            mnuAddAnnotationLabel.Name = "mnuAddAnnotationLabel";
            mnuAddAnnotationLabel.Size = new System.Drawing.Size(126, 22);
            mnuAddAnnotationLabel.Text = "Text";
            mnuAddAnnotationLabel.Click += new System.EventHandler(mnuAddAnnotationLabel_Click);
            // 
            // mnuAddShapeLine
            // 
            mnuAddShapeLine.Name = "mnuAddShapeLine";
            mnuAddShapeLine.Size = new System.Drawing.Size(126, 22);
            mnuAddShapeLine.Text = "Line";
            mnuAddShapeLine.Click += new System.EventHandler(mnuAddShapeLine_Click);
            // 
            // mnuAddShapeArrow
            // 
            mnuAddShapeArrow.Name = "mnuAddShapeArrow";
            mnuAddShapeArrow.Size = new System.Drawing.Size(126, 22);
            mnuAddShapeArrow.Text = "Arrow";
            mnuAddShapeArrow.Click += new System.EventHandler(mnuAddShapeArrow_Click);
            // 
            // mnuAddShapeEllipse
            // 
            mnuAddShapeEllipse.Name = "mnuAddShapeEllipse";
            mnuAddShapeEllipse.Size = new System.Drawing.Size(126, 22);
            mnuAddShapeEllipse.Text = "Ellipse";
            mnuAddShapeEllipse.Click += new System.EventHandler(mnuAddShapeEllipse_Click);
            // 
            // mnuAddShapeRectangle
            // 
            mnuAddShapeRectangle.Name = "mnuAddShapeRectangle";
            mnuAddShapeRectangle.Size = new System.Drawing.Size(126, 22);
            mnuAddShapeRectangle.Text = "Rectangle";
            mnuAddShapeRectangle.Click += new System.EventHandler(mnuAddShapeRectangle_Click);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new System.Drawing.Size(6, 41);
            // 
            // toolBtnRefresh
            // 
            toolBtnRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnRefresh.Image")));
            toolBtnRefresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnRefresh.Name = "toolBtnRefresh";
            toolBtnRefresh.Size = new System.Drawing.Size(36, 38);
            toolBtnRefresh.ToolTipText = "Load from image gallery";
            toolBtnRefresh.Click += new System.EventHandler(toolBtnRefresh_Click);
            // 
            // toolBtnLock
            // 
            toolBtnLock.CheckOnClick = true;
            toolBtnLock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnLock.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnLock.Image")));
            toolBtnLock.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnLock.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnLock.Name = "toolBtnLock";
            toolBtnLock.Size = new System.Drawing.Size(36, 38);
            toolBtnLock.ToolTipText = "Lock object(s)";
            toolBtnLock.Click += new System.EventHandler(toolBtnLock_Click);
            // 
            // toolBtnDelete
            // 
            toolBtnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnDelete.Image")));
            toolBtnDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnDelete.Name = "toolBtnDelete";
            toolBtnDelete.Size = new System.Drawing.Size(36, 38);
            toolBtnDelete.ToolTipText = "Delete selected object(s)";
            toolBtnDelete.Click += new System.EventHandler(mnuEditDelete_Click);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(6, 41);
            // 
            // toolBtnAlignLeft
            // 
            toolBtnAlignLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnAlignLeft.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnAlignLeft.Image")));
            toolBtnAlignLeft.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnAlignLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnAlignLeft.Name = "toolBtnAlignLeft";
            toolBtnAlignLeft.Size = new System.Drawing.Size(36, 38);
            toolBtnAlignLeft.ToolTipText = "Align left";
            toolBtnAlignLeft.Click += new System.EventHandler(mnuFormatAlignLeft_Click);
            // 
            // toolBtnAlignRight
            // 
            toolBtnAlignRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnAlignRight.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnAlignRight.Image")));
            toolBtnAlignRight.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnAlignRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnAlignRight.Name = "toolBtnAlignRight";
            toolBtnAlignRight.Size = new System.Drawing.Size(36, 38);
            toolBtnAlignRight.ToolTipText = "Align right";
            toolBtnAlignRight.Click += new System.EventHandler(mnuFormatAlignRight_Click);
            // 
            // toolBtnAlignTop
            // 
            toolBtnAlignTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnAlignTop.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnAlignTop.Image")));
            toolBtnAlignTop.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnAlignTop.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnAlignTop.Name = "toolBtnAlignTop";
            toolBtnAlignTop.Size = new System.Drawing.Size(36, 38);
            toolBtnAlignTop.ToolTipText = "Align top";
            toolBtnAlignTop.Click += new System.EventHandler(mnuFormatAlignTop_Click);
            // 
            // toolBtnAlignBottom
            // 
            toolBtnAlignBottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnAlignBottom.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnAlignBottom.Image")));
            toolBtnAlignBottom.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnAlignBottom.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnAlignBottom.Name = "toolBtnAlignBottom";
            toolBtnAlignBottom.Size = new System.Drawing.Size(36, 38);
            toolBtnAlignBottom.ToolTipText = "Align bottom";
            toolBtnAlignBottom.Click += new System.EventHandler(mnuFormatAlignBottom_Click);
            // 
            // toolBtnMakeSameWidth
            // 
            toolBtnMakeSameWidth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnMakeSameWidth.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnMakeSameWidth.Image")));
            toolBtnMakeSameWidth.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnMakeSameWidth.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnMakeSameWidth.Name = "toolBtnMakeSameWidth";
            toolBtnMakeSameWidth.Size = new System.Drawing.Size(36, 38);
            toolBtnMakeSameWidth.ToolTipText = "Make same width";
            toolBtnMakeSameWidth.Click += new System.EventHandler(mnuFormatSizeWidth_Click);
            // 
            // toolBtnMakeSameHeight
            // 
            toolBtnMakeSameHeight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnMakeSameHeight.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnMakeSameHeight.Image")));
            toolBtnMakeSameHeight.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnMakeSameHeight.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnMakeSameHeight.Name = "toolBtnMakeSameHeight";
            toolBtnMakeSameHeight.Size = new System.Drawing.Size(36, 38);
            toolBtnMakeSameHeight.ToolTipText = "Make same height";
            toolBtnMakeSameHeight.Click += new System.EventHandler(mnuFormatSizeHeight_Click);
            // 
            // toolBtnMakeSameWidthHeight
            // 
            toolBtnMakeSameWidthHeight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnMakeSameWidthHeight.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnMakeSameWidthHeight.Image")));
            toolBtnMakeSameWidthHeight.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnMakeSameWidthHeight.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnMakeSameWidthHeight.Name = "toolBtnMakeSameWidthHeight";
            toolBtnMakeSameWidthHeight.Size = new System.Drawing.Size(36, 38);
            toolBtnMakeSameWidthHeight.ToolTipText = "Make Same width and height";
            toolBtnMakeSameWidthHeight.Click += new System.EventHandler(mnuFormatSizeBoth_Click);
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new System.Drawing.Size(6, 41);
            // 
            // toolStripZoomCombo
            // 
            toolStripZoomCombo.Items.AddRange(new object[] { "25%", "50%", "75%", "100%", "150%", "200%", "250%", "300%", "400%", "500%" });
            toolStripZoomCombo.Name = "toolStripZoomCombo";
            toolStripZoomCombo.Size = new System.Drawing.Size(75, 41);
            toolStripZoomCombo.SelectedIndexChanged += new System.EventHandler(toolStripZoomCombo_SelectedIndexChanged);
            toolStripZoomCombo.KeyDown += new System.Windows.Forms.KeyEventHandler(toolStripZoomCombo_KeyDown);
            toolStripZoomCombo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(toolStripZoomCombo_KeyPress);
            // 
            // toolBtnZoomIn
            // 
            toolBtnZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnZoomIn.Image")));
            toolBtnZoomIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnZoomIn.Name = "toolBtnZoomIn";
            toolBtnZoomIn.Size = new System.Drawing.Size(36, 38);
            toolBtnZoomIn.ToolTipText = "Zoom in";
            toolBtnZoomIn.Click += new System.EventHandler(toolBtnZoomIn_Click);
            // 
            // toolBtnZoomOut
            // 
            toolBtnZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnZoomOut.Image")));
            toolBtnZoomOut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnZoomOut.Name = "toolBtnZoomOut";
            toolBtnZoomOut.Size = new System.Drawing.Size(36, 38);
            toolBtnZoomOut.ToolTipText = "Zoom out";
            toolBtnZoomOut.Click += new System.EventHandler(toolBtnZoomOut_Click);
            // 
            // toolBtnZoomToFit
            // 
            toolBtnZoomToFit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBtnZoomToFit.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnZoomToFit.Image")));
            toolBtnZoomToFit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolBtnZoomToFit.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolBtnZoomToFit.Name = "toolBtnZoomToFit";
            toolBtnZoomToFit.Size = new System.Drawing.Size(36, 38);
            toolBtnZoomToFit.ToolTipText = "Zoom to fit";
            toolBtnZoomToFit.Click += new System.EventHandler(toolBtnZoomToFit_Click);
            // 
            // toolStripSeparator16
            // 
            toolStripSeparator16.Name = "toolStripSeparator16";
            toolStripSeparator16.Size = new System.Drawing.Size(6, 41);
            // 
            // toolLabelWarning
            // 
            toolLabelWarning.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            toolLabelWarning.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            toolLabelWarning.ForeColor = System.Drawing.Color.DarkRed;
            toolLabelWarning.Name = "toolLabelWarning";
            toolLabelWarning.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            toolLabelWarning.Size = new System.Drawing.Size(116, 38);
            toolLabelWarning.Text = "Slice ID warning!";
            toolLabelWarning.Visible = false;
            toolLabelWarning.Click += new System.EventHandler(toolLabelWarning_Click);
            // 
            // printDialog
            // 
            printDialog.UseEXDialog = true;
            // 
            // ReportControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(toolStrip);
            this.Controls.Add(mnuStrip);
            this.DoubleBuffered = true;
            this.Name = "ReportControl";
            this.Size = new System.Drawing.Size(1156, 613);
            this.Load += new System.EventHandler(RalraRixReportControl_Load);
            mnuStrip.ResumeLayout(false);
            mnuStrip.PerformLayout();
            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
