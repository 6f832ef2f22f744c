/*
 * Reads and writes the ReportHeader element, which carries a report's patient ID, timepoint
 * number, export date and timepoint date as attributes. Generate builds that element from
 * VeltalorPatientInfoStrings.Get() and the current date. The constructor reads the same four
 * attribute names back, so a header written by Generate can be parsed by a later DRFHeader.
 * Parsing is lenient: a missing element or attribute leaves its field at the default of an empty
 * string or 0.
 */
using System;

using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;


namespace Imaging.Reports
{
    class DRFHeader
    {
        /// <summary>
        /// Stays 0 when the Timepoint attribute is absent. int.TryParse also writes 0 here when the
        /// text is not an integer, so "2a" gives 0.
        /// </summary>
        int mTP = 0;
        string mPatID = "";
        string mReportDate = "";
        string mTPDate = "";

        public DRFHeader(XmlElement docElem)
        {
            // The indexer returns the first child element named ReportHeader, or null; in that
            // case every property keeps its default.
            XmlElement headElem = docElem["ReportHeader"];
            if (headElem != null)
            {
                XmlAttribute aID = headElem.Attributes["PatientID"];
                if (aID != null)
                {
                    mPatID = aID.Value;
                }
                XmlAttribute aTp = headElem.Attributes["Timepoint"];
                if (aTp != null)
                {
                    int.TryParse(aTp.Value, out mTP);
                }
                XmlAttribute aRDate = headElem.Attributes["ReportExportDate"];
                if (aRDate != null)
                {
                    mReportDate = aRDate.Value;
                }
                XmlAttribute aTPDate = headElem.Attributes["TimepointDate"];
                if(aTPDate != null)
                {
                    mTPDate = aTPDate.Value;
                }
            }
        }
        public string PatientID
        {
            get { return mPatID; }
        }
        public int Timepoint
        {
            get { return mTP; }
        }
        public string ReportDate
        {
            get { return mReportDate; }
        }

        public string TimepointDate
        {
            get { return mTPDate; }
        }

        public static XmlElement Generate(XmlDocument baseDocument)
        {
            // The element is created by baseDocument but not attached to it, so the caller has to
            // append the returned node for it to appear in the output.
            XmlElement rNode = baseDocument.CreateElement("ReportHeader");
            XmlAttribute aID = baseDocument.CreateAttribute("PatientID");
            aID.Value = VeltalorPatientInfoStrings.Get().PatientID;
            rNode.Attributes.Append(aID);
            XmlAttribute aTp = baseDocument.CreateAttribute("Timepoint");
            aTp.Value = VeltalorPatientInfoStrings.Get().TP.ToString();
            rNode.Attributes.Append(aTp);
            XmlAttribute aRDate = baseDocument.CreateAttribute("ReportExportDate");
            // The export date is stored as text in the current culture's short date format and is
            // read back as a plain string, never parsed.
            aRDate.Value = DateTime.Now.ToShortDateString();
            rNode.Attributes.Append(aRDate);
            XmlAttribute aTPDate = baseDocument.CreateAttribute("TimepointDate");
            aTPDate.Value = VeltalorPatientInfoStrings.Get().TimepointDate;
            rNode.Attributes.Append(aTPDate);
            return rNode;
        }


    }
}
