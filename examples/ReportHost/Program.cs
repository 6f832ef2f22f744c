// The host's part of opening the report window, as the host imaging program does it, on the
// sample data in data/ (copied beside the exe): the current directory is the data folder, where
// Misario.ini is; the database named there is made from the schema and data/seed.sql when it is
// missing; then the report window is created for the patient and timepoint given, the image files
// given are handed over to its image list, and the window is shown until it is closed.
//
//   ReportHost <patient id> <timepoint index> [image file ...]
//
// An image named as the host names its X-rays (".I50" lateral, ".I51" panoramic, ".I52" frontal,
// ".I35" submento-vertex) is handed over as that kind of image, so a layout slot of that kind is
// filled from it; any other image is handed over without a kind.
using System;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Imaging.Reports;
using Imaging.Reports.ReportObjects;
using Imaging.Utility;

namespace ReportHost
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: ReportHost <patient id> <timepoint index> [image file ...]");
                return 1;
            }
            string patientID = args[0];
            int timepoint = int.Parse(args[1]);
            string[] images = new string[args.Length - 2];
            for (int i = 0; i < images.Length; i++)
            {
                // Named from the directory the host was started in.
                images[i] = Path.GetFullPath(args[i + 2]);
            }

            Directory.SetCurrentDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"));
            string database = new IniClass("Misario.ini").IniReadValue("Environment", "Database", "Misario.db");
            if (!File.Exists(database))
            {
                CreateDatabase(database);
            }

            Application.EnableVisualStyles();
            ReportDialog.SetSilentINIAccess(true);
            ReportDialog report = ReportDialog.Get();
            report.SetPatient(patientID, timepoint);

            report.InitImageTransfer();
            foreach (string image in images)
            {
                // DPI 0: the resolution stored in the file.
                report.AddImage(image, 0, KindOf(image), null);
            }
            report.FillReportFromCache();

            report.ShowModal(false);
            return 0;
        }

        static Veltalor3DImageType KindOf(string image)
        {
            switch (Path.GetExtension(image).ToUpperInvariant())
            {
                case ".I50":
                    return Veltalor3DImageType.XRAY_LATERAL;
                case ".I51":
                    return Veltalor3DImageType.XRAY_PANO;
                case ".I52":
                    return Veltalor3DImageType.XRAY_FRONTAL;
                case ".I35":
                    return Veltalor3DImageType.XRAY_SMV;
                default:
                    return Veltalor3DImageType.NO_TYPE;
            }
        }

        /// <summary>Makes the SQLite file from the schema of the database stand-in and the sample rows.</summary>
        static void CreateDatabase(string path)
        {
            SqliteConnection.CreateFile(path);
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + path))
            {
                conn.Open();
                foreach (string script in new string[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql"), "seed.sql" })
                {
                    using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText(script), conn))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }
    }
}
