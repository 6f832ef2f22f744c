/*
 * Keeps the report application's user options in one lazily created instance, loads them from an
 * XML file next to the executing assembly the first time any static member is used, and writes
 * them back to that file on request. Callers use only the public static get and set methods and
 * properties. Each of these calls GetSingleton, which builds the instance and runs LoadOptions
 * before returning it, and then reads or writes a private instance property backed by a field in
 * the Options region. SaveOptions and LoadOptions must agree on every element and attribute name,
 * because loading looks each setting up by name and keeps the field's default when it is absent. A
 * few setters write the file at once; the rest change only memory until Save is called.
 */
using System.Linq;
using Imaging.Reports.ReportObjects;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Drawing;

namespace Imaging.Reports
{
    public class OptionsContainer
    {
        //The instance of this Singleton class and the application should only need one.
        static OptionsContainer mSingleton = null;

        //Getters for the singleton
        private static OptionsContainer GetSingleton()
        {
            //A new one is needed because there wasn't one
            // already in this session
            if(mSingleton == null)
            {
                // Assigning mSingleton before LoadOptions runs is required. LoadOptions reads and
                // writes several values through OptionsContainer.GetSingleton(), and those calls
                // must find this instance already stored. Otherwise they would see null and create
                // and load another instance, again and again, without end.
                mSingleton = new OptionsContainer();
                // If the options file holds malformed XML, XmlDocument.Load throws and the
                // exception reaches whoever made this first call. Because mSingleton is already
                // set, later calls return this same instance, holding its defaults plus any
                // settings read before the failure.
                mSingleton.LoadOptions();
            }

            //Return the singleton
            return mSingleton;
        }

        //The list of options -- SHOULD BE SAVED ON SHUTDOWN
        #region Options

        //Control whether the dialog shows upon adding an image to the view
        bool mShowDialogOnImageAdd = true;

        //Controls whether auto-update of patient template is turned on or not
        bool mAutoUpdate;

        //Image titles
        bool mDefaultImageTitles;
        /// <summary>
        /// Unlike mDefaultImageTitles and mDrawSinglePageNumbers, which start false as C# field
        /// defaults, scale labels start on. All of these initial values stand whenever the options
        /// file lacks the matching element or its Value attribute.
        /// </summary>
        bool mDefaultImageScaleLabels = true;
        bool mDrawSinglePageNumbers;

        /// <summary>
        /// Title font name and point size are saved as the Font and Size attributes of the
        /// ImageTitles element.
        /// </summary>
        string mImageTitleFont = "Verdana";
        float mImageTitleSize = 8.0f;
        /// <summary>
        /// Colors persist as the integer from Color.ToArgb, with alpha in the top byte. For
        /// example, White is written as -1 (0xFFFFFFFF) and the Black offset color below as
        /// -16777216 (0xFF000000). On load, Color.FromArgb(int) rebuilds them.
        /// </summary>
        System.Drawing.Color mImageTitleClr = System.Drawing.Color.White;
        System.Drawing.Color mImageTitleOffsetClr = System.Drawing.Color.Black;
        /// <summary>
        /// Saved as the literal text true or false in the UseOffset attribute; only the exact text
        /// "true" reads back as set.
        /// </summary>
        bool mImageTitleUseOffset = true;

        //Image 11 Drawing Defaults
        string mImage11Font = "Tahoma";
        /// <summary>
        /// Image11 defaults are saved under the Image11Drawing element, using the same five
        /// attributes as the image title settings.
        /// </summary>
        float mImage11Size = 7.0f;
        System.Drawing.Color mImage11Clr = System.Drawing.Color.White;
        System.Drawing.Color mImage11OffsetClr = System.Drawing.Color.Black;
        bool mImage11UseOffset = true;

        //State Persistence and PDF Export Options
        bool mSaveStateOnExit = true;
        /// <summary>
        /// These two flags are saved as SaveCacheWithState and Save2DWithState, names that differ
        /// from the fields. Renaming either element means changing both SaveOptions and
        /// LoadOptions.
        /// </summary>
        bool mSaveStateIncludeImageCache = true;
        bool mSaveStateInclude2DImages = false;
        /// <summary>
        /// Written as decimal text in the Quality attribute of PdfSettings; nothing in this class
        /// limits its range, so whatever the setter receives is stored and saved.
        /// </summary>
        int mPdfImageQuality = 100;
        /// <summary>
        /// Saved by name as None, Low, Medium or High. A stored name matching none of these on load
        /// leaves this Medium default in place.
        /// </summary>
        PDFCompression mPdfCompression = PDFCompression.Medium;

