/*
 * Implements the File, Edit, Insert and layout menu handlers of ReportControl, working on the
 * shared _ReportPages list and the _SelectedObjects collection. Reports are saved and loaded as
 * one deflate-compressed stream: a length-prefixed XML template, optionally followed by embedded
 * high-resolution image files, with ReadFully making each import read exact. Cut, copy and paste
 * pass report objects through the clipboard as an XML string under a custom format name, and paste
 * rebuilds each object from its Type element. Most handlers that change content end by setting
 * TemplateChanged and calling Invalidate, and import, page setup and layout insertion also call
 * OnSizeChanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Leadtools;

using Imaging.Utility;

using Imaging.Reports.ReportObjects;

namespace Imaging.Reports
{
    public partial class ReportControl : UserControl
    {
        #region Main Menu Code

        #region Layout Menu

        /// <summary>
        /// Writes the whole report to exportFileName as one DeflateStream. The stream holds a
        /// 4-byte XML length from BitConverter (machine byte order), then the XML bytes, then zero
        /// or more image records. Each record is a 0 marker byte, a 4-byte name length, the ASCII
        /// file name, a 4-byte data length and the raw file bytes. ImportReportFromFile reads
        /// exactly this layout, so both methods must change together.
        /// </summary>
        private void ExportReportToFile( string exportFileName )
        {
            // Any failure, including a missing hi-res image file, is reported in a message box and
            // not rethrown to the menu caller.
            try
            {
                Dictionary<string, string> dicOldILink = new Dictionary<string, string>();
                
                // The root element is "Template" with a "Version" attribute; import reads this
                // attribute back to choose how each page's XML is parsed.
                XmlDocument templateDocument = new XmlDocument( );

                // create the xml document and nodes
                XmlElement xmlRoot = templateDocument.CreateElement( "Template" );
                templateDocument.AppendChild( xmlRoot );

                XmlAttribute xmlTver = templateDocument.CreateAttribute( "Version" );
                xmlTver.Value = TemplateFileFormat.Version.ToString( );
                xmlRoot.Attributes.Append( xmlTver );

                // export file header
                xmlRoot.AppendChild( DRFHeader.Generate( templateDocument ) );

                // export each of the pages
                foreach( ReportPage page in _ReportPages )
                {
                    // Each page appends its own Page element under the root, in _ReportPages
                    // order; import numbers pages from 1 in that same order.
                    page.ExportToXml( ref xmlRoot );
                }

                // create a temporary memory stream to serialize to xml
                MemoryStream templateMemStream = new MemoryStream();
                // The XML is saved to memory first so its byte length is known before anything
                // goes into the compressed stream; the length prefix must come before the XML.
                templateDocument.Save( templateMemStream );
                byte[] templateXMLBuffer = templateMemStream.ToArray();
                // BitConverter on an int always gives 4 bytes, which matches the fixed 4-byte
                // buffer that import reads.
                byte[] templateXMLSize = BitConverter.GetBytes(templateXMLBuffer.Length);
                templateMemStream.Close();
                Stream templateFile = new FileStream( exportFileName, FileMode.Create );
                // Everything after this point goes through the compressor, including the length
                // prefix; import decompresses the whole file before it reads any field.
                DeflateStream compFile = new DeflateStream( templateFile, CompressionMode.Compress );
                compFile.Write( templateXMLSize, 0, templateXMLSize.Length );
                compFile.Write( templateXMLBuffer, 0, templateXMLBuffer.Length );

                // export off the hi-rs images if necessary
                if( ZalneDor.GetIniBool(
                    "defaults", "ReportExportSnapshot", false ) )
                {
                    foreach( ReportPage page in _ReportPages )
                    {
                        foreach( ReportImage reportImage in page.GetImageObjects( ) )
                        {
                            // Images with an empty HiResImagePath get no record; only images that
                            // point to a file on disk are embedded.
                            if( reportImage.HiResImagePath != "" )
                            {
                                // The marker byte lets import tell "another record follows" from
                                // end of stream: import only checks that ReadByte does not return
                                // -1, so the value itself is not read.
                                compFile.WriteByte( 0 );

                                // get the file name
                                String sFileName = Path.GetFileName( reportImage.HiResImagePath );

                                // Only the file name, not its folder, is stored; import rebuilds a
                                // path by joining this name to the temp folder.
                                ASCIIEncoding encoding = new ASCIIEncoding( );
                                byte[] filenameBuffer = encoding.GetBytes( sFileName );
                                int filenameBufferSize = filenameBuffer.Length;

                                byte[] filenameBufferSizeBytes = BitConverter.GetBytes( filenameBufferSize );
                                compFile.Write( filenameBufferSizeBytes, 0, filenameBufferSizeBytes.Length );
                                compFile.Write( filenameBuffer, 0, filenameBuffer.Length );

                                // export the file data
                                FileStream file = new FileStream( reportImage.HiResImagePath, FileMode.Open, FileAccess.Read );
                                // The whole image is read into one buffer sized from file.Length,
                                // so the length written ahead of the data is the exact byte count
                                // that follows.
                                byte[] fileBuffer = new byte[ file.Length ];
                                filenameBufferSizeBytes = BitConverter.GetBytes( fileBuffer.Length );
                                compFile.Write( filenameBufferSizeBytes, 0, filenameBufferSizeBytes.Length );

                                file.Read( fileBuffer, 0, fileBuffer.Length );
                                compFile.Write( fileBuffer, 0, fileBuffer.Length );
                                file.Close( );
                            }
                        }
                    }
                }
                // Closing the DeflateStream flushes the last compressed block and also closes the
                // underlying FileStream.
                compFile.Close( );
            }
            catch( Exception ex )
            {
                MessageBox.Show("Error writing report: " + ex.Message );
            }
        }

        /// <summary>
        /// Loads a .drf report written by ExportReportToFile. If the path is missing it tries the
        /// same file name in the configured working folder. It checks the header's patient ID
        /// against the current patient, extracts embedded images to the temp folder, then replaces
        /// _ReportPages with the pages in the XML. Nothing in _ReportPages changes until the header
        /// check passes and all image records are read.
        /// </summary>
        private void ImportReportFromFile(string importFileName)
        {
            // attempt to open the file
            System.IO.Compression.DeflateStream compFile = null;
            // FileNotFoundException gets its own message; any other failure, including
            // EndOfStreamException from ReadFully on a short file, shows the generic
            // corrupted-file message. Each path closes compFile if it was opened.
            try{
                // open up a stream to the report
                if (File.Exists(importFileName) == false)
                {
                    // Fallback lookup: for example, a missing "D:\\old\\a.drf" becomes
                    // "<Working>\\a.drf", where Working comes from the Environment section of the
                    // settings.
                    string workingPath = ZalneDor.GetIniString("Environment", "Working");
                    importFileName = workingPath + "\\" + Path.GetFileName(importFileName);
                    if (File.Exists(importFileName) == false)
                    {
                        MessageBox.Show("Unable to locate report file: " + importFileName);
                        return;
                    }
                }

                compFile = new System.IO.Compression.DeflateStream(
                    new FileStream(importFileName, FileMode.Open, FileAccess.Read),
                    System.IO.Compression.CompressionMode.Decompress);

                // read the length of the xml document
                byte[] xmlDocLengthBuffer = new byte[4];
                // ReadFully is used for every field because a DeflateStream may return fewer bytes
                // than asked for in one Read call.
                ReadFully(compFile, xmlDocLengthBuffer, 4);
                int xmlDocLength = BitConverter.ToInt32(xmlDocLengthBuffer, 0);

                // load up the main xmldocument
                byte[] buffer = new byte[xmlDocLength];
                ReadFully(compFile, buffer, xmlDocLength);
                MemoryStream msDocOut = new MemoryStream(buffer);

                XmlDocument templateDocument = new XmlDocument();
                // Setting XmlResolver to null stops the loader from resolving external entities or
                // DTDs named in the file.
                templateDocument.XmlResolver = null;
                templateDocument.Load(msDocOut);
                msDocOut.Close();

                XmlElement root = templateDocument.DocumentElement;
                if (root != null)
                {
                     //contains file header information
                    DRFHeader header = new DRFHeader(root);
					// An empty patient ID in the header skips the check. Otherwise the IDs are
					// compared without case by lower-casing both, so "ab12" and "AB12" match.
					if(header.PatientID != "" &&
                        header.PatientID.ToLower() != VeltalorPatientInfoStrings.Get().PatientID.ToLower() )
                    {
                        string msg =	"The patient ID in the report file (" + header.PatientID + ") " + 
										"does not match the currently selected patient ID (" + VeltalorPatientInfoStrings.Get().PatientID + ")\n\n" +
										"Do you want to continue loading this report?";
					
						// Choosing No closes the stream and returns before any pages are cleared,
						// so the report already shown stays unchanged.
						if(MessageBox.Show( msg, "Patient ID mismatch", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation ) == DialogResult.No )
						{
							compFile.Close();
							return;
						}
                    }

                    // the process the files
                    while (compFile.ReadByte() != -1)
                    {
                        // Each pass reads one image record after its marker byte; the loop ends
                        // when ReadByte reports end of stream at a record boundary.
                        byte[] iSize = new byte[4];
                        ReadFully(compFile, iSize, 4);
                        int filenameBufferSize = BitConverter.ToInt32(iSize, 0);
                        byte[] filenameBuffer = new byte[filenameBufferSize];
                        ReadFully(compFile, filenameBuffer, filenameBufferSize);
                        ASCIIEncoding encoding = new ASCIIEncoding();
                        // Path.GetFileName strips any folder part from the stored name before it
                        // is joined to the temp path.
                        String sOldFileName = Path.GetFileName(encoding.GetString(filenameBuffer));
                        String sNewFileName = Path.GetTempPath() + "\\" + sOldFileName;

                        // export the file data
                        FileStream file = new FileStream(sNewFileName, FileMode.Create);
                        // The 4-byte buffer is reused here for the data length, since the name
                        // length is no longer needed.
                        ReadFully(compFile, iSize, 4);

                        int fileBufferSize = BitConverter.ToInt32(iSize, 0);
                        byte[] fileBuffer = new byte[fileBufferSize];
                        ReadFully(compFile, fileBuffer, fileBufferSize);
                        file.Write(fileBuffer, 0, fileBufferSize);
                        file.Close();
                    }
                    // The stream is closed once every record is read; the page XML is already in
                    // templateDocument, so the file is not needed again.
                    compFile.Close();
                    _ReportPages.Clear();

                    // A missing or non-numeric Version attribute leaves templateVersion at 0,
                    // because TryParse sets its out value to 0 on failure.
                    int templateVersion = 0;
                    XmlAttribute xmlvTemp = root.Attributes["Version"];
                    if (xmlvTemp != null)
                    {
                        int.TryParse(xmlvTemp.Value, out templateVersion);
                    }

                    // read and process the pages
                    int iPageNumber = 1;
                    // Only direct Page children of the root are read; pages are numbered 1, 2, 3
                    // in document order no matter what number was saved.
                    XmlNodeList oXmlPageNodeList = root.SelectNodes("Page");
                    foreach (XmlNode oXmlPageNode in oXmlPageNodeList)
                    {
                        ReportPage page = new ReportPage(this);
                        page.PageNumber = iPageNumber++;
                        page.ImportFromXml((XmlElement)oXmlPageNode, templateVersion);
                        // Each imported page has its image-set mismatch event routed to this
                        // control's handler, as pages inserted from .drt layouts do.
                        page.OnImageSetIdMismatch += new ImageSetIdMismatch(Image_OnImageSetIdMismatch);
                        _ReportPages.Add(page);
                    }
                }
                else
                {
                    // The root-missing case still falls through to zoom, resize and redraw below,
                    // so the view is refreshed with the existing pages.
                    compFile.Close();
                    MessageBox.Show("Error reading report. No template element present. The file may be corrupted.");
                }

                // center the view
                toolBtnZoomToFit_Click(null, null);

                // call the size changed routine
                OnSizeChanged(null);

                // redraw everything
                Invalidate();
            }
            catch( FileNotFoundException )
            {
                if ( compFile != null )
                {
                    compFile.Close( );
                }

                String error = "Unable to locate report file " + importFileName;

                MessageBox.Show( error, "Missing Report File", MessageBoxButtons.OK, MessageBoxIcon.Hand );
            }
            catch( Exception )
            {
                if( compFile != null )
                {
                    compFile.Close( );
                }

                MessageBox.Show( "Error reading report. The file may be corrupted." );
            }
        }

        /// <summary>
        /// Fills buffer[0..count) from stream, calling Read repeatedly until count bytes arrive.
        /// For example, with count 4 a first Read of 3 bytes leaves offset 3, and a second Read
        /// asks for 1. A Read that returns 0 before count is reached throws EndOfStreamException,
        /// so a cut-off file cannot leave zero-filled fields unnoticed.
        /// </summary>
        private static void ReadFully(Stream stream, byte[] buffer, int count)
        {
            int offset = 0;
            while (offset < count)
            {
                int read = stream.Read(buffer, offset, count - offset);
                if (read <= 0)
                {
                    throw new EndOfStreamException();
                }
                offset += read;
            }
        }

        /// <summary>
        /// Shows a file picker filtered to .drf with an All Files option and imports the chosen
        /// file; Cancel does nothing.
        /// </summary>
        private void mnuFileImportReport_Click(object sender, EventArgs e)
        {
            OpenFileDialog openDlg = new OpenFileDialog();
            openDlg.Filter = "Misario Report (*.drf)|*.drf|All Files (*.*)|*.*";

            if (openDlg.ShowDialog() == DialogResult.OK)
            {
                ImportReportFromFile(openDlg.FileName);
            }
        }

        /// <summary>
        /// Prints with the printer settings chosen in the custom print dialog. In
        /// Layouts_2D_Preview mode a successful print then closes the hosting form through
        /// mnuFileExit_Click.
        /// </summary>
        private void mnuFilePrint_Click(object sender, EventArgs e)
        {
            PrintDialog.CustomPrintDialog dlg = new PrintDialog.CustomPrintDialog(PrintDialog.CustomDialogType.NoCustomization);
            if (dlg.ShowDialog(Handle) == DialogResult.OK)
            {
                PrintReport(dlg.PrinterSettings);
                if( LayoutMode.Mode == EditingMode.Layouts_2D_Preview )
                {
                    mnuFileExit_Click( null, null );
                }
            }
        }

        /// <summary>
        /// Prints through PrintReportToPreset with no dialog.
        /// </summary>
        private void mnuFilePrintToPresets_Click( object sender, EventArgs e )
        {
            PrintReportToPreset( );
        }

        /// <summary>
        /// Closes the form that hosts this control. The new Form is made only to get the Form type;
        /// the parent is closed only when its type derives from Form, so a parent that is exactly
        /// Form, or is not a form, is left open.
        /// </summary>
        private void mnuFileExit_Click(object sender, EventArgs e)
        {
            //close the container
            Form f = new Form( );

            if (this.Parent.GetType().IsSubclassOf(f.GetType()))
            {
                ((Form)this.Parent).Close();
            }
        }

        /// <summary>
        /// Edits page setup. The dialog starts from the first selected page, else the first page,
        /// else the saved default setup. On OK the new setup goes to the selected page, or to every
        /// page when none is selected, or to a new page when the report is empty.
        /// </summary>
        private void mnuFilePageSetup_Click(object sender, EventArgs e)
        {
            PageSetupDialog dlgPg = new PageSetupDialog();
            
            // Only the first selected page is found; with several pages selected, only that one is
            // passed to the dialog and later updated.
            ReportPage selectedPage = null;
            foreach (ReportPage page in _ReportPages)
            {
                if (page.Selected)
                {
                    selectedPage = page;
                    break;
                }
            }

            if (selectedPage != null)
            {
                dlgPg.SetPageSetupData(selectedPage.GetPageSettings());
            }
            else if (_ReportPages.Count > 0)
            {
                dlgPg.SetPageSetupData(_ReportPages[0].GetPageSettings());
            }
            else
            {
                dlgPg.SetPageSetupData( OptionsContainer.GetPageSetup() );
            }

            if (dlgPg.ShowDialog() == DialogResult.OK)
            {
                PageSetupData pageSetupData = dlgPg.GetPageSetupData();
                // When the dialog's default option is ticked, the setup is also stored in
                // OptionsContainer and saved, so it becomes the starting setup when no page
                // exists.
                if( dlgPg.SetAsDefault )
				{
					OptionsContainer.SetPageSetup( pageSetupData );
					OptionsContainer.Save();
				}

                List<ReportPage> updatePageList = new List<ReportPage>( );
                if (_ReportPages.Count > 0)
                {
                    if (selectedPage == null)
                    {
                        foreach (ReportPage page in _ReportPages)
                        {
                            updatePageList.Add(page);
                        }
                    }
                    else
                    {
                        updatePageList.Add(selectedPage);
                    }

                    foreach (ReportPage page in updatePageList)
                    {
                        page.SetPageSettings(pageSetupData, true);
                    }
                }
                else
                {
                    // With no pages, page setup creates the first page so the chosen paper size
                    // has something to apply to.
                    ReportPage newPage = new ReportPage(this);
                    newPage.SetPageSettings(dlgPg.GetPageSetupData(), true);
                    _ReportPages.Add(newPage);
                }

                // Page sizes may have changed, so the layout is recomputed before the repaint.
                OnSizeChanged(null);
                Invalidate();
                TemplateChanged = true;
            }
        }

        /// <summary>
        /// Opens a layout chosen in OpenLayoutDialog: the dialog returns a key and a key-to-path
        /// map, and the path for that key is passed to LoadOldLayout with the key as its last
        /// argument.
        /// </summary>
        private void mnuFileOpenLayout_Click(object sender, EventArgs e)
        {
            OpenLayoutDialog oldOpenLayoutDialog = new OpenLayoutDialog();

			if (oldOpenLayoutDialog.ShowDialog() == DialogResult.OK)
            {
                Dictionary<string, string> dicFileMap;
                string sKeyName = oldOpenLayoutDialog.GetSelectedLayout(out dicFileMap);

                string sPath = dicFileMap[sKeyName];
                LoadOldLayout(sPath, "", sKeyName);

                this.Invalidate( );
            }
        }

        /// <summary>
        /// Exports all pages to PDF at a chosen path. A wait dialog shows the file name, page count
        /// and the quality and compression settings from OptionsContainer during the write.
        /// </summary>
        private void mnuFileExportPDF_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveDlg = new SaveFileDialog();
            saveDlg.Filter = "PDF Files (*.pdf)|*.pdf|All Files (*.*)|*.*";

            if( saveDlg.ShowDialog( ) == DialogResult.OK )
            {
                PDF.PDFWaitDialog wait = new PDF.PDFWaitDialog();
                wait.Filename = Path.GetFileName( saveDlg.FileName );
                wait.PageCount = _ReportPages.Count;
                wait.Quality = OptionsContainer.GetPdfImageQuality();
                wait.Compression = OptionsContainer.GetPdfCompression();
                wait.Show();
                // DoEvents lets the wait dialog paint before WritePDF blocks the UI thread for the
                // whole export.
                Application.DoEvents();
                    
                this.Cursor = Cursors.WaitCursor;
                PDF.ReportPDFWrapper pdfWrap = new PDF.ReportPDFWrapper();
                pdfWrap.WritePDF( saveDlg.FileName, _ReportPages );

                wait.Close();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs each time the Edit menu opens, so every item's Enabled state follows the current
        /// undo history, pages, selection and clipboard.
        /// </summary>
        private void editToolStripMenuItem_DropDownOpening(Object sender, EventArgs e)
        {
            // undo
            if (_UndoRedoManager.HasUndoInfo == true)
            {
                mnuEditUndo.Enabled = true;
            }
            else
            {
                mnuEditUndo.Enabled = false;
            }

            // redo
            if (_UndoRedoManager.HasRedoInfo == true)
            {
                mnuEditRedo.Enabled = true;
            }
            else
            {
                mnuEditRedo.Enabled = false;
            }

            // select all
            if (_ReportPages.Count > 0)
            {
                mnuEditSelectAll.Enabled = true;
            }
            else
            {
                mnuEditSelectAll.Enabled = false;
            }

            // With objects selected, Delete, Copy, Cut and Enhance are all enabled; with none,
            // Delete stays enabled only when a page is selected, since mnuEditDelete_Click then
            // deletes pages.
            if (_SelectedObjects.Count > 0)
            {
                mnuEditDelete.Enabled = true;
                mnuFormatEnhance.Enabled = true;

                mnuEditCopy.Enabled = true;
                mnuEditCut.Enabled = true;
            }
            else
            {
                mnuFormatEnhance.Enabled = false;

                mnuEditCopy.Enabled = false;
                mnuEditCut.Enabled = false;
                int selectedPageCount = 0;
                foreach (ReportPage page in _ReportPages)
                {
                    if (page.Selected)
                    {
                        selectedPageCount++;
                    }
                }
                if (selectedPageCount > 0)
                {
                    mnuEditDelete.Enabled = true;
                }
                else
                {
                    mnuEditDelete.Enabled = false;
                }
            }

            // Paste is offered only when the clipboard holds data in the custom format that cut
            // and copy write.
            if (System.Windows.Forms.Clipboard.ContainsData("MisarioReportObjects"))
            {
                mnuEditPaste.Enabled = true;
            }
            else
            {
                mnuEditPaste.Enabled = false;
            }
        }

        /// <summary>
        /// While a property dialog is open, undo uses UndoNoPop and then refreshes the dialog so it
        /// shows the restored values; otherwise a normal Undo is done.
        /// </summary>
        private void mnuEditUndo_Click(object sender, EventArgs e)
        {
            if (_PropDialogManager.IsPropDialogShown)
            {
                _UndoRedoManager.UndoNoPop();
                _PropDialogManager.RefreshPropDialog();
            }
            else
            {
                _UndoRedoManager.Undo();
            }
            Invalidate();
        }

        private void mnuEditRedo_Click(object sender, EventArgs e)
        {
            _UndoRedoManager.Redo();
            Invalidate();
        }

        /// <summary>
        /// Selects every object on every page: the selection list is cleared first so no object is
        /// added twice, then each object is added and marked Selected.
        /// </summary>
        private void mnuEditSelectAll_Click(object sender, EventArgs e)
        {
            _SelectedObjects.Clear( );
            foreach (ReportPage page in _ReportPages)
            {
                foreach (ReportObjectBase obj in page.GetAllObjects())
                {
                    _SelectedObjects.Add(obj);
                    obj.Selected = true;
                }
            }
            Invalidate();
        }

        /// <summary>
        /// Deletes the selected objects after confirmation, or, when no object is selected, deletes
        /// the selected pages with all their contents. The prompt text is singular for exactly one
        /// object.
        /// </summary>
        private void mnuEditDelete_Click(object sender, EventArgs e)
        {
            //build up the message
            if (_SelectedObjects.Count > 0)
            {
                String message = "Permanently delete all selected objects?";
                if (_SelectedObjects.Count == 1)
                {
                    message = "Permanently delete selected object?";
                }
                if ( MessageBox.Show(	message,
                                        "Are you sure?",
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question) == DialogResult.Yes )
				{
					// Each object is removed from its own parent page, so a selection spread over
					// several pages is deleted in full.
					foreach( ReportObjectBase obj in _SelectedObjects )
                    {
						ReportPage page = obj.Parent;
						page.RemoveReportObject( obj );
					}
					_SelectedObjects.Clear( );

					Invalidate();
                    TemplateChanged = true;
                }
            }
            else
            {
                // try removing pages
                int selectedPageCount = 0;
                foreach (ReportPage page in _ReportPages)
                {
                    if (page.Selected)
                    {
                        selectedPageCount++;
                    }
                }
                if (selectedPageCount > 0)
                {
                    String message = "Delete selected page including all objects contained on it?";
                    if (MessageBox.Show(message,
                                            "Are you sure?",
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Page object collection is modified during the foreach loop,
                        // so process a page, then repeat.
                        bool allDone = false;
                        // Each pass deletes the first selected page found and breaks out,
                        // restarting the scan; a pass that finds no selected page sets allDone and
                        // ends the loop.
                        while( allDone == false )
                        {
                            allDone = true;
                            foreach( ReportPage page in _ReportPages ) // Delete the selected page
                            {
                                if( page.Selected )
                                {
                                    allDone = false;
                                    DeletePage( page );
                                    break;
                                }
                            }
                        }

                        // After pages are removed the page list window scrolls up so it still
                        // shows pages.
                        _PageListWindow.ScrollUpToShowPages( );
                        Invalidate( );
                        TemplateChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the current page to the clipboard through SavePageToClipboard.
        /// </summary>
        private void mnuEditCopyToClipBoard_Click(object sender, EventArgs e)
        {
            SavePageToClipboard();
        }

        /// <summary>
        /// Opens the image enhancement dialog as a single modeless instance: it only opens when
        /// objects are selected and _EnhanceDlg is null. It is placed 15 pixels from the control's
        /// left edge and 5 pixels below the tool strip.
        /// </summary>
        private void mnuFormatEnhance_Click(object sender, EventArgs e)
        {
            if( _SelectedObjects.Count > 0 && _EnhanceDlg == null )
            {
                _EnhanceDlg = new ImageEnhanceDialog( );
                // The Disposed handler clears _EnhanceDlg, which lets the dialog be opened again
                // and makes EnhanceDialogOpen report false.
                _EnhanceDlg.Disposed += new EventHandler( mEnhanceDlg_Disposed );

                _EnhanceDlg.Location =
                    PointToScreen( new Point( 15, toolStrip.Bottom + 5 ) );
                _EnhanceDlg.ReportControl = this;
                _EnhanceDlg.Show( );
            }
        }

        /// <summary>
        /// Lets code outside the menu open the enhancement dialog, with the same checks as the menu
        /// item.
        /// </summary>
        public void OpenImageEnhanceDialog( )
        {
            mnuFormatEnhance_Click( null, null );
        }

        /// <summary>
        /// True while an enhancement dialog instance exists, that is, from opening until it is
        /// disposed.
        /// </summary>
        public bool EnhanceDialogOpen( )
        {
            if( _EnhanceDlg != null )
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        void mEnhanceDlg_Disposed(object sender, EventArgs e)
        {
            _EnhanceDlg = null;
        }

        /// <summary>
        /// Reloads report data from the cache, then has every label on every page rebuild its text
        /// from that data.
        /// </summary>
        private void mnuEditRefresh_Click(object sender, EventArgs e)
        {
            //refresh data in cache
            FillReportFromCache();
            //update all data labels
            foreach (ReportPage page in _ReportPages)
            {
                ReportLabel[] dataLabels = page.GetLabelObjects();
                foreach (ReportLabel dataLabel in dataLabels)
                {
                    dataLabel.UpdateText();
                }
            }
        }

        /// <summary>
        /// Cuts the selection to the clipboard as XML under the custom format. Every selected
        /// object must be on the same page, compared by PageNumber; if not, the method returns
        /// before anything is removed or copied.
        /// </summary>
        private void mnuEditCut_Click(object sender, EventArgs e)
        {
            if (_SelectedObjects.Count > 0)
            {
                //bound box of all selected objects
                float left = 999;
                float top = 999;
                ReportObjectGroup bBox = new ReportObjectGroup();
                ReportPage sourcePage = null;
                foreach (ReportObjectBase reportObject in _SelectedObjects)
                {
                    left = Math.Min(reportObject.X, left);
                    top = Math.Min(reportObject.Y, top);
                    if (sourcePage == null)
                    {
                        sourcePage = reportObject.Parent;
                    }
                    else
                    {
                        if (reportObject.Parent.PageNumber != sourcePage.PageNumber)
                        {
                            return;
                        }
                    }
                }

                XmlDocument xdoc = new XmlDocument();
                XmlElement xmlElemRoot = xdoc.CreateElement("ClipboardObjects");
                xdoc.AppendChild(xmlElemRoot);
                // Each object is removed from the source page and then exported into its own
                // ClipboardObject element; paste reads these elements back by their Type child.
                foreach (ReportObjectBase reportObject in _SelectedObjects)
                {
                    reportObject.Selected = false;
                    sourcePage.RemoveReportObject(reportObject);

                    XmlElement xmlElemObject = xdoc.CreateElement( "ClipboardObject" );
                    reportObject.ExportToXml( ref xmlElemObject );
                    xmlElemRoot.AppendChild( xmlElemObject );
                }
                System.Windows.Forms.Clipboard.Clear();

                // The clipboard holds the XML as a string, and mnuEditPaste_Click reads it back
                // with a string cast.
                string sXmlData = xdoc.OuterXml;

                System.Windows.Forms.Clipboard.SetData("MisarioReportObjects", sXmlData);
                
                // The page is marked dirty so the removed objects disappear on the next draw, and
                // TemplateChanged records the edit.
                sourcePage.IsDirty = true;
                TemplateChanged = true;
            }
        }

        /// <summary>
        /// Copies the selection to the clipboard in the same XML format as cut, leaving the objects
        /// on their page. A selection that spans pages makes it return with nothing copied.
        /// </summary>
        private void mnuEditCopy_Click(object sender, EventArgs e)
        {
            if (_SelectedObjects.Count > 0)
            {
                //bound box of all selected objects
                float left = 999;
                float top = 999;
                ReportObjectGroup bBox = new ReportObjectGroup();
                ReportPage sourcePage = null;
                foreach (ReportObjectBase reportObject in _SelectedObjects)
                {
                    left = Math.Min(reportObject.X, left);
                    top = Math.Min(reportObject.Y, top);
                    if (sourcePage == null)
                    {
                        sourcePage = reportObject.Parent;
                    }
                    else
                    {
                        if (reportObject.Parent.PageNumber != sourcePage.PageNumber)
                        {
                            return;
                        }
                    }
                }

                XmlDocument xdoc = new XmlDocument();
                XmlElement xmlElemRoot = xdoc.CreateElement("ClipboardObjects");
                xdoc.AppendChild(xmlElemRoot);
                foreach (ReportObjectBase reportObject in _SelectedObjects)
                {
                    // Objects are deselected as they are exported, and the page is marked dirty
                    // below so the selection marks are redrawn.
                    reportObject.Selected = false;

                    XmlElement xmlElemObject = xdoc.CreateElement("ClipboardObject");
                    reportObject.ExportToXml(ref xmlElemObject);
                    xmlElemRoot.AppendChild(xmlElemObject);
                }
                System.Windows.Forms.Clipboard.Clear();

                string sXmlData = xdoc.OuterXml;

                System.Windows.Forms.Clipboard.SetData("MisarioReportObjects", sXmlData);

                sourcePage.IsDirty = true;
            }
        }

        /// <summary>
        /// Pastes clipboard objects onto a target page, selects only the pasted ones and offsets
        /// each by 0.5 page units so a paste does not sit exactly on its source.
        /// </summary>
        private void mnuEditPaste_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.Clipboard.ContainsData("MisarioReportObjects"))
            {
                string copiedData = System.Windows.Forms.Clipboard.GetData("MisarioReportObjects") as string;

                XmlDocument tempXMLDoc = new XmlDocument();
                tempXMLDoc.XmlResolver = null;
                tempXMLDoc.LoadXml(copiedData);
                XmlElement xmlRoot = tempXMLDoc.DocumentElement;

                // Only ClipboardObject children of the root are read; an empty list pastes nothing
                // and changes no state.
                XmlNodeList objList = xmlRoot.SelectNodes("ClipboardObject");
                if (objList.Count > 0)
                {
                    ReportPage dest = null;
                    // The loop does not stop at the first match, so with several pages selected
                    // the last selected page is the target.
                    foreach (ReportPage page in _ReportPages)
                    {
                        if (page.Selected == true)
                        {
                            dest = page;
                        }
                    }

                    // With no selected page the target is the first page whose top edge is below
                    // the tool strip. Example: a usable width of 1000 px gives sepWid 90. At
                    // magnification 1, srcWidthPix is 820, and an 8.5 by 11 page is about 1061 px
                    // tall. With a tool strip bottom of 25 and scroll offset 600, page 1 starts at
                    // -560 and page 2 at 591, so page 2 is chosen.
                    if (dest == null)
                    {
                        //paste on first visible page
                        Rectangle clientArea = ClientRectangle;
                        int sepWid = (int)((clientArea.Width - SCROLLBAR_WIDTH) * 0.09);
                        int ypos = this.toolStrip.Bottom + sepWid / 6 - _VScrollOffset;

                        int srcWidthPix = (int)((ClientRectangle.Width - SCROLLBAR_WIDTH) * _ViewMagnification - sepWid * 2);
                        foreach (ReportPage page in _ReportPages)
                        {
                            if (ypos > toolStrip.Bottom)
                            {
                                dest = page;
                                break;
                            }
                            // A page's on-screen height is its height scaled by the ratio of the
                            // pixel width to the page width, plus one separator gap before the
                            // next page.
                            ypos += (int)(page.DPI * page.PageHeight * (srcWidthPix / (page.DPI * page.PageWidth))) + sepWid;
                        }
                    }

                    // If no page qualifies, for example when no page top is below the tool strip,
                    // nothing is pasted.
                    if (dest != null)
                    {
                        // deselect old ones
                        if (_SelectedObjects.Count > 0)
                        {
                            foreach (ReportObjectBase reportObject in _SelectedObjects)
                            {
                                reportObject.Selected = false;
                            }
                        }
                        _SelectedObjects.Clear();

                        foreach(XmlElement objNode in objList)
                        {
                            XmlElement oXmlElement = objNode["Type"];
                            if (oXmlElement != null)
                            {
                                XmlAttribute tAtt = oXmlElement.Attributes["Value"];
                                if (tAtt != null)
                                {
                                    ReportObjectBase obj = null;

                                    // Only these four Type values build an object; any other value
                                    // is skipped. A ReportLogoGroup entry becomes a
                                    // ReportObjectGroup.
                                    switch (tAtt.Value)
                                    {
                                    case "ReportLabel":
                                        obj = new ReportLabel( );
                                        break;
                                    case "ReportImage":
                                        obj = new ReportImage( Guid.Empty );
                                        break;
                                    case "ReportImageCluster":
                                        obj = new ReportImageCluster( Guid.Empty );
                                        break;
                                    case "ReportLogoGroup":
                                        obj = new ReportObjectGroup( );
                                        break;
                                    default:
                                        break;
                                    }
                                    if (obj != null)
                                    {
                                        // Clipboard XML is always parsed as the current
                                        // TemplateFileFormat.Version, since cut and copy write it
                                        // with this build's exporter.
                                        obj.ImportFromXml(objNode, TemplateFileFormat.Version);

                                        dest.AddReportObject(obj);
                                        // Pasted images are tagged with the current patient's ID
                                        // and timepoint, not the values stored in the clipboard
                                        // XML.
                                        if (tAtt.Value == "ReportImage")
                                        {
                                            ((ReportImage)obj).MisarioPatientID = VeltalorPatientInfoStrings.Get().PatientID;
                                            ((ReportImage)obj).MisarioPatientTimepoint = VeltalorPatientInfoStrings.Get().TP;
                                        }
                                        // With several objects every one moves right by 0.5 so
                                        // their layout is kept. A single object moves left instead
                                        // if moving right would reach the page edge: X 7.5 and
                                        // width 0.6 on an 8.5-wide page gives 8.6, so X becomes
                                        // 7.0.
                                        if ((objList.Count > 1) || (obj.X + obj.Width + 0.5f < dest.PageWidth))
                                        {
                                            obj.X += 0.5f;
                                        }
                                        else
                                        {
                                            obj.X -= 0.5f;
                                        }

                                        // The vertical rule matches the horizontal one, except
                                        // that it tests the bottom edge Y + Height against
                                        // PageHeight without adding the 0.5.
                                        if ((objList.Count > 1) || (obj.Y + obj.Height < dest.PageHeight))
                                        {
                                            obj.Y += 0.5f;
                                        }
                                        else
                                        {
                                            obj.Y -= 0.5f;
                                        }
                                        obj.Selected = true;
                                        _SelectedObjects.Add(obj);
                                    }
                                }
                            }
                        }
                        // mark all pages to force a redraw
                        foreach (ReportPage page in _ReportPages)
                        {
                            // Every page is marked dirty, not just the target, so old selection
                            // marks on other pages are also redrawn.
                            page.IsDirty = true;
                        }
                        TemplateChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the Insert menu opens: the insert items are enabled only when at least one
        /// page exists. Outside Layouts_2D mode the existing-layout item, the image-cluster item
        /// and their separator are hidden.
        /// </summary>
        private void insertToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            if (_ReportPages.Count > 0)
            {
                mnuInsertImage.Enabled = true;
                mnuInsertLabel.Enabled = true;
                mnuInsertLogoGroup.Enabled = true;
                mnuInsertImageCluster.Enabled = true;
            }
            else
            {
                mnuInsertImage.Enabled = false;
                mnuInsertLabel.Enabled = false;
                mnuInsertLogoGroup.Enabled = false;
                mnuInsertImageCluster.Enabled = false;
            }
            if (LayoutMode.Mode != EditingMode.Layouts_2D)
            {
                mnuInsertExistingLayout.Visible = false;
                mnuInsertImageCluster.Visible = false;
                toolStripSeparator11.Visible = false;
            }
        }

        private void mnuInsertLogoGroup_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the logo group submenu from the .drg files in the layouts folder, sorted by
        /// name without extension, each wired to insertLogo_Click. If the folder does not exist,
        /// the submenu is left as it was.
        /// </summary>
        private void mnuInsertLogoGroup_DropDownOpening(object sender, EventArgs e)
        {
            string sPath = ZalneDor.GetLayoutsFolder();
            if (System.IO.Directory.Exists(sPath))
            {
                string[] sf = Directory.GetFiles(sPath, "*.drg");

                List<string> lorFiles = new List<string>();
                foreach (string big in sf)
                {
                    lorFiles.Add(Path.GetFileNameWithoutExtension(big));
                }

                lorFiles.Sort();
                mnuInsertLogoGroup.DropDown.Items.Clear();
                if (lorFiles.Count > 0)
                {
                    foreach(string val in lorFiles)
					{
                        ToolStripMenuItem item = new ToolStripMenuItem(val);
                        item.Click += new EventHandler(insertLogo_Click);
                        mnuInsertLogoGroup.DropDown.Items.Add(item);
					}
                }
                else
                {
                    // A placeholder item is added when the folder holds no .drg files; it has no
                    // click handler.
                    mnuInsertLogoGroup.DropDown.Items.Add("No Groups Defined");
                }
            }
        }

        /// <summary>
        /// Appends pages from a layout chosen in InsertLayoutDialog after the existing pages,
        /// numbering them from one past the last page's number, or from 1 when the report is empty.
        /// </summary>
        private void mnuInsertExistingLayout_Click(object sender, EventArgs e)
        {
            InsertLayoutDialog oldInsLayoutDialog = new InsertLayoutDialog();

            if (oldInsLayoutDialog.ShowDialog() == DialogResult.OK)
            {
                // For example, if the last page has PageNumber 3, inserted pages are numbered 4, 5
                // and so on.
                int pNum = _ReportPages.Count > 0 ? _ReportPages[(_ReportPages.Count - 1)].PageNumber + 1 : 1;
                bool isOldLayout;
                String sLayout = oldInsLayoutDialog.GetSelectedLayout(out isOldLayout);

                if (sLayout != "")
                {
                    if (isOldLayout)
                    {
                        Dictionary<string, string> dicFileMap = new Dictionary<string, string>();
                        // Old-format layouts are found by name in the Layouts section of the
                        // settings, and the loaded pages are renumbered before being added.
                        ZalneDor.GetIniSection( "Layouts", out dicFileMap );

                        List<ReportPage> _NewPages = new List<ReportPage>();
                        LoadOldLayout(dicFileMap[sLayout], ref _NewPages, "", "");
                        foreach (ReportPage pg in _NewPages)
                        {
                            pg.PageNumber = pNum++;
                            _ReportPages.Add(pg);
                        }
                    }
                    else
                    {
                        string sFolder = ZalneDor.GetLayoutsFolder();
                        // New-format layouts are plain .drt XML files in the layouts folder,
                        // loaded directly, unlike the compressed .drf report files.
                        string sPath = sFolder + "\\" + sLayout + ".drt";

                        if( File.Exists( sPath ) )
                        {
                            XmlDocument oTemplateDocument = new XmlDocument( );
                            oTemplateDocument.XmlResolver = null;
                            oTemplateDocument.Load( sPath );

                            XmlElement xmlRoot = oTemplateDocument.DocumentElement;
                            if (xmlRoot != null)
                            {
                                int templateVersion = 0;
                                XmlAttribute xmlvTemp = xmlRoot.Attributes["Version"];
                                if (xmlvTemp != null)
                                {
                                    // As in import, a missing or unparsable Version attribute
                                    // gives templateVersion 0.
                                    int.TryParse(xmlvTemp.Value, out templateVersion);
                                }

                                // import each page from xml
                                XmlNodeList nodeList = xmlRoot.SelectNodes("Page");
                                foreach (XmlNode tnode in nodeList)
                                {
                                    ReportPage page = new ReportPage(this);
                                    page.PageNumber = pNum++;
                                    page.TemplateName = sLayout;
                                    
                                    // Pages from a .drt file are read with LoadFromXml and tagged
                                    // with the layout name, while report import uses
                                    // ImportFromXml.
                                    page.LoadFromXml( (XmlElement)tnode, templateVersion );
                                    page.OnImageSetIdMismatch +=
                                        new ImageSetIdMismatch(Image_OnImageSetIdMismatch);
                                    _ReportPages.Add(page);
                                }
                            }
                       }
                    }
                }
                // Resize, redraw and TemplateChanged happen on any OK from the dialog, even when
                // no layout name was returned.
                OnSizeChanged(null);
                Invalidate();
                TemplateChanged = true;
            }
        }

        /// <summary>
        /// Adds a page by calling the tool bar's add-page handler.
        /// </summary>
        private void mnuInsertPage_Click(object sender, EventArgs e)
        {
            toolBtnAddPage_Click(null, null);
        }
        
        /// <summary>
        /// Enters line drawing: the cursor type is stored in _AddItemMode and the matching custom
        /// cursor from CursorManager is kept in _AddItemCursor and shown. The next four handlers do
        /// the same for their own shape.
        /// </summary>
        private void mnuAddShapeLine_Click(object sender, EventArgs e)
        {
            _AddItemMode = ReportCursorType.DrawLine;
            _AddItemCursor = CursorManager.GetCustomCursor(_AddItemMode);
            this.Cursor = _AddItemCursor;
        }

        /// <summary>
        /// Same as the line handler, using the arrow cursor type.
        /// </summary>
        private void mnuAddShapeArrow_Click(object sender, EventArgs e)
        {
            _AddItemMode = ReportCursorType.DrawArrow;
            _AddItemCursor = CursorManager.GetCustomCursor(_AddItemMode);
            this.Cursor = _AddItemCursor;
        }

        /// <summary>
        /// Same as the line handler, using the rectangle cursor type.
        /// </summary>
        private void mnuAddShapeRectangle_Click(object sender, EventArgs e)
        {
            _AddItemMode = ReportCursorType.DrawRectangle;
            _AddItemCursor = CursorManager.GetCustomCursor(_AddItemMode);
            this.Cursor = _AddItemCursor;
        }

        /// <summary>
        /// Same as the line handler, using the ellipse cursor type.
        /// </summary>
        private void mnuAddShapeEllipse_Click(object sender, EventArgs e)
        {
            _AddItemMode = ReportCursorType.DrawEllipse;
            _AddItemCursor = CursorManager.GetCustomCursor(_AddItemMode);
            this.Cursor = _AddItemCursor;
        }

        /// <summary>
        /// Same as the line handler, using the annotation label cursor type.
        /// </summary>
        private void mnuAddAnnotationLabel_Click( object sender, EventArgs e )
        {
            _AddItemMode = ReportCursorType.DrawAnnotationLabel;
            _AddItemCursor = CursorManager.GetCustomCursor( _AddItemMode );
            this.Cursor = _AddItemCursor;
        }

        #endregion
		#endregion

    }
}
