// Stands in for Timepoint, Timepoints, TimepointImage and TimepointImages of the host's
// Imaging.SQL database library, which can't be had: a patient's timepoints (table Timepoints),
// in the order of their codes, so that list index and tpCode agree, and the images stored for
// each (table TimepointImages).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;

namespace Imaging.SQL
{
    public class Timepoints : IEnumerable<Timepoint>
    {
        private readonly List<Timepoint> _Items = new List<Timepoint>();

        internal Timepoints(SqliteConnection conn, string patID)
        {
            foreach (DataRow row in dbConnection.Query(conn, "select * from Timepoints where patID = @p0 order by cast(tpCode as integer)", patID).Rows)
            {
                _Items.Add(new Timepoint(conn, row));
            }
        }

        public int Count
        {
            get { return _Items.Count; }
        }

        /// <summary>index counts from 0.</summary>
        public Timepoint GetTimepointAtIndex(int index)
        {
            return _Items[index];
        }

        public IEnumerator<Timepoint> GetEnumerator()
        {
            return _Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Timepoint
    {
        private readonly DateTime _Date;
        private readonly string _Description;
        private readonly string _TPCode;
        private readonly TimepointImages _Images;

        internal Timepoint(SqliteConnection conn, DataRow row)
        {
            _Date = dbConnection.Date(row, "tpDate");
            _Description = dbConnection.Text(row, "tpDescription");
            _TPCode = dbConnection.Text(row, "tpCode");
            _Images = new TimepointImages(conn, dbConnection.Text(row, "tpID"));
        }

        /// <summary>DateTime.MinValue when the timepoint has no date.</summary>
        public DateTime Date
        {
            get { return _Date; }
        }

        /// <summary>The timepoint's name.</summary>
        public string Description
        {
            get { return _Description; }
        }

        public string TPCode
        {
            get { return _TPCode; }
        }

        public TimepointImages Images
        {
            get { return _Images; }
        }
    }

    public class TimepointImages : IEnumerable<TimepointImage>
    {
        private readonly List<TimepointImage> _Items = new List<TimepointImage>();

        internal TimepointImages(SqliteConnection conn, string tpID)
        {
            foreach (DataRow row in dbConnection.Query(conn, "select tpiImageType, tpiImageFile from TimepointImages where tpID = @p0 order by tpiImageDate", tpID).Rows)
            {
                _Items.Add(new TimepointImage(row));
            }
        }

        public IEnumerator<TimepointImage> GetEnumerator()
        {
            return _Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class TimepointImage
    {
        private readonly string _ImageType;
        private readonly string _ImageFile;

        internal TimepointImage(DataRow row)
        {
            _ImageType = dbConnection.Text(row, "tpiImageType");
            _ImageFile = dbConnection.Text(row, "tpiImageFile");
        }

        /// <summary>The image slot, such as the program's type and view codes joined.</summary>
        public string ImageType
        {
            get { return _ImageType; }
        }

        /// <summary>File name, relative to the working folder.</summary>
        public string ImageFile
        {
            get { return _ImageFile; }
        }
    }
}
