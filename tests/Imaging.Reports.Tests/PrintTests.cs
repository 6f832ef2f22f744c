using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Imaging.Reports;
using Imaging.Reports.ReportObjects;
using Xunit;

namespace Imaging.Reports.Tests
{
    /// <summary>
    /// Printing through the report's own code to the CUPS-PDF printer named PDF, which writes each
    /// job as a PDF file into ~/PDF (.ci/run sets the printer up).
    /// </summary>
    public class PrintTests
    {
        private static readonly string _PdfFolder = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");

        /// <summary>
        /// The PDF the printer wrote after the given files were there, once no job is left queued.
        /// </summary>
        private static string WaitForNewPdf(string[] before)
        {
            for (int i = 0; i < 120; i++)
            {
                Thread.Sleep(500);
                string[] added = Directory.Exists(_PdfFolder)
                    ? Directory.GetFiles(_PdfFolder, "*.pdf").Except(before).ToArray()
                    : new string[0];
                if (added.Length == 1 && PdfExportTests.Run("lpstat", "-o PDF").Trim() == "")
                {
                    return added[0];
                }
            }
            throw new TimeoutException("no PDF appeared in " + _PdfFolder);
        }

        /// <summary>
        /// A report of two pages, each with a label naming it, that the PDF printer prints.
        /// </summary>
        private static ReportControl TwoPageReport()
        {
            ReportControl ctrl = new ReportControl();
            foreach (string text in new[] { "First page", "Second page" })
            {
                ReportPage page = new ReportPage(ctrl);
                PageSetupData setup = new PageSetupData();
                setup.DefaultPrinter = "PDF";
                page.SetPageSettings(setup, false);
                ReportLabel label = new ReportLabel(text);
                label.X = 1;
                label.Y = 1;
                page.AddReportObject(label);
                ctrl.AddPage(page);
            }
            return ctrl;
        }

        /// <summary>
        /// Runs the print job and checks that the PDF it gives has the two pages, each showing its
        /// label.
        /// </summary>
        private static void AssertPrintsTwoPagePdf(ReportControl ctrl, Action print)
        {
            string[] before = Directory.Exists(_PdfFolder) ? Directory.GetFiles(_PdfFolder, "*.pdf") : new string[0];

            print();

            string pdf = WaitForNewPdf(before);
            try
            {
                // pdftotext ends every page with a form feed.
                string[] pages = PdfExportTests.Run("pdftotext", "\"" + pdf + "\" -").Split('\f');
                Assert.Equal(3, pages.Length);
                Assert.Contains("First page", pages[0]);
                Assert.Contains("Second page", pages[1]);
            }
            finally
            {
                File.Delete(pdf);
                ctrl.DisposeControl();
            }
        }

        [Fact]
        public void PresetPrintOfTwoPageReportGivesTwoPagePdf()
        {
            ReportControl ctrl = TwoPageReport();
            AssertPrintsTwoPagePdf(ctrl, ctrl.PrintReportToPreset);
        }

        /// <summary>
        /// File > Print: the print dialog (the stand-in confirms it at once) and the print job
        /// fitted to the default printer's paper.
        /// </summary>
        [Fact]
        public void FilePrintOfTwoPageReportGivesTwoPagePdf()
        {
            ReportControl ctrl = TwoPageReport();
            ToolStripMenuItem filePrint = (ToolStripMenuItem)typeof(ReportControl)
                .GetField("mnuFilePrint", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ctrl);
            AssertPrintsTwoPagePdf(ctrl, filePrint.PerformClick);
        }

        /// <summary>
        /// Page Setup: the printer chosen is the page's preset printer, shown again when the page's
        /// setup is edited once more; "(none)" leaves the page without one.
        /// </summary>
        [Fact]
        public void PageSetupKeepsThePresetPrinterChosen()
        {
            FieldInfo field = typeof(PageSetupDialog).GetField("cboPrinter", BindingFlags.NonPublic | BindingFlags.Instance);
            using (PageSetupDialog first = new PageSetupDialog())
            using (PageSetupDialog again = new PageSetupDialog())
            {
                ((ComboBox)field.GetValue(first)).SelectedItem = "PDF";
                again.SetPageSetupData(first.GetPageSetupData());
                Assert.Equal("PDF", again.GetPageSetupData().DefaultPrinter);

                ((ComboBox)field.GetValue(again)).SelectedIndex = 0;
                Assert.Equal("", again.GetPageSetupData().DefaultPrinter);
            }
        }
    }
}