        //The page settings
        PageSetupData _DefaultPageSettings = new PageSetupData();
        /// <summary>
        /// LoadOptions sets this object to Landscape before reading the file. So the 2D layout
        /// defaults to landscape unless a PageSetup2D element replaces the whole object.
        /// </summary>
        PageSetupData _Default2DPageSettings = new PageSetupData();

        //Default Tick Ruler Settings
        TickRulerSettings mDefaultRulerSettings = new TickRulerSettings();

        //Margin View Options
        bool _ViewMargins = false;
        /// <summary>
        /// Neither margin flag is written by SaveOptions or read by LoadOptions, so they last only
        /// for the life of the process and start false on each run.
        /// </summary>
        bool _ViewHardMargins = false;

        #endregion

        //Functions to handle saving and loading
        private void SaveOptions()
        {
            //Create a new xml document
            XmlDocument aDoc = new XmlDocument();

            //Add the options element
            XmlElement aOptions = aDoc.CreateElement("Options");
            // Every setting becomes a child of this single Options root. LoadOptions reads the
            // document element and finds its children by name, so the order in which they are
            // appended here does not matter.
            aDoc.AppendChild(aOptions);

            //Save if the state is kept on close
            XmlElement aRoot = aDoc.CreateElement("SaveStateOnExit");
            // Each boolean setting gets its own element with a Value attribute holding "true" or
            // "false"; the same create, fill, append pattern repeats for every flag below.
            XmlAttribute aAtt = aDoc.CreateAttribute("Value");
            if (mSaveStateOnExit == true)
                aAtt.Value = "true";
            else
                aAtt.Value = "false";
            aRoot.Attributes.Append(aAtt);
            aOptions.AppendChild(aRoot);

            //Save if the cache is also saved
            aRoot = aDoc.CreateElement("SaveCacheWithState");
            aAtt = aDoc.CreateAttribute("Value");
            if (mSaveStateIncludeImageCache == true)
                aAtt.Value = "true";
            else
                aAtt.Value = "false";
            aRoot.Attributes.Append(aAtt);
            aOptions.AppendChild(aRoot);

            //Save 2D images
            aRoot = aDoc.CreateElement("Save2DWithState");
            aAtt = aDoc.CreateAttribute("Value");
            if (mSaveStateInclude2DImages == true)
                aAtt.Value = "true";
            else
                aAtt.Value = "false";
            aRoot.Attributes.Append(aAtt);
            aOptions.AppendChild(aRoot);

            //Image Add Settings
            aRoot = aDoc.CreateElement("ShowDialogOnImageAdd");
            aAtt = aDoc.CreateAttribute("Value");
            if (mShowDialogOnImageAdd == true)
                aAtt.Value = "true";
            else
                aAtt.Value = "false";
            aRoot.Attributes.Append(aAtt);
            aOptions.AppendChild(aRoot);

            //Whether to add titles or not on image add
            aRoot = aDoc.CreateElement("DefaultImageTitles");
            aAtt = aDoc.CreateAttribute("Value");
            if (mDefaultImageTitles == true)
                aAtt.Value = "true";
            else
                aAtt.Value = "false";
            aRoot.Attributes.Append(aAtt);
            aOptions.AppendChild(aRoot);

            //Whether to add scale labels or not on image add
            aRoot = aDoc.CreateElement("DefaultScaleLabels");
            aAtt = aDoc.CreateAttribute("Value");
            if (mDefaultImageScaleLabels == true)
                aAtt.Value = "true";
            else
                aAtt.Value = "false";
            aRoot.Attributes.Append(aAtt);
            aOptions.AppendChild(aRoot);

            //Whether to draw single page numbers on a report
            aRoot = aDoc.CreateElement("DrawSinglePageNumbers");
            aAtt = aDoc.CreateAttribute("Value");
            if (mDrawSinglePageNumbers == true)
                aAtt.Value = "true";
            else
                aAtt.Value = "false";
            aRoot.Attributes.Append(aAtt);
            aOptions.AppendChild(aRoot);

            //Image title settings
            aRoot = aDoc.CreateElement("ImageTitles");
            aAtt = aDoc.CreateAttribute("Font");
            // The image title values are read through GetSingleton rather than straight from the
            // fields. Every call to SaveOptions in this class is made on GetSingleton(), so both
            // routes reach the same instance.
            aAtt.Value = OptionsContainer.GetSingleton().ImageTitleFont;
            aRoot.Attributes.Append(aAtt);
            aAtt = aDoc.CreateAttribute("Size");
            // Written with float.ToString under the current culture and read back with
            // float.TryParse under the current culture; for example, 8.0f is written as "8".
            aAtt.Value = OptionsContainer.GetSingleton().ImageTitleFontSize.ToString();
            aRoot.Attributes.Append(aAtt);
            aAtt = aDoc.CreateAttribute("ForeColor");
            // ToArgb packs alpha, red, green and blue into one signed int, so fully opaque colors
            // are negative numbers; for example, White becomes "-1".
            aAtt.Value = OptionsContainer.GetSingleton().ImageTitleColor.ToArgb().ToString();
            aRoot.Attributes.Append(aAtt);
            aAtt = aDoc.CreateAttribute("OffsetColor");
            aAtt.Value = OptionsContainer.GetSingleton().ImageTitleOffsetColor.ToArgb().ToString();
            aRoot.Attributes.Append(aAtt);
            aAtt = aDoc.CreateAttribute("UseOffset");
            if (OptionsContainer.GetSingleton().ImageTitleUseOffset == true)
                aAtt.Value = "true";
            else
                aAtt.Value = "false";
            aRoot.Attributes.Append(aAtt);
            aOptions.AppendChild(aRoot);

            //Image 11 Drawing Defaults
            aRoot = aDoc.CreateElement("Image11Drawing");
            // Same five attributes as ImageTitles, so LoadOptions can read both elements with
            // mirrored code.
            aAtt = aDoc.CreateAttribute("Font");
            aAtt.Value = OptionsContainer.GetSingleton().Image11Font;
            aRoot.Attributes.Append(aAtt);
            aAtt = aDoc.CreateAttribute("Size");
            aAtt.Value = OptionsContainer.GetSingleton().Image11Size.ToString();
            aRoot.Attributes.Append(aAtt);
            aAtt = aDoc.CreateAttribute("ForeColor");
            aAtt.Value = OptionsContainer.GetSingleton().Image11Color.ToArgb().ToString();
            aRoot.Attributes.Append(aAtt);
            aAtt = aDoc.CreateAttribute("OffsetColor");
            aAtt.Value = OptionsContainer.GetSingleton().Image11OffsetColor.ToArgb().ToString();
            aRoot.Attributes.Append(aAtt);
            aAtt = aDoc.CreateAttribute("UseOffset");
            if (OptionsContainer.GetSingleton().Image11UseOffset == true)
                aAtt.Value = "true";
            else
                aAtt.Value = "false";
            aRoot.Attributes.Append(aAtt);
            aOptions.AppendChild(aRoot);

            //Ruler Settings
            XmlElement aRulerOptions = mDefaultRulerSettings.SaveToXml(aDoc);
            aOptions.AppendChild(aRulerOptions);

            //Printer Settings
            XmlElement aPrinterSettings = _DefaultPageSettings.ToXml(aDoc);
            aOptions.AppendChild(aPrinterSettings);

            //2D Printer Settings
            XmlElement a2DPrinter = _Default2DPageSettings.ToXml(aDoc, "PageSetup2D");
            aOptions.AppendChild(a2DPrinter);

            //PDF Exporting Options
            XmlElement aPdf = aDoc.CreateElement("PdfSettings");
            aAtt = aDoc.CreateAttribute("Quality");
            aAtt.Value = mPdfImageQuality.ToString();
            aPdf.Attributes.Append(aAtt);
            aAtt = aDoc.CreateAttribute("Compression");
            // Maps each of the four PDFCompression members to the text that LoadOptions switches
            // on, so a new enum member needs a case in both places.
            switch(mPdfCompression)
            {
                case PDFCompression.None:
                    aAtt.Value = "None";
                    break;
                case PDFCompression.Low:
                    aAtt.Value = "Low";
                    break;
                case PDFCompression.Medium:
                    aAtt.Value = "Medium";
                    break;
                case PDFCompression.High:
                    aAtt.Value = "High";
                    break;
            }
            aPdf.Attributes.Append(aAtt);
            aOptions.AppendChild(aPdf);

            //Save the document
            string aFileName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            aFileName = aFileName + "\\ImageReportOptions.xml";
            // Overwrites any existing options file. Exceptions from writing are not caught here,
            // so they reach the public caller that triggered the save.
            aDoc.Save(aFileName);
        }
        private void LoadOptions()
        {
            // Set before the file is read, so a missing file, or one without PageSetup2D, leaves
            // the 2D layout landscape. A PageSetup2D element replaces this object entirely, and
            // its orientation then comes from the file.
            _Default2DPageSettings.Orientation = PageOrientation.Landscape;

            //First see if there is a file there
            string aFileName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            aFileName = aFileName + "\\ImageReportOptions.xml";

            //Create an xmldocument
            XmlDocument aDoc = new XmlDocument();

            // With no file, every field keeps its initializer value, so the first run uses the
            // defaults set in the Options region.
            if (File.Exists(aFileName) == true)
            {
                //The file already exists, load it
                aDoc.Load(aFileName);

                //Save to the root
                XmlElement aRoot = aDoc.DocumentElement;
                // If there is no root element, no setting is read and every default stays.
                if (aRoot == null)
                    return;

                //Load is there is one 'save state on exit' option
                XmlElement aSaveOnExit = aRoot["SaveStateOnExit"];
                if(aSaveOnExit != null)
                {
                    XmlAttribute aAtt = aSaveOnExit.Attributes["Value"];
                    if(aAtt != null)
                    {
                        // The comparison is exact and case-sensitive: "true" sets the flag, and
                        // any other text, such as "True" or "1", clears it.
                        if (aAtt.Value == "true")
                            mSaveStateOnExit = true;
                        else
                            mSaveStateOnExit = false;
                    }
                }

                //Load is there is one 'save cache on state' option
                XmlElement aSaveCache = aRoot["SaveCacheWithState"];
                if (aSaveCache != null)
                {
                    XmlAttribute aAtt = aSaveCache.Attributes["Value"];
                    if (aAtt != null)
                    {
                        if (aAtt.Value == "true")
                            mSaveStateIncludeImageCache = true;
                        else
                            mSaveStateIncludeImageCache = false;
                    }
                }

                //Load if there is one 'save 2d images' option
                XmlElement aSave2D = aRoot["Save2DWithState"];
                if (aSave2D != null)
                {
                    XmlAttribute aAtt = aSave2D.Attributes["Value"];
                    if (aAtt != null)
                    {
                        if (aAtt.Value == "true")
                            mSaveStateInclude2DImages = true;
                        else
                            mSaveStateInclude2DImages = false;
                    }
                }

                //Show Dialog on image add settings
                XmlElement aShowDialog = aRoot["ShowDialogOnImageAdd"];
                if (aShowDialog != null)
                {
                    XmlAttribute aAtt = aShowDialog.Attributes["Value"];
                    if (aAtt != null)
                    {
                        if (aAtt.Value == "true")
                            mShowDialogOnImageAdd = true;
                        else
                            mShowDialogOnImageAdd = false;
                    }
                }

                //Show default image titles
                XmlElement aDefaultTitles = aRoot["DefaultImageTitles"];
                if(aDefaultTitles != null)
                {
                    XmlAttribute aAtt = aDefaultTitles.Attributes["Value"];
                    if(aAtt != null)
                    {
                        if (aAtt.Value == "true")
                            mDefaultImageTitles = true;
                        else
                            mDefaultImageTitles = false;
                    }
                }

                //Show default scale labels
                XmlElement aDefaultLabels = aRoot["DefaultScaleLabels"];
                if (aDefaultLabels != null)
                {
                    XmlAttribute aAtt = aDefaultLabels.Attributes["Value"];
                    if (aAtt != null)
                    {
                        if (aAtt.Value == "true")
                            mDefaultImageScaleLabels = true;
                        else
                            mDefaultImageScaleLabels = false;
                    }
                }

                //Whether or not to draw single page numbers
                XmlElement aDrawSingle = aRoot["DrawSinglePageNumbers"];
                if(aDrawSingle != null)
                {
                    XmlAttribute aAtt = aDrawSingle.Attributes["Value"];
                    if(aAtt != null)
                    {
                        if (aAtt.Value == "true")
                            mDrawSinglePageNumbers = true;
                        else
                            mDrawSinglePageNumbers = false;
                    }
                }

                //Image Title Font Setting
                XmlElement aTitleFont = aRoot["ImageTitles"];
                // Every attribute of ImageTitles is optional; an absent attribute keeps the
                // current value of its setting.
                if (aTitleFont != null)
                {
                    XmlAttribute aAtt = aTitleFont.Attributes["Font"];
                    if (aAtt != null)
                        OptionsContainer.GetSingleton().ImageTitleFont = aAtt.Value;

                    aAtt = aTitleFont.Attributes["Size"];
                    if (aAtt != null)
                    {
                        // aSize is seeded with the current size, but TryParse always assigns its
                        // out argument. The stored size is therefore whatever TryParse produced
                        // for this text.
                        float aSize = OptionsContainer.GetSingleton().ImageTitleFontSize;

                        float.TryParse(aAtt.Value, out aSize);
                        OptionsContainer.GetSingleton().ImageTitleFontSize = aSize;
                    }

                    aAtt = aTitleFont.Attributes["ForeColor"];
                    if(aAtt != null)
                    {
                        int aAlpha = 0;
                        // Parses the signed integer written by ToArgb; FromArgb then restores all
                        // four channels, so "-16777216" gives opaque black.
                        int.TryParse(aAtt.Value, out aAlpha);
                        OptionsContainer.GetSingleton().ImageTitleColor = System.Drawing.Color.FromArgb(aAlpha);
                    }

                    aAtt = aTitleFont.Attributes["OffsetColor"];
                    if(aAtt != null)
                    {
                        int aAlpha = 0;
                        int.TryParse(aAtt.Value, out aAlpha);
                        OptionsContainer.GetSingleton().ImageTitleOffsetColor = System.Drawing.Color.FromArgb(aAlpha);
                    }

                    aAtt = aTitleFont.Attributes["UseOffset"];
                    if(aAtt != null)
                    {
                        if(aAtt.Value == "true")
                            OptionsContainer.GetSingleton().ImageTitleUseOffset = true;
                        else
                            OptionsContainer.GetSingleton().ImageTitleUseOffset = false;
                    }
                }

                //Image11 Font Scale Option
                XmlElement aImg11Font = aRoot["Image11Drawing"];
                // Mirrors the ImageTitles block attribute for attribute, filling the Image11
                // settings instead.
                if (aImg11Font != null)
                {
                    XmlAttribute aAtt = aImg11Font.Attributes["Font"];
                    if (aAtt != null)
                        OptionsContainer.GetSingleton().Image11Font = aAtt.Value;

                    aAtt = aImg11Font.Attributes["Size"];
                    if (aAtt != null)
                    {
                        float aSize = OptionsContainer.GetSingleton().Image11Size;

                        float.TryParse(aAtt.Value, out aSize);
                        OptionsContainer.GetSingleton().Image11Size = aSize;
                    }

                    aAtt = aImg11Font.Attributes["ForeColor"];
                    if (aAtt != null)
                    {
                        int aAlpha = 0;
                        int.TryParse(aAtt.Value, out aAlpha);
                        OptionsContainer.GetSingleton().Image11Color = System.Drawing.Color.FromArgb(aAlpha);
                    }

                    aAtt = aImg11Font.Attributes["OffsetColor"];
                    if (aAtt != null)
                    {
                        int aAlpha = 0;
                        int.TryParse(aAtt.Value, out aAlpha);
                        OptionsContainer.GetSingleton().Image11OffsetColor = System.Drawing.Color.FromArgb(aAlpha);
                    }

                    aAtt = aImg11Font.Attributes["UseOffset"];
                    if (aAtt != null)
                    {
                        if (aAtt.Value == "true")
                            OptionsContainer.GetSingleton().Image11UseOffset = true;
                        else
                            OptionsContainer.GetSingleton().Image11UseOffset = false;
                    }
                }

                //Ruler Settings
                XmlElement aRulerOptions = aRoot["RulerSettings"];
                if (aRulerOptions != null)
                {
                    // A fresh ruler object, loaded from the element, replaces the default one.
                    // Active is then forced to false, so the stored default ruler is inactive
                    // whatever the file holds.
                    mDefaultRulerSettings = new TickRulerSettings();
                    mDefaultRulerSettings.LoadFromXml(aRulerOptions);
                    mDefaultRulerSettings.Active = false;

                }

                //Print Settings
                XmlElement aPrinterSettings = aRoot["PageSetup"];
                if(aPrinterSettings != null)
                {
                    // FromXml returns a new object that replaces the default; without this
                    // element, the PageSetupData created when the field was initialized stays.
                    _DefaultPageSettings = PageSetupData.FromXml(aPrinterSettings);
                }

                //2D Printer Settings
                XmlElement a2DPrinterSettings = aRoot["PageSetup2D"];
                if(a2DPrinterSettings != null)
                {
                    // Replacing the object here discards the Landscape orientation set at the
                    // start of LoadOptions; the file's value wins.
                    _Default2DPageSettings = PageSetupData.FromXml(a2DPrinterSettings);
                }

                //PDF Exporting Options
                XmlElement aPdf = aRoot["PdfSettings"];
                if(aPdf != null)
                {
                    XmlAttribute aQualityAtt = aPdf.Attributes["Quality"];
                    if(aQualityAtt != null)
                    {
                        // TryParse writes straight into the field, and no range check is applied
                        // to the result.
                        int.TryParse(aQualityAtt.Value, out mPdfImageQuality);
                    }

                    XmlAttribute aCompressionAtt = aPdf.Attributes["Compression"];
                    if(aCompressionAtt != null)
                    {
                        // Only the four exact, case-sensitive names change the field; any other
                        // text leaves the current value, which is Medium unless it was changed
                        // before loading.
                        switch(aCompressionAtt.Value)
                        {
                            case "None":
                                mPdfCompression = PDFCompression.None;
                                break;
                            case "Low":
                                mPdfCompression = PDFCompression.Low;
                                break;
                            case "Medium":
                                mPdfCompression = PDFCompression.Medium;
                                break;
                            case "High":
                                mPdfCompression = PDFCompression.High;
                                break;
                        }
                    }
                }
            }
        }

