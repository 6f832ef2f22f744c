// Stands in for the doctor record and dbPhone of the host's Imaging.SQL database library, which
// can't be had: a patient's treating or referring doctor (table Doctors) and the doctor's
// numbered phones (table DoctorPhones).
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;

namespace Imaging.SQL
{
    public class Doctor
    {
        private readonly string _Title;
        private readonly string _FirstName;
        private readonly string _LastName;
        private readonly string _Nickname;
        private readonly string _Address1;
        private readonly string _City;
        private readonly string _PostalCode;
        private readonly string _Phone1;
        private readonly string _Phone2;
        private readonly List<dbPhone> _Phones = new List<dbPhone>();

        private Doctor(SqliteConnection conn, DataRow row)
        {
            _Title = dbConnection.Text(row, "docTitle");
            _FirstName = dbConnection.Text(row, "docFirstName");
            _LastName = dbConnection.Text(row, "docLastName");
            _Nickname = dbConnection.Text(row, "docNickname");
            _Address1 = dbConnection.Text(row, "docAddress1");
            _City = dbConnection.Text(row, "docCity");
            _PostalCode = dbConnection.Text(row, "docPostalCode");
            _Phone1 = dbConnection.Text(row, "docPhone1");
            _Phone2 = dbConnection.Text(row, "docPhone2");
            foreach (DataRow phone in dbConnection.Query(conn, "select dphIndex, dphNumber from DoctorPhones where docID = @p0 order by dphIndex",
                dbConnection.Text(row, "docID")).Rows)
            {
                _Phones.Add(new dbPhone(phone));
            }
        }

        /// <summary>The doctor with this ID, or null for an empty ID or no such doctor.</summary>
        internal static Doctor Load(SqliteConnection conn, string docID)
        {
            if (docID == "")
                return null;
            DataTable rows = dbConnection.Query(conn, "select * from Doctors where docID = @p0", docID);
            return rows.Rows.Count > 0 ? new Doctor(conn, rows.Rows[0]) : null;
        }

        public string Title
        {
            get { return _Title; }
        }

        public string FirstName
        {
            get { return _FirstName; }
        }

        public string LastName
        {
            get { return _LastName; }
        }

        public string Nickname
        {
            get { return _Nickname; }
        }

        public string Address1
        {
            get { return _Address1; }
        }

        public string City
        {
            get { return _City; }
        }

        public string PostalCode
        {
            get { return _PostalCode; }
        }

        /// <summary>The numbered phones, in index order.</summary>
        public List<dbPhone> Phones
        {
            get { return _Phones; }
        }

        public string Phone1
        {
            get { return _Phone1; }
        }

        public string Phone2
        {
            get { return _Phone2; }
        }
    }

    public class dbPhone
    {
        private readonly int _Index;
        private readonly string _Number;

        internal dbPhone(DataRow row)
        {
            _Index = dbConnection.Int(row, "dphIndex");
            _Number = dbConnection.Text(row, "dphNumber");
        }

        /// <summary>0 for phone 1, 1 for phone 2, ...</summary>
        public int Index
        {
            get { return _Index; }
        }

        public string Number
        {
            get { return _Number; }
        }
    }
}
