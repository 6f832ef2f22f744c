/*
 * Clamps a double between Min and Max, shows it in ValueLabel with DecimalPlaces digits of "N"
 * formatting, and steps it up or down by Interval from the two button handlers. Every write to
 * Value, including the button steps, goes through one setter that clamps, relabels and raises
 * OnValueChanged. Changing Min or Max re-clamps and relabels but raises no event.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Imaging.Reports.AnnotationDialog
{
    public delegate void SpinnerValueChanged(object sender, double val);

    /// <summary>
    /// Interaction logic for Numeric_Spinner.xaml
    /// </summary>
    public partial class NumericSpinner : UserControl
    {
        public event SpinnerValueChanged OnValueChanged;
        /// <summary>
        /// The defaults give a 0 to 10 range with step 1 and value 0. Nothing keeps Min below Max.
        /// </summary>
        private double _MaxVal = 10.0, _MinVal = 0.0, _StepVal = 1.0, _Value = 0.0;
        private int _DecimalPlaces = 1;

        public NumericSpinner()
        {
            InitializeComponent();
        }

        public double Value
        {
            get { return _Value; }
            set 
            {
                // Max is checked before Min, so if Min exceeds Max the value ends at Min. For
                // example, Min 5, Max 3 and input 4 gives 3 and then 5.
                _Value = value;
                if (_Value > _MaxVal)
                    _Value = _MaxVal;
                if (_Value < _MinVal)
                    _Value = _MinVal;
                
                ValueLabel.Content = _Value.ToString("N" + _DecimalPlaces);
                // Raised on every set, even when the clamped value equals the old one.
                if (OnValueChanged != null)
                    OnValueChanged(this, _Value);
            }
        }
        public double Min
        {
            get { return _MinVal; }
            set
            {
                _MinVal = value;
                if (_Value < _MinVal)
                {
                    _Value = _MinVal;
                    ValueLabel.Content = _Value.ToString("N" + _DecimalPlaces);
                }
            }
        }
        public double Max 
        {
            get { return _MaxVal; }
            set 
            {
                _MaxVal = value;
                if (_Value > _MaxVal)
                {
                    _Value = _MaxVal;
                    ValueLabel.Content = _Value.ToString("N" + _DecimalPlaces);
                }
            }
        }
        public double Interval 
        {
            get { return _StepVal; }
            set { _StepVal = value; }
        }
        public int DecimalPlaces 
        {
            get { return _DecimalPlaces; }
            set 
            {
                _DecimalPlaces = value;
                // Negative counts become 0, because "N" followed by a negative number is not a
                // valid format string.
                if (_DecimalPlaces < 0)
                    _DecimalPlaces = 0;
                ValueLabel.Content = _Value.ToString("N" + _DecimalPlaces);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void BtnUp_Click(object sender, RoutedEventArgs e)
        {
            // Example: with Value 9.5, Interval 1 and Max 10, Math.Min(10, 10.5) gives 10.
            Value = Math.Min(Max, Value + Interval);
        }

        private void BtnDown_Click(object sender, RoutedEventArgs e)
        {
            Value = Math.Max(Min, Value - Interval);
        }

    }
}