        //External Static Functions
        //*******************************************************
        // Function to save the options for the options container
        //  to the default location..
        public static void Save()
        {
            // Writes every persisted option to disk. Settings whose setters do not call
            // SaveOptions reach the file only through this call.
            GetSingleton().SaveOptions();
        }

        //Functions to retrieve certain parameters of the container
        public static bool GetShowDialogOnAdd()
        {
            // Like every public member, this triggers the one-time file load through GetSingleton
            // on first use.
            return GetSingleton().ShowDialogOnAdd;
        }

        //Function to set whether to show a dialog or not when adding an image
        public static void SetShowDialogOnAdd(bool val)
        {
            // Changes memory only; the value is written to the file on the next Save or on any
            // setter that saves.
            GetSingleton().ShowDialogOnAdd = val;
        }

        //Functions to retrieve certain parameters
        public static bool GetAutoUpdate()
        {
            // mAutoUpdate is neither read from nor written to the options file.
            return GetSingleton().AutoUpdate;
        }

        //Function to set the auto-update setting for patient templates
        public static void SetAutoUpdate(bool val)
        {
        }

        //Functions to retrieve default image title setting
        public static bool GetDefaultImageTitles()
        {
            return GetSingleton().DefaultImageTitles;
        }
        public static void SetDefaultImageTitles(bool val)
        {
            // Memory only until the next save.
            GetSingleton().DefaultImageTitles = val;
        }

