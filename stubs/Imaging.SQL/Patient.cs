// Stands in for Patient of the host's Imaging.SQL database library, which can't be had: a
// patient (table Patients) with phones, doctors and timepoints, read from the SQLite file that
// dbConnection opens.
using System;
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;

namespace Imaging.SQL
{
    public class Patient
    {
        private readonly DataRow _Row;
        private readonly List<Phone> _Phones = new List<Phone>();
        private readonly Doctor _TreatingDoctor;
        private readonly Doctor _ReferringDoctor;
        private readonly Timepoints _Timepoints;

        private Patient(SqliteConnection conn, DataRow row)
        {
            _Row = row;
            string patID = dbConnection.Text(row, "patID");
            foreach (DataRow phone in dbConnection.Query(conn, "select phIndex, phNumber, phType from PatientPhones where patID = @p0 order by phIndex", patID).Rows)
            {
                _Phones.Add(new Phone(phone));
            }
            _TreatingDoctor = Doctor.Load(conn, dbConnection.Text(row, "patTreatingDocID"));
            _ReferringDoctor = Doctor.Load(conn, dbConnection.Text(row, "patReferringDocID"));
            _Timepoints = new Timepoints(conn, patID);
        }

        /// <summary>The patient whose id (patCode) is patientID, or null when there is none.</summary>
        public static Patient GetPatient(string patientID)
        {
            using (SqliteConnection conn = dbConnection.Open(true))
            {
                DataTable rows = dbConnection.Query(conn, "select * from Patients where patCode = @p0", patientID);
                return rows.Rows.Count > 0 ? new Patient(conn, rows.Rows[0]) : null;
            }
        }

        /// <summary>The name of the timepoint at index (from 0).</summary>
        public string GetTimepointNameAtIndex(int index)
        {
            return _Timepoints.GetTimepointAtIndex(index).Description;
        }

        /// <summary>The date of the timepoint at index (from 0); DateTime.MinValue when it has none.</summary>
        public DateTime GetTimepointDateAtIndex(int index)
        {
            return _Timepoints.GetTimepointAtIndex(index).Date;
        }

        public Guid ID
        {
            get { return new Guid(dbConnection.Text(_Row, "patID")); }
        }

        /// <summary>The host's own id of the patient, the one GetPatient is given.</summary>
        public string MisarioID
        {
            get { return dbConnection.Text(_Row, "patCode"); }
        }

        public Timepoints Timepoints
        {
            get { return _Timepoints; }
        }

        public string Gender
        {
            get { return dbConnection.Text(_Row, "patGender"); }
        }

        public DateTime Birthdate
        {
            get { return dbConnection.Date(_Row, "patBirthdate"); }
        }

        public int Norm
        {
            get { return dbConnection.Int(_Row, "patNorm"); }
        }

        public string FirstName
        {
            get { return dbConnection.Text(_Row, "patFirstName"); }
        }

        public string LastName
        {
            get { return dbConnection.Text(_Row, "patLastName"); }
        }

        public string Title
        {
            get { return dbConnection.Text(_Row, "patTitle"); }
        }

        public string Called
        {
            get { return dbConnection.Text(_Row, "patCalled"); }
        }

        public string Company
        {
            get { return dbConnection.Text(_Row, "patCompany"); }
        }

        public string Address1
        {
            get { return dbConnection.Text(_Row, "patAddress1"); }
        }

        public string City
        {
            get { return dbConnection.Text(_Row, "patCity"); }
        }

        public string State
        {
            get { return dbConnection.Text(_Row, "patState"); }
        }

        public string PostalCode
        {
            get { return dbConnection.Text(_Row, "patPostalCode"); }
        }

        public string Country
        {
            get { return dbConnection.Text(_Row, "patCountry"); }
        }

        /// <summary>The numbered phones, in index order.</summary>
        public List<Phone> Phones
        {
            get { return _Phones; }
        }

        public string Phone1
        {
            get { return dbConnection.Text(_Row, "patPhone1"); }
        }

        public string Phone2
        {
            get { return dbConnection.Text(_Row, "patPhone2"); }
        }

        public string Email
        {
            get { return dbConnection.Text(_Row, "patEmail"); }
        }

        public string Model
        {
            get { return dbConnection.Text(_Row, "patModel"); }
        }

        public string Salutation
        {
            get { return dbConnection.Text(_Row, "patSalutation"); }
        }

        public bool MedicalAlert
        {
            get { return dbConnection.Int(_Row, "patMedicalAlert") != 0; }
        }

        public string Location
        {
            get { return dbConnection.Text(_Row, "patLocation"); }
        }

        public int Status
        {
            get { return dbConnection.Int(_Row, "patStatus"); }
        }

        public string Orthodontist
        {
            get { return dbConnection.Text(_Row, "patOrthodontist"); }
        }

        public string Social
        {
            get { return dbConnection.Text(_Row, "patSocial"); }
        }

        public string Notes
        {
            get { return dbConnection.Text(_Row, "patNotes"); }
        }

        /// <summary>null when the patient has none.</summary>
        public Doctor TreatingDoctor
        {
            get { return _TreatingDoctor; }
        }

        /// <summary>null when the patient has none.</summary>
        public Doctor ReferringDoctor
        {
            get { return _ReferringDoctor; }
        }
    }
}
