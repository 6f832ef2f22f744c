// Stands in for dbPatient of the host's Imaging.SQL database library, which can't be had: finds
// the database ID (Guid) of a patient from the host's patient id, over the SQLite file that
// dbConnection opens.
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace Imaging.SQL
{
    public class dbPatient
    {
        private readonly Guid _ID = Guid.Empty;

        /// <summary>ID stays Guid.Empty when no patient has this id.</summary>
        public dbPatient(string patientID)
        {
            using (SqliteConnection conn = dbConnection.Open(true))
            {
                DataTable rows = dbConnection.Query(conn, "select patID from Patients where patCode = @p0", patientID);
                if (rows.Rows.Count > 0)
                {
                    _ID = new Guid(dbConnection.Text(rows.Rows[0], "patID"));
                }
            }
        }

        public Guid ID
        {
            get { return _ID; }
        }
    }
}