        //Function to retrieve the default scale label setting
        public static bool GetDefaultScaleLabels()
        {
            return GetSingleton().DefaultScaleLabels;
        }
        public static void SetDefaultScaleLabels(bool val)
        {
            GetSingleton().DefaultScaleLabels = val;
        }

        //Function to retrieve the default single page number setting
        public static bool GetDrawSinglePageNumbers()
        {
            // SinglePageNumbers is the private property over mDrawSinglePageNumbers, saved under
            // the DrawSinglePageNumbers element.
            return GetSingleton().SinglePageNumbers;
        }
        public static void SetDrawSinglePageNumbers(bool val)
        {
            GetSingleton().SinglePageNumbers = val;
        }

        //Functions to retrieve the default image title font
        public static void GetImageTitleFont(out string fontName, out float size, out System.Drawing.Color foreColor, out bool useOffset, out System.Drawing.Color offsetColor)
        {
            // All five out values come from the same instance, each read through GetSingleton.
            fontName = GetSingleton().ImageTitleFont;
            size = GetSingleton().ImageTitleFontSize;
            foreColor = GetSingleton().ImageTitleColor;
            offsetColor = GetSingleton().ImageTitleOffsetColor;
            useOffset = GetSingleton().ImageTitleUseOffset;
        }
        
