// Stands in for Phone of the host's Imaging.SQL database library, which can't be had: one of a
// patient's numbered phones (table PatientPhones).
using System.Data;

namespace Imaging.SQL
{
    public class Phone
    {
        private readonly int _Index;
        private readonly string _Number;
        private readonly string _Type;

        internal Phone(DataRow row)
        {
            _Index = dbConnection.Int(row, "phIndex");
            _Number = dbConnection.Text(row, "phNumber");
            _Type = dbConnection.Text(row, "phType");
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

        /// <summary>"FAX", "P" (pager), "C" (cell) or another code.</summary>
        public string Type
        {
            get { return _Type; }
        }
    }
}
