/*
 * Backs a freehand annotation's settings panel, mapping the stroke colour swatch, pen width and
 * pen style list to and from an AnnotationProperties. It has no fill option, and adds a
 * PenDashStyle property that reads and writes the style list directly. The _Updating flag is
 * raised around programmatic style changes and throughout SetAnnotationProperties, so their change
 * handlers do not raise OnPropertiesChanged. User edits do raise it, so the host can reread the
 * values.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace Imaging.Reports.AnnotationDialog
{
    public partial class FreehandProperties : UserControl, IPropertiesControl
    {
        public event PropertiesChanged OnPropertiesChanged;
        /// <summary>
        /// Set while code rather than the user changes the controls; the width and style handlers
        /// skip OnPropertiesChanged while it is true.
        /// </summary>
        private bool _Updating = false;

        public FreehandProperties()
        {
            this.InitializeComponent();
            // Guards the initial selection so the style handler stays quiet.
            _Updating = true;
            this.PenStyle.SelectedIndex = 0;
            _Updating = false;
        }

        public AnnotationProperties GetAnnotationProperties()
        {
            AnnotationProperties props = new AnnotationProperties();
            props.StrokeColor = ((SolidColorBrush)ColorBtn.Fill).Color;
            props.StrokeWidth = (float)PenWidthValue.Value;
            // Index order 0 Solid, 1 Dash, 2 DashDot, 3 DashDotDot, 4 Dot must match
            // SetAnnotationProperties and PenDashStyle. An index outside 0 to 4 leaves
            // StrokeDashStyle as AnnotationProperties initialises it.
            switch (PenStyle.SelectedIndex)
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
            // Held true for the whole load so that no control set below raises
            // OnPropertiesChanged.
            _Updating = true;

            ColorBtn.Fill = new SolidColorBrush(props.StrokeColor);
            PenWidthValue.Value = props.StrokeWidth;

            // Reference comparison with the shared DashStyles instances; an unmatched style leaves
            // the current selection as it was.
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
            return "Freehand";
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
                // Assigned without raising _Updating, so any value-changed event this triggers
                // passes through the handler as a user edit would.
                this.PenWidthValue.Value = value;
            }
        }

        public System.Windows.Media.DashStyle PenDashStyle
        {
            get
            {
                // Unlike GetAnnotationProperties, any index other than 1 to 4, including -1 with
                // no selection, reads as Solid.
                switch (this.PenStyle.SelectedIndex)
                {
                    case 1:
                        return System.Windows.Media.DashStyles.Dash;
                    case 2:
                        return System.Windows.Media.DashStyles.DashDot;
                    case 3:
                        return System.Windows.Media.DashStyles.DashDotDot;
                    case 4:
                        return System.Windows.Media.DashStyles.Dot;
                    default:
                        return System.Windows.Media.DashStyles.Solid;

                }
            }
            set
            {
                // A value matching none of the five styles leaves the selection unchanged; for
                // example Dot selects index 4, which the getter returns as Dot.
                _Updating = true;
                if (value == System.Windows.Media.DashStyles.Solid)
                {
                    PenStyle.SelectedIndex = 0;
                }
                else if (value == System.Windows.Media.DashStyles.Dash)
                {
                    PenStyle.SelectedIndex = 1;
                }
                else if (value == System.Windows.Media.DashStyles.DashDot)
                {
                    PenStyle.SelectedIndex = 2;
                }
                else if (value == System.Windows.Media.DashStyles.DashDotDot)
                {
                    PenStyle.SelectedIndex = 3;
                }
                else if (value == System.Windows.Media.DashStyles.Dot)
                {
                    PenStyle.SelectedIndex = 4;
                }
                _Updating = false;
            }
        }


        private void ColorBtn_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.Forms.ColorDialog ColorDialog = new System.Windows.Forms.ColorDialog();

            // Only R, G and B are copied from the Windows Forms colour, so the swatch is opaque;
            // OnPropertiesChanged follows even when the dialog is cancelled.
            if (ColorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.ColorBtn.Fill = new SolidColorBrush(System.Windows.Media.Color.FromRgb(ColorDialog.Color.R,
                                                                       ColorDialog.Color.G, ColorDialog.Color.B));
            }
            ColorDialog.Dispose();
            if (OnPropertiesChanged != null)
                OnPropertiesChanged();
        }

        private void PenWidthValue_OnValueChanged(object sender, double val)
        {
            // Both remaining handlers report only when _Updating is false.
            if(!_Updating)
            if (OnPropertiesChanged != null)
                OnPropertiesChanged();
        }

        private void PenStyle_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if(!_Updating)
            if (OnPropertiesChanged != null)
                OnPropertiesChanged();
        }


      
    }
}
