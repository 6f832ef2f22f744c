/*
 * Loads report page layouts, fills their image slots from an image cache, keeps page numbers in
 * order, and paints the pages with zoom and scrolling. LoadPageLayoutTemplate builds _ReportPages
 * from an XML template or from an older layout listed in the INI. It then rewrites image type,
 * view and timepoint from a PrintImageInfo. InitImageTransfer and the AddImage and AddImageGroup
 * overloads file incoming images in _ImageCache under one of three set IDs, and
 * FillReportFromCache then copies matching cache entries into empty page images and clusters.
 * ZoomToFitPage, ZoomToPage, OnSizeChanged and OnPaint all get page sizes from ReportPage.Draw
 * using the same width formula, and they share _ViewMagnification and the two scroll offsets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Xml;

using Leadtools;
using Leadtools.Codecs;

using Imaging.SQL;
using Imaging.Reports.ReportObjects;
using Imaging.Ceph;
using Leadtools.Drawing;

namespace Imaging.Reports
{
    public partial class ReportControl : UserControl
    {
        #region Functions

        /// <summary>
        /// Replaces the page list with the pages of the named template. It then applies the image
        /// swaps and alternates from printInfo, applies the 2D defaults, and clears
        /// TemplateChanged. The XML file is tried first. If it is missing, the method falls back to
        /// a case-insensitive match in the INI "Layouts" section. If neither is found, the current
        /// pages stay, CurrentTemplateName is not updated, and the printInfo and 2D steps still run
        /// on the pages already loaded.
        /// </summary>
        public void LoadPageLayoutTemplate( string path, string name, PrintImageInfo printInfo )
        {
            // DTI-191216-1
            if ( !File.Exists( path ) )
            {
                // The path is taken to end with name plus a four-character extension, and only
                // that tail is cleaned. For example, path "C:\T\A/B.xml" with name "A/B" splits
                // into "C:\T\" and "A/B.xml". The tail becomes "A B.xml", giving "C:\T\A B.xml",
                // while separators in the directory part are kept.
                string dir1 = path.Substring( 0, path.Length - ( name.Length + 4 ) );
                string filename1 = path.Substring( path.Length - ( name.Length + 4 ) );
                filename1 = filename1.Replace( "\\", " " ).Replace( "/", " " ).Replace( "*", " " );
                path = dir1 + filename1;
            }

            if ( File.Exists( path ) )
            {
                // Pages are numbered from 1 in the order their Page elements appear in the file.
                int pageNumber = 1;

                #region Load XML Layout

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load( path );
                XmlElement docElement = xmlDoc.DocumentElement;
                CurrentTemplateName = name;

                // The old pages are dropped only once the file exists, so a missing XML file
                // leaves this list to the old-layout branch.
                _ReportPages.Clear();

                // If the Version Attribute is not present, then this
                // file does not contain precision settings, so default
                // to not using them.
                int xmlVersion = 0;
                // When Version is absent or does not parse as an int, xmlVersion stays 0, because
                // TryParse writes 0 on failure. Each page then loads without precision settings.
                XmlAttribute versionAttribute = docElement.Attributes[ "Version" ];
                if ( versionAttribute != null )
                    int.TryParse( versionAttribute.Value, out xmlVersion );

                // Only direct child elements named Page are read; other elements under the root
                // are ignored.
                XmlNodeList pages = docElement.SelectNodes( "Page" );
                foreach ( XmlNode page in pages )
                {
                    ReportPage page1 = new ReportPage( this );

                    // Attach the event handler
                    page1.OnObjectChanged += new ReportObjectChanged( page_OnObjectChanged );

                    page1.PageNumber = pageNumber++;
                    page1.TemplateName = name;
                    page1.LoadFromXml( (XmlElement)page, xmlVersion );
                    page1.OnImageSetIdMismatch += new ImageSetIdMismatch( Image_OnImageSetIdMismatch );
                    _ReportPages.Add( page1 );
                }

                // Fits the first page to the window once the new pages are in place.
                toolBtnZoomToFit_Click( null, null );
                #endregion
            }
            else
            {
                #region Load Old Layout

                bool hasOldLayout = false;
                string oldLayoutName = "";
                Dictionary<string, string> layoutPaths = new Dictionary<string, string>();
                // GetIniSection returns the entry names and fills layoutPaths, keyed by those same
                // names. The lookup below therefore uses the name exactly as it appears in the
                // INI, not the caller's casing.
                List<string> oldLayoutNames = ZalneDor.GetIniSection( "Layouts", out layoutPaths );
                foreach ( string n in oldLayoutNames )
                {
                    // Compared case-insensitively. If several entries match, the last one in the
                    // section wins.
                    if ( n.ToLower() == name.ToLower() )
                    {
                        oldLayoutName = n;
                        hasOldLayout = true;
                    }
                }

                // Without a matching entry, nothing is loaded and the existing pages stay as they
                // were.
                if ( hasOldLayout )
                {
                    LoadOldLayout( layoutPaths[ oldLayoutName ], "", oldLayoutName );
                    CurrentTemplateName = name;

                    // DTI-200211-4: don't mark template as "changed" when just loading from regular old INI path
                    SaveTemplate( true );
                    toolBtnZoomToFit_Click( null, null );
                }
                #endregion
            }

            if ( printInfo != null )
            {
                #region SwappedImages and Alternate Timepoints
                // PrintImageInfo arrays are indexed by image type and view, each 0 to 7. A swapped
                // type or view of -1 (any negative) means no swap, and an alternate of -1 means no
                // alternate.
                for ( int typeIndex = 0; typeIndex < 8; typeIndex++ )
                {
                    for ( int viewIndex = 0; viewIndex < 8; viewIndex++ )
                    {
                        int selectedType = typeIndex;
                        int selectedView = viewIndex;
                        int selectedTimepoint = printInfo.Timepoint;

                        // A swap applies only when both the swapped type and the swapped view are
                        // set. The swapped timepoint is then taken as well, without its own check.
                        if ( printInfo.SwappedImageType[ typeIndex, viewIndex ] >= 0 && printInfo.SwappedImageView[ typeIndex, viewIndex ] >= 0 )
                        {
                            selectedType = printInfo.SwappedImageType[ typeIndex, viewIndex ];
                            selectedView = printInfo.SwappedImageView[ typeIndex, viewIndex ];
                            selectedTimepoint = printInfo.SwappedImageTimepoint[ typeIndex, viewIndex ];
                        }

                        // Skips pairs that change nothing: no alternate and the same type, view
                        // and timepoint. Example: pair (2,3) with no alternate and a swap to (2,3)
                        // at the print timepoint is skipped, but the same swap at another
                        // timepoint is applied.
                        if ( printInfo.ImageAlternateInfo[ typeIndex, viewIndex ] >= 0 || ( selectedType != typeIndex || selectedView != viewIndex || selectedTimepoint != printInfo.Timepoint ) )
                        {
                            foreach ( ReportPage page in _ReportPages )
                            {
                                ReportImage thisImage = null;

                                // On a page with exactly one image, every qualifying type and view
                                // pair writes to that same image, so the last pair in loop order
                                // decides its final type.
                                if ( page.GetImageObjects().Length == 1 )
                                {
                                    // This should hold just one image object
                                    thisImage = page.GetImageObjects()[ 0 ];
                                }
                                else if ( CurrentTemplateName == "Default Single Image" )
                                {
                                    // Just one default image
                                    foreach ( ReportImage image in page.GetImageObjects() )
                                    {
                                        // When several images are marked Default, the last one in
                                        // page order is used.
                                        if ( image.DefaultType == DefaultLayoutImageDesignation.Default )
                                        {
                                            thisImage = image;
                                        }
                                    }
                                }
                                else
                                {
                                    // Table of images. We need to search by image type and view
                                    foreach ( ReportImage image in page.GetImageObjects() )
                                    {
                                        // Matches the image already holding this type and view.
                                        // Because earlier swaps in the loop may have rewritten
                                        // types, a slot changed for one pair can be matched again
                                        // by a later pair.
                                        if ( image.MisarioImageType != null && image.MisarioImageType.ImageType == typeIndex && image.MisarioImageType.ImageView == viewIndex )
                                        {
                                            thisImage = image;
                                        }
                                    }
                                }

                                if ( thisImage != null && thisImage.MisarioImageType != null )
                                {
                                    // The type entry is read, changed and assigned back, so the
                                    // setter runs and the change takes effect even if
                                    // RalraRixTypeEntry is a value type. This line needs
                                    // thisImage.MisarioImageType to be non-null, so images without
                                    // a type entry are left as loaded.
                                    RalraRixTypeEntry imageType = thisImage.MisarioImageType;
                                    // Only type and view are taken from the swap here; the
                                    // alternate index is written only when one is set, otherwise
                                    // the loaded value stays.
                                    imageType.ImageType = selectedType;
                                    imageType.ImageView = selectedView;

                                    if ( printInfo.ImageAlternateInfo[ typeIndex, viewIndex ] >= 0 )
                                        imageType.Alternate = printInfo.ImageAlternateInfo[ typeIndex, viewIndex ];

                                    if ( selectedTimepoint != printInfo.Timepoint )
                                    {
                                        // Set only when the swap moves the image to a timepoint
                                        // other than the print timepoint.
                                        thisImage.MisarioPatientTimepoint = selectedTimepoint;
                                    }

                                    thisImage.MisarioImageType = imageType;
                                }
                            }
                        }
                    }
                }
                #endregion
            }

            // These defaults apply only in the 2D layout editing mode.
            if ( LayoutMode.Mode == EditingMode.Layouts_2D )
            {
                #region 2D defaults stuff
                if ( name == "Default Measurements" )
                {
                    foreach ( ReportPage page in _ReportPages )
                    {
                        ReportImage[] images = page.GetImageObjects();
                        foreach ( ReportImage image in images )
                        {
                            // PrintMeasurements1to1 is only ever switched on here; a template with
                            // no Draw11 image leaves its earlier value untouched.
                            if ( image.Draw11 )
                                PrintMeasurements1to1 = true;

                            if ( image.DefaultType == DefaultLayoutImageDesignation.Default )
                            {
                                // Each Default image in this template gets image type 0 and view
                                // 1. Its clipping setting comes from the "truncmeastracing" INI
                                // key, which defaults to false.
                                image.SetImageType( 0, 1 );
                                image.ClipToBorder = ZalneDor.GetIniBool( "Defaults", "truncmeastracing", false, false );

                                if ( image.HasCephData )
                                {
                                    // For ceph images, the picture is hidden and the tracing is
                                    // centered in the control, so only the tracing shows.
                                    image.GetCephData().ShowImage = false;
                                    image.AlignTracingOffsetToControl( TracingAlignment.CenterAll );
                                }
                            }
                        }
                    }
                }

                #region Show Annotations
                // Annotations default to shown when the key is missing. Anonymizer bars are shown
                // only when the INI value is exactly 1, and the default is 1.
                bool showAnnotations = ZalneDor.GetIniBool( "Defaults", "ShowAnnotations", true, false );
                bool showAnonymizers = ( ZalneDor.GetIniInt( "Defaults", "ShowAnonymizerBars", 1, false ) == 1 );

                SetShowAnnotations( showAnnotations );
                SetShowAnonymizers( showAnonymizers );
                #endregion
                #endregion
            }

            // Cleared last so that edits made during loading, including the printInfo swaps and 2D
            // defaults above, do not count as user changes.
            TemplateChanged = false;
        }

        /// <summary>
        /// Marks the template changed for any object change except annotation changes. A null
        /// sender still marks it changed.
        /// </summary>
        void page_OnObjectChanged( ReportObjectBase sender )
        {
            // Annotation change event is normal, so ignore it.
            if ( sender != null && sender.IsAnnotation ) return;

            TemplateChanged = true;
        }
        public void SaveCurrentTemplate()
        {
            // Saving goes through the same handler as the File > Save menu item.
            this.mnuFileSave_Click( null, null );
        }

        /// <summary>
        /// Sets the Draw11 flag on every image not loaded from a file; file images keep their own
        /// setting. Each page is marked dirty so the timer repaints it.
        /// </summary>
        public void SetImages1To1( bool val )
        {
            foreach ( ReportPage page in _ReportPages )
            {
                ReportImage[] images = page.GetImageObjects();
                foreach ( ReportImage image in images )
                {
                    if ( !image.ImageFromFile )
                        image.Draw11 = val;
                }

                page.IsDirty = true;
            }
        }

        /// <summary>
        /// Searches pages in list order and returns the first object with this ID, or null if no
        /// page holds it.
        /// </summary>
        public ReportObjectBase FindObjectForID( Guid id )
        {
            foreach ( ReportPage page in _ReportPages )
            {
                ReportObjectBase obj = page.GetObjectForID( id );
                if ( obj != null ) return obj;
            }

            return null;
        }
        #endregion

        #region Image Transfer Functions

        /// <summary>
        /// Starts a new transfer with fresh IDs for the main set and for the right and left TMJ
        /// sets. Images added afterward are grouped under these IDs.
        /// </summary>
        public void InitImageTransfer()
        {
            _ImageSetID = Guid.NewGuid();
            _ImageTMJRightGuid = Guid.NewGuid();
            _ImageTMJLeftGuid = Guid.NewGuid();

            // A divider is added only when the cache already holds items, so a new transfer is
            // visually separated from the previous one but an empty cache gets no leading divider.
            if ( _ImageCache.ItemCount > 0 )
                _ImageCache.AddDivider();
        }

        public ImageCacheWindow ImageCache { get { return _ImageCache; } }
        public PageListWindow PageListDisplay { get { return _PageListWindow; } }

        /// <summary>
        /// Wraps the native bitmap handle in a Bitmap, stamps it with the given DPI, and files it
        /// in the cache. TMJ right types go under the right TMJ ID, TMJ left types under the left
        /// ID, and all other types under the main set ID from the latest InitImageTransfer call.
        /// </summary>
        public void AddImage( nint bmpHandle, int DPI, Veltalor3DImageType type, SlicePositionRuler sliceRuler )
        {
            Bitmap bmp = Bitmap.FromHbitmap( bmpHandle );
            bmp.SetResolution( DPI, DPI );

            if ( type == Veltalor3DImageType.XRAY_TMJ_CORONAL_R || type == Veltalor3DImageType.XRAY_TMJ_SAGITTAL_R )
                _ImageCache.AddImage( bmp, DPI, type, _ImageTMJRightGuid, sliceRuler );
            else if ( type == Veltalor3DImageType.XRAY_TMJ_CORONAL_L || type == Veltalor3DImageType.XRAY_TMJ_SAGITTAL_L )
                _ImageCache.AddImage( bmp, DPI, type, _ImageTMJLeftGuid, sliceRuler );
            else
                _ImageCache.AddImage( bmp, DPI, type, _ImageSetID, sliceRuler );
        }

        /// <summary>
        /// Same routing of types to set IDs as the handle overload, but the cache receives the file
        /// path instead of a Bitmap.
        /// </summary>
        public void AddImage( string filePath, int DPI, Veltalor3DImageType type, SlicePositionRuler sliceRuler )
        {
            // Add it to the image cache
            if ( type == Veltalor3DImageType.XRAY_TMJ_CORONAL_R || type == Veltalor3DImageType.XRAY_TMJ_SAGITTAL_R )
                _ImageCache.AddImage( filePath, DPI, type, _ImageTMJRightGuid, sliceRuler );
            else if ( type == Veltalor3DImageType.XRAY_TMJ_CORONAL_L || type == Veltalor3DImageType.XRAY_TMJ_SAGITTAL_L )
                _ImageCache.AddImage( filePath, DPI, type, _ImageTMJLeftGuid, sliceRuler );
            else
                _ImageCache.AddImage( filePath, DPI, type, _ImageSetID, sliceRuler );
        }

        /// <summary>
        /// Converts every handle to a Bitmap with the same DPI, in order, then files the whole
        /// group under one set ID chosen by type. firstSliceIndex and the three annotation arrays
        /// go to the cache with the group.
        /// </summary>
        public void AddImageGroup( nint[] bmpHandles, int firstSliceIndex, int DPI, Veltalor3DImageType type, string[] leftAnnotations, string[] rightAnnotations, string[] centerAnnotations )
        {
            Bitmap[] bmps = new Bitmap[bmpHandles.Length];
            for ( int i = 0; i < bmpHandles.Length; i++ )
            {
                bmps[i] = Bitmap.FromHbitmap( bmpHandles[i] );
                bmps[i].SetResolution( DPI, DPI );
            }

            if ( type == Veltalor3DImageType.XRAY_TMJ_CORONAL_R || type == Veltalor3DImageType.XRAY_TMJ_SAGITTAL_R )
                _ImageCache.AddImageGroup( bmps, firstSliceIndex, DPI, type, leftAnnotations, rightAnnotations, centerAnnotations, _ImageTMJRightGuid );
            else if ( type == Veltalor3DImageType.XRAY_TMJ_CORONAL_L || type == Veltalor3DImageType.XRAY_TMJ_SAGITTAL_L )
                _ImageCache.AddImageGroup( bmps, firstSliceIndex, DPI, type, leftAnnotations, rightAnnotations, centerAnnotations, _ImageTMJLeftGuid );
            else
                _ImageCache.AddImageGroup( bmps, firstSliceIndex, DPI, type, leftAnnotations, rightAnnotations, centerAnnotations, _ImageSetID );
        }

        /// <summary>
        /// Path-based group overload; the cache stores these as temporary files through
        /// AddImageGroupAsTempFiles, using the same routing of types to set IDs.
        /// </summary>
        public void AddImageGroup( string[] imagePaths, int firstSliceIndex, int DPI, Veltalor3DImageType type, string[] leftAnnotations, string[] rightAnnotations, string[] centerAnnotations )
        {
            if ( type == Veltalor3DImageType.XRAY_TMJ_CORONAL_R || type == Veltalor3DImageType.XRAY_TMJ_SAGITTAL_R )
                _ImageCache.AddImageGroupAsTempFiles( imagePaths, firstSliceIndex, DPI, type, leftAnnotations, rightAnnotations, centerAnnotations, _ImageTMJRightGuid );
            else if ( type == Veltalor3DImageType.XRAY_TMJ_CORONAL_L || type == Veltalor3DImageType.XRAY_TMJ_SAGITTAL_L )
                _ImageCache.AddImageGroupAsTempFiles( imagePaths, firstSliceIndex, DPI, type, leftAnnotations, rightAnnotations, centerAnnotations, _ImageTMJLeftGuid );
            else
                _ImageCache.AddImageGroupAsTempFiles( imagePaths, firstSliceIndex, DPI, type, leftAnnotations, rightAnnotations, centerAnnotations, _ImageSetID );
        }

        // Call this after all the images have been transfered from the DICOM source to the layout template editor.
        // This will loop through the canvas and assign the first matching Bitmap found in the image cache to the layout image of the same type
        public void FillReportFromCache()
        {
            // Loop pages and report objects
            foreach ( ReportPage layoutPage in _ReportPages )
            {
                // reusedImages holds cache indexes already given to an image on this page. It is
                // rebuilt per page, so one cache entry can fill images on different pages but only
                // one image per page.
                ReportImage[] images = layoutPage.GetImageObjects();
                List<int> reusedImages = new List<int>();

                #region Single Image
                foreach ( ReportImage objImage in images )
                {
                    // Images that already hold a picture, or that have no 3D type or NO_TYPE, are
                    // left alone.
                    if ( objImage.LoadedImage == null && objImage.Misario3DType != null && objImage.Misario3DType.Type != Veltalor3DImageType.NO_TYPE ) // only fill empty images with specific types
                    {
                        // Take the last instance of an item from the list that hasn't been used
                        for ( int n = _ImageCache.Images.Count - 1; n >= 0; n-- )
                        {
                            // Scans from the end so the newest unused single image of the right
                            // type is taken. Dividers and image groups are skipped.
                            if ( !reusedImages.Contains( n ) )
                            {
                                ListImageContainer cache_item = _ImageCache.Images[ n ];
                                if ( !cache_item.IsDivivider && !cache_item.IsImageGroup && cache_item.Type == objImage.Misario3DType.Type )
                                {
                                    reusedImages.Add( n );
                                    objImage.LoadedImage = cache_item.Image;
                                    objImage.SliceMarks = cache_item.SliceMarkRuler;
                                    objImage.ImageSetID = cache_item.ImageSetID;
                                    objImage.OriginalImageSize = cache_item.OriginalImageSize;

                                    // Fill in the high-res image path if this obj was loaded from a 4-set
                                    if ( cache_item.HasStampImages )
                                    {
                                        // For an entry that has stamp images, the high-resolution
                                        // path and DPI come from its first group member, index 0.
                                        objImage.HiResImagePath = cache_item.GetGroupFullImagePath( 0 );
                                        objImage.HiResImageDPI = cache_item.GetGroupImageDPI( 0 );
                                    }

                                    // Just in case the image cache item doesn't have 72x72 image resolution
                                    objImage.DpiX = cache_item.DPI;
                                    objImage.DpiY = cache_item.DPI;
                                    // Stops at the first match, so each image takes exactly one
                                    // cache entry.
                                    break;
                                }
                            }
                        }
                    }
                }
                #endregion

                #region Image Cluster
                ReportImageCluster[] clusters = layoutPage.GetImageClusterObjects();
                foreach ( ReportImageCluster clusterObj in clusters )
                {
                    // Only clusters that are still empty and carry a specific 3D type are filled.
                    // The emptiness check runs once, before the scan.
                    if ( clusterObj.ImageList.Count == 0 && clusterObj.Misario3DType != null && clusterObj.Misario3DType.Type != Veltalor3DImageType.NO_TYPE ) // only fill empty clusters with specific types
                    {
                        // Take the last instance of an item from the list
                        for ( int n = _ImageCache.Images.Count - 1; n >= 0; n-- )
                        {
                            ListImageContainer cache_item = _ImageCache.Images[ n ];

                            // The scan does not stop at a match. Every matching group in the cache
                            // is appended, newest first, and the DPI, set ID and group number left
                            // on the cluster are those of the oldest match.
                            if ( !cache_item.IsDivivider && cache_item.IsImageGroup && cache_item.Type == clusterObj.Misario3DType.Type )
                            {
                                for ( int i = 0; i < cache_item.ImageGroupCount; i++ )
                                {
                                    // Slice numbers continue from the group's first image number.
                                    // For example, GroupFirstImageNumber 5 gives slices 5, 6, 7
                                    // for a three-image group.
                                    SliceAnnotationSet sliceAnnot = new SliceAnnotationSet( cache_item.GetGroupImageLeftAnnotation( i ), cache_item.GetGroupImageRightAnnotation( i ), cache_item.GetGroupImageCenterAnnotation( i ) );
                                    if ( cache_item.HasStampImages )
                                        clusterObj.AddImage( cache_item.GetGroupImage( i ), cache_item.GetGroupFullImagePath( i ), cache_item.GroupFirstImageNumber + i, sliceAnnot );
                                    else
                                        clusterObj.AddImage( cache_item.GetGroupImage( i ), cache_item.GroupFirstImageNumber + i, sliceAnnot );
                                }

                                // Groups with stamp images are shown at the cache's low-resolution
                                // DPI; other groups keep their own DPI.
                                if ( cache_item.HasStampImages )
                                    clusterObj.DPI = _ImageCache.LoResDpi;
                                else
                                    clusterObj.DPI = cache_item.DPI;

                                clusterObj.ImageSetID = cache_item.ImageSetID;
                                clusterObj.GroupNumber = cache_item.GroupNumber; // Used to find the ImageGroupCacheItem from the ImageCacheItemGroupItem
                            }
                        }
                    }
                }
                #endregion
            }

            // Passing null recalculates scrollbars and panels without raising the base SizeChanged
            // event.
            OnSizeChanged( null );
            this.Invalidate();
        }

        #endregion

        #region Page Management

        public int GetPageCount()
        {
            return _ReportPages.Count;
        }

        public List<ReportPage> GetPageList()
        {
            // Returns the live list, not a copy, so callers that add or remove through it bypass
            // the renumbering done by the page methods here.
            return _ReportPages;
        }

        public List<ReportObjectBase> GetSelectedObjects()
        {
            return _SelectedObjects;
        }

        public void ClearSelectedObjects()
        {
            // Each object's Selected flag is cleared before the list is emptied, so no object
            // stays drawn as selected.
            foreach ( ReportObjectBase obj in _SelectedObjects )
                obj.Selected = false;

            _SelectedObjects.Clear();
        }

        public void SelectObject( ReportObjectBase obj )
        {
            // Only appends to the list; the object's own Selected flag is not set here, and the
            // same object can be added twice.
            _SelectedObjects.Add( obj );
        }

        public void ShowOpenLayoutDialog()
        {
            this.mnuFileOpentemplate_Click( null, null );
        }

        public void AddPage( ReportPage page )
        {
            // Page numbers are 1-based, so the page appended last gets the new count.
            _ReportPages.Add( page );
            page.PageNumber = _ReportPages.Count;
        }

        public void InsertPage( ReportPage page, int pageNumber )
        {
            // pageNumber is 1-based. Any value past the end appends. For example, with 3 pages, 4
            // or 9 both give page 4.
            if ( pageNumber > _ReportPages.Count )
            {
                // Add to end of the page list.
                _ReportPages.Add( page );
                page.PageNumber = _ReportPages.Count;
            }
            else
            {
                // Inserting at 2 in a 3-page list puts the page at index 1. Every page is then
                // renumbered 1 to 4, so numbers always match list positions.
                _ReportPages.Insert( pageNumber - 1, page );

                // Adjust the numbers for all pages following the new page
                for ( int i = 0; i < _ReportPages.Count; i++ )
                {
                    _ReportPages[ i ].PageNumber = i + 1;
                }
            }
        }

        public void RemovePage( ReportPage page )
        {
            if ( _ReportPages.Contains( page ) )
            {
                _ReportPages.Remove( page );

                // Adjust the numbers for the other pages
                for ( int i = 0; i < _ReportPages.Count; i++ )
                {
                    // Renumbers from 1 so numbers stay contiguous after removal. A page not in the
                    // list leaves everything unchanged.
                    _ReportPages[ i ].PageNumber = i + 1;
                }
            }
        }

        public void DeletePage( ReportPage page )
        {
            // The number is read before removal so that only pages after the deleted one shift
            // down by one.
            int pageNum = page.PageNumber;
            _ReportPages.Remove( page );

            foreach ( ReportPage p in _ReportPages )
            {
                if ( p.PageNumber > pageNum )
                    p.PageNumber -= 1;
            }

            // Remove the page's dependencies
            foreach ( ReportObjectBase obj in page.GetAllObjects() )
            {
                if ( obj.Type == "ReportImageCluster" )
                {
                    ReportImageCluster cluster = (ReportImageCluster)obj;

                    if ( cluster.GetNextCluster() != null )
                    {
                        if ( cluster.GetPrevCluster() != null )
                        {
                            cluster.GetPrevCluster().NextCluster = cluster.GetNextCluster();
                            cluster.GetNextCluster().PrevCluster = cluster.GetPrevCluster();
                        }
                        else // is the first cluster
                        {
                            cluster.GetNextCluster().PrevCluster = null;
                        }
                    }
                    else if ( cluster.GetPrevCluster() != null ) // is the last cluster
                    {
                        cluster.GetPrevCluster().NextCluster = null;
                    }
                }
            }
        }

        /// <summary>
        /// index is 0-based. An index outside the list deselects every page.
        /// </summary>
        public void SelectPage( int index )
        {
            for ( int i = 0; i < _ReportPages.Count; i++ )
            {
                if ( i == index )
                    _ReportPages[ i ].Selected = true;
                else
                    _ReportPages[ i ].Selected = false;
            }

            this.Invalidate();
        }

        public void ZoomToPage( int index )
        {
            if ( _ReportPages.Count > index )
            {
                // Fits the target page first so the heights below are measured at the new
                // magnification.
                ZoomToFitPage( index );
                int clientWidth = (int)( ( this.ClientRectangle.Width - SCROLLBAR_WIDTH ) * _ViewMagnification - DispMargin * 2 );

                int docHeight = 0;
                // Sums the heights of all earlier pages plus one margin each. That total is the
                // scroll offset at which page index begins.
                for ( int i = 0; i < index; i++ )
                {
                    // Draw is called with a null Graphics here, and only its returned size is
                    // used.
                    Size drawSize = _ReportPages[ i ].Draw( null, new Point( DispMargin, 0 ), clientWidth, false );
                    docHeight += drawSize.Height + DispMargin;
                }

                _VScrollOffset = docHeight;
                _vScroll.Value = docHeight;

                this.Invalidate();
            }
        }

        public int GetScreenDPI()
        {
            return _ScreenDPI;
        }
        #endregion

        #region Zoom Functions

        void ZoomToFitPage( int pageIndex )
        {
            if ( _ReportPages.Count > pageIndex )
            {
                // Starts at 200% and steps down by 1% until the page fits the free area, so the
                // result is in hundredths and at most 2.0. The free area leaves out the scrollbar,
                // the margin, 40 pixels, the toolbar and any docked panels. If nothing fits, the
                // loop stops at the last step above zero.
                float zoomMagnification = 2f;
                // Free width leaves out the scrollbar and one margin, and each visible docked
                // panel is subtracted next. Free height leaves out the toolbar and 40 pixels.
                int clientWidth = this.ClientRectangle.Width - SCROLLBAR_WIDTH - DispMargin;
                int clientHeight = this.ClientRectangle.Height - 40 - toolStrip.Bottom;

                if ( _ImageCache.Visible )
                    clientWidth -= _ImageCache.Width;

                if ( _PageListWindow.Visible )
                    clientWidth -= _PageListWindow.Width + SCROLLBAR_WIDTH;

                // Drawing width is (client width minus scrollbar) times magnification minus two
                // margins. For example, a 1000-pixel client with a 20-pixel SCROLLBAR_WIDTH and a
                // 10-pixel DispMargin at 1.5 gives (980 × 1.5) − 20 = 1450.
                int width = (int)( ( this.ClientRectangle.Width - SCROLLBAR_WIDTH ) * zoomMagnification - DispMargin * 2 );
                Size size = _ReportPages[ pageIndex ].Draw( null, new Point( DispMargin, 0 ), width, false );

                while ( zoomMagnification > 0.01f && ( ( size.Width ) > clientWidth || ( size.Height ) > clientHeight ) )
                {
                    zoomMagnification -= 0.01f;
                    width = (int)( ( this.ClientRectangle.Width - SCROLLBAR_WIDTH ) * zoomMagnification - DispMargin * 2 );
                    size = _ReportPages[ pageIndex ].Draw( null, new Point( DispMargin, 0 ), width, false );
                }

                _ViewMagnification = zoomMagnification;

                // Fitting resets horizontal scrolling to the left edge.
                _hScroll.Value = 0;
                _HScrollOffset = 0;
                // The cast truncates, so a magnification of 0.757 shows as "75%".
                toolStripZoomCombo.Text = (int)( _ViewMagnification * 100 ) + "%";

                OnSizeChanged( null );
                Invalidate();
            }
        }
        #endregion

        #region Event Handlers

        public override void Refresh()
        {
            // Runs the Edit > Refresh handler first, then recomputes scrollbars and repaints.
            mnuEditRefresh_Click( null, null );
            this.OnSizeChanged( null );
            this.Invalidate();
        }

        public void UpdateLayout()
        {
            this.OnSizeChanged( null );
        }

        protected override void OnSizeChanged( EventArgs e )
        {
            // Internal callers pass null, so only real resize events reach the base class and
            // raise SizeChanged.
            if ( e != null )
                base.OnSizeChanged( e );

            _vScroll.Height = this.ClientRectangle.Height - toolStrip.Bottom;
            _vScroll.Location = new Point( this.ClientRectangle.Width - SCROLLBAR_WIDTH, toolStrip.Bottom );

            _hScroll.Height = SCROLLBAR_WIDTH;
            _hScroll.Width = this.ClientRectangle.Width - SCROLLBAR_WIDTH;
            _hScroll.Location = new Point( 0, this.ClientRectangle.Height - SCROLLBAR_WIDTH );

            int docHeight = 0;
            // Same width formula as ZoomToFitPage and OnPaint, so measured heights match what is
            // painted.
            int clientWidth = (int)( ( this.ClientRectangle.Width - SCROLLBAR_WIDTH ) * _ViewMagnification - DispMargin * 2 );
            foreach ( ReportPage page in _ReportPages )
            {
                docHeight += page.Draw( null, new Point( DispMargin, docHeight ), clientWidth, false ).Height;
                docHeight += DispMargin;
            }

            // The current offset is added so the scroll maximum still covers the position already
            // scrolled to.
            docHeight += _VScrollOffset;

            // Vertical scrolling is enabled only when the document is taller than the area under
            // the toolbar. Otherwise the offset resets to 0 so the pages are not left shifted.
            if ( docHeight > this.ClientRectangle.Height - toolStrip.Bottom )
            {
                _vScroll.Enabled = true;
                _vScroll.Minimum = 0;
                _vScroll.Maximum = docHeight + DispMargin;
                _vScroll.SmallChange = 10;
                // One page of scrolling equals the visible height under the toolbar, falling back
                // to SCROLLBAR_WIDTH while the client height is 0.
                _vScroll.LargeChange = ( this.ClientRectangle.Height > 0 ) ? this.ClientRectangle.Height - toolStrip.Bottom : SCROLLBAR_WIDTH;
            }
            else
            {
                _VScrollOffset = 0;
                _vScroll.Enabled = false;
            }

            // Horizontal scrolling is set up only above 100%. Each recalculation resets the
            // horizontal offset to 0, and at or below 100% the scrollbar is left as it was.
            if ( _ViewMagnification > 1.0f )
            {
                _HScrollOffset = 0;
                _hScroll.Enabled = true;
                _hScroll.Minimum = 0;
                _hScroll.Maximum = clientWidth + DispMargin * 2;
                _hScroll.SmallChange = 10;
                _hScroll.LargeChange = ( this.ClientRectangle.Width > 0 ) ? this.ClientRectangle.Width - SCROLLBAR_WIDTH : SCROLLBAR_WIDTH;
            }

            // Panels are sized here only while docked in the control. Once moved to a holder
            // dialog, the dialog sizes them.
            if ( _ImageCacheHolderDialog == null )
            {
                _ImageCache.Height = this.ClientRectangle.Height - toolStrip.Bottom - _hScroll.Height;
            }

            if ( _PageListHolderDialog == null )
            {
                // The docked page list is 200 pixels wide and placed 220 pixels from the right
                // edge, running from the toolbar down to the horizontal scrollbar.
                _PageListWindow.X = this.ClientRectangle.Width - 220;
                _PageListWindow.Y = toolStrip.Bottom;
                _PageListWindow.Width = 200;
                _PageListWindow.Height = this.ClientRectangle.Height - toolStrip.Bottom - _hScroll.Height;
            }


        }

        void vScroll_Scroll( object sender, ScrollEventArgs e )
        {
            // Stores the offset that OnPaint subtracts from page positions, then repaints.
            _VScrollOffset = e.NewValue;
            this.Invalidate();
        }

        void hScroll_Scroll( object sender, ScrollEventArgs e )
        {
            _HScrollOffset = e.NewValue;
            this.Invalidate();
        }

        #endregion

        private void mDirtyPageTimer_Tick( object sender, EventArgs e )
        {
            bool dirty = false;
            foreach ( ReportPage page in _ReportPages )
            {
                // Every page's flag is read and cleared, with no early exit, so all pages are
                // reset and one Invalidate covers them all.
                dirty |= page.IsDirty;
                page.IsDirty = false;
            }

            if ( dirty ) Invalidate();

            // Toolbar buttons are refreshed on every tick, dirty or not.
            UpdateToolbarButtons();
        }

        protected override void OnPaint( PaintEventArgs e )
        {
            base.OnPaint( e );

            // A negative _ScreenDPI means it has not been measured yet. The first paint reads the
            // screen DPI and gives it to every page loaded at that time.
            if ( _ScreenDPI < 0 )
            {
                Graphics gFormDPI = this.CreateGraphics();
                _ScreenDPI = (int)gFormDPI.DpiX;
                foreach ( ReportPage page in _ReportPages )
                {
                    page.DPI = _ScreenDPI;
                }
            }

            Graphics g = e.Graphics;

            // Exclude scrollbars from the area where the paging is handled
            g.Clip = new Region( new Rectangle( this.ClientRectangle.Left, toolStrip.Bottom, this.ClientRectangle.Width, this.ClientRectangle.Height - toolStrip.Bottom - SCROLLBAR_WIDTH ) );

            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            // Pages start a sixth of the margin below the toolbar, shifted up by the vertical
            // scroll offset.
            int top = toolStrip.Bottom + DispMargin / 6 - _VScrollOffset;
            int width = (int)( ( this.ClientRectangle.Width - SCROLLBAR_WIDTH ) * _ViewMagnification - DispMargin * 2 );
            for ( int i = 0; i < _ReportPages.Count; i++ )
            {
                ReportPage page = _ReportPages[ i ];
                // A measuring pass with no Graphics gives the page bounds. Only the 2D centering
                // below uses them.
                var bounds = page.Draw( null, new Point( DispMargin - _HScrollOffset, top ), width, false );

                int sizeSub = DispMargin;
                if ( LayoutMode.Mode == EditingMode.Layouts_2D )
                {
                    // If the width is less width, then center it
                    if ( bounds.Width < this.ClientRectangle.Width - SCROLLBAR_WIDTH )
                    {
                        // Centers narrow pages in 2D mode. For example, an available width of 980,
                        // a page 600 wide and a margin of 10 give 10 + (980 − 600 − 20) / 2 = 190.
                        sizeSub += ( ( this.ClientRectangle.Width - SCROLLBAR_WIDTH ) - bounds.Width - DispMargin * 2 ) / 2;
                    }
                }

                top += page.Draw( g, new Point( sizeSub - _HScrollOffset, top ), width, false ).Height;
                top += DispMargin;

                // Stops once the next page would start below the client area, so pages out of view
                // are not drawn.
                if ( top > this.ClientRectangle.Bottom )
                    break;
            }

            // Draw source image cache
            if ( _ImageCache.Visible )
            {
                // A docked panel is painted over the pages. A panel in a holder dialog is
                // repainted by invalidating that dialog.
                if ( _ImageCacheHolderDialog == null )
                    _ImageCache.Draw( g );
                else
                    _ImageCacheHolderDialog.Invalidate();
            }

            // Draw page panel
            if ( _PageListWindow.Visible )
            {
                if ( _PageListHolderDialog == null )
                    _PageListWindow.Draw( g );
                else
                    _PageListHolderDialog.Invalidate();
            }

            // Draw the drag marquee
            _DragRect.DrawMarkup( e.Graphics );
        }
    }
}
