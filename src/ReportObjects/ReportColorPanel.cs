/*
 * A report object that holds only a fill color. It saves and loads the color as the "Color"
 * attribute, stored as a signed ARGB integer next to the base class attributes, and MakeCopy
 * duplicates its geometry, lock state and color.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Imaging.Reports.ReportObjects
{
    public class ReportColorPanel : ReportObjectBase
    {
        private Color mFillColor = Color.Black;

        public ReportColorPanel()
        {
            _Type = "ReportColorPanel";
        }

        #region Public Properties

        public Color FillColor
        {
            get { return mFillColor; }
            set { mFillColor = value; }
        }

        #endregion

        #region XML Methods

        public override void SaveToXml(ref XmlElement objElement)
        {
            base.SaveToXml(ref objElement);

            XmlAttribute xAttr = objElement.OwnerDocument.CreateAttribute("Color");
            // ToArgb packs alpha, red, green and blue into one signed integer. For example, opaque
            // red is stored as -65536.
            xAttr.Value = mFillColor.ToArgb().ToString();
            objElement.Attributes.Append(xAttr);
        }

        public override void LoadFromXml(XmlElement objElement, int fileFormat)
        {
            base.LoadFromXml(objElement, fileFormat);

            XmlAttribute xAttr = objElement.Attributes["Color"];

            // If the attribute is absent, the current color is kept; for a new panel that is
            // black.
            if (xAttr != null)
            {
                Int32 argb;
                // The parse result is not checked. On unparsable text argb stays 0, so the color
                // becomes fully transparent black.
                Int32.TryParse(xAttr.Value, out argb);
                mFillColor = Color.FromArgb(argb);
            }
        }

        #endregion

        #region Class Override Methods

        public override ReportObjectBase MakeCopy()
        {
            ReportColorPanel rcp = new ReportColorPanel();
            // The copy shares the original's parent page and its Z order.
            rcp.SetParent(_ParentPage);
            rcp.X = X;
            rcp.Y = Y;
            rcp.Z = Z;
            rcp.Width = Width;
            rcp.Height = Height;
            rcp.Locked = Locked;
            rcp.FillColor = FillColor;
            return rcp;
        }

        #endregion

        #region Interface Override Methods

        public override void Draw(Graphics g, Point DPI, bool toPrinter)
        {
            // Do nothing.
        }

        internal override ContextMenu GetContextMenu(PageUnit unit)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        internal override void ShowProperties()
        {
            // Do nothing.
        }

        #endregion
    }
}
