/*
 * Backs an ellipse annotation's settings panel. It turns the stroke colour swatch, pen width, fill
 * checkbox and pen style list into an AnnotationProperties, and loads one back into them.
 * SetAnnotationProperties and the PenWidth setter raise the shared _Updating flag so the change
 * handlers they trigger stay silent. User edits raise OnPropertiesChanged, and the hosting dialog
 * can then reread the values through GetAnnotationProperties.
 */
using System;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Controls;

namespace Imaging.Reports.AnnotationDialog
{
    public partial class EllipseProperties : UserControl, IPropertiesControl
    {
        public event PropertiesChanged OnPropertiesChanged;
        /// <summary>
        /// True while code, not the user, is changing the controls; each change handler checks it
        /// before raising OnPropertiesChanged.
        /// </summary>
        private bool _Updating = false;

        public EllipseProperties()
        {
            this.InitializeComponent();

            // Not guarded by _Updating, but no handler can be attached to OnPropertiesChanged
            // while the constructor runs, so the null check stops any notification.
            this.PenStyle.SelectedIndex = 0;
        }

        public AnnotationProperties GetAnnotationProperties()
        {
            AnnotationProperties props = new AnnotationProperties();
            // The cast needs Fill to be a SolidColorBrush; every assignment to Fill in this class
            // creates one.
            props.StrokeColor = ((SolidColorBrush)ColorBtn.Fill).Color;
            props.StrokeWidth = (float)PenWidthValue.Value;
            props.Filled = CbFilled.IsChecked.Value;

            // List position maps to dash style as 0 Solid, 1 Dash, 2 DashDot, 3 DashDotDot, 4 Dot,
            // and SetAnnotationProperties uses the same order, so both must change together. Any
            // other index, such as -1 with nothing selected, leaves StrokeDashStyle as the new
            // AnnotationProperties set it.
            switch(PenStyle.SelectedIndex)
            {
                case 0:
                    props.StrokeDashStyle = System.Windows.Media.DashStyles.Solid;
                    break;
                case 1:
                    props.StrokeDashStyle = System.Windows.Media.DashStyles.Dash;
                    break;
                case 2:
                    props.StrokeDashStyle = System.Windows.Media.DashStyles.DashDot;
                    break;
                case 3:
                    props.StrokeDashStyle = System.Windows.Media.DashStyles.DashDotDot;
                    break;
                case 4:
                    props.StrokeDashStyle = System.Windows.Media.DashStyles.Dot;
                    break;
            }


            return props;
        }

        public void SetAnnotationProperties(AnnotationProperties props)
        {
            _Updating = true;
            ColorBtn.Fill = new SolidColorBrush(props.StrokeColor);
            PenWidthValue.Value = props.StrokeWidth;
            CbFilled.IsChecked = props.Filled;


            // Compares by reference against the shared DashStyles instances, so a separately built
            // style matches none of these and the list keeps its previous selection; for example
            // DashDot selects index 2, which GetAnnotationProperties maps back to DashDot.
            if (props.StrokeDashStyle == System.Windows.Media.DashStyles.Solid)
            {
                PenStyle.SelectedIndex = 0;
            }
            else if (props.StrokeDashStyle == System.Windows.Media.DashStyles.Dash)
            {
                PenStyle.SelectedIndex = 1;
            }
            else if (props.StrokeDashStyle == System.Windows.Media.DashStyles.DashDot)
            {
                PenStyle.SelectedIndex = 2;
            }
            else if (props.StrokeDashStyle == System.Windows.Media.DashStyles.DashDotDot)
            {
                PenStyle.SelectedIndex = 3;
            }
            else if (props.StrokeDashStyle == System.Windows.Media.DashStyles.Dot)
            {
                PenStyle.SelectedIndex = 4;
            }
            _Updating = false;
        }

        public string GetAnnotationType()
        {
            return "Ellipse";
        }

        public System.Windows.Media.Color PenColor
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
                return this.PenWidthValue.Value;
            }
            set
            {
                // Guarded so that a caller setting the width is not reported back as a user
                // change.
                _Updating = true;
                this.PenWidthValue.Value = value;
                _Updating = false;
            }
        }

        private void ColorBtn_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Windows Forms colour picker; only R, G and B are copied, so FromRgb makes the swatch
            // fully opaque.
            System.Windows.Forms.ColorDialog ColorDialog = new System.Windows.Forms.ColorDialog();

            if (ColorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.ColorBtn.Fill = new SolidColorBrush(System.Windows.Media.Color.FromRgb(ColorDialog.Color.R,
                                                                       ColorDialog.Color.G, ColorDialog.Color.B));
            }
            ColorDialog.Dispose();
            // Raised after the dialog closes, whether or not a colour was picked.
            if (OnPropertiesChanged != null)
                OnPropertiesChanged();
        }

        private void PenWidthValue_OnValueChanged(object sender, double val)
        {
            // Only edits made while _Updating is false reach listeners; the same check guards the
            // fill and style handlers below.
            if(!_Updating)
            if (OnPropertiesChanged != null)
                OnPropertiesChanged();
        }

        private void CbFilled_Checked(object sender, RoutedEventArgs e)
        {
            if(!_Updating)
            if (OnPropertiesChanged != null)
                OnPropertiesChanged();
        }

        private void CbFilled_Unchecked(object sender, RoutedEventArgs e)
        {
            if(!_Updating)
            if (OnPropertiesChanged != null)
                OnPropertiesChanged();
        }

        private void PenStyleValue_SelectionChanged(object sender, EventArgs e)
        {
            if(!_Updating)
            if (OnPropertiesChanged != null)
                OnPropertiesChanged();
        }

        
    }
}
