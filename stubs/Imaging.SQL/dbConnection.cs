// Stands in for dbConnection of the host's Imaging.SQL database library, which can't be had: the
// host's SQL Server database is replaced by an SQLite file (schema in schema.sql) reached through
// Mono.Data.Sqlite. The file is named by [Environment] Database= in Misario.ini (a relative path
// is taken from the current directory); a missing file is an error, it is not created here.
// getdate() and newid(), which the program's SQL uses, are registered for every connection.
using System;
using System.Data;
using System.IO;
using Imaging.Utility;
using Mono.Data.Sqlite;

namespace Imaging.SQL
{
    public class dbConnection
    {
        static dbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(GetDateFunction));
            SqliteFunction.RegisterFunction(typeof(NewIdFunction));
        }

        /// <summary>
        /// Runs a query and returns its rows, read into memory. Without forUpdate the database is
        /// opened read-only, as for a look-up; with it, for a query whose rows are about to be
        /// changed or added to.
        /// </summary>
        public DataTableReader OpenRecordset(string sql, bool forUpdate)
        {
            using (SqliteConnection conn = Open(!forUpdate))
            using (SqliteCommand cmd = new SqliteCommand(sql, conn))
            {
                return Fill(cmd).CreateDataReader();
            }
        }

        public void ExecuteCommand(string sql)
        {
            using (SqliteConnection conn = Open(false))
            using (SqliteCommand cmd = new SqliteCommand(sql, conn))
            {
                cmd.ExecuteNonQuery();
            }
        }

        internal static SqliteConnection Open(bool readOnly)
        {
            SqliteConnectionStringBuilder csb = new SqliteConnectionStringBuilder();
            csb.DataSource = Path.GetFullPath(new IniClass("Misario.ini").IniReadValue("Environment", "Database", "Misario.db"));
            csb.FailIfMissing = true;
            csb.ReadOnly = readOnly;
            // Guids given as parameters are stored as text, like the IDs the program's SQL quotes.
            csb.BinaryGUID = false;
            SqliteConnection conn = new SqliteConnection(csb.ConnectionString);
            conn.Open();
            return conn;
        }

        /// <summary>Runs sql with values bound in order to @p0, @p1, ...</summary>
        internal static DataTable Query(SqliteConnection conn, string sql, params object[] values)
        {
            using (SqliteCommand cmd = new SqliteCommand(sql, conn))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                }
                return Fill(cmd);
            }
        }

        private static DataTable Fill(SqliteCommand cmd)
        {
            DataTable table = new DataTable();
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(cmd))
            {
                adapter.Fill(table);
            }
            return table;
        }

        // A NULL column reads as "", 0, false or DateTime.MinValue.
        internal static string Text(DataRow row, string column)
        {
            return row.IsNull(column) ? "" : row[column].ToString();
        }

        internal static int Int(DataRow row, string column)
        {
            return row.IsNull(column) ? 0 : Convert.ToInt32(row[column]);
        }

        internal static DateTime Date(DataRow row, string column)
        {
            return row.IsNull(column) ? DateTime.MinValue : Convert.ToDateTime(row[column]);
        }
    }

    /// <summary>SQL Server's getdate(): the current local date and time.</summary>
    [SqliteFunction(Name = "getdate", Arguments = 0, FuncType = FunctionType.Scalar)]
    internal class GetDateFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            return DateTime.Now;
        }
    }

    /// <summary>SQL Server's newid(): a new Guid, as text.</summary>
    [SqliteFunction(Name = "newid", Arguments = 0, FuncType = FunctionType.Scalar)]
    internal class NewIdFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            return Guid.NewGuid().ToString();
        }
    }
}
