namespace Imaging.Reports
{
    /// <summary>
    /// Settings of the running report window that every part reads: the patient and timepoint the
    /// report is made for (set by ReportControl.SetPatient) and whether photos get rounded corners.
    /// One instance per process.
    /// </summary>
    public class ReportSettings
    {
        private static ReportSettings _Singleton = new ReportSettings();

        private string _CurrentPatientID = "";
        private int _CurrentPatientTimepoint = 0;
        private bool _ApplyCornerRounding = false;

        private ReportSettings()
        {
        }

        public static ReportSettings Get()
        {
            return _Singleton;
        }

        public string CurrentPatientID
        {
            get { return _CurrentPatientID; }
            set { _CurrentPatientID = value; }
        }

        public int CurrentPatientTimepoint
        {
            get { return _CurrentPatientTimepoint; }
            set { _CurrentPatientTimepoint = value; }
        }

        public bool ApplyCornerRounding
        {
            get { return _ApplyCornerRounding; }
            set { _ApplyCornerRounding = value; }
        }
    }
}