        //Functions to set
        public static void SetImageTitleFont(string fontName, float size, System.Drawing.Color foreColor, bool useOffset, System.Drawing.Color offsetColor)
        {
            // Stores all five values and then rewrites the whole options file, so any other
            // pending in-memory changes are saved at the same time.
            GetSingleton().ImageTitleFont = fontName;
            GetSingleton().ImageTitleFontSize = size;
            GetSingleton().ImageTitleColor = foreColor;
            GetSingleton().ImageTitleUseOffset = useOffset;
            GetSingleton().ImageTitleOffsetColor = offsetColor;

            GetSingleton().SaveOptions();
        }

        //Functions to retrieve the default Image11 font
        public static void GetImage11Font(out string fontName, out float size, out System.Drawing.Color foreColor, out bool useOffset, out System.Drawing.Color offsetColor)
        {
            // Same shape as GetImageTitleFont, but it returns the Image11 settings.
            fontName = GetSingleton().Image11Font;
            size = GetSingleton().Image11Size;
            foreColor = GetSingleton().Image11Color;
            useOffset = GetSingleton().Image11UseOffset;
            offsetColor = GetSingleton().Image11OffsetColor;
        }

        //Functions to set the default image 11 font
        public static void SetImage11Font(string fontName, float size, System.Drawing.Color foreColor, bool useOffset, System.Drawing.Color offsetColor)
        {
            GetSingleton().Image11Font = fontName;
            GetSingleton().Image11Size = size;
            GetSingleton().Image11Color = foreColor;
            GetSingleton().Image11OffsetColor = offsetColor;
            GetSingleton().Image11UseOffset = useOffset;

            // As with the title font, this saves the whole file, including unrelated pending
            // changes.
            GetSingleton().SaveOptions();
        }

