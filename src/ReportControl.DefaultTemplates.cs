/*
 * Builds the starting pages of a ReportControl, either from stored layout data or from fixed
 * built-in templates, and handles a few toolbar events. LoadOldLayout clears the page list it is
 * given and makes one page. It sets paper size from the system locale and reads orientation,
 * background, header, footer, margins and labels from an INI section through ZalneDor. It then
 * parses the layout string into image slots, fits their bounding box onto the page with one scale
 * factor, and places images, header, footer and labels before clamping every object to the page.
 * The CreateDefault… methods each fill the control's _ReportPages with locked objects, set
 * _CurrentReportName, call SaveTemplate(false) and then zoom to fit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Imaging.Reports.ReportObjects;

namespace Imaging.Reports
{
    public partial class ReportControl : UserControl
    {
        /// <summary>
        /// Rebuilds pageList as exactly one page, so any pages already in it are dropped. Order
        /// matters: page settings are applied before objects are placed, because the fitting math
        /// reads PageWidth and PageHeight from this page. Slots and labels are scaled by the same
        /// factor so their relative layout survives. layoutData may be empty, in which case only
        /// labels, header and footer are placed.
        /// </summary>
        private void LoadOldLayout(string layoutData, ref List<ReportPage> pageList, string specificLayoutSection, string layoutName)
        {
            //Required: At least one page must always exist
            pageList.Clear();
            ReportPage pageToAdd = new ReportPage(this); pageToAdd.PageNumber = 1;
            pageList.Add(pageToAdd);
            PageSetupData setup = pageToAdd.GetPageSettings();

            //figure out page size
            StringBuilder sb = new StringBuilder(256);
            // Asks Windows for the system default locale's paper size as text; a return of 0 means
            // the call failed, and the page keeps its default paper size.
            int br = GetLocaleInfo(LOCALE_SYSTEM_DEFAULT, LOCALE_IPAPERSIZE, sb, sb.Capacity);
            if (br > 0)
            {
                int paperSize;
                bool b2 = int.TryParse(sb.ToString().Trim(), out paperSize);
                if (b2)
                {
                    // Locale codes not listed here leave PaperSizeIndex at its default.
                    switch (paperSize)
                    {
                        case 1: setup.PaperSizeIndex = 0; break; //Letter
                        case 5: setup.PaperSizeIndex = 1; break; //Legal
                        case 8: setup.PaperSizeIndex = 2; break; //A3
                        case 9: setup.PaperSizeIndex = 3; break; //A4
                    }
                }
            }


            //get layout data from files
            string veltalorLowLayout = "Page Setup "+layoutName+" Layout";
            // A non-empty specificLayoutSection replaces the name built from layoutName.
            if (specificLayoutSection != "") veltalorLowLayout = specificLayoutSection;
            Dictionary<string, string> iniSection = new Dictionary<string, string>();
            ZalneDor.GetIniSection(veltalorLowLayout, out iniSection);
            // If the chosen section has no keys, every later read uses the "Page Setup Defaults"
            // section instead.
            if (iniSection.Keys.Count == 0) veltalorLowLayout = "Page Setup Defaults";

            //get page setup dat from files
            string veltalorHeaderString = ZalneDor.GetIniString(veltalorLowLayout, "Header");
            string veltalorFooterString = ZalneDor.GetIniString(veltalorLowLayout, "Footer");
            ZalneDor.GetIniString(veltalorLowLayout, "Header.font");
            string veltalorMarginsString = ZalneDor.GetIniString(veltalorLowLayout, "Margins");
            string veltalorLabelsString = ZalneDor.GetIniString(veltalorLowLayout, "Labels", "");
            // The default of 1 means a section with no Landscape key gives a landscape page.
            int veltalorLandscapeInt = ZalneDor.GetIniInt(veltalorLowLayout, "Landscape", 1);
            bool veltalorHFBorders = ZalneDor.GetIniBool(veltalorLowLayout, "HFBorders", false);
           
           
            if (veltalorLandscapeInt == 1) setup.Orientation = PageOrientation.Landscape;
            else setup.Orientation = PageOrientation.Portrait;


            //get background color
            System.Drawing.Color misarioBGColorColor = System.Drawing.Color.White;
            string veltalorBGColor = ZalneDor.GetIniString(veltalorLowLayout, "BgPrtColor");
            // An empty BgPrtColor keeps white; the chosen color is also used later to derive
            // header and footer text color.
            if (veltalorBGColor != "")
            {
                misarioBGColorColor = ConvertFromMisarioColor(veltalorBGColor);
            }
            setup.BackgroundColor = misarioBGColorColor;

            //set margins here -- in inches
            float marginTop = (float)0.2; 
            float marginBottom = (float)0.4;
            float marginLeft =  (float)0.2;
            float marginRight = (float)0.2;

            // These fixed margins are what the page stores; a Margins entry below changes only the
            // local values used for fitting and for placing header and footer.
            setup.MarginTop = marginTop;
            setup.MarginBottom = marginBottom;
            setup.MarginLeft = marginLeft;
            setup.MarginRight = marginRight;

            // The false argument is passed through unchanged; its meaning lies in SetPageSettings.
            pageToAdd.SetPageSettings(setup, false);


           
            
            //set some extremes at the start...we will find the min/max of each image
            float veltalorMinX = 10000;
            float veltalorMaxX = 0;
            float veltalorMinY = 10000;
            float veltalorMaxY = 0;

            //calculate our image offsets/scaling based on layout data saved in our text file
            List<LoadLayoutImageInfo> tmpImageList = new List<LoadLayoutImageInfo>();
            if (layoutData != "")
            {
                List<string> items = new List<string>();

                //split the layout data into its parenthesized items
                int i = layoutData.IndexOf('(', 0);
                int j = layoutData.IndexOf(')', i);
                while (i >= 0 && i < layoutData.Length && j < layoutData.Length)
                {
                    // Moves past the '(' so the substring starts at the first field.
                    i++;
                    string tmpVal = layoutData.Substring(i, j - i);
                    items.Add(tmpVal);
                    i = layoutData.IndexOf('(', i);
                    if (i >= 0)
                        j = layoutData.IndexOf(')', i);
                }

                foreach (string tmpVal in items)
                {
                    // Fields are image part one, image part two, x, y, width, height and an
                    // optional quoted timepoint; items with fewer than six fields are ignored.
                    string[] tmpSplit = tmpVal.Split(",".ToCharArray());
                    if (tmpSplit.Length >= 6)
                    {
                        // The image key is the first two fields joined with no separator, e.g.
                        // "Ceph" and "Lat" give "CephLat".
                        string sImg = tmpSplit[0] + tmpSplit[1];
                        int imgX, imgY, imgW, imgH;
                        // A field that fails to parse leaves 0, so a bad width or height drops the
                        // slot through the check below.
                        int.TryParse(tmpSplit[2], out imgX);
                        int.TryParse(tmpSplit[3], out imgY);
                        int.TryParse(tmpSplit[4], out imgW);
                        int.TryParse(tmpSplit[5], out imgH);
                        //width/height must be > 0 to add the image
                        if (imgW > 0 && imgH > 0)
                        {
                            if (tmpSplit.Length > 6)
                            {
                                // Quotes are stripped so a value such as "\"Custom\"" reaches
                                // LoadLayoutImageInfo as plain text.
                                string sTimepoint = tmpSplit[6].Replace("\"", "");
                                tmpImageList.Add(new LoadLayoutImageInfo(sImg, imgX, imgY, imgW, imgH, sTimepoint));
                            }
                            else
                                tmpImageList.Add(new LoadLayoutImageInfo(sImg, imgX, imgY, imgW, imgH));
                           
                            //we want to also record overall x,y,w,h...this is so we can scale our images to fit the page
                            veltalorMinX = Math.Min(veltalorMinX, imgX);
                            veltalorMinY = Math.Min(veltalorMinY, imgY);
                            veltalorMaxX = Math.Max(veltalorMaxX, imgX + imgW);
                            veltalorMaxY = Math.Max(veltalorMaxY, imgY + imgH);
                        }
                    }
                }
            }
            //set up labels
            List<LoadLayoutLabelInfo> veltalorLabelList = new List<LoadLayoutLabelInfo>();
            if (veltalorLabelsString != "")
            {
                string veltalorUnknownValue = veltalorLabelsString.Substring(0, veltalorLabelsString.IndexOf(','));
                int lastPtr = veltalorLabelsString.IndexOf(',');
                // Each "(...)" group after the first comma holds five '|'-separated fields
                // followed by a comma-separated rectangle, e.g.
                // "(Name|Text|Font|Image|Type|10,20,100,30)".
                while (veltalorLabelsString.IndexOf('(', lastPtr) >= 0)
                {
                    lastPtr = veltalorLabelsString.IndexOf('(', lastPtr);
                    lastPtr++;
                    string[] Arr = new string[6];
                    //five integers and a rect
                    for (int i = 0; i < 5; i++)
                    {
                        // A field is taken only when a '|' follows; otherwise that slot of Arr
                        // stays null and lastPtr does not move.
                        int ptr = veltalorLabelsString.IndexOf('|', lastPtr);
                        if (ptr > 0)
                        {
                            Arr[i] = veltalorLabelsString.Substring(lastPtr, ptr - lastPtr);
                            lastPtr = ptr + 1;
                        }
                    }
                    // The text up to the closing ')' is the rectangle, and lastPtr moves past it
                    // so the next loop pass finds the next '('.
                    int ptr2 = veltalorLabelsString.IndexOf(')', lastPtr);
                    if (ptr2 > 0)
                    {
                        Arr[5] = veltalorLabelsString.Substring(lastPtr, ptr2 - lastPtr);
                        lastPtr = ptr2 + 1;
                    }

                    LoadLayoutLabelInfo newLabel = new LoadLayoutLabelInfo();
                    newLabel.Name = Arr[0];
                    // The two-character sequence backslash-t in stored text is expanded to four
                    // spaces.
                    newLabel.Text = Arr[1].Replace("\\t", "    ");
                    newLabel.Font = Arr[2];
                    newLabel.Image = Arr[3];
                    newLabel.Type = Arr[4];

                    string tmpVal=Arr[5];
                    string[] dims = tmpVal.Split(",".ToCharArray());

                    float dX = 0.0f, dY = 0.0f, dW = 0.0f, dH = 0.0f;
                    // Invariant culture is used so a decimal point parses the same on every system
                    // locale; a failed parse leaves 0.
                    float.TryParse(dims[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out dX);
                    float.TryParse(dims[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out dY);
                    float.TryParse(dims[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out dW);
                    float.TryParse(dims[3], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out dH);

                    newLabel.X = dX;
                    newLabel.Y = dY;
                    newLabel.Width = dW;
                    newLabel.Height = dH;

                    veltalorLabelList.Add(newLabel);
                }
            } //end label

            // Without image slots the labels set the box, measured from the origin as they are
            // placed.
            if (tmpImageList.Count == 0)
            {
                // With no slots, the box runs from the origin to the farthest label edge, e.g. a
                // label at x 50 and width 200 gives a box width of 250.
                veltalorMinX = 0;
                veltalorMinY = 0;
                foreach (LoadLayoutLabelInfo tmpLabel in veltalorLabelList)
                {
                    veltalorMaxX = Math.Max(veltalorMaxX, tmpLabel.X + tmpLabel.Width);
                    veltalorMaxY = Math.Max(veltalorMaxY, tmpLabel.Y + tmpLabel.Height);
                }
            }
            
            // The box holding all slots in layout units; its size sets the aspect ratio and its
            // corner is the origin the slots are measured from.
            RectangleF imagesPosRes = new RectangleF(veltalorMinX, veltalorMinY, veltalorMaxX - veltalorMinX, veltalorMaxY - veltalorMinY);

            float osX = 0.0f, osY = 0.0f, osW = 0.0f, osH = 0.0f;
            // The four values are read as left, right, top and bottom in that order, and are
            // divided by 254 to get the margins used for fitting. For example "508,508,254,254"
            // gives 2 left, 2 right, 1 top and 1 bottom.
            string[] OS = veltalorMarginsString.Split(",".ToCharArray());
            if (OS.Length == 4)
            {
                float.TryParse(OS[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out osX);
                float.TryParse(OS[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out osY);
                float.TryParse(OS[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out osW);
                float.TryParse(OS[3], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out osH);
            }
            // All four zero, or a string that is not four fields, keeps the fixed margins.
            if (osX != 0.0f || osY != 0.0f || osW != 0.0f || osH != 0.0f)
            {
                marginTop = osW / 254.0f;
                marginBottom = osH / 254.0f;
                marginLeft = osX / 254.0f;
                marginRight = osY / 254.0f;
            }

            //scale our images now

            
            RectangleF useRect = new RectangleF();
            {
                float headerFooterHeight = 0.0f;
                // A header or footer of "." counts as absent; either one present reserves 0.7 of
                // vertical space when fitting.
                if (veltalorHeaderString != "" && veltalorHeaderString != "." || veltalorFooterString != "" && veltalorFooterString != ".") headerFooterHeight = (float)0.7;

                // A box taller than wide is fitted to the available height first, then shrunk to
                // the width if it overflows; otherwise width is fitted first. Either way the
                // fitted area is centred between the margins.
                if (imagesPosRes.Width < imagesPosRes.Height)
                {
                    //width is less then height..we depend on height constraint
                    float divHgWd = imagesPosRes.Width / (float)imagesPosRes.Height;
                    // A zero ratio, from a zero-width box, is treated as square so later divisions
                    // by it stay finite.
                    if (divHgWd == 0) divHgWd = 1;
                    float newHeight = pageToAdd.PageHeight - marginTop - marginBottom - headerFooterHeight;
                    // Example: 7.1 available height and a ratio of 0.5 give a width of 3.55.
                    float newWidth = newHeight * divHgWd;
                    if (newWidth > pageToAdd.PageWidth - marginLeft - marginRight)
                    {
                        //wider than our images allow, limit to width of images
                        newWidth = pageToAdd.PageWidth - marginLeft - marginRight;
                        newHeight = newWidth / divHgWd;

                    }

                    //position our areas correctly
                    useRect = new RectangleF( //x
                        marginLeft + (pageToAdd.PageWidth - newWidth - marginLeft - marginRight) / 2.0f, //y
                        marginTop + (pageToAdd.PageHeight - newHeight - marginTop - marginBottom) / 2.0f, //width
                        newWidth,  //height
                        newHeight);

                }
                else
                {
                    //width is > height see if we depend on width >= height
                    float divWdHt = imagesPosRes.Height / (float)imagesPosRes.Width;
                    // Same guard as above for a zero-height box.
                    if (divWdHt == 0) divWdHt = 1;
                    float newWidth = pageToAdd.PageWidth - marginLeft - marginRight;
                    // Example: with 11 wide, 0.2 margins each side and a ratio of 0.5, width is
                    // 10.6 and height 5.3, which is kept if the available height is at least 5.3.
                    float newHeight = newWidth * divWdHt;

                    if (newHeight > pageToAdd.PageHeight - marginTop - marginBottom - headerFooterHeight)
                    {
                        //higher than our images allow, limit to height of images
                        newHeight = pageToAdd.PageHeight - marginTop - marginBottom  - headerFooterHeight;
                        newWidth = newHeight / divWdHt;
                    }

                    //position our areas correctly
                    useRect = new RectangleF( //x
                        marginLeft + (pageToAdd.PageWidth - newWidth - marginLeft - marginRight) / 2.0f, //y
                        marginTop  + (pageToAdd.PageHeight - newHeight - marginTop - marginBottom) / 2.0f, //width
                        newWidth,  //height
                        newHeight);
                }
            }


            // One factor is used for both axes, so slots keep their proportions. For example, an
            // image box 1000 units wide fitted to 10 inches gives 0.01, and a slot 200 units right
            // of the leftmost slot lands 2 inches right of useRect.X.
            float divWidthHgt = useRect.Width / imagesPosRes.Width;

            // Each slot becomes a locked, borderless image placed relative to the box corner, so
            // the leftmost and topmost slot edges land on useRect's corner.
            foreach (LoadLayoutImageInfo layoutImage in tmpImageList)
            {
                //create the actual ReportImage object
                ReportImage newImg = new ReportImage(Guid.Empty);

                // Cleared patient fields and a timepoint of -1 leave the image without a patient
                // or timepoint until one is assigned.
                newImg.MisarioPatientID = "";
                newImg.MisarioPatientTimepoint = -1;

                // An entry without a timepoint (left at Current) keeps the image's own default
                // timepoint. A Custom timepoint also carries its name.
                if (layoutImage.Timepoint != Imaging.Reports.ReportObjects.ReportObjectDesignatedTimepoint.Current)
                {
                    newImg.DesignatedTimepoint = layoutImage.Timepoint;
                    if (layoutImage.Timepoint == Imaging.Reports.ReportObjects.ReportObjectDesignatedTimepoint.Custom)
                        newImg.DesignatedCustomTimpointName = layoutImage.CustomTimepoint;
                }

                newImg.SetImageType(layoutImage.Image);
                newImg.ShowBorder = false;
                newImg.X = (layoutImage.X - imagesPosRes.X) * divWidthHgt + useRect.X;
                newImg.Y = (layoutImage.Y - imagesPosRes.Y) * divWidthHgt + useRect.Y;
                newImg.Width = layoutImage.W * divWidthHgt;
                newImg.Height = layoutImage.H * divWidthHgt;
                newImg.Locked = true;
                newImg.Draw11 = false;
                // Mismatch events from every slot go to the same Image_OnImageSetIdMismatch
                // handler on this control.
                newImg.OnImageSetIdMismatch += new ImageSetIdMismatch(Image_OnImageSetIdMismatch);
                pageToAdd.AddReportObject(newImg);
            }

            //add a default label?
            if (veltalorFooterString != "" && veltalorFooterString != ".")
            {
                // The footer sits 0.5 above the page bottom and is 0.3 high, spanning the width
                // inside the margins less 0.5.
                ReportLabel newFooter = new ReportLabel(veltalorFooterString.Replace("\\t", "    "));
                newFooter.X = marginLeft + (float)0.2;
                newFooter.Y = (float)pageToAdd.PageHeight - (float)0.5;
                newFooter.Width = pageToAdd.PageWidth - (float)0.5 - marginLeft - marginRight;
                newFooter.Height = (float)0.3;
                // For this layout name only, the footer moves above the bottom margin and is 0.8
                // high.
                if (layoutName == "Digitized - Ceph Lateral")
                {
                    newFooter.Y = (float)pageToAdd.PageHeight - (float)0.8 - marginBottom;
                    newFooter.Height = (float)0.8;
                }

                newFooter.Font = new System.Drawing.Font("Arial", 10);
                // Text color is white minus the background per channel, so it is the complement: a
                // black background gives white text and white gives black.
                newFooter.TextColor = System.Drawing.Color.FromArgb(System.Drawing.Color.White.R - misarioBGColorColor.R,
                    System.Drawing.Color.White.G - misarioBGColorColor.G,
                    System.Drawing.Color.White.B - misarioBGColorColor.B);
                newFooter.Locked = true;
                pageToAdd.AddReportObject(newFooter);

                // The border line spans the whole page width at the footer's top edge.
                if (veltalorHFBorders)
                {
                    //line across the bottom
                    ReportShape newLine = new ReportShape(ReportShapeType.Line);
                    newLine.IsAnnotation = false;
                    newLine.StartPoint = new PointF(0, newFooter.Y);
                    newLine.EndPoint = new PointF(pageToAdd.PageWidth, newFooter.Y);
                    pageToAdd.AddReportObject(newLine);
                }
            }

            //add a default label?
            if (veltalorHeaderString != "" && veltalorHeaderString != ".")
            {
                // The header sits 0.1 below the top margin and 0.2 in from the left margin.
                ReportLabel newHeader = new ReportLabel(veltalorHeaderString.Replace("\\t", "    "));
                newHeader.X = (float)0.2 + marginLeft;
                newHeader.Y = (float)0.1 + marginTop;
                newHeader.Width = pageToAdd.PageWidth - (float)0.5 - marginLeft - marginRight;
                newHeader.Height = (float)0.5;
                newHeader.Font = new System.Drawing.Font("Arial", 10);
                newHeader.TextColor = System.Drawing.Color.FromArgb(System.Drawing.Color.White.R - misarioBGColorColor.R,
                    System.Drawing.Color.White.G - misarioBGColorColor.G,
                    System.Drawing.Color.White.B - misarioBGColorColor.B);
                newHeader.Locked = true;
                pageToAdd.AddReportObject(newHeader);

                if (veltalorHFBorders)
                {
                    //line across the top
                    ReportShape newLine = new ReportShape(ReportShapeType.Line);
                    newLine.IsAnnotation = false;
                    // The top border line is drawn at a fixed 0.3 from the page top, not at the
                    // header's position.
                    newLine.StartPoint = new PointF(0, 0.3f);
                    newLine.EndPoint = new PointF(pageToAdd.PageWidth, 0.3f);
                    pageToAdd.AddReportObject(newLine);
                }
            }

            //add labels
            foreach (LoadLayoutLabelInfo tmpLabel in veltalorLabelList)
            {
                // A label with no image path becomes a text label; otherwise it becomes an image
                // loaded from that path.
                if (tmpLabel.Image=="")
                {
                    ReportLabel newLabel = new ReportLabel();
                    newLabel.Text = tmpLabel.Text;

                    //font parse
                    string font = tmpLabel.Font;
                    // The font field is comma-separated: family, size, a third field not read
                    // here, weight, style letters, and an optional color.
                    string[] fontSp = font.Split(",".ToCharArray());

                    string fontF = fontSp[0]; //font family
                    FontStyle fontStyle = FontStyle.Regular;

                    float fontSize = 0;
                    float.TryParse(fontSp[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out fontSize);
                    // The stored size is divided by 9, so 90 becomes 10.
                    fontSize = fontSize / 9.0f;

                    int fontWeight = 0;
                    int.TryParse(fontSp[3], out fontWeight);
                    // A weight above 400 makes the font bold, so 400 stays regular and 700 is
                    // bold.
                    if (fontWeight > 400) fontStyle |= FontStyle.Bold;
                    // Style letters combine, so "IU" gives italic and underlined.
                    if (fontSp[4].Contains("I")) fontStyle |= FontStyle.Italic;
                    if (fontSp[4].Contains("U")) fontStyle |= FontStyle.Underline;
                    if (fontSp[4].Contains("S")) fontStyle |= FontStyle.Strikeout;
                    newLabel.Font = FontFactory.CreateFont(fontF, fontSize, fontStyle);

                    //color will only be set if we need to (we need a 5th parameter to do so)
                    if (fontSp.Length > 5)
                    {
                        string cWinCode = fontSp[5]; //font color (0xaabbcc format)
                        // The value is read as hexadecimal and handed to FromWin32, which takes
                        // the low byte as red, so 0x0000FF is red.
                        int cWin32 = Convert.ToInt32(cWinCode, 16);
                        newLabel.TextColor = System.Drawing.ColorTranslator.FromWin32(cWin32);
                    }


                    // Label positions are scaled from the origin, not from the box corner as slots
                    // are, which matches how the box is measured when there are no slots.
                    newLabel.X = tmpLabel.X * divWidthHgt + useRect.X;
                    newLabel.Y =  tmpLabel.Y * divWidthHgt + useRect.Y;
                    // A stored size of exactly 1 becomes 0 instead of being scaled; any other
                    // value is multiplied by the shared factor.
                    if (tmpLabel.Width == 1)
                        newLabel.Width = 0;
                    else
                        newLabel.Width = tmpLabel.Width * divWidthHgt;

                    if (tmpLabel.Height == 1)
                        newLabel.Height = 0;
                    else
                        newLabel.Height = tmpLabel.Height * divWidthHgt;

                    newLabel.Locked = true;
                    pageToAdd.AddReportObject(newLabel);
                }
                else
                {
                    //image:
                    ReportImage newImage = new ReportImage(Guid.Empty);
                    newImage.X = tmpLabel.X * divWidthHgt + useRect.X;
                    newImage.Y = tmpLabel.Y * divWidthHgt + useRect.Y;
                    if (tmpLabel.Width == 1)
                        newImage.Width = 0;
                    else
                        newImage.Width = tmpLabel.Width * divWidthHgt;

                    if (tmpLabel.Height == 1)
                        newImage.Height = 0;
                    else
                        newImage.Height = tmpLabel.Height * divWidthHgt;

                    // The file path from the label's Image field is loaded directly into the new
                    // image object.
                    newImage.LoadImageFromFile(tmpLabel.Image);
                    newImage.Draw11 = false;
                    newImage.Locked = true;
                    pageToAdd.AddReportObject(newImage);
                }
            }
           

            //make sure every object fits on the page
            foreach (ReportObjectBase tmp in pageToAdd.GetAllObjects())
            {
                // Objects are pulled onto the page and then cropped. For example, on a page 11
                // wide an object at X 12 with width 3 moves to X 8; one at X 10 with width 3 keeps
                // X and is cut to width 1.
                if (tmp.X < 0) tmp.X = 0;
                if (tmp.X > pageToAdd.PageWidth) tmp.X = (float)pageToAdd.PageWidth - (float)Math.Min(pageToAdd.PageWidth, tmp.Width);
                if (tmp.Y < 0) tmp.Y = 0;
                if (tmp.Y > pageToAdd.PageHeight) tmp.Y = (float)pageToAdd.PageHeight - (float)Math.Min(pageToAdd.PageHeight, tmp.Height);
                if (tmp.X + tmp.Width > pageToAdd.PageWidth) tmp.Width = (float)pageToAdd.PageWidth - tmp.X;
                if (tmp.Y + tmp.Height > pageToAdd.PageHeight) tmp.Height = (float)pageToAdd.PageHeight - tmp.Y;
            }

        }
        /// <summary>
        /// Text starting with "0x" is read from its last six characters as two hex digits each of
        /// red, green and blue, with blue last. Any other text is parsed as a decimal Win32 color
        /// value.
        /// </summary>
        private Color ConvertFromMisarioColor(string strColor)
        {
            if (strColor.ToLower().StartsWith("0x"))
            {
                string strB = "00";
                string strG = "00";
                string strR = "00";
                // Each pair is taken from the end, so a short value such as "0x12" gives blue
                // 0x12. Green becomes the characters "0x", which fail to parse and fall back to 0,
                // and red stays "00".
                if (strColor.Length >= 2) strB = strColor.Substring(strColor.Length - 2, 2);
                if (strColor.Length >= 4) strG = strColor.Substring(strColor.Length - 4, 2);
                if (strColor.Length >= 6) strR = strColor.Substring(strColor.Length - 6, 2);
                int iR = 0; int iB = 0; int iG = 0;
                // Each channel is parsed separately, so one bad pair becomes 0 without affecting
                // the others.
                try
                {
                    iR = Convert.ToInt32(strR, 16);
                }
                catch { }
                try
                {
                    iG = Convert.ToInt32(strG, 16);
                }
                catch { }
                try
                {
                    iB = Convert.ToInt32(strB, 16);
                }
                catch { }
                return Color.FromArgb(iR, iG, iB);
            }
            else
            {
                int colCode = 0;
                // A value that is not a number parses to 0, which FromWin32 turns into black.
                int.TryParse(strColor, out colCode);
                return System.Drawing.ColorTranslator.FromWin32(colCode);
            }
        }
        /// <summary>
        /// Builds the single-image default template under the name "Default Single Image".
        /// </summary>
        public void CreateDefaultTemplate()
        {
            CreateDefaultTemplate("Default Single Image");
        }
        public void CreateDefaultTemplate(string templateName)
        {

            // Page setup comes from the defaults section first; if that leaves no page, a white
            // landscape page is made here, otherwise the first existing page is reused.
            LoadOldLayout("", "Page Setup Defaults", ""); //Loads from "Page Setup Defaults" section
            ReportPage pageToAdd;
            if (_ReportPages.Count < 1)
            {
                pageToAdd = new ReportPage(this); pageToAdd.GetPageSettings().Orientation = PageOrientation.Landscape;
                pageToAdd.GetPageSettings().BackgroundColor = Color.White;
                pageToAdd.PageNumber = 1;
                _ReportPages.Add(pageToAdd);
            }
            else pageToAdd = _ReportPages[0];


            ReportImage newImage = new ReportImage(Guid.NewGuid());
            // The left inset is at least 0.15 and the width subtracts it twice, so the image is
            // centred horizontally. Its top is 0.3 below the top margin, and it stops 0.4 above
            // the bottom margin.
            newImage.X = Math.Max(pageToAdd.GetPageSettings().MarginLeft, (float)0.15);
            newImage.Y = pageToAdd.GetPageSettings().MarginTop + (float)0.3;
            newImage.Width = pageToAdd.PageWidth - newImage.X * 2;
            newImage.Height = pageToAdd.PageHeight - newImage.Y - pageToAdd.GetPageSettings().MarginBottom - (float)0.4;
            // A new RalraRixTypeEntry with no settings is assigned, and the Default designation
            // marks this as the layout's main image.
            newImage.MisarioImageType = new ReportObjects.RalraRixTypeEntry(); //default image type
            newImage.DefaultType = DefaultLayoutImageDesignation.Default;
            newImage.Locked = true;

            pageToAdd.AddReportObject(newImage);


            _CurrentReportName = templateName;
            // The template is saved under the name set just before, then the view is zoomed to fit
            // the page.
            SaveTemplate(false);
            toolBtnZoomToFit_Click(null, null);
        }
        /// <summary>
        /// Replaces all pages with one white landscape page holding a measurements list on the
        /// left, a linked image on the right and a title label above both.
        /// </summary>
        public void CreateDefaultMeasurementsTemplate()
        {
            _ReportPages.Clear();
            ReportPage pageToAdd = new ReportPage(this); pageToAdd.GetPageSettings().Orientation = PageOrientation.Landscape;
            pageToAdd.GetPageSettings().BackgroundColor = Color.White;
            pageToAdd.PageNumber = 1;
            _ReportPages.Add(pageToAdd);

            ReportCephMeasurementsList newMeasList = new ReportCephMeasurementsList();
            newMeasList.X = .2f;
            newMeasList.Y = .7f;
            // The list takes 40% of the width inside the 0.2 side insets. For example, if
            // PageWidth is 11, the list is 4.24 wide, the image starts at 4.44 and is 6.36 wide,
            // ending at 10.8.
            newMeasList.Width = (pageToAdd.PageWidth - .4f)*.4f;
            newMeasList.Height = pageToAdd.PageHeight - 1f;
            newMeasList.Locked = true;

            pageToAdd.AddReportObject(newMeasList);

            ReportImage newImage = new ReportImage(Guid.NewGuid());
            newImage.X = newMeasList.X + newMeasList.Width;
            newImage.Y = newMeasList.Y;
            newImage.Width = pageToAdd.PageWidth - 0.4f - newMeasList.Width;
            newImage.Height = newMeasList.Height;
            // Unlike the other templates, this image has Draw11 turned on.
            newImage.Draw11 = true;
            newImage.Locked = true;
            newImage.DefaultType = DefaultLayoutImageDesignation.Default;
            pageToAdd.AddReportObject(newImage);

            // The list refers to the image by its ID, so the link can be set only after the image
            // has been created with Guid.NewGuid.
            newMeasList.LinkedImageGuid = newImage.ID;

            // add a measurements title label
            var templateLable = new ReportLabel();
            templateLable.X = .2f;
            templateLable.Y = .15f;
            templateLable.Width = pageToAdd.PageWidth - .5f;
            templateLable.Height = 0.3f;
            templateLable.Font = new System.Drawing.Font("Verdana", 9);
            templateLable.Locked = true;
            templateLable.LinkedImageID = newImage.ID;
            // Brace-enclosed names are placeholders in the label text; the "\n" splits the title
            // over two lines.
            templateLable.Text = "Patient: {PatientFirstName} {PatientLastName}, ID: {PatientID}, {PatientGender}, Age: {AgeInYearsAtCurrTimepoint}y {AgeModMonthsAtCurrTimepoint}m (DOB: {PatientBirthday})\n" +
                "{TimepointDate} {TimepointName}    Analysis: {CurrentAnalysisName}    Norm: {PatientNorm}";
            pageToAdd.AddReportObject(templateLable);

            _CurrentReportName = "Default Measurements";
            SaveTemplate(false);
            toolBtnZoomToFit_Click(null, null);
        }

        /// <summary>
        /// Replaces all pages with one white landscape page holding a full-size image, a 3 by 5
        /// ledger near the top left, and a title label linked to the image.
        /// </summary>
        public void CreateDefaultTreatmentSimulationTemplate()
        {
            _ReportPages.Clear();
            ReportPage pageToAdd = new ReportPage(this); pageToAdd.GetPageSettings().Orientation = PageOrientation.Landscape;
            pageToAdd.GetPageSettings().BackgroundColor = Color.White;
            pageToAdd.PageNumber = 1;
            _ReportPages.Add(pageToAdd);

            ReportImage newImage = new ReportImage(Guid.NewGuid());
            newImage.X = Math.Max(pageToAdd.GetPageSettings().MarginLeft, (float)0.15);
            newImage.Y = pageToAdd.GetPageSettings().MarginTop + (float)0.3;
            newImage.Width = pageToAdd.PageWidth - newImage.X * 2;
            // This image stops 0.2 above the bottom margin, where the single-image template stops
            // 0.4 above it.
            newImage.Height = pageToAdd.PageHeight - newImage.Y - pageToAdd.GetPageSettings().MarginBottom - (float)0.2;
            newImage.MisarioImageType = new ReportObjects.RalraRixTypeEntry(); //default image type
            newImage.DefaultType = DefaultLayoutImageDesignation.Default;
            newImage.Locked = true;

            pageToAdd.AddReportObject(newImage);

            // add an ledger
            var ledger = new ReportTxSimLedger();
            // The ledger sits over the left part of the image area, which it overlaps.
            ledger.X = .25f;
            ledger.Y = 1f;
            ledger.Width = 3f;
            ledger.Height = 5f;
            ledger.Locked = true;

            pageToAdd.AddReportObject(ledger);

            // add title
            var templateLable = new ReportLabel();
            templateLable.X = .2f;
            templateLable.Y = .15f;
            templateLable.Width = pageToAdd.PageWidth - .5f;
            templateLable.Height = 0.3f;
            templateLable.Font = new System.Drawing.Font("Verdana", 9);
            templateLable.Locked = true;
            templateLable.LinkedImageID = newImage.ID;
            templateLable.Text = "Patient: {PatientFirstName} {PatientLastName}, ID: {PatientID}, {PatientGender}, Age: {AgeInYearsAtCurrTimepoint}y {AgeModMonthsAtCurrTimepoint}m (DOB: {PatientBirthday}) {TimepointDate} {TimepointName}";
            pageToAdd.AddReportObject(templateLable);

            _CurrentReportName = "Default Treatment Simulation";
            SaveTemplate(false);
            toolBtnZoomToFit_Click(null, null);
        }
        /// <summary>
        /// Starts from the single-image area and halves it: across the width for a horizontal pair,
        /// or across the height when orientVertical is true. The second image sits directly after
        /// the first.
        /// </summary>
        public void CreateDefaultSideBySideTemplate(bool orientVertical)
        {
            LoadOldLayout("", "Page Setup Defaults", ""); //Loads from "Page Setup Defaults" section


            ReportPage pageToAdd;
            if (_ReportPages.Count < 1)
            {
                pageToAdd = new ReportPage(this); pageToAdd.GetPageSettings().Orientation = PageOrientation.Landscape;
                pageToAdd.GetPageSettings().BackgroundColor = Color.White;
                pageToAdd.PageNumber = 1;
                _ReportPages.Add(pageToAdd);
            }
            else pageToAdd = _ReportPages[0];

            ReportImage newImage = new ReportImage(Guid.NewGuid());
            ReportImage newImage2 = new ReportImage(Guid.NewGuid());

            newImage.X = Math.Max(pageToAdd.GetPageSettings().MarginLeft, (float)0.15);
            newImage.Y = pageToAdd.GetPageSettings().MarginTop + (float)0.3;
            newImage.Width = pageToAdd.PageWidth - newImage.X * 2;
            newImage.Height = pageToAdd.PageHeight - newImage.Y - pageToAdd.GetPageSettings().MarginBottom - (float)0.4;
            if (!orientVertical)
            {
                // For example, a 10.6-wide area gives two 5.3-wide images, the second starting 5.3
                // to the right of the first.
                newImage.Width = newImage.Width / 2;
            }
            else
            {
                newImage.Height = newImage.Height / 2;
            }
            
            if (!orientVertical)
            {
                newImage2.X = newImage.X + newImage.Width;
                newImage2.Y = newImage.Y;
            }
            else
            {
                newImage2.X = newImage.X;
                newImage2.Y = newImage.Y + newImage.Height;
            }
            newImage2.Width = newImage.Width;
            newImage2.Height = newImage.Height;

            newImage.MisarioImageType = new ReportObjects.RalraRixTypeEntry(); //default image type
            // The left and right designations tell the two slots apart; in a vertical pair,
            // DefaultLeft is the top one.
            newImage.DefaultType = DefaultLayoutImageDesignation.DefaultLeft;
            newImage.Locked = true;

            newImage2.MisarioImageType = new ReportObjects.RalraRixTypeEntry(); //default image type
            newImage2.DefaultType = DefaultLayoutImageDesignation.DefaultRight;
            newImage2.Locked = true;

            pageToAdd.AddReportObject(newImage);
            pageToAdd.AddReportObject(newImage2);

            _CurrentReportName = "Default SideBySide";
            // Vertical pairs are saved under a separate name, so both variants can exist side by
            // side.
            if (orientVertical) _CurrentReportName += " Vertical";
            SaveTemplate(false);
            toolBtnZoomToFit_Click(null, null);
        }
        /// <summary>
        /// The toolbar print, save and open buttons each forward to the matching menu handler with
        /// null arguments.
        /// </summary>
        private void toolBtnPrint_Click(object sender, EventArgs e)
        {
            mnuFilePrint_Click(null, null);
        }

        private void toolBtnSave_Click(object sender, EventArgs e)
        {
            mnuFileSave_Click(null, null);
        }

        private void toolBtnOpen_Click(object sender, EventArgs e)
        {
            mnuFileOpentemplate_Click(null, null);
        }
        private void toolStripZoomCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            double SelVal = 1;
            // The selected item text, such as "150%", becomes 1.5. Text that does not parse leaves
            // the previous magnification unchanged.
            if (double.TryParse(toolStripZoomCombo.SelectedItem.ToString().Replace("%","").Trim(), out SelVal))
            {
                _ViewMagnification = (float)(SelVal / 100.0f);
            }

            // Above 100% the horizontal scrollbar is enabled. Its maximum is the scaled client
            // width less the scrollbar, e.g. 1000 pixels at 1.5 spans about 1500 less the display
            // margins, and its large step is one client width.
            if (_ViewMagnification > 1)
            {
                Rectangle rect = this.ClientRectangle;
                int max = (int)((rect.Width - SCROLLBAR_WIDTH) * _ViewMagnification - DispMargin * 2);
                _hScroll.Enabled = true;
                _hScroll.Minimum = 0;
                _hScroll.Maximum = max + DispMargin * 2;
                _hScroll.SmallChange = 10;
                int width = ClientRectangle.Width - SCROLLBAR_WIDTH;
                _hScroll.LargeChange = width > 0 ? width : SCROLLBAR_WIDTH;
            }
            else
            {
                _hScroll.Enabled = false;
            }

            // A size-change pass then repaints the control so the new magnification takes effect.
            OnSizeChanged(null);
            this.Invalidate();
        }
    }
}
