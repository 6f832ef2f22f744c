using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Imaging.Reports;
using Imaging.Reports.ReportObjects;
using Xunit;

namespace Imaging.Reports.Tests
{
    /// <summary>
    /// Templates go through File > Save Template, Save Template As and Open Template of the report
    /// control into the templates file of the archive folder, old layouts through the INI "Layouts"
    /// section into OpenLayoutDialog; both folders come from Misario.ini in a temporary current
    /// directory.
    /// </summary>
    public class TemplateLayoutTests : IniFolderTests
    {
        public TemplateLayoutTests() : base("[Environment]\narchive={0}\nWorking={0}\n")
        {
            // The template menus work so in the plain report mode; the report window sets another.
            LayoutMode.Mode = EditingMode.Normal_1D;
        }

        /// <summary>
        /// A report control in a window, as ReportDialog holds it, with a page for each list of
        /// objects.
        /// </summary>
        private static ReportControl Report(params ReportObjectBase[][] pages)
        {
            ReportControl ctrl = new ReportControl();
            new Form().Controls.Add(ctrl);
            foreach (ReportObjectBase[] objects in pages)
            {
                ReportPage page = new ReportPage(ctrl);
                foreach (ReportObjectBase obj in objects)
                    page.AddReportObject(obj);
                ctrl.AddPage(page);
            }
            return ctrl;
        }

        private static void Click(ReportControl ctrl, string menuItem)
        {
            ((ToolStripMenuItem)typeof(ReportControl).GetField(menuItem, BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(ctrl)).PerformClick();
        }

        private static void Click(Form dialog, string button)
        {
            ((Button)dialog.Controls.Find(button, true)[0]).PerformClick();
        }

        /// <summary>
        /// Runs answer on the dialog the program opens next, from inside the dialog's modal loop.
        /// </summary>
        private static void WhenShown(Action<Form> answer)
        {
            Timer timer = new Timer();
            timer.Tick += delegate
            {
                timer.Dispose();
                answer(Application.OpenForms[Application.OpenForms.Count - 1]);
            };
            timer.Start();
        }

        /// <summary>
        /// File > Save Template of a report with the name given.
        /// </summary>
        private static void Save(string name, ReportControl ctrl)
        {
            ctrl.CurrentTemplateName = name;
            Click(ctrl, "mnuFileSave");
        }

        /// <summary>
        /// File > Open Template, picking the name given from the names the dialog lists.
        /// </summary>
        private static List<ReportPage> Open(string name, out List<string> listed)
        {
            ReportControl ctrl = Report();
            List<string> names = null;
            WhenShown(dialog =>
            {
                ListBox list = (ListBox)dialog.Controls.Find("lstTemplates", true)[0];
                names = list.Items.Cast<object>().Select(o => o.ToString()).ToList();
                list.SelectedItem = name;
                Click(dialog, "btnOpen");
            });
            Click(ctrl, "mnuFileOpentemplate");
            listed = names;
            Assert.Equal(name, ctrl.CurrentTemplateName);
            return ctrl.GetPageList();
        }

        [Fact]
        public void SavedTemplateIsListedAndLoadsBackWithItsPagesAndObjects()
        {
            Save("Ortho Summary", Report(
                new ReportObjectBase[] { new ReportLabel("Upper arch"), new ReportShape(ReportShapeType.Ellipse) },
                new ReportObjectBase[] { new ReportShape(ReportShapeType.Line) }));

            List<string> listed;
            List<ReportPage> pages = Open("Ortho Summary", out listed);

            Assert.Equal(new[] { "Ortho Summary" }, listed);
            Assert.Equal(2, pages.Count);
            Assert.Equal("Upper arch", pages[0].GetLabelObjects().Single().Text);
            Assert.Equal(ReportShapeType.Ellipse, pages[0].GetShapeObjects().Single().ShapeType);
            Assert.Equal(ReportShapeType.Line, pages[1].GetShapeObjects().Single().ShapeType);
        }

        [Fact]
        public void SavingUnderAStoredNameInAnyCaseReplacesIt()
        {
            Save("Ceph", Report(new ReportObjectBase[0]));
            Save("Ortho", Report(new ReportObjectBase[0]));
            Save("CEPH", Report(new ReportObjectBase[0], new ReportObjectBase[0]));

            List<string> listed;
            List<ReportPage> pages = Open("CEPH", out listed);

            Assert.Equal(new[] { "CEPH", "Ortho" }, listed);
            Assert.Equal(2, pages.Count);
        }

        /// <summary>
        /// File > Save Template of an unnamed report asks for a name; a blank one is answered with
        /// a message, and the dialog stays open with nothing stored.
        /// </summary>
        [Fact]
        public void BlankTemplateNameIsRefused()
        {
            Form message = null;
            DialogResult afterSave = DialogResult.OK;
            WhenShown(dialog =>
            {
                ((SaveTemplateDialog)dialog).TemplateName = "  ";
                WhenShown(box =>
                {
                    message = box;
                    box.Close();
                });
                Click(dialog, "btnSave");
                afterSave = dialog.DialogResult;
                Click(dialog, "btnCancel");
            });
            Click(Report(new ReportObjectBase[0]), "mnuFileSave");

            Assert.NotNull(message);
            Assert.IsNotType<SaveTemplateDialog>(message);
            Assert.Equal(DialogResult.None, afterSave);
            Assert.False(File.Exists(SaveTemplateDialog.GetTemplatesFilePath()));
        }

        /// <summary>
        /// File > Export Report, then File > Import Report of that file into another report.
        /// </summary>
        [Fact]
        public void ExportedReportImportsBackWithItsPages()
        {
            string file = Path.Combine(_Dir, "summary.rpt");
            Call(Report(new ReportObjectBase[] { new ReportLabel("Upper arch") }, new ReportObjectBase[0]), "ExportReportToFile", file);
            // The file starts with the length of the report's XML and then that XML, with nothing
            // after the document that would make a stricter XML parser refuse it.
            using (BinaryReader reader = new BinaryReader(new DeflateStream(File.OpenRead(file), CompressionMode.Decompress)))
                Assert.DoesNotContain((byte)0, reader.ReadBytes(reader.ReadInt32()));

            ReportControl ctrl = Report();
            Form message = null;
            Timer timer = new Timer();
            timer.Tick += delegate
            {
                timer.Stop();
                message = Application.OpenForms[Application.OpenForms.Count - 1];
                message.Close();
            };
            timer.Start();
            Call(ctrl, "ImportReportFromFile", file);
            timer.Dispose();

            Assert.Null(message);
            Assert.Equal(2, ctrl.GetPageList().Count);
            Assert.Single(ctrl.GetPageList()[0].GetLabelObjects());
        }

        private static void Call(ReportControl ctrl, string method, string file)
        {
            typeof(ReportControl).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ctrl, new object[] { file });
        }

