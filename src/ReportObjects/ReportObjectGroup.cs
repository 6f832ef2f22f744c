/*
 * Holds a set of child report objects laid out in the paper units of its own page setup, and
 * draws, copies, saves and ungroups them as one object on a report page. To place the children,
 * the code fits a box with the paper's aspect ratio into the group's width and height at the
 * group's position, and multiplies child coordinates by the resulting scale factor. Draw does this
 * through the graphics transform, GetScaledObjects applies it to copies, and Ungroup applies it to
 * the children themselves. Create builds the children from a logo template, while LoadFromXml and
 * ImportFromXml rebuild them from a saved element. The fitting code reads the paper size from
 * _PageSetup, so one of these methods or the PageSetup setter has to supply it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

namespace Imaging.Reports.ReportObjects
{
    public class ReportObjectGroup : ReportObjectBase
    {
        /// <summary>
        /// Paper size that defines the group's internal coordinate space; stored child positions
        /// and sizes are in these units, not in page units.
        /// </summary>
        private PageSetupData _PageSetup;
        /// <summary>
        /// The group keeps ownership of these children while grouped; GetChildObjects hands out
        /// this same list, so any change a caller makes through it changes the group.
        /// </summary>
        private List<ReportObjectBase> _ChildObjects = new List<ReportObjectBase>();
        /// <summary>
        /// Taken from the template's Name attribute in Create and left empty when that attribute is
        /// absent.
        /// </summary>
        private string _LogoName = "";

        public ReportObjectGroup()
            : base()
        {
            // ImportFromXml uses this same type string to recognise nested groups.
            _Type = "ReportLogoGroup";
        }

        /// <summary>
        /// Each child is copied, so ungrouping or editing one group leaves the other as it was.
        /// </summary>
        public override ReportObjectBase MakeCopy()
        {
            ReportObjectGroup newObj = new ReportObjectGroup();
            newObj.SetParent(_ParentPage);
            newObj.X = X;
            newObj.Y = Y;
            newObj.Z = Z;
            newObj.PageSetup = this.PageSetup;
            newObj.Width = Width;
            newObj.Height = Height;
            newObj.Locked = Locked;
            foreach (ReportObjectBase child in _ChildObjects)
            {
                newObj.AddChildObject(child.MakeCopy());
            }
            return newObj;
        }

        public PageSetupData PageSetup
        {
            get
            {
                return _PageSetup;
            }
            set
            {
                _PageSetup = value;
            }
        }

        public void AddChildObject(ReportObjectBase obj)
        {
            _ChildObjects.Add(obj);
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<ReportObjectBase> GetChildObjects()
        {
            return _ChildObjects;
        }

        /// <summary>
        /// Returns scaled copies placed in page coordinates and leaves the stored children in paper
        /// units. Example: paper 8.5 x 11 gives a ratio of about 0.773. A 4 x 4 group at (1, 2)
        /// first gets a height of 5.18, which is more than 4, so the box becomes 3.09 x 4 and the
        /// scale is about 0.364. A child at (2, 3) sized 1 x 1 then lands at (1.73, 3.09) with a
        /// size of 0.364.
        /// </summary>
        public List<ReportObjectBase> GetScaledObjects()
        {
            RectangleF newRect = new RectangleF();

            float ratio = _PageSetup.PaperWidth / _PageSetup.PaperHeight;
            newRect.Width = _Width;
            // The box starts at the group's full width and switches to its full height when that
            // would be too tall, so it is the largest box with the paper's aspect that fits. It is
            // anchored at the top-left corner and is not centred.
            newRect.Height = newRect.Width / ratio;
            if (newRect.Height > _Height)
            {
                newRect.Height = _Height;
                newRect.Width = newRect.Height * ratio;
            }
            newRect.X = _XPos;
            newRect.Y = _YPos;

            // The box has the paper's aspect ratio, so both quotients agree up to rounding, and
            // Min keeps the result from overflowing either side.
            float scaleFactor = Math.Min(newRect.Width / _PageSetup.PaperWidth, newRect.Height / _PageSetup.PaperHeight);

            List<ReportObjectBase> objList = new List<ReportObjectBase>();

            foreach (ReportObjectBase ui in _ChildObjects)
            {
                // A child without a page is given the group's page before copying, and that stored
                // child stays changed. Children built by Create get their parent this way.
                if (ui.Parent == null)
                    ui.SetParent(this.Parent);

                ReportObjectBase newObject = ui.MakeCopy();
                newObject.X = newObject.X * scaleFactor + newRect.X;
                newObject.Y = newObject.Y * scaleFactor + newRect.Y;
                newObject.Width *= scaleFactor;
                newObject.Height *= scaleFactor;
                objList.Add(newObject);
            }
            return objList;
        }

        /// <summary>
        /// Builds the group from a logo template element, reading its Name attribute and the
        /// children and page setup under its Page element. Child types other than the three below
        /// are skipped without notice. If there is no Page element, nothing beyond the name is
        /// read.
        /// </summary>
        public void Create(XmlElement logoLayoutElem, int fileFormat)
        {
            XmlAttribute logoName = logoLayoutElem.Attributes["Name"];
            if (logoName != null)
            {
                _LogoName = logoName.Value;
            }

            XmlElement pageElem = logoLayoutElem["Page"] as XmlElement;
            if (pageElem != null)
            {
                XmlElement pageSetupElem = pageElem["PageSetup"] as XmlElement;
                // When the Page element has no PageSetup child, _PageSetup must already be set,
                // because the group size is taken from it below.
                if (pageSetupElem != null)
                {
                    _PageSetup = PageSetupData.FromXml(pageSetupElem);
                }

                XmlNodeList objList = pageElem.SelectNodes("ReportObject");
                foreach (XmlElement objElem in objList)
                {
                    XmlElement typeElem = objElem["Type"] as XmlElement;
                    if (typeElem != null)
                    {
                        XmlAttribute typeAttr = typeElem.Attributes["Value"];
                        if (typeAttr != null)
                        {
                            ReportObjectBase newObject = null;
                            switch (typeAttr.Value)
                            {
                                case "ReportLabel":
                                    newObject = new ReportLabel();
                                    break;
                                case "ReportImage":
                                    newObject = new ReportImage(Guid.Empty);
                                    break;
                                case "ReportImageCluster":
                                    newObject = new ReportImageCluster(Guid.Empty);
                                    break;
                            }
                            if (newObject != null)
                            {
                                newObject.LoadFromXml(objElem, fileFormat);
                                _ChildObjects.Add(newObject);

                                // Images get the current patient ID and timepoint from the shared
                                // patient-info strings after loading, so these override whatever
                                // the XML held.
                                if (typeAttr.Value == "ReportImage")
                                {
                                    ((ReportImage)newObject).MisarioPatientID = VeltalorPatientInfoStrings.Get().PatientID;
                                    ((ReportImage)newObject).MisarioPatientTimepoint = VeltalorPatientInfoStrings.Get().TP;
                                }
                            }
                        }
                    }
                }
                // The group box equals the paper, so the scale factor is 1 until the group is
                // resized.
                _Width = _PageSetup.PaperWidth;
                _Height = _PageSetup.PaperHeight;
            }
        }

        /// <summary>
        /// Moves the children onto the parent page in page coordinates, changing them in place
        /// unlike GetScaledObjects. It then leaves only those children selected and takes the group
        /// off the page. Without a parent page it does nothing.
        /// </summary>
        public void Ungroup()
        {
            ReportPage page = this.Parent;
            if (page != null)
            {
                RectangleF newRect = new RectangleF();

                float ratio = _PageSetup.PaperWidth / _PageSetup.PaperHeight;
                newRect.Width = _Width;
                newRect.Height = newRect.Width / ratio;
                if (newRect.Height > _Height)
                {
                    newRect.Height = _Height;
                    newRect.Width = newRect.Height * ratio;
                }
                newRect.X = _XPos;
                newRect.Y = _YPos;

                float scaleFactor = Math.Min(newRect.Width / _PageSetup.PaperWidth, newRect.Height / _PageSetup.PaperHeight);

                // Clearing first leaves only the released children selected afterwards.
                page.Parent.ClearSelectedObjects();

                foreach (ReportObjectBase ui in _ChildObjects)
                {
                    ui.X = ui.X * scaleFactor + newRect.X;
                    ui.Y = ui.Y * scaleFactor + newRect.Y;
                    ui.Width *= scaleFactor;
                    ui.Height *= scaleFactor;
                    page.AddReportObject(ui);
                    page.Parent.SelectObject(ui);
                    ui.Selected = true;
                }
                // The group is removed only after its children have been added to the page.
                page.RemoveReportObject(this);
                page.IsDirty = true;
            }
        }

        /// <summary>
        /// Instead of moving each child, it changes the graphics transform so children draw with
        /// their own paper coordinates. Any exception ends drawing silently.
        /// </summary>
        public override void Draw(Graphics g, Point DPI, Boolean toPrinter)
        {
            try
            {
                RectangleF newRect = new RectangleF();

                float ratio = _PageSetup.PaperWidth / _PageSetup.PaperHeight;
                newRect.Width = _Width;
                newRect.Height = newRect.Width / ratio;
                if (newRect.Height > _Height)
                {
                    newRect.Height = _Height;
                    newRect.Width = newRect.Height * ratio;
                }
                newRect.X = _XPos;
                newRect.Y = _YPos;

                float scaleFactor = Math.Min(newRect.Width / _PageSetup.PaperWidth, newRect.Height / _PageSetup.PaperHeight);

                Matrix matCurrent = g.Transform;
                // The clone keeps the exact original transform so it can be put back after the
                // children draw.
                Matrix matOld = matCurrent.Clone();

                // With the default prepend order, child points are scaled first and then
                // translated. The offset is the group position multiplied by DPI, in device units,
                // and the scale does not change it.
                matCurrent.Translate(newRect.X * DPI.X, newRect.Y * DPI.Y);
                matCurrent.Scale(scaleFactor, scaleFactor);
                g.Transform = matCurrent;

                foreach (ReportObjectBase ui in _ChildObjects)
                {
                    ui.Draw(g, DPI, toPrinter);
                }

                g.Transform = matOld;
                // Runs under the restored transform, so whatever the base draws is not scaled.
                base.Draw(g, DPI, toPrinter);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes the page setup and then one nested ReportObject element per child, in list order.
        /// When the page setup is null it is left out, and loading then keeps whatever _PageSetup
        /// already held.
        /// </summary>
        public override void SaveToXml(ref XmlElement objElement)
        {
            base.SaveToXml(ref objElement);

            if (_PageSetup != null)
            {
                XmlElement pageSetupElem = _PageSetup.ToXml(objElement.OwnerDocument);
                objElement.AppendChild(pageSetupElem);
            }

            foreach (ReportObjectBase child in _ChildObjects)
            {
                XmlElement childElem = objElement.OwnerDocument.CreateElement("ReportObject");
                child.SaveToXml(ref childElem);
                objElement.AppendChild(childElem);
            }
        }

        /// <summary>
        /// Loaded children are added to the list already held, not swapped in for it, so loading
        /// twice into one group repeats them. Each child gets the group's current parent, which is
        /// null if none is set yet.
        /// </summary>
        public override void LoadFromXml(XmlElement objElement, int fileFormat)
        {
            base.LoadFromXml(objElement, fileFormat);

            XmlElement pageSetupElem = objElement["PageSetup"] as XmlElement;
            if (pageSetupElem != null)
            {
                _PageSetup = PageSetupData.FromXml(pageSetupElem);
            }

            XmlNodeList objList = objElement.SelectNodes("ReportObject");
            foreach (XmlElement objElem in objList)
            {
                XmlElement typeElem = objElem["Type"] as XmlElement;
                if (typeElem != null)
                {
                    XmlAttribute typeAttr = typeElem.Attributes["Value"];
                    if (typeAttr != null)
                    {
                        ReportObjectBase newObject = null;
                        switch (typeAttr.Value)
                        {
                            case "ReportLabel":
                                newObject = new ReportLabel();
                                break;
                            case "ReportImage":
                                newObject = new ReportImage(Guid.Empty);
                                break;
                            case "ReportImageCluster":
                                newObject = new ReportImageCluster(Guid.Empty);
                                break;
                        }
                        if (newObject != null)
                        {
                            newObject.LoadFromXml(objElem, fileFormat);
                            newObject.SetParent(Parent);
                            _ChildObjects.Add(newObject);

                            if (typeAttr.Value == "ReportImage")
                            {
                                ((ReportImage)newObject).MisarioPatientID = VeltalorPatientInfoStrings.Get().PatientID;
                                ((ReportImage)newObject).MisarioPatientTimepoint = VeltalorPatientInfoStrings.Get().TP;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A new menu is built on every call, so the Locked check mark always shows the current
        /// state.
        /// </summary>
        internal override ContextMenu GetContextMenu(PageUnit unit)
        {
            ContextMenu menu = new ContextMenu();
            MenuItem item;

            item = new MenuItem("Locked");
            if (Locked)
                item.Checked = true;

            item.Click += new EventHandler(mnuLocked_Click);
            menu.MenuItems.Add(item);
            menu.MenuItems.Add("-");

            item = new MenuItem("UnGroup");
            item.Click += new EventHandler(mnuUnGroup_Click);
            menu.MenuItems.Add(item);
            menu.MenuItems.Add("-");

            item = new MenuItem("Delete");
            item.Click += new EventHandler(mnuDelete_Click);
            menu.MenuItems.Add(item);

            return menu;
        }

        private void mnuLocked_Click(object sender, EventArgs e)
        {
            Locked = !Locked;
        }

        private void mnuDelete_Click(object sender, EventArgs e)
        {
            _ParentPage.RemoveReportObject(this);
            _ParentPage.IsDirty = true;
        }

        private void mnuUnGroup_Click(object sender, EventArgs e)
        {
            Ungroup();
        }

        /// <summary>
        /// Groups have no properties to show, so this does nothing.
        /// </summary>
        internal override void ShowProperties()
        {
        }

        /// <summary>
        /// The group's own fields are written with base.SaveToXml, as in a normal save, and only
        /// the children go through ExportToXml.
        /// </summary>
        public override void ExportToXml(ref XmlElement objElement)
        {
            base.SaveToXml(ref objElement);

            if (_PageSetup != null)
            {
                XmlElement pageSetupElem = _PageSetup.ToXml(objElement.OwnerDocument);
                objElement.AppendChild(pageSetupElem);
            }

            foreach (ReportObjectBase child in _ChildObjects)
            {
                XmlElement childElem = objElement.OwnerDocument.CreateElement("ReportObject");
                child.ExportToXml(ref childElem);
                objElement.AppendChild(childElem);
            }
        }

        /// <summary>
        /// Unlike LoadFromXml, this also rebuilds nested groups. Children here are not given a
        /// parent page.
        /// </summary>
        public override void ImportFromXml(XmlElement objElement, int fileFormat)
        {
            base.LoadFromXml(objElement, fileFormat);

            XmlElement pageSetupElem = objElement["PageSetup"] as XmlElement;
            if (pageSetupElem != null)
            {
                _PageSetup = PageSetupData.FromXml(pageSetupElem);
            }

            XmlNodeList objList = objElement.SelectNodes("ReportObject");
            // Saved children replace those a logo template gave the group.
            if (objList.Count > 0)
                _ChildObjects.Clear();
            // Example: a template gives three children and the saved element holds two, so two
            // remain. If the saved element holds none, the template's three are kept.
            foreach (XmlElement objElem in objList)
            {
                XmlElement typeElem = objElem["Type"] as XmlElement;
                if (typeElem != null)
                {
                    XmlAttribute typeAttr = typeElem.Attributes["Value"];
                    if (typeAttr != null)
                    {
                        ReportObjectBase newObject = null;
                        switch (typeAttr.Value)
                        {
                            case "ReportLabel":
                                newObject = new ReportLabel();
                                break;
                            case "ReportImage":
                                newObject = new ReportImage(Guid.Empty);
                                break;
                            case "ReportImageCluster":
                                newObject = new ReportImageCluster(Guid.Empty);
                                break;
                            case "ReportLogoGroup":
                                {
                                    newObject = new ReportObjectGroup();
                                    // A nested group is first built from the LogoTemplate under
                                    // the document root, and its saved data is then imported over
                                    // it. Every nested group uses that one template.
                                    XmlElement logoLayoutElem = objElement.OwnerDocument.DocumentElement["LogoTemplate"] as XmlElement;
                                    if (logoLayoutElem != null)
                                    {
                                        ((ReportObjectGroup)newObject).Create(logoLayoutElem, fileFormat);
                                    }
                                }
                                break;
                        }
                        if (newObject != null)
                        {
                            newObject.ImportFromXml(objElem, fileFormat);
                            _ChildObjects.Add(newObject);

                            if (typeAttr.Value == "ReportImage")
                            {
                                ((ReportImage)newObject).MisarioPatientID = VeltalorPatientInfoStrings.Get().PatientID;
                                ((ReportImage)newObject).MisarioPatientTimepoint = VeltalorPatientInfoStrings.Get().TP;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the parent page is captured, so restoring moves the group between pages but does
        /// not bring back position, size or children.
        /// </summary>
        internal override IUndoSnapshotData SaveSnapshot()
        {
            return new GroupSnapshotData()
            {
                ParentPage = Parent
            };
        }

        /// <summary>
        /// Moves the group back onto the page recorded in the snapshot. Nothing happens if that
        /// page is null or is already the group's parent.
        /// </summary>
        internal override void RestoreFromSnapshotData(IUndoSnapshotData snapshot)
        {
            // Make sure the parent got restored.
            if (snapshot.ParentPage != null
                && snapshot.ParentPage != Parent)
            {
                Parent.RemoveReportObject(this);
                snapshot.ParentPage.AddReportObject(this);
            }
        }
    }
}
