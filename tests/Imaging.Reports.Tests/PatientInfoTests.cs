using System;
using System.Data.Common;
using System.IO;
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
        private const string PatID = "a0000000-0000-0000-0000-000000000001";
        private readonly DbConnection _Conn;

        public PatientInfoTests() : base("[Environment]\nDatabase=patients.db\n")
        {
            _Conn = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection();
            _Conn.ConnectionString = "Data Source=" + Path.Combine(_Dir, "patients.db");
            _Conn.Open();
            Exec(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
            Exec("insert into Doctors (docID, docTitle, docFirstName, docLastName, docPhone1) values (@p0, @p1, @p2, @p3, @p4)",
                "d0000000-0000-0000-0000-000000000001", "Dr.", "Ann", "Smith", "555-0200");
            Exec("insert into Patients (patID, patCode, patFirstName, patLastName, patGender, patBirthdate, patTreatingDocID) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                PatID, "P1", "Jane", "Doe", "F", "2005-05-20", "d0000000-0000-0000-0000-000000000001");
            Exec("insert into PatientPhones (patID, phIndex, phNumber, phType) values (@p0, @p1, @p2, @p3)", PatID, 1, "555-0101", "C");
            Exec("insert into PatientPhones (patID, phIndex, phNumber, phType) values (@p0, @p1, @p2, @p3)", PatID, 0, "555-0100", "H");
        }

        public override void Dispose()
        {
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
            VeltalorPatientInfoStrings.Get().TP = 0;

            ReportLabel label = new ReportLabel();
            label.Text = "{patientfirstname} {patientlastname}, {timepointname}: {ageinyearsatcurrtimepoint}y {agemodmonthsatcurrtimepoint}m, " +
                "{treatingdoctor} {treatingdoctorphone1}, {patientphone1} {patientcell}, {referringdoctor}";

            // The doctor has no numbered phones, so the plain phone field is shown.
            Assert.Equal("Jane Doe, TP0: 9y 9m, Dr. Ann Smith 555-0200, 555-0100 555-0101, Not Available", label.ParsedText);
        }

        [Fact]
        public void LastTimepointIsTheFirstWithTheLatestDate()
        {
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
    }
}