        //Functions to retrieve the ruler settings
        public static TickRulerSettings GetRulerSettings()
        {
            // Hands out the result of MakeCopy, not the stored field object; to change the
            // default, pass the edited object to SetRulerSettings.
            return GetSingleton().RulerSettings;
        }

        //Functions to set Ruler settings
        public static void SetRulerSettings(TickRulerSettings settings)
        {
            // Stores the argument passed through MakeCopy and does not write the file. A null
            // argument throws NullReferenceException in the private setter.
            GetSingleton().RulerSettings = settings;
        }

        /// <summary>
        /// Reporting_3D selects the main page setup, and every other editing mode gets the 2D one;
        /// in both cases the caller receives a copy.
        /// </summary>
        public static PageSetupData GetPageSetup()
        {
            //Switch based on the mode
            if(LayoutMode.Mode == EditingMode.Reporting_3D)
            {
                //Patient mode
                return GetSingleton().PageSetup;
            }
            else
            {
                //2D Mode
                return GetSingleton().PageSetup2D;
            }
        }

        /// <summary>
        /// Uses the same mode test as GetPageSetup, so a set followed by a get in the same mode
        /// reaches the same field. The change stays in memory until the next save.
        /// </summary>
        public static void SetPageSetup(PageSetupData pageSettings)
        {
            //Switch based on the mode
            if (LayoutMode.Mode == EditingMode.Reporting_3D)
            {
                //Patient mode
                GetSingleton().PageSetup = pageSettings;
            }
            else
            {
                //2D Mode
                GetSingleton().PageSetup2D = pageSettings;
            }
        }

