/*
 * Defines a text label placed on a report page, with raw text, a display text built by
 * substitution, font, colour, alignment, an optional border and background, and an optional link
 * to an image by ID and timepoint. Setting Text, calling UpdateText or drawing passes the raw text
 * through VeltalorPatientInfoStrings to refresh _ParsedText, and Draw renders that parsed text
 * scaled to the DPI it is given. SaveToXml writes the layout and LoadFromXml reads it back, while
 * ExportToXml writes the parsed text instead of the raw text. GetContextMenu builds a right-click
 * menu whose handlers change alignment, lock state, deletion and the properties dialog, several of
 * them marking the parent page dirty. SaveSnapshot and RestoreFromSnapshotData capture and reapply
 * the styling fields for undo.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using Imaging.Utility;

namespace Imaging.Reports.ReportObjects
{
   /// <summary>
   /// Summary description for ReportLabel.
   /// </summary>
   public class ReportLabel : ReportObjectBase
   {
      /// <summary>
      /// Raw text as set through Text, a constructor or LoadFromXml. SaveToXml and snapshots store
      /// this form, never the parsed one.
      /// </summary>
      private string _Text = "";
      /// <summary>
      /// Display text derived from _Text by ParsePatientInfo. The Text setter, UpdateText and every
      /// visible Draw recompute it. ExportToXml writes it in place of the raw text.
      /// </summary>
      private string _ParsedText = "";
      /// <summary>
      /// Default font for the constructors that take no font size. Draw never paints with this
      /// object directly; each call builds a rescaled copy from it.
      /// </summary>
      private System.Drawing.Font _Font = FontFactory.CreateFont("Verdana", 12f);
      private System.Drawing.Color _Color = Color.Black;
      private HAlign _HorizAlign;
      private VAlign _VertAlign;
      private bool _ShowBorder = false;
      private bool _ShowBackground = false;
      private Color _BorderColor = Color.Black;
      /// <summary>
      /// Border thickness in the label's own units. Draw multiplies it by 0.03937 and DPI.X to get
      /// a pen width in pixels, so a thickness of 1 at 300 DPI gives about 11.8 pixels.
      /// </summary>
      private float _BorderThickness = 1f;
      /// <summary>
      /// Used only when _ShowBackground is true.
      /// </summary>
      private Color _BackgroundColor = Color.Black;
      /// <summary>
      /// Unit passed to the most recent GetContextMenu call. mnuProps_Click hands it to the
      /// properties dialog, so a dialog opened before any menu was built gets the enum's default
      /// value.
      /// </summary>
      private PageUnit mUsedUnits;

      /// <summary>
      /// Guid.Empty means no link. That value hides the link line in Draw and stops SaveToXml from
      /// writing the ImageLink elements.
      /// </summary>
      private Guid _ImageLink = Guid.Empty;
      /// <summary>
      /// Timepoint used together with _ImageLink when the parent page looks up the image; it stays
      /// -1 until set or loaded.
      /// </summary>
      private int _ImageLinkTP = -1;

      public ReportLabel()
      {
         // Every constructor stores this same type name in the base class field.
         _Type = "ReportLabel";
      }

      public ReportLabel(string text)
      {
         _Type = "ReportLabel";
         // The field is assigned directly, so _ParsedText stays empty and no changed event fires
         // until Text is set, UpdateText is called or the label is drawn.
         _Text = text;
      }

      public ReportLabel(string text, int fontSize)
      {
         _Type = "ReportLabel";
         _Text = text;
         // Replaces the field-initialised default font; the int size is promoted to float.
         _Font = FontFactory.CreateFont("Verdana", fontSize);
      }

      #region Public Properties

      /// <summary>
      /// Get or sets the Horizontal Alignment
      /// </summary>
      public HAlign HorizontalAlignment
      {
         get
         {
            return _HorizAlign;
         }
         set
         {
            _HorizAlign = value;
            // Like the other styling setters, this stores the value first and raises the changed
            // event afterwards, so listeners read the new state.
            RaiseChangedEvent();
         }
      }

      /// <summary>
      /// Get or sets the Vertical Alignment
      /// </summary>
      public VAlign VerticalAlignment
      {
         get
         {
            return _VertAlign;
         }
         set
         {
            _VertAlign = value;
            RaiseChangedEvent();
         }
      }

      /// <summary>
      /// Gets or sets the ReportLabel text
      /// </summary>
      public string Text
      {
         get
         {
            return _Text;
         }
         set
         {
            _Text = value;
            // Parses with the single-argument overload. Draw parses again later with the overload
            // that also receives this label.
            _ParsedText = VeltalorPatientInfoStrings.Get().ParsePatientInfo(_Text);
            RaiseChangedEvent();
         }
      }

      /// <summary>
      /// Gets the text to be / being  displayed  after run-time text substitutions
      /// </summary>
      public string ParsedText
      {
         get
         {
            // Returns the last computed value and does not recompute it on read. After LoadFromXml
            // or RestoreFromSnapshotData it keeps its earlier content until Text, UpdateText or
            // Draw refreshes it.
            return _ParsedText;
         }
      }

      /// <summary>
      /// Gets or sets the selected state
      /// </summary>
      public override bool Selected
      {
         get
         {
            return _Selected;
         }
         set
         {
            // Unlike the styling setters, this raises no changed event. Draw reads it to decide
            // whether to show the image link line.
            _Selected = value;
         }
      }

      /// <summary>
      /// Sets or sets the foreground (text) color
      /// </summary>
      public Color TextColor
      {
         get { return _Color; }
         set
         {
            _Color = value;
            RaiseChangedEvent();
         }
      }

      /// <summary>
      /// Sets or Gets the font for the text
      /// </summary>
      public Font Font
      {
         get
         {
            return _Font;
         }
         set
         {
            _Font = value;
            RaiseChangedEvent();
         }
      }

      /// <summary>
      /// Gets or sets the flag showing if the border is drawn.
      /// </summary>
      public bool ShowBorder
      {
         get
         {
            return _ShowBorder;
         }
         set
         {
            _ShowBorder = value;
            RaiseChangedEvent();
         }
      }

      /// <summary>
      /// Gets or Sets the border color.
      /// </summary>
      public Color BorderColor
      {
         get
         {
            return _BorderColor;
         }
         set
         {
            _BorderColor = value;
            RaiseChangedEvent();
         }
      }

      /// <summary>
      /// Gets or sets the border thickness.
      /// </summary>
      public float BorderThickness
      {
         get
         {
            return _BorderThickness;
         }
         set
         {
            _BorderThickness = value;
            RaiseChangedEvent();
         }
      }

      /// <summary>
      /// Gets or Sets the flag indicating if the background is opague.
      /// </summary>
      public bool ShowBackground
      {
         get
         {
            return _ShowBackground;
         }
         set
         {
            _ShowBackground = value;
            RaiseChangedEvent();
         }
      }

      /// <summary>
      /// Gets or Sets the background color.
      /// </summary>
      public Color BackgroundColor
      {
         get
         {
            return _BackgroundColor;
         }
         set
         {
            _BackgroundColor = value;
            RaiseChangedEvent();
         }
      }

      #endregion Public Properties

      /// <summary>
      /// Makes a copy of itself and returns the copy to the caller.
      /// </summary>
      /// <returns></returns>
      public override ReportObjectBase MakeCopy()
      {
         // The copy starts from the parameterless constructor, so its defaults are overwritten by
         // the assignments below.
         ReportLabel copyLabel = new ReportLabel();

         //base class
         copyLabel.SetParent(_ParentPage);
         // Position, size, stacking order and lock state come from the base class members.
         copyLabel.X = X;
         copyLabel.Y = Y;
         copyLabel.Z = Z;
         copyLabel.Width = Width;
         copyLabel.Height = Height;
         copyLabel.Locked = Locked;

         copyLabel.HorizontalAlignment = HorizontalAlignment;
         copyLabel.VerticalAlignment = VerticalAlignment;
         // Assigning through Text also computes the copy's parsed text, and each property setter
         // below raises a separate changed event on the copy.
         copyLabel.Text = Text;
         copyLabel.ScreenDPI = ScreenDPI;
         copyLabel.TextColor = TextColor;
         // Font is a reference type, so the copy holds the same Font object as this label.
         copyLabel.Font = Font;

         copyLabel.ShowBorder = ShowBorder;
         copyLabel.BorderColor = BorderColor;
         copyLabel.BorderThickness = BorderThickness;
         copyLabel.ShowBackground = ShowBackground;
         copyLabel.BackgroundColor = BackgroundColor;

         return copyLabel;
      }

      /// <summary>
      /// Call if a caller wants to directly change the text being displayed (and have it updated
      /// on the next draw) without also changing the "pre-substituted" text 
      /// </summary>
      public void UpdateText()
      {
         // Refreshes only _ParsedText, with the single-argument overload, and raises no changed
         // event.
         _ParsedText = VeltalorPatientInfoStrings.Get().ParsePatientInfo(_Text);
      }

      /// <summary>
      /// Gets or Sets the the ID for this report object to draw the line to.
      /// </summary>
      public Guid LinkedImageID
      {
         get { return _ImageLink; }
         // Changing the link raises no changed event.
         set { _ImageLink = value; }
      }

      /// <summary>
      /// Gets or Sets the timepoint associated with the image this label is linked to.
      /// </summary>
      public int LinkedImageTP
      {
         get { return _ImageLinkTP; }
         set { _ImageLinkTP = value; }
      }

      /// <summary>
      /// Draws the object.
      /// </summary>
      /// <param name="g"></param>
      /// <param name="DPI"></param>
      /// <param name="toPrinter"></param>
      public override void Draw(Graphics g, Point DPI, bool toPrinter)
      {
         // Any exception in the block lands in the empty handler at the end, so the remaining
         // steps, including base.Draw, are skipped for that call.
         try
         {
            // Hidden labels return before parsing, painting or auto-sizing, so their _ParsedText
            // and size stay as they were.
            if (Visible == false)
               return;

            // Reparses on every draw, passing this label to ParsePatientInfo as well as the raw
            // text.
            _ParsedText = VeltalorPatientInfoStrings.Get().ParsePatientInfo(_Text, this);

            // Alignment maps to StringFormat as follows: Left and Top become Near, Right and
            // Bottom become Far, and Center stays Center. A value that matches no case keeps the
            // StringFormat default.
            StringFormat sf = new StringFormat();
            switch (_HorizAlign)
            {
               case HAlign.Left: sf.Alignment = StringAlignment.Near;
                  break;
               case HAlign.Right: sf.Alignment = StringAlignment.Far;
                  break;
               case HAlign.Center: sf.Alignment = StringAlignment.Center;
                  break;
            }

            switch (_VertAlign)
            {
               case VAlign.Top: sf.LineAlignment = StringAlignment.Near;
                  break;
               case VAlign.Bottom: sf.LineAlignment = StringAlignment.Far;
                  break;
               case VAlign.Center: sf.LineAlignment = StringAlignment.Center;
                  break;
            }

            if (_ShowBackground)
            {
               // X, Y, _Width and _Height are multiplied by the DPI for their axis and truncated
               // to int. For example, X = 1.5 at DPI.X = 96 gives a left edge of 144 pixels.
               Rectangle backRect = new Rectangle((int)(DPI.X * X), (int)(DPI.Y * Y), (int)(DPI.X * _Width), (int)(DPI.Y * _Height));

               using (SolidBrush backBrush = new SolidBrush(_BackgroundColor))
               {
                  g.FillRectangle(backBrush, backRect);
               }
            }

            // Rescales the font by the target DPI over the screen DPI, so text keeps its size
            // relative to the box. For example, 12 pt with DPI.X 600 and _ScreenDPI 96 gives 75.
            // Only DPI.X enters the ratio.
            Font newFont = FontFactory.CreateFont(_Font.FontFamily, _Font.SizeInPoints * ((float)DPI.X / _ScreenDPI), _Font.Style);

            // A zero width or height triggers auto-sizing. The measured text is padded by 20%,
            // converted back to label units and stored permanently; text measuring 200 by 50
            // pixels at 100 DPI gives 2.4 by 0.6. The background above was filled using the size
            // from before this step.
            if (_Width == 0 || _Height == 0)
            {
               SizeF textSize = g.MeasureString(_ParsedText, newFont);

               _Width = textSize.Width * 1.2f / DPI.X;
               _Height = textSize.Height * 1.2f / DPI.Y;
            }

            using (SolidBrush textBrush = new SolidBrush(_Color))
            {
               // Text is laid out and aligned inside the same device rectangle the background
               // used, with the alignment chosen above.
               g.DrawString(_ParsedText, newFont, textBrush, new Rectangle((int)(DPI.X * X), (int)(DPI.Y * Y), (int)(DPI.X * _Width), (int)(DPI.Y * _Height)), sf);
            }
            // Both objects are created per draw and disposed here once the text is drawn.
            sf.Dispose();
            newFont.Dispose();
            
            if (ShowBorder)
            {
               // The pen is _BorderThickness * 0.03937 * DPI.X pixels wide, and the rectangle is
               // pushed outward by that width on each side. For thickness 1 at 100 DPI, the pen is
               // about 3.94 pixels and the rectangle starts about 3.94 pixels up and left and
               // grows about 7.87 pixels in each dimension before truncation.
               Pen pBorder = new Pen(_BorderColor, _BorderThickness * 0.03937f * DPI.X);
               g.DrawRectangle(pBorder, new Rectangle((int)((DPI.X * X) - ((_BorderThickness * 0.03937f * DPI.X))),
                  (int)((DPI.Y * Y) - ((_BorderThickness * 0.03937f * DPI.X))),
               (int)((DPI.X * _Width) + ((_BorderThickness * 0.03937f * DPI.X) * 2)),
               (int)((DPI.Y * _Height) + ((_BorderThickness * 0.03937f * DPI.X) * 2))));
               pBorder.Dispose();
            }

            // The link line appears only on screen, never when printing, and only while the label
            // is selected.
            if (toPrinter == false && Selected)
            {
               //show any label / image linkage
               if (_ImageLink != Guid.Empty)
               {
                  // The parent page resolves the image by ID and timepoint. Only an exact
                  // ReportImage type gets a line, not a derived type. A null result makes GetType
                  // throw, which ends the draw in the catch.
                  ReportObjectBase baseObj = Parent.GetImageForIDandTP(_ImageLink, _ImageLinkTP);
                  if (baseObj.GetType() == typeof(ReportImage))
                  {
                     // Green line from the label's top-left corner to the linked object's top-left
                     // corner, both converted to device pixels.
                     g.DrawLine(Pens.Green, new PointF(DPI.X * X, DPI.Y * Y), new PointF(DPI.X * baseObj.X, DPI.Y * baseObj.Y));
                  }
               }
            }

            // Runs last, so anything the base class draws lies on top of the label.
            base.Draw(g, DPI, toPrinter);
         }
         catch (Exception)
         {
         }
      }

      internal override ContextMenu GetContextMenu(PageUnit unit)
      {
         // Remembered for the properties dialog, which mnuProps_Click or ShowProperties opens
         // later.
         mUsedUnits = unit;
         ContextMenu cm = new ContextMenu();

         // Each call builds a fresh menu, so check marks reflect the state at the moment it is
         // built.
         MenuItem mi = new MenuItem("Locked");
         if (Locked) { mi.Checked = true; }
         mi.Click += new EventHandler(mnuLocked_Click);
         cm.MenuItems.Add(mi);

         // The group-split option is added only for objects that are not annotations; its check
         // mark mirrors DeleteOnGroupSplit.
         if (!IsAnnotation)
         {
            MenuItem miSplit = new MenuItem("Can delete during group split");
            miSplit.Checked = DeleteOnGroupSplit;
            miSplit.Click += new EventHandler(mnuDeleteOnSplit_Click);
            cm.MenuItems.Add(miSplit);
         }

         // A "-" item is shown as a separator in WinForms menus.
         cm.MenuItems.Add("-");

         #region Horizontal Aligns
         MenuItem miHorizAligns = new MenuItem("Horizontal Alignment");

         // Each alignment submenu checks whichever item matches the current value, so normally
         // exactly one is checked.
         MenuItem miAlignLeft = new MenuItem("Left");
         if (HorizontalAlignment == HAlign.Left) { miAlignLeft.Checked = true; }
         miAlignLeft.Click += new System.EventHandler(mnuAlignHorizLeft_Click);
         miHorizAligns.MenuItems.Add(miAlignLeft);
         MenuItem miAlignCenter = new MenuItem("Center");
         if (HorizontalAlignment == HAlign.Center) { miAlignCenter.Checked = true; }
         miAlignCenter.Click += new System.EventHandler(mnuAlignHorizCenter_Click);
         miHorizAligns.MenuItems.Add(miAlignCenter);
         MenuItem miAlignRight = new MenuItem("Right");
         if (HorizontalAlignment == HAlign.Right) { miAlignRight.Checked = true; }
         miAlignRight.Click += new System.EventHandler(mnuAlignHorizRight_Click);
         miHorizAligns.MenuItems.Add(miAlignRight);

         cm.MenuItems.Add(miHorizAligns);
         #endregion

         #region Vertical Aligns Sub-Menu

         MenuItem miVertAligns = new MenuItem("Vertical Alignment");

         MenuItem miVAlignTop = new MenuItem("Top");
         if (VerticalAlignment == VAlign.Top) { miVAlignTop.Checked = true; }
         miVAlignTop.Click += new System.EventHandler(mnuAlignVertTop_Click);
         miVertAligns.MenuItems.Add(miVAlignTop);

         MenuItem miVAlignCenter = new MenuItem("Center");
         if (VerticalAlignment == VAlign.Center) { miVAlignCenter.Checked = true; }
         miVAlignCenter.Click += new System.EventHandler(mnuAlignVertCenter_Click);
         miVertAligns.MenuItems.Add(miVAlignCenter);

         MenuItem miVAlignBottom = new MenuItem("Bottom");
         if (VerticalAlignment == VAlign.Bottom) { miVAlignBottom.Checked = true; }
         miVAlignBottom.Click += new System.EventHandler(mnuAlignVertBottom_Click);
         miVertAligns.MenuItems.Add(miVAlignBottom);

         cm.MenuItems.Add(miVertAligns);
         #endregion

         cm.MenuItems.Add("-");

         // Delete removes the label from its page through mnuDelete_Click.
         mi = new MenuItem("Delete");
         mi.Click += new EventHandler(mnuDelete_Click);
         cm.MenuItems.Add(mi);

         cm.MenuItems.Add("-");

         // Properties opens the modeless properties dialog through mnuProps_Click.
         mi = new MenuItem("Properties");
         mi.Click += new EventHandler(mnuProps_Click);
         cm.MenuItems.Add(mi);

         return cm;
      }

      private void mnuDeleteOnSplit_Click(object sender, System.EventArgs e)
      {
         // Toggles the flag without marking the page dirty.
         this.DeleteOnGroupSplit = !DeleteOnGroupSplit;
      }

      private void mnuLocked_Click(object sender, System.EventArgs e)
      {
         // Toggles lock state; like the split toggle, it does not mark the page dirty.
         this.Locked = !Locked;
      }

      #region ReportLayout File Functions

      /// <summary>
      /// Saves the properties to the XmlElement.  Used when saving the report layout.
      /// </summary>
      /// <param name="xmlElement"></param>
      public override void SaveToXml(ref XmlElement objElement)
      {
         // Base properties are written first, and the label's child elements are appended to the
         // same element after them.
         base.SaveToXml(ref objElement);

         XmlElement textElement = objElement.OwnerDocument.CreateElement("Text");
         textElement.InnerText = _Text;
         objElement.AppendChild(textElement);

         // Link elements are written only when a link exists, each with a Value attribute. On
         // load, their absence leaves the link fields unchanged.
         if (_ImageLink != Guid.Empty)
         {
            XmlElement imagelinkElement = objElement.OwnerDocument.CreateElement("ImageLink");
            XmlAttribute imagelinkAtr = objElement.OwnerDocument.CreateAttribute("Value");
            imagelinkAtr.Value = _ImageLink.ToString();
            imagelinkElement.Attributes.Append(imagelinkAtr);
            objElement.AppendChild(imagelinkElement);

            XmlElement imagelinkTPElement = objElement.OwnerDocument.CreateElement("ImageLinkTP");
            XmlAttribute imagelinkTPAtr = objElement.OwnerDocument.CreateAttribute("Value");
            imagelinkTPAtr.Value = _ImageLinkTP.ToString();
            imagelinkTPElement.Attributes.Append(imagelinkTPAtr);
            objElement.AppendChild(imagelinkTPElement);
         }

         // Colours are saved as decimal R, G and B attributes with no alpha. LoadFromXml rebuilds
         // every colour as fully opaque.
         XmlElement colorElement = objElement.OwnerDocument.CreateElement("Color");

         XmlAttribute colR = objElement.OwnerDocument.CreateAttribute("R");
         colR.Value = _Color.R.ToString();
         colorElement.Attributes.Append(colR);

         XmlAttribute colG = objElement.OwnerDocument.CreateAttribute("G");
         colG.Value = _Color.G.ToString();
         colorElement.Attributes.Append(colG);

         XmlAttribute colB = objElement.OwnerDocument.CreateAttribute("B");
         colB.Value = _Color.B.ToString();
         colorElement.Attributes.Append(colB);

         objElement.AppendChild(colorElement);

         // Font.Style.ToString gives comma-separated flag names such as "Bold, Italic", and
         // LoadFromXml splits that string on commas. The size written is Font.Size.
         XmlElement fontElement = objElement.OwnerDocument.CreateElement("Font");
         XmlAttribute fontNameAtr = objElement.OwnerDocument.CreateAttribute("Name"); ;
         fontNameAtr.Value = _Font.Name;
         fontElement.Attributes.Append(fontNameAtr);
         XmlAttribute fontSizeAtr = objElement.OwnerDocument.CreateAttribute("Size"); ;
         fontSizeAtr.Value = _Font.Size.ToString();
         fontElement.Attributes.Append(fontSizeAtr);
         XmlAttribute fontStyleAtr = objElement.OwnerDocument.CreateAttribute("Style"); ;
         fontStyleAtr.Value = _Font.Style.ToString();
         fontElement.Attributes.Append(fontStyleAtr);
         objElement.AppendChild(fontElement);

         XmlElement alignElement = objElement.OwnerDocument.CreateElement("Align");

         XmlAttribute alignHAtr = objElement.OwnerDocument.CreateAttribute("Horizontal"); ;
         // Alignment is written by name. A value matching no case leaves the attribute empty, and
         // on load an empty value keeps the current alignment.
         switch (_HorizAlign)
         {
            case HAlign.Center: alignHAtr.Value = "Center";
               break;
            case HAlign.Left: alignHAtr.Value = "Left";
               break;
            case HAlign.Right: alignHAtr.Value = "Right";
               break;
         }
         alignElement.Attributes.Append(alignHAtr);
         XmlAttribute alignVAtr = objElement.OwnerDocument.CreateAttribute("Vertical"); ;
         switch (_VertAlign)
         {
            case VAlign.Center: alignVAtr.Value = "Center";
               break;
            case VAlign.Top: alignVAtr.Value = "Top";
               break;
            case VAlign.Bottom: alignVAtr.Value = "Bottom";
               break;
         }
         alignElement.Attributes.Append(alignVAtr);

         objElement.AppendChild(alignElement);

         // The Border element carries Show and Width attributes and a nested Color child.
         XmlElement borderElement = objElement.OwnerDocument.CreateElement("Border");
         XmlAttribute borderShowAtr = objElement.OwnerDocument.CreateAttribute("Show"); ;
         // Written as lowercase true or false. LoadFromXml lowercases before comparing.
         if (_ShowBorder)
         {
            borderShowAtr.Value = "true";
         }
         else
         {
            borderShowAtr.Value = "false";
         }
         borderElement.Attributes.Append(borderShowAtr);

         XmlElement borderColorElement = objElement.OwnerDocument.CreateElement("Color");
         XmlAttribute brdColR = objElement.OwnerDocument.CreateAttribute("R");
         brdColR.Value = _BorderColor.R.ToString();
         borderColorElement.Attributes.Append(brdColR);
         XmlAttribute brdColG = objElement.OwnerDocument.CreateAttribute("G");
         brdColG.Value = _BorderColor.G.ToString();
         borderColorElement.Attributes.Append(brdColG);
         XmlAttribute brdColB = objElement.OwnerDocument.CreateAttribute("B");
         brdColB.Value = _BorderColor.B.ToString();
         borderColorElement.Attributes.Append(brdColB);
         borderElement.AppendChild(borderColorElement);

         XmlAttribute borderWidthAtr = objElement.OwnerDocument.CreateAttribute("Width"); ;
         borderWidthAtr.Value = _BorderThickness.ToString();
         borderElement.Attributes.Append(borderWidthAtr);

         objElement.AppendChild(borderElement);

         // The Background element carries a Show attribute and a nested Color child, but no width.
         XmlElement backgroundElement = objElement.OwnerDocument.CreateElement("Background");
         XmlAttribute backgroundShowAtr = objElement.OwnerDocument.CreateAttribute("Show"); ;
         if (_ShowBackground)
         {
            backgroundShowAtr.Value = "true";
         }
         else
         {
            backgroundShowAtr.Value = "false";
         }
         backgroundElement.Attributes.Append(backgroundShowAtr);

         XmlElement backgroundColorElement = objElement.OwnerDocument.CreateElement("Color");
         XmlAttribute backColR = objElement.OwnerDocument.CreateAttribute("R");
         backColR.Value = _BackgroundColor.R.ToString();
         backgroundColorElement.Attributes.Append(backColR);
         XmlAttribute backColG = objElement.OwnerDocument.CreateAttribute("G");
         backColG.Value = _BackgroundColor.G.ToString();
         backgroundColorElement.Attributes.Append(backColG);
         XmlAttribute backColB = objElement.OwnerDocument.CreateAttribute("B");
         backColB.Value = _BackgroundColor.B.ToString();
         backgroundColorElement.Attributes.Append(backColB);
         backgroundElement.AppendChild(backgroundColorElement);

         objElement.AppendChild(backgroundElement);
      }

      public override void ExportToXml(ref XmlElement objElement)
      {
         // Starts from the base output. Unlike SaveToXml, it writes no ImageLink elements.
         base.ExportToXml(ref objElement);

         // Only an existing Text child is overwritten, with the parsed text. If the base wrote
         // none, no Text element is added.
         XmlElement textElement = objElement["Text"];
         if (textElement != null)
         {
            textElement.InnerText = _ParsedText;
         }

         // The styling elements below follow the same layout as SaveToXml.
         XmlElement colorElement = objElement.OwnerDocument.CreateElement("Color");

         XmlAttribute colR = objElement.OwnerDocument.CreateAttribute("R");
         colR.Value = _Color.R.ToString();
         colorElement.Attributes.Append(colR);

         XmlAttribute colG = objElement.OwnerDocument.CreateAttribute("G");
         colG.Value = _Color.G.ToString();
         colorElement.Attributes.Append(colG);

         XmlAttribute colB = objElement.OwnerDocument.CreateAttribute("B");
         colB.Value = _Color.B.ToString();
         colorElement.Attributes.Append(colB);

         objElement.AppendChild(colorElement);

         XmlElement fontElement = objElement.OwnerDocument.CreateElement("Font");
         XmlAttribute fontNameAtr = objElement.OwnerDocument.CreateAttribute("Name"); ;
         fontNameAtr.Value = _Font.Name;
         fontElement.Attributes.Append(fontNameAtr);
         XmlAttribute fontSizeAtr = objElement.OwnerDocument.CreateAttribute("Size"); ;
         fontSizeAtr.Value = _Font.Size.ToString();
         fontElement.Attributes.Append(fontSizeAtr);
         XmlAttribute fontStyleAtr = objElement.OwnerDocument.CreateAttribute("Style"); ;
         fontStyleAtr.Value = _Font.Style.ToString();
         fontElement.Attributes.Append(fontStyleAtr);
         objElement.AppendChild(fontElement);

         XmlElement alignElement = objElement.OwnerDocument.CreateElement("Align");

         XmlAttribute alignHAtr = objElement.OwnerDocument.CreateAttribute("Horizontal"); ;
         switch (_HorizAlign)
         {
            case HAlign.Center: alignHAtr.Value = "Center";
               break;
            case HAlign.Left: alignHAtr.Value = "Left";
               break;
            case HAlign.Right: alignHAtr.Value = "Right";
               break;
         }
         alignElement.Attributes.Append(alignHAtr);
         XmlAttribute alignVAtr = objElement.OwnerDocument.CreateAttribute("Vertical"); ;
         switch (_VertAlign)
         {
            case VAlign.Center: alignVAtr.Value = "Center";
               break;
            case VAlign.Top: alignVAtr.Value = "Top";
               break;
            case VAlign.Bottom: alignVAtr.Value = "Bottom";
               break;
         }
         alignElement.Attributes.Append(alignVAtr);

         objElement.AppendChild(alignElement);

         XmlElement borderElement = objElement.OwnerDocument.CreateElement("Border");
         XmlAttribute borderShowAtr = objElement.OwnerDocument.CreateAttribute("Show"); ;
         if (_ShowBorder)
         {
            borderShowAtr.Value = "true";
         }
         else
         {
            borderShowAtr.Value = "false";
         }
         borderElement.Attributes.Append(borderShowAtr);

         XmlElement borderColorElement = objElement.OwnerDocument.CreateElement("Color");
         XmlAttribute brdColR = objElement.OwnerDocument.CreateAttribute("R");
         brdColR.Value = _BorderColor.R.ToString();
         borderColorElement.Attributes.Append(brdColR);
         XmlAttribute brdColG = objElement.OwnerDocument.CreateAttribute("G");
         brdColG.Value = _BorderColor.G.ToString();
         borderColorElement.Attributes.Append(brdColG);
         XmlAttribute brdColB = objElement.OwnerDocument.CreateAttribute("B");
         brdColB.Value = _BorderColor.B.ToString();
         borderColorElement.Attributes.Append(brdColB);
         borderElement.AppendChild(borderColorElement);

         XmlAttribute borderWidthAtr = objElement.OwnerDocument.CreateAttribute("Width"); ;
         borderWidthAtr.Value = _BorderThickness.ToString();
         borderElement.Attributes.Append(borderWidthAtr);

         objElement.AppendChild(borderElement);

         XmlElement backgroundElement = objElement.OwnerDocument.CreateElement("Background");
         XmlAttribute backgroundShowAtr = objElement.OwnerDocument.CreateAttribute("Show"); ;
         if (_ShowBackground)
         {
            backgroundShowAtr.Value = "true";
         }
         else
         {
            backgroundShowAtr.Value = "false";
         }
         backgroundElement.Attributes.Append(backgroundShowAtr);

         XmlElement backgroundColorElement = objElement.OwnerDocument.CreateElement("Color");
         XmlAttribute backColR = objElement.OwnerDocument.CreateAttribute("R");
         backColR.Value = _BackgroundColor.R.ToString();
         backgroundColorElement.Attributes.Append(backColR);
         XmlAttribute backColG = objElement.OwnerDocument.CreateAttribute("G");
         backColG.Value = _BackgroundColor.G.ToString();
         backgroundColorElement.Attributes.Append(backColG);
         XmlAttribute backColB = objElement.OwnerDocument.CreateAttribute("B");
         backColB.Value = _BackgroundColor.B.ToString();
         backgroundColorElement.Attributes.Append(backColB);
         backgroundElement.AppendChild(backgroundColorElement);
      }

      /// <summary>
      /// Loads object properties from an Xml element.  Used when loading a report 
      /// from a .uslf file.
      /// </summary>
      /// <param name="xmlElement"></param>
      public override void LoadFromXml(XmlElement objElement, int fileFormat)
      {
         // Base properties load first. Each child element below is optional, and a missing one
         // leaves the current value alone except where noted.
         base.LoadFromXml(objElement, fileFormat);

         XmlElement textElement = objElement["Text"];
         if (textElement != null)
         {
            // _ParsedText is not refreshed here and keeps its old value until Text, UpdateText or
            // Draw recomputes it.
            _Text = textElement.InnerText;
         }

         XmlElement imagelinkElement = objElement["ImageLink"];
         if (imagelinkElement != null)
         {
            XmlAttribute val = imagelinkElement.Attributes["Value"];
            if (val != null)
            {
               // The Guid constructor throws on a malformed string, and nothing here catches it,
               // so loading stops at this point.
               _ImageLink = new Guid(val.Value);
            }
         }

         XmlElement imagelinkTPElement = objElement["ImageLinkTP"];
         if (imagelinkTPElement != null)
         {
            XmlAttribute val = imagelinkTPElement.Attributes["Value"];
            if (val != null)
            {
               // Convert.ToInt32 throws on non-numeric text, which likewise propagates to the
               // caller.
               _ImageLinkTP = Convert.ToInt32(val.Value);
            }
         }

         XmlElement colorElement = objElement["Color"];
         if (colorElement != null)
         {
            // Components start at 0. A missing attribute, or one that byte.TryParse rejects (for
            // example "300" or "abc"), yields 0, so a damaged colour moves toward black rather
            // than keeping the old colour.
            byte r = 0, g = 0, b = 0;

            XmlAttribute colR = colorElement.Attributes["R"];
            if (colR != null)
            {
               byte.TryParse(colR.Value, out r);
            }

            XmlAttribute colG = colorElement.Attributes["G"];
            if (colG != null)
            {
               byte.TryParse(colG.Value, out g);
            }

            XmlAttribute colB = colorElement.Attributes["B"];
            if (colB != null)
            {
               byte.TryParse(colB.Value, out b);
            }

            _Color = Color.FromArgb(r, g, b);
         }

         XmlElement fontElement = objElement["Font"];
         if (fontElement != null)
         {
            // These defaults apply when an attribute is missing. If float.TryParse fails, fontSize
            // becomes 0, not 12.
            String fontName = "Verdana";
            float fontSize = 12f;
            FontStyle fontStyle = FontStyle.Regular;
            XmlAttribute fontNameAtr = fontElement.Attributes["Name"];
            if (fontNameAtr != null)
            {
               fontName = fontNameAtr.Value;
            }
            XmlAttribute fontSizeAtr = fontElement.Attributes["Size"];
            if (fontSizeAtr != null)
            {
               float.TryParse(fontSizeAtr.Value, out fontSize);
            }
            XmlAttribute fontStyleAtr = fontElement.Attributes["Style"];
            if (fontStyleAtr != null)
            {
               // Each token is trimmed and lowercased before matching, so "Bold, Italic" sets both
               // flags. Unknown tokens such as "Regular" add nothing.
               String[] styles = fontStyleAtr.Value.Split(",".ToCharArray());
               foreach (String aStyle in styles)
               {
                  if (aStyle.Trim().ToLower() == "bold")
                     fontStyle |= FontStyle.Bold;
                  if (aStyle.Trim().ToLower() == "italic")
                     fontStyle |= FontStyle.Italic;
                  if (aStyle.Trim().ToLower() == "strikeout")
                     fontStyle |= FontStyle.Strikeout;
                  if (aStyle.Trim().ToLower() == "underline")
                     fontStyle |= FontStyle.Underline;
               }
            }
            // A new font replaces the old one whenever a Font element exists, even if it has no
            // attributes.
            _Font = FontFactory.CreateFont(fontName, fontSize, fontStyle);
         }

         XmlElement alignElement = objElement["Align"];
         if (alignElement != null)
         {
            XmlAttribute align = alignElement.Attributes["Horizontal"];
            if (align != null)
            {
               // Matching is case-sensitive. Unrecognised values keep the current alignment.
               switch (align.Value)
               {
                  case "Center": _HorizAlign = HAlign.Center;
                     break;
                  case "Left": _HorizAlign = HAlign.Left;
                     break;
                  case "Right": _HorizAlign = HAlign.Right;
                     break;
               }
            }

            align = alignElement.Attributes["Vertical"];
            if (align != null)
            {
               switch (align.Value)
               {
                  case "Center": _VertAlign = VAlign.Center;
                     break;
                  case "Top": _VertAlign = VAlign.Top;
                     break;
                  case "Bottom": _VertAlign = VAlign.Bottom;
                     break;
               }
            }
         }

         // Three cases: no Border element turns the border off; an element without Show turns it
         // on; otherwise Show decides. These go through the ShowBorder property, so changed events
         // fire.
         XmlElement borderElement = objElement["Border"];
         if (borderElement != null)
         {
            XmlAttribute border = borderElement.Attributes["Show"];
            if (border != null)
            {
               if (border.Value.ToLower() == "true")
               {
                  ShowBorder = true;
               }
               else
               {
                  ShowBorder = false;
               }
            }
            else
            {
               ShowBorder = true;
            }

            XmlAttribute width = borderElement.Attributes["Width"];
            if (width != null)
            {
               // TryParse writes straight into the field, so unparseable text sets the thickness
               // to 0.
               float.TryParse(width.Value,out _BorderThickness);
            }
            XmlElement borderColorElement = borderElement["Color"];
            if (borderColorElement != null)
            {
               byte r = 0, g = 0, b = 0;

               XmlAttribute colR = borderColorElement.Attributes["R"];
               if (colR != null)
               {
                  byte.TryParse(colR.Value, out r); 
               }

               XmlAttribute colG = borderColorElement.Attributes["G"];
               if (colG != null)
               {
                  byte.TryParse(colG.Value, out g);
               }

               XmlAttribute colB = borderColorElement.Attributes["B"];
               if (colB != null)
               {
                  byte.TryParse(colB.Value, out b);
               }

               // Assigned through BorderColor, which raises a changed event. The background colour
               // below is assigned to its field directly.
               BorderColor = Color.FromArgb(r, g, b);
            }
         }
         else
         {
            ShowBorder = false;
         }

         // Unlike the border, a missing Background element or Show attribute leaves the flag and
         // colour as they were.
         XmlElement backgroundElement = objElement["Background"];
         if (backgroundElement != null)
         {
            XmlAttribute show = backgroundElement.Attributes["Show"];
            if (show != null)
            {
               if (show.Value.ToLower() == "true")
               {
                  _ShowBackground = true;
               }
               else
               {
                  _ShowBackground = false;
               }
            }

            XmlElement backgroundColorElement = backgroundElement["Color"];
            if (backgroundColorElement != null)
            {
               byte r = 0, g = 0, b = 0;

               XmlAttribute colR = backgroundColorElement.Attributes["R"];
               if (colR != null)
               {
                  byte.TryParse(colR.Value, out r);
               }

               XmlAttribute colG = backgroundColorElement.Attributes["G"];
               if (colG != null)
               {
                  byte.TryParse(colG.Value, out g); 
               }

               XmlAttribute colB = backgroundColorElement.Attributes["B"];
               if (colB != null)
               {
                  byte.TryParse(colB.Value, out b);
               }

               _BackgroundColor = Color.FromArgb(r, g, b);
            }
         }
      }
      #endregion

      internal override IUndoSnapshotData SaveSnapshot()
      {
         // Captures the parent page and the styling fields. The Font is stored as a reference to
         // the same object.
         return new LabelSnapShotData()
         {
            ParentPage = Parent,
            Text = _Text,
            Font = _Font,
            Color = _Color,
            HorizAlign = _HorizAlign,
            VertAlign = _VertAlign,
            ShowBorder = _ShowBorder,
            BorderColor = _BorderColor,
            BorderThickness = _BorderThickness,
            ShowBackground = _ShowBackground,
            BackgroundColor = _BackgroundColor
         };
      }

      internal override void RestoreFromSnapshotData(IUndoSnapshotData snapshot)
      {
         // Only an exact LabelSnapShotData is applied; any other snapshot type is ignored.
         if (snapshot.GetType() == typeof(LabelSnapShotData))
         {
            LabelSnapShotData s = (LabelSnapShotData)snapshot;
            // When the snapshot names a different, non-null page, the label is removed from its
            // current page and added to the snapshot's page before its fields are restored.
            if ((snapshot.ParentPage != null) && (snapshot.ParentPage != this.Parent))
            {
               //kill this
               Parent.RemoveReportObject(this);
               //Add snapshot
               snapshot.ParentPage.AddReportObject(this);
            }
            // Fields are assigned directly, so no changed events fire, and _ParsedText catches up
            // only on the next Draw, Text assignment or UpdateText.
            _Text = s.Text;
            _Font = s.Font;
            _Color = s.Color;
            _HorizAlign = s.HorizAlign;
            _VertAlign = s.VertAlign;
            _ShowBorder = s.ShowBorder;
            _BorderColor = s.BorderColor;
            _BorderThickness = s.BorderThickness;
            _ShowBackground = s.ShowBackground;
            _BackgroundColor = s.BackgroundColor;
         }
      }

      internal override void ShowProperties()
      {
         // Reuses the menu handler with null arguments, which that handler never reads.
         mnuProps_Click(null, null);
      }

      #region Context Menu Code
      private void mnuAlignVertBottom_Click(object sender, System.EventArgs e)
      {
         this.VerticalAlignment = VAlign.Bottom;
         // Each alignment handler sets the value through the property, which raises the changed
         // event, and then marks the owning page dirty. _ParentPage must be non-null.
         _ParentPage.IsDirty = true;
      }

      private void mnuAlignVertCenter_Click(object sender, System.EventArgs e)
      {
         this.VerticalAlignment = VAlign.Center;
         _ParentPage.IsDirty = true;
      }

      private void mnuAlignVertTop_Click(object sender, System.EventArgs e)
      {
         this.VerticalAlignment = VAlign.Top;
         _ParentPage.IsDirty = true;
      }

      private void mnuAlignHorizRight_Click(object sender, System.EventArgs e)
      {
         this.HorizontalAlignment = HAlign.Right;
         _ParentPage.IsDirty = true;
      }

      private void mnuAlignHorizCenter_Click(object sender, System.EventArgs e)
      {
         this.HorizontalAlignment = HAlign.Center;
         _ParentPage.IsDirty = true;
      }

      private void mnuAlignHorizLeft_Click(object sender, System.EventArgs e)
      {
         this.HorizontalAlignment = HAlign.Left;
         _ParentPage.IsDirty = true;
      }

      private void mnuEdit_Click(object sender, System.EventArgs e)
      {
         // The edit dialog is modal and opens at the page owner's placement point. The text is
         // applied and the page marked dirty only on OK.
         LabelEditDialog ledit = new LabelEditDialog();
         ledit.Location = _ParentPage.Parent.DialogPlacementUpperLeft();
         ledit.Text = this.Text;
         if (ledit.ShowDialog() == DialogResult.OK)
         {
            this.Text = ledit.Text;
            _ParentPage.IsDirty = true;
         }
      }

      private void mnuDelete_Click(object sender, System.EventArgs e)
      {
         // Removes the label from its page, then marks that same page dirty through the reference
         // this label still holds.
         _ParentPage.RemoveReportObject(this);
         _ParentPage.IsDirty = true;
      }

      private void mnuProps_Click(object sender, System.EventArgs e)
      {
         //If this isn't here we get Disposed Object issues...
         if (ReportControl.PropDialogManager.TargetObject == this)
         {
            return;
         }

         // Only one dialog exists per label. While _PropDialog is non-null, further calls do
         // nothing.
         if (_PropDialog == null)
         {
            ReportLabelPropDialog dlg = new ReportLabelPropDialog(mUsedUnits);
            dlg.Location = _ParentPage.Parent.DialogPlacementUpperLeft();
            dlg.SetTarget(this);
            dlg.Disposed += new EventHandler(dlg_Disposed);
            _PropDialog = dlg;
            // Registers the dialog with the manager and takes an undo snapshot before showing it,
            // so the state before any edits can be restored.
            ReportControl.PropDialogManager.SetShownPropDialog(_PropDialog, this);
            ReportControl.UndoRedoManager.TakeSnapshot(this);
            dlg.Show();
         }
      }

      private void dlg_Disposed(object sender, EventArgs e)
      {
         // Cleared on dispose so that the next mnuProps_Click builds a new dialog.
         _PropDialog = null;
      }
      #endregion
   }
}
