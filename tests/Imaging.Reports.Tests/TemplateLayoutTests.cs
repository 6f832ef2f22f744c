using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Imaging.Reports;
using Imaging.Reports.ReportObjects;
using Xunit;

namespace Imaging.Reports.Tests
{
    /// <summary>
    /// Templates go through SaveTemplateDialog/OpenTemplateDialog into the templates file of the
    /// archive folder, old layouts through the INI "Layouts" section into OpenLayoutDialog; both
    /// folders come from Misario.ini in a temporary current directory.
    /// </summary>
    public class TemplateLayoutTests : IDisposable
    {
        private readonly string _OldDir = Environment.CurrentDirectory;
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "templates-" + Guid.NewGuid().ToString("N"));

        public TemplateLayoutTests()
        {
            Directory.CreateDirectory(Path.Combine(_Dir, "archive"));
            File.WriteAllText(Path.Combine(_Dir, "Misario.ini"),
                "[Environment]\narchive=" + Path.Combine(_Dir, "archive") + "\nWorking=" + _Dir + "\n");
            Environment.CurrentDirectory = _Dir;
            // ZalneDor caches what it read before; read the folders again past the cache.
            ZalneDor.GetIniString("Environment", "archive", false);
            ZalneDor.GetIniString("Environment", "Working", false);
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _OldDir;
            Directory.Delete(_Dir, true);
        }

        /// <summary>
        /// Builds the "Template" element as ReportControl.SaveTemplate does.
        /// </summary>
        private static XmlElement BuildTemplate(params ReportPage[] pages)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement parentElem = doc.CreateElement("Template");
            doc.AppendChild(parentElem);
            XmlAttribute attrib = doc.CreateAttribute("Version");
            attrib.Value = TemplateFileFormat.Version.ToString();
            parentElem.Attributes.Append(attrib);
            foreach (ReportPage rp in pages)
                rp.SaveToXml(ref parentElem);
            return parentElem;
        }

        private static ReportPage Page(int number, params ReportObjectBase[] objects)
        {
            ReportPage page = new ReportPage(null);
            page.PageNumber = number;
            foreach (ReportObjectBase obj in objects)
                page.AddReportObject(obj);
            return page;
        }

        private static void Save(string name, XmlElement template)
        {
            SaveTemplateDialog std = new SaveTemplateDialog();
            std.TemplateElement = template;
            std.TemplateName = name;
            std.SaveTemplate(false);
        }

        /// <summary>
        /// Opens the dialog, picks the name in its list and loads the pages as
        /// ReportControl.mnuFileOpentemplate_Click does.
        /// </summary>
        private static List<ReportPage> Open(string name, out List<string> listed)
        {
            OpenTemplateDialog otd = new OpenTemplateDialog();
            ListBox list = (ListBox)otd.Controls.Find("lstTemplates", true)[0];
            listed = list.Items.Cast<object>().Select(o => o.ToString()).ToList();
            list.SelectedItem = name;
            Assert.Equal(name, otd.SelectedTemplateName);

            XmlElement templateElem = otd.SelectedTemplate;
            int version = 0;
            XmlAttribute verAttrib = templateElem.Attributes["Version"];
            if (verAttrib != null)
                int.TryParse(verAttrib.Value, out version);
            List<ReportPage> pages = new List<ReportPage>();
            foreach (XmlNode n in templateElem.SelectNodes("Page"))
            {
                ReportPage page = new ReportPage(null);
                page.LoadFromXml((XmlElement)n, version);
                pages.Add(page);
            }
            return pages;
        }

        [Fact]
        public void SavedTemplateIsListedAndLoadsBackWithItsPagesAndObjects()
        {
            Save("Ortho Summary", BuildTemplate(
                Page(1, new ReportLabel("Upper arch"), new ReportShape(ReportShapeType.Ellipse)),
                Page(2, new ReportShape(ReportShapeType.Line))));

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
            Save("Ceph", BuildTemplate(Page(1)));
            Save("Ortho", BuildTemplate(Page(1)));
            Save("CEPH", BuildTemplate(Page(1), Page(2)));

            List<string> listed;
            List<ReportPage> pages = Open("CEPH", out listed);

            Assert.Equal(new[] { "CEPH", "Ortho" }, listed);
            Assert.Equal(2, pages.Count);
        }

        [Fact]
        public void EmptyTemplateNameIsRefused()
        {
            SaveTemplateDialog std = new SaveTemplateDialog();
            std.TemplateElement = BuildTemplate(Page(1));
            std.TemplateName = "  ";
            std.SaveTemplate(false);

            Assert.Equal(DialogResult.None, std.DialogResult);
            Assert.False(File.Exists(SaveTemplateDialog.GetTemplatesFilePath()));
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
        }

        [Fact]
        public void PageSetupKeepsACustomLandscapeSheetShownInMillimeters()
        {
            PageSetupData data = new PageSetupData();
            data.PaperSizeIndex = -1;
            data.PaperWidth = 8f;
            data.PaperHeight = 10f;
            data.Orientation = PageOrientation.Landscape;
            data.Units = PageUnit.Millimeter;
            data.MarginTop = 0.5f;
            data.MarginLeft = 0.25f;

            PageSetupDialog dialog = new PageSetupDialog();
            dialog.SetPageSetupData(data);
            PageSetupData result = dialog.GetPageSetupData();

            Assert.NotSame(data, result);
            Assert.Equal(-1, result.PaperSizeIndex);
            Assert.Equal(PageOrientation.Landscape, result.Orientation);
            Assert.Equal(PageUnit.Millimeter, result.Units);
            Assert.Equal(data.PaperWidth, result.PaperWidth, 2);
            Assert.Equal(data.PaperHeight, result.PaperHeight, 2);
            Assert.Equal(0.5, result.MarginTop, 2);
            Assert.Equal(0.25, result.MarginLeft, 2);
        }
    }
}
