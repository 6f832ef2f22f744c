/*
 * Edits the styling of an arrow annotation through WPF controls and tells subscribers when the
 * user changes it. GetAnnotationProperties reads the color, pen width, dash style (from the combo
 * index), head size and head fill into a new AnnotationProperties. SetAnnotationProperties pushes
 * those values back into the controls. The control change handlers raise OnPropertiesChanged
 * unless _Updating is set, so values loaded by code are not reported as user edits.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Imaging.Reports.AnnotationDialog
{
    /// <summary>
    /// Interaction logic for ArrowProperties.xaml
    /// </summary>
    public partial class ArrowProperties : UserControl, IPropertiesControl
    {
        /// <summary>
        /// Backing delegate for OnPropertiesChanged. It is null while nobody subscribes, which is
        /// why every raise below checks it first.
        /// </summary>
        private PropertiesChanged _PropertiesChanged;
        public event PropertiesChanged OnPropertiesChanged
        {
            // Adds a handler without a lock. It combines against a snapshot and publishes with
            // CompareExchange, which succeeds only if the field still holds that snapshot; if
            // another thread replaced it meanwhile, the loop retries, so no concurrent
            // subscription is lost.
            add
            {
                PropertiesChanged current = _PropertiesChanged;
                PropertiesChanged previous;
                do
                {
                    previous = current;
                    PropertiesChanged combined = (PropertiesChanged)System.Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange<PropertiesChanged>(ref _PropertiesChanged, combined, previous);
                }
                while ((object)current != (object)previous);
            }
            // Same retry loop using Delegate.Remove. Removing the last handler sets the field back
            // to null.
            remove
            {
                PropertiesChanged current = _PropertiesChanged;
                PropertiesChanged previous;
                do
                {
                    previous = current;
                    PropertiesChanged combined = (PropertiesChanged)System.Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange<PropertiesChanged>(ref _PropertiesChanged, combined, previous);
                }
                while ((object)current != (object)previous);
            }
        }

        public ArrowProperties()
        {
            InitializeComponent();
            // Starts with the first dash entry (solid) selected and both arrow-head dimensions at
            // 20.
            PenStyle.SelectedIndex = 0;
            ArrowHeadLengthValue.Value = 20;
            ArrowHeadWidthValue.Value = 20;
        }

        #region IPropertiesControl Members

        /// <summary>
        /// Builds a fresh object from the current control state on every call. ColorBtn.Fill must
        /// be a SolidColorBrush and HeadFilled.IsChecked must not be null, because both are cast
        /// directly.
        /// </summary>
        public AnnotationProperties GetAnnotationProperties()
        {
            AnnotationProperties props = new AnnotationProperties();
            props.StrokeColor = ((SolidColorBrush)ColorBtn.Fill).Color;
            props.StrokeWidth = (float)PenWidthValue.Value;
            // Fallback for a combo index outside 0 to 4, such as -1 with nothing selected: no case
            // matches and the stroke stays solid.
            props.StrokeDashStyle = DashStyles.Solid;
            props.ArrowHeadLength = (float)HeadLength;
            props.ArrowHeadWidth = (float)HeadWidth;
            props.ArrowHeadFilled = IsHeadFilled;
            // Index order is 0 Solid, 1 Dash, 2 DashDot, 3 DashDotDot, 4 Dot.
            // SetAnnotationProperties uses the same order, so the two must change together.
            switch (PenStyle.SelectedIndex)
            {
                case 0:
                    props.StrokeDashStyle = DashStyles.Solid;
                    break;
                case 1:
                    props.StrokeDashStyle = DashStyles.Dash;
                    break;
                case 2:
                    props.StrokeDashStyle = DashStyles.DashDot;
                    break;
                case 3:
                    props.StrokeDashStyle = DashStyles.DashDotDot;
                    break;
                case 4:
                    props.StrokeDashStyle = DashStyles.Dot;
                    break;
            }
            return props;
        }

        public void SetAnnotationProperties(AnnotationProperties props)
        {
            // Suppresses change notifications while values are loaded. The head setters below
            // clear the flag when they exit, so each of them relies on its own set-and-clear pair.
            _Updating = true;
            ColorBtn.Fill = new SolidColorBrush(props.StrokeColor);
            PenWidthValue.Value = props.StrokeWidth;
            // A dash style that is none of the five leaves the current combo selection as it was.
            if (props.StrokeDashStyle == DashStyles.Solid)
                PenStyle.SelectedIndex = 0;
            else if (props.StrokeDashStyle == DashStyles.Dash)
                PenStyle.SelectedIndex = 1;
            else if (props.StrokeDashStyle == DashStyles.DashDot)
                PenStyle.SelectedIndex = 2;
            else if (props.StrokeDashStyle == DashStyles.DashDotDot)
                PenStyle.SelectedIndex = 3;
            else if (props.StrokeDashStyle == DashStyles.Dot)
                PenStyle.SelectedIndex = 4;

            HeadLength = props.ArrowHeadLength;
            HeadWidth = props.ArrowHeadWidth;
            IsHeadFilled = props.ArrowHeadFilled;

            _Updating = false;
        }

        public string GetAnnotationType()
        {
            return "Arrow";
        }

        #endregion

        #region Properties

        public Color PenColor
        {
            get
            {
                return ((SolidColorBrush)ColorBtn.Fill).Color;
            }
            set
            {
                ColorBtn.Fill = new SolidColorBrush(value);
            }
        }
        public double PenWidth
        {
            get
            {
                return PenWidthValue.Value;
            }
            set
            {
                // Each of these setters wraps its control write in _Updating, so a change made by
                // code does not raise OnPropertiesChanged.
                _Updating = true;
                PenWidthValue.Value = value;
                _Updating = false;
            }
        }
        public double HeadWidth
        {
            get
            {
                return ArrowHeadWidthValue.Value;
            }
            set
            {
                _Updating = true;
                ArrowHeadWidthValue.Value = value;
                _Updating = false;
            }
        }
        public double HeadLength
        {
            get
            {
                return ArrowHeadLengthValue.Value;
            }
            set
            {
                _Updating = true;
                ArrowHeadLengthValue.Value = value;
                _Updating = false;
            }
        }
        public bool IsHeadFilled
        {
            get
            {
                return (bool)HeadFilled.IsChecked;
            }
            set
            {
                _Updating = true;
                HeadFilled.IsChecked = value;
                _Updating = false;
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// True while code is writing control values. Every handler below except the color picker
        /// checks it before raising the event.
        /// </summary>
        private bool _Updating = false;

        private void ColorBtn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Only R, G and B are copied from the dialog, so the chosen brush color is always
            // fully opaque.
            System.Windows.Forms.ColorDialog diag = new System.Windows.Forms.ColorDialog();
            if (diag.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ColorBtn.Fill = new SolidColorBrush(Color.FromRgb(diag.Color.R, diag.Color.G, diag.Color.B));
            }
            diag.Dispose();
            // Raised whether or not the dialog returned OK, and without the _Updating check.
            if (_PropertiesChanged != null) _PropertiesChanged();
        }

        #endregion

        private void PenWidthValue_OnValueChanged(object sender, double val)
        {
            if (!_Updating && _PropertiesChanged != null) _PropertiesChanged();
        }

        private void ArrowHeadWidthValue_OnValueChanged(object sender, double val)
        {
            if (!_Updating && _PropertiesChanged != null) _PropertiesChanged();
        }

        private void ArrowHeadLengthValue_OnValueChanged(object sender, double val)
        {
            if (!_Updating && _PropertiesChanged != null) _PropertiesChanged();
        }

        /// <summary>
        /// Checked and Unchecked each need a handler, because a toggle raises only one of the two.
        /// </summary>
        private void HeadFilled_Checked(object sender, RoutedEventArgs e)
        {
            if (!_Updating && _PropertiesChanged != null) _PropertiesChanged();
        }

        private void HeadFilled_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!_Updating && _PropertiesChanged != null) _PropertiesChanged();
        }

        private void PenStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!_Updating && _PropertiesChanged != null) _PropertiesChanged();
        }
    }
}