        [Fact]
        public void SavedOldLayoutIsListedByTheOpenPathWithItsData()
        {
            // ReportControl.SaveMisarioOnScreenLayout stores a layout this way.
            string data = "Pano Check,1,(1,2,0,0,100,80)";
            ZalneDor.SetIniString("Layouts", "Pano Check", data);

            OpenLayoutDialog dialog = new OpenLayoutDialog();
            ListBox list = (ListBox)dialog.Controls.Find("lstLayouts", true)[0];
            list.SelectedItem = "Pano Check";
            Dictionary<string, string> fileMap;
            string name = dialog.GetSelectedLayout(out fileMap);

            Assert.Equal("Pano Check", name);
            Assert.Equal(data, fileMap[name]);

            // A layout whose only slot starts away from the origin is centred on the page.
            ReportControl ctrl = Report();
            typeof(ReportControl).GetMethod("LoadOldLayout", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string), typeof(string), typeof(string) }, null)
                .Invoke(ctrl, new object[] { "Pano Check,1,(1,2,50,40,100,80)", "", "Pano Check" });
            ReportPage page = ctrl.GetPageList().Single();
            ReportImage image = page.GetImageObjects().Single();
            Assert.Equal(image.X, page.PageWidth - image.X - image.Width, 3);

            // Defaults without image slots: the labels alone are fitted to the page.
            ZalneDor.SetIniString("Page Setup Defaults", "Labels", "x,(n1|Hello|Arial,90,0,400,|||100,50,200,40)");
            typeof(ReportControl).GetMethod("LoadOldLayout", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string), typeof(string), typeof(string) }, null)
                .Invoke(ctrl, new object[] { "", "Page Setup Defaults", "" });
            ReportLabel label = ctrl.GetPageList().Single().GetLabelObjects().Single();
            Assert.Equal(5, label.Width / label.Height, 3);

            // Tools > Import INI layouts makes the templates file that is missing.
            typeof(ReportControl).GetMethod("mnuToolsImportINI_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(ctrl, new object[] { null, EventArgs.Empty });
            Assert.Contains("Name=\"Pano Check\"", File.ReadAllText(Path.Combine(_Dir, "VeltalorReportTemplates.xml")));
        }

        /// <summary>
        /// A copy of a group, as a split list's continuation page takes it, keeps its children
        /// where they were when the other group is ungrouped.
        /// </summary>
        [Fact]
        public void CopiedGroupKeepsItsChildrenWhenTheOtherIsUngrouped()
        {
            ReportTxSimLedger ledger = new ReportTxSimLedger();
            ledger.X = 1;
            ledger.Y = 0.5f;
            ledger.Width = 2;
            ledger.Height = 1;
            ReportShape line = new ReportShape(ReportShapeType.Line);
            line.StartPoint = new PointF(0.5f, 0.5f);
            line.EndPoint = new PointF(3, 1.5f);
            ReportObjectGroup group = new ReportObjectGroup();
            PageSetupData setup = new PageSetupData();
            setup.PaperSizeIndex = -1;
            setup.PaperWidth = 4;
            setup.PaperHeight = 2;
            group.PageSetup = setup;
            group.X = 1;
            group.Y = 1;
            group.Width = 2;
            group.Height = 1;
            group.AddChildObject(ledger);
            group.AddChildObject(line);
            Report(new ReportObjectBase[] { group });
            ReportObjectGroup copy = (ReportObjectGroup)group.MakeCopy();

            group.Ungroup();

            ReportObjectBase copied = copy.GetChildObjects()[0];
            Assert.Equal(new RectangleF(1, 0.5f, 2, 1), new RectangleF(copied.X, copied.Y, copied.Width, copied.Height));
            Assert.Equal(new PointF(3, 1.5f), ((ReportShape)copy.GetChildObjects()[1]).EndPoint);
        }
    }
}
