using Imaging.Ceph;

namespace Imaging.Reports.ReportObjects
{
    /// <summary>
    /// Used by the MeasurementsList to view an individual measurement
    /// </summary>
    internal class CephMeasurementItem
    {
        //====================================================================================
        //
        //     Member Variables
        // 
        //====================================================================================
        private Ceph.Measurement _CephMeasurement = null;
        /// <summary>
        /// Empty string means "no header". IsGroupHeader tests for exactly "", so a null assigned
        /// through the setter counts as a header.
        /// </summary>
        private string _GroupHeader = "";
        /// <summary>
        /// Empty string means "no summary". IsSummaryItem tests for exactly "".
        /// </summary>
        private string _SummaryText = "";

        //====================================================================================
        //                               Constructors
        //====================================================================================
        public CephMeasurementItem()
        {
        }
        public CephMeasurementItem(Measurement measurement)
        {
            _CephMeasurement = measurement;
        }

        //====================================================================================
        //                               Public Methods
        //====================================================================================
        /// <summary>
        /// Use IsGroupHeader to determine whether a header is present
        /// </summary>
        public string GroupHeader
        {
            get { return _GroupHeader; }
            set { _GroupHeader = value; }
        }
        /// <summary>
        /// Is a Group Header text present
        /// </summary>
        public bool IsGroupHeader
        {
            get
            {
                if (_GroupHeader == "")
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Use IsSummaryTextItem to determine if a summary is present
        /// </summary>
        public string SummaryText
        {
            get { return _SummaryText; }
            set { _SummaryText = value; }
        }
        /// <summary>
        /// Is a Summary Text present?
        /// </summary>
        public bool IsSummaryItem
        {
            get
            {
                if (this.SummaryText == "")
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Does this measurement have sufficient data to calculate the measurement Value?
        /// </summary>
        public bool HasSufficientLandmarks
        {
            get
            {
                if (_CephMeasurement != null)
                {
                    // Only a value of exactly -9999 counts as insufficient. Any other value,
                    // including 0 or a negative one, counts as calculable.
                    if (_CephMeasurement.MeasurementValue == -9999)
                        return false;
                    else
                        return true;
                }
                // An item with no measurement never reports sufficient landmarks.
                return false;
            }
        }
        /// <summary>
        /// The measurement that this class displays info for
        /// </summary>
        public Measurement Measurement
        {
            get { return _CephMeasurement; }
            set { _CephMeasurement = value; }
        }
    }
}
