/*
 * Each test runs in a temporary current directory whose Misario.ini names patients.db. The
 * constructor opens that SQLite file through the Mono.Data.Sqlite provider factory, builds its
 * tables from schema.sql and seeds one doctor, one patient coded P1 and two phones. Tests add
 * timepoints and images, then drive ReportLabel, ReportImage, ReportDialog and the image
 * properties dialog, which read the database the INI names. VeltalorPatientInfoStrings.Get() is
 * shared state that tests set, so Dispose clears its patient.
 */
using System;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Imaging.Reports;
using Imaging.Reports.ReportObjects;
using Xunit;

namespace Imaging.Reports.Tests
{
    /// <summary>
    /// Patient values read from an SQLite patient database made from the stand-in's schema.sql,
    /// named in Misario.ini in a temporary current directory.
    /// </summary>
    public class PatientInfoTests : IniFolderTests
    {
        /// <summary>
        /// The patient's key. The report code picks the patient by its code "P1" instead, and the
        /// seeded rows tie the two together.
        /// </summary>
        private const string PatID = "a0000000-0000-0000-0000-000000000001";
        private readonly DbConnection _Conn;

        public PatientInfoTests() : base("[Environment]\nDatabase=patients.db\n")
        {
            // GetFactory throws when no provider is registered under this invariant name.
            _Conn = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection();
            _Conn.ConnectionString = "Data Source=" + Path.Combine(_Dir, "patients.db");
            _Conn.Open();
            // schema.sql is read from the test assembly's base directory, not from the temporary
            // current directory.
            Exec(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
            // The doctor has only docPhone1, the number the label shows for
            // {treatingdoctorphone1}.
            Exec("insert into Doctors (docID, docTitle, docFirstName, docLastName, docPhone1) values (@p0, @p1, @p2, @p3, @p4)",
                "d0000000-0000-0000-0000-000000000001", "Dr.", "Ann", "Smith", "555-0200");
            Exec("insert into Patients (patID, patCode, patFirstName, patLastName, patGender, patBirthdate, patTreatingDocID) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                PatID, "P1", "Jane", "Doe", "F", "2005-05-20", "d0000000-0000-0000-0000-000000000001");
            // The phones are inserted out of index order (1 before 0). The label still shows
            // 555-0100 for {patientphone1} and 555-0101 for {patientcell}, so the lookup goes by
            // index and type.
            Exec("insert into PatientPhones (patID, phIndex, phNumber, phType) values (@p0, @p1, @p2, @p3)", PatID, 1, "555-0101", "C");
            Exec("insert into PatientPhones (patID, phIndex, phNumber, phType) values (@p0, @p1, @p2, @p3)", PatID, 0, "555-0100", "H");
        }

        public override void Dispose()
        {
            // The shared patient selection is cleared so it cannot reach a later test.
            VeltalorPatientInfoStrings.Get().PatientID = "";
            _Conn.Dispose();
            base.Dispose();
        }

        private void Exec(string sql, params object[] values)
        {
            using (DbCommand cmd = _Conn.CreateCommand())
            {
                cmd.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                {
                    DbParameter p = cmd.CreateParameter();
                    p.ParameterName = "@p" + i;
                    p.Value = values[i];
                    cmd.Parameters.Add(p);
                }
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Every call adds a new timepoint ID, and the description "TP" plus code is what
        /// {timepointname} shows, e.g. "TP0".
        /// </summary>
        private void AddTimepoint(string code, object date)
        {
            Exec("insert into Timepoints (tpID, patID, tpCode, tpDate, tpDescription) values (@p0, @p1, @p2, @p3, @p4)",
                Guid.NewGuid().ToString(), PatID, code, date, "TP" + code);
        }

        [Fact]
        public void LabelShowsPatientAgeAtTimepointDoctorAndPhones()
        {
            AddTimepoint("1", "2017-06-01");
            AddTimepoint("0", "2015-03-10");
            VeltalorPatientInfoStrings.Get().PatientID = "P1";
            // TP 0 picks the timepoint coded "0" (2015-03-10), though code "1" was inserted first.
            // From the birthdate 2005-05-20 that gives 9 years and 9 months.
            VeltalorPatientInfoStrings.Get().TP = 0;

            // No referring doctor is stored, so {referringdoctor} resolves to "Not Available".
            ReportLabel label = new ReportLabel();
            label.Text = "{patientfirstname} {patientlastname}, {timepointname}: {ageinyearsatcurrtimepoint}y {agemodmonthsatcurrtimepoint}m, " +
                "{treatingdoctor} {treatingdoctorphone1}, {patientphone1} {patientcell}, {referringdoctor}";

            // The doctor has no numbered phones, so the plain phone field is shown.
            Assert.Equal("Jane Doe, TP0: 9y 9m, Dr. Ann Smith 555-0200, 555-0100 555-0101, Not Available", label.ParsedText);

            // The age today in months counts the whole years too.
            label.Text = "{ageinyears} {agemodmonths} {ageinmonths}";
            // Today's age changes with the clock, so only the relation is checked; for example 20
            // years 3 months must give 243 months.
            int[] age = label.ParsedText.Split(' ').Select(int.Parse).ToArray();
            Assert.Equal(age[0] * 12 + age[1], age[2]);

            // A label linked to an image shows the notes that the image's footer holds.
            string path = Path.Combine(_Dir, "pano.png");
            using (Bitmap bmp = Solid(20, 20, Color.White))
                bmp.Save(path, ImageFormat.Png);
            // The note is stored NUL-terminated, and the label shows it without the NUL.
            new MisarioImageFooterInfo(path).SetDevData(VeltalorFooterTag.NOTES_TAG, Encoding.ASCII.GetBytes("Check molars\0"));
            ReportPage page = new ReportPage(null);
            ReportImage image = new ReportImage(Guid.Empty);
            image.LoadImageFromFile(path);
            page.AddReportObject(image);
            page.AddReportObject(label);
            // Both objects are added to the page before the label is linked to the image's ID.
            label.LinkedImageID = image.ID;
            label.Text = "{imagenotes}";
            // The {imagenotes} text is checked only after a Draw; the throwaway 10 by 10 bitmap
            // exists only to supply a Graphics.
            using (Bitmap bmp = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bmp))
                label.Draw(g, new Point(96, 96), false);
            Assert.Equal("Check molars", label.ParsedText);
        }

        [Fact]
        public void LastTimepointIsTheFirstWithTheLatestDate()
        {
            // Code 3 has a NULL date. Codes 2 and 1 share the latest date, and the expected index
            // is 1; an unknown patient code gives -1.
            AddTimepoint("3", DBNull.Value);
            AddTimepoint("2", "2017-06-01");
            AddTimepoint("1", "2017-06-01");
            AddTimepoint("0", "2015-03-10");

            using (ReportDialog dialog = new ReportDialog())
            {
                Assert.Equal(1, dialog.GetLastTpIndex("P1"));
                Assert.Equal(-1, dialog.GetLastTpIndex("nobody"));
            }
        }

        /// <summary>
        /// The caller owns and disposes the returned bitmap.
        /// </summary>
        private static Bitmap Solid(int width, int height, Color color)
        {
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
                g.Clear(color);
            return bmp;
        }

        /// <summary>
        /// Image properties: the 2D sources are the images stored at the image's timepoint, and
        /// picking one loads its file from the working folder (here the current directory) in
        /// place of the gallery's image and its hi-res file, on screen and on paper; the
        /// properties open again with it selected.
        /// </summary>
        [Fact]
        public void ImageSourceListHoldsTheTimepointsImagesAndPickingOneLoadsIt()
        {
            AddTimepoint("0", "2015-03-10");
            AddTimepoint("1", "2017-06-01");
            // INSERT ... SELECT takes patID and tpID from the timepoint whose tpCode matches, so
            // one image lands at timepoint 0 and two at timepoint 1.
            foreach (string[] image in new[] { new[] { "0", "52" }, new[] { "1", "51" }, new[] { "1", "10" } })
                Exec("insert into TimepointImages (tpiID, patID, tpID, tpiImageType) select @p0, patID, tpID, @p1 from Timepoints where tpCode = @p2",
                    Guid.NewGuid().ToString(), image[1], image[0]);
            // Target starts by showing red, so the blue pixel checked at the end proves the picked
            // file replaced it, on paper too.
            Solid(40, 30, Color.Blue).Save(Path.Combine(_Dir, "P101.I51"), ImageFormat.Png);
            Solid(40, 30, Color.Red).Save(Path.Combine(_Dir, "gallery.png"), ImageFormat.Png);
            ZalneDor.GetIniString("Environment", "Working", false);
            ReportControl ctrl = new ReportControl();
            ReportPage page = new ReportPage(ctrl);
            ReportImage target = new ReportImage(Guid.Empty);
            target.Width = 2;
            target.Height = 1;
            target.LoadedImage = Solid(40, 30, Color.Red);
            target.HiResImagePath = Path.Combine(_Dir, "gallery.png");
            target.MisarioPatientID = "P1";
            // With timepoint 1 chosen, the source list holds "(none)" plus that timepoint's two
            // images; the timepoint 0 image is left out.
            target.MisarioPatientTimepoint = 1;
            page.AddReportObject(target);

            target.ShowProperties();
            // ShowProperties leaves the dialog open, so it is found among the open forms; Single
            // fails if there are two.
            ReportImagePropDialog dlg = Application.OpenForms.OfType<ReportImagePropDialog>().Single();
            // The combo box is reached by its field name, so renaming that field breaks this test.
            ComboBox sources = (ComboBox)typeof(ReportImagePropDialog).GetField("comboRalraRix", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
            Assert.Equal(new[] { "(none)", "Facial Profile", "X-ray Panoramic" }, sources.Items.Cast<object>().Select(item => item.ToString()));
            sources.SelectedIndex = 2;
            dlg.Close();
            target.ShowProperties();
            dlg = Application.OpenForms.OfType<ReportImagePropDialog>().Single();
            Assert.Equal("X-ray Panoramic", dlg.ImageType.ToString());
            dlg.Close();
            ctrl.DisposeControl();

            // Path.GetFullPath lets a LoadedImagePath relative to the current directory still
            // match.
            Assert.Equal(Path.Combine(_Dir, "P101.I51"), Path.GetFullPath(target.LoadedImagePath));
            // The paper is 200 by 100 pixels, and (100, 50) is its middle.
            Bitmap paper = new Bitmap(200, 100);
            using (Graphics g = Graphics.FromImage(paper))
                target.Draw(g, new Point(100, 100), true);
            Assert.Equal(Color.Blue.ToArgb(), paper.GetPixel(100, 50).ToArgb());
        }

        /// <summary>
        /// Tracings of two timepoints superimposed on one image, the first of them never digitized:
        /// the image takes the digitized tracing's size and shows its lines, also where the
        /// report rounds the corners of photos.
        /// </summary>
        [Fact]
        public void SuperimpositionLeavesOutATimepointWithoutDigitization()
        {
            AddTimepoint("0", "2015-03-10");
            AddTimepoint("1", "2017-06-01");
            // The INI text ends inside [Environment], so the appended DIGI line joins that section
            // before [Defaults] opens.
            File.AppendAllText("Misario.ini", "DIGI=" + _Dir + "\n[Defaults]\nDisplayPhotoCornerRoundedness=20\n");
            ZalneDor.GetIniString("Environment", "DIGI", "", false);
            ZalneDor.GetIniString("Environment", "Working", false);
            ZalneDor.GetIniInt("Defaults", "DisplayPhotoCornerRoundedness", 0, false);
            new Bitmap(200, 100).Save("P100.I50", ImageFormat.Png);
            new Bitmap(200, 100).Save("P101.I50", ImageFormat.Png);
            // Both points sit at y 50, the vertical middle of the 200 by 100 image, so the line
            // crosses its middle row.
            File.WriteAllLines("P101.I50.dig", new[] { "Image 200 100 100", "S 20 50", "N 180 50" });
            ReportImage image = new ReportImage(Guid.Empty);
            image.Width = 8;
            image.Height = 4;
            foreach (int timepoint in new[] { 0, 1 })
                image.AddSuperimposition(new SuperimposeTracingInfo { PatientID = "P1", Timepoint = timepoint, ImageType = 5, ImageView = 0 });

            // Printed with the corners of photos rounded, at a size too large for a rounded clip.
            ReportSettings.Get().ApplyCornerRounding = true;
            // The page is 2400 by 1200, 300 times the image's 8 by 4, and row 600, checked below,
            // is its middle.
            Bitmap page = new Bitmap(2400, 1200);
            try
            {
                using (Graphics g = Graphics.FromImage(page))
                    image.Draw(g, new Point(300, 300), true);
            }
            finally
            {
                // ApplyCornerRounding is a shared setting, so it is reset in finally even when
                // Draw throws.
                ReportSettings.Get().ApplyCornerRounding = false;
            }

            // A strongly red pixel somewhere on the middle row shows the tracing's line was drawn.
            Assert.Contains(Enumerable.Range(0, 2400).Select(x => page.GetPixel(x, 600)), c => c.R > 200 && c.G < 60);
        }
    }
}