        /// <summary>
        /// The three state-persistence properties change memory only; their values reach the file
        /// on the next save.
        /// </summary>
        public static bool IsSaveStateIncludeImageCache
        {
            get
            {
                return GetSingleton().SaveStateIncludeCache;
            }
            set
            {
                GetSingleton().SaveStateIncludeCache = value;
            }
        }

        public static bool IsSaveStateInclude2DImages
        {
            get
            {
                return GetSingleton().SaveStateInclude2DImages;
            }
            set
            {
                GetSingleton().SaveStateInclude2DImages = value;
            }
        }

        public static bool IsSaveStateOnExit
        {
            get
            {
                return GetSingleton().SaveStateOnExit;
            }
            set
            {
                GetSingleton().SaveStateOnExit = value;
            }
        }

        //Functipns to set and get the Pdf Export settings
        public static int GetPdfImageQuality()
        {
            return GetSingleton().PdfImageQuality;
        }
        public static void SetPdfImageQuality(int val)
        {
            // Stores the quality unchanged, then saves the whole file immediately.
            GetSingleton().PdfImageQuality = val;
            GetSingleton().SaveOptions();
        }
        public static PDFCompression GetPdfCompression()
        {
            return GetSingleton().PdfCompression;
        }
        public static void SetPdfCompression(PDFCompression val)
        {
            // Stores the setting, then saves the whole file immediately; the compression is
            // written by name.
            GetSingleton().PdfCompression = val;
            GetSingleton().SaveOptions();
        }

        //Setter and Getter for the Margin View function
        public static bool GetViewMargins()
        {
            return GetSingleton().ViewMargins;
        }
        public static void SetViewMargins(bool val)
        {
            // Not persisted: neither margin flag is part of the saved XML.
            GetSingleton().ViewMargins = val;
        }

		//Setter and Getter for the hard margin view function
		public static bool GetViewHardMargins()
		{
			return GetSingleton().ViewHardMargins;
		}
		public static void SetViewHardMargins(bool val)
		{
			// Same as SetViewMargins, in memory for this process only.
			GetSingleton().ViewHardMargins = val;
		}

        //Internal properties
        //*******************************************************
        bool ShowDialogOnAdd
        {
            get
            {
                return mShowDialogOnImageAdd;
            }
            set
            {
                mShowDialogOnImageAdd = value;
            }
        }

        bool AutoUpdate
        {
            get
            {
                return mAutoUpdate;
            }
            set
            {
                mAutoUpdate = value;
            }
        }

        bool DefaultImageTitles
        {
            get
            {
                return mDefaultImageTitles;
            }
            set
            {
                mDefaultImageTitles = value;
            }
        }

        bool DefaultScaleLabels
        {
            get
            {
                return mDefaultImageScaleLabels;
            }
            set
            {
                mDefaultImageScaleLabels = value;
            }
        }

        bool SinglePageNumbers
        {
            get
            {
                return mDrawSinglePageNumbers;
            }
            set
            {
                mDrawSinglePageNumbers = value;
            }
        }

        //Image title font retrieval and set functions
        string ImageTitleFont
        {
            get
            {
                return mImageTitleFont;
            }
            set
            {
                mImageTitleFont = value;
            }
        }
        float ImageTitleFontSize
        {
            get
            {
                return mImageTitleSize;
            }
            set
            {
                mImageTitleSize = value;
            }
        }
        System.Drawing.Color ImageTitleColor
        {
            get
            {
                return mImageTitleClr;
            }
            set
            {
                mImageTitleClr = value;
            }
        }
        System.Drawing.Color ImageTitleOffsetColor
        {
            get
            {
                return mImageTitleOffsetClr;
            }
            set
            {
                mImageTitleOffsetClr = value;
            }
        }
        bool ImageTitleUseOffset
        {
            get
            {
                return mImageTitleUseOffset;
            }
            set
            {
                mImageTitleUseOffset = value;
            }
        }

        //Image 11 title font retrieval and set functions
        string Image11Font
        {
            get
            {
                return mImage11Font;
            }
            set
            {
                mImage11Font = value;
            }
        }
        float Image11Size
        {
            get
            {
                return mImage11Size;
            }
            set
            {
                mImage11Size = value;
            }
        }
        System.Drawing.Color Image11Color
        {
            get
            {
                return mImage11Clr;
            }
            set
            {
                mImage11Clr = value;
            }
        }
        System.Drawing.Color Image11OffsetColor
        {
            get
            {
                return mImage11OffsetClr;
            }
            set
            {
                mImage11OffsetClr = value;
            }
        }
        bool Image11UseOffset
        {
            get
            {
                return mImage11UseOffset;
            }
            set
            {
                mImage11UseOffset = value;
            }
        }

        //Ruler Setting Properties
        TickRulerSettings RulerSettings
        {
            get
            {
                // Every read, including the one behind GetRulerSettings, goes through MakeCopy
                // rather than exposing mDefaultRulerSettings.
                return mDefaultRulerSettings.MakeCopy();
            }
            set
            {
                // value must not be null, because MakeCopy is called on it before anything is
                // stored.
                mDefaultRulerSettings = value.MakeCopy();
            }
        }

        //Printer Setting Properties
        PageSetupData PageSetup
        {
            get
            {
                // Same copy-in, copy-out rule as RulerSettings, applied to the main page setup.
                return _DefaultPageSettings.MakeCopy();
            }
            set
            {
                _DefaultPageSettings = value.MakeCopy();
            }
        }

        //2D Printer Setting Properties
        PageSetupData PageSetup2D
        {
            get
            {
                // Same copy-in, copy-out rule, applied to the 2D page setup that LoadOptions makes
                // landscape by default.
                return _Default2DPageSettings.MakeCopy();
            }
            set
            {
                _Default2DPageSettings = value.MakeCopy();
            }
        }

        //State Persistence Properties
        bool SaveStateIncludeCache
        {
            get
            {
                return mSaveStateIncludeImageCache;
            }
            set
            {
                mSaveStateIncludeImageCache = value;
            }
        }

        bool SaveStateInclude2DImages
        {
            get
            {
                return mSaveStateInclude2DImages;
            }
            set
            {
                mSaveStateInclude2DImages = value;
            }
        }

        bool SaveStateOnExit
        {
            get
            {
                return mSaveStateOnExit;
            }
            set
            {
                mSaveStateOnExit = value;
            }
        }

        //PDF Export Properties
        int PdfImageQuality
        {
            get
            {
                return mPdfImageQuality;
            }
            set
            {
                mPdfImageQuality = value;
            }
        }

        PDFCompression PdfCompression
        {
            get
            {
                return mPdfCompression;
            }
            set
            {
                mPdfCompression = value;
            }
        }

        //Margin View Properties
        bool ViewMargins
        {
            get
            {
                return _ViewMargins;
            }
            set 
            { 
                _ViewMargins = value;
            }
        }

        bool ViewHardMargins
        {
            get
            {
                return _ViewHardMargins;
            }
            set
            {
                _ViewHardMargins = value;
            }
        }

    }
}
