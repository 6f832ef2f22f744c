/*
 * A property panel for rectangle annotations. It reads its colour swatch, pen-width control, two
 * checkboxes and dash-style list into an AnnotationProperties, and it writes one back into those
 * controls. User edits raise OnPropertiesChanged. _Updating is held true during programmatic
 * writes, so loading values into the controls does not raise it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

using MediaColor = System.Windows.Media.Color;

namespace Imaging.Reports.AnnotationDialog
{
    /// <summary>
    /// Interaction logic for RectangleProperties.xaml
    /// </summary>
    public partial class RectangleProperties : UserControl, IPropertiesControl
    {
        public event PropertiesChanged OnPropertiesChanged;
        /// <summary>
        /// True only inside SetAnnotationProperties and the PenWidth setter. Every change handler
        /// except the colour click checks it before raising OnPropertiesChanged.
        /// </summary>
        private bool _Updating = false;

        public RectangleProperties()
        {
			InitializeComponent();
            // Any change handler this triggers finds no OnPropertiesChanged subscriber, because
            // none can attach before the constructor returns.
            PenStyle.SelectedIndex = 0; // default to solid pen style
		}

        #region IPropertiesControl Members

        /// <summary>
        /// Reads the controls as they stand. ColorBtn.Fill must be a SolidColorBrush and both
        /// checkboxes must be non-null, or the cast or .Value throws. List indexes 0 to 4 map to
        /// Solid, Dash, DashDot, DashDotDot and Dot, the same order RectangleAnnotation stores as
        /// codes 1 to 5. Any other index leaves StrokeDashStyle as a new AnnotationProperties has
        /// it.
        /// </summary>
        public AnnotationProperties GetAnnotationProperties()
        {
            AnnotationProperties ap = new AnnotationProperties();
            ap.StrokeColor = ((SolidColorBrush)ColorBtn.Fill).Color;
            ap.StrokeWidth = (float)PenWidthValue.Value;
            ap.Filled = CbFilled.IsChecked.Value;
            ap.Anonymizer = CbAnonymizer.IsChecked.Value;
            switch (PenStyle.SelectedIndex)
            {
                case 0: ap.StrokeDashStyle = DashStyles.Solid; break;
                case 1: ap.StrokeDashStyle = DashStyles.Dash; break;
                case 2: ap.StrokeDashStyle = DashStyles.DashDot; break;
                case 3: ap.StrokeDashStyle = DashStyles.DashDotDot; break;
                case 4: ap.StrokeDashStyle = DashStyles.Dot; break;
            }
            return ap;
        }
        public void SetAnnotationProperties(AnnotationProperties props)
        {
            _Updating = true;
            ColorBtn.Fill = new SolidColorBrush(props.StrokeColor);
            PenWidthValue.Value = props.StrokeWidth;
            CbFilled.IsChecked = props.Filled;
            CbAnonymizer.IsChecked = props.Anonymizer;
            // A dash style outside the five stock ones leaves the list selection unchanged.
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
            // Cleared only after every control is set, so none of their change handlers raise
            // OnPropertiesChanged during the load.
            _Updating = false;
        }

        public string GetAnnotationType()
        {
            return "Rectangle";
        }

        #endregion

        #region Public Methods
        public Color PenColor
        {
            get { return ((SolidColorBrush)ColorBtn.Fill).Color; }
            // Setting the colour this way raises no OnPropertiesChanged.
            set { ColorBtn.Fill = new SolidColorBrush(value); }
        }
        public double PenWidth
        {
            get { return PenWidthValue.Value; }
            set 
            { 
                _Updating = true;
                PenWidthValue.Value = value;
                _Updating = false;
            }
        }

        #endregion

        /// <summary>
        /// The picked colour is stored opaque, from its R, G and B. OnPropertiesChanged is raised
        /// after the dialog closes, whether the dialog was accepted or cancelled, and without
        /// checking _Updating.
        /// </summary>
        private void ColorBtn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Forms.ColorDialog cd = new System.Windows.Forms.ColorDialog();
            if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ColorBtn.Fill = new SolidColorBrush(System.Windows.Media.Color.FromRgb(cd.Color.R, cd.Color.G, cd.Color.B));
                
            }
            cd.Dispose();
            if (OnPropertiesChanged != null)
                OnPropertiesChanged();
        }


        /// <summary>
        /// Has the SpinnerValueChanged signature. The PenWidth setter and SetAnnotationProperties
        /// suppress it through _Updating.
        /// </summary>
        private void PenWidthValue_OnValueChanged(object sender, double val)
        {
            if (!_Updating)
            {
                if (OnPropertiesChanged != null)
                    OnPropertiesChanged();
            }
        }

        #region Values Changed Event Handlers

        private void CbFilled_Checked(object sender, RoutedEventArgs e)
        {
            if (!_Updating)
            {
                if (OnPropertiesChanged != null)
                    OnPropertiesChanged();
            }
        }

        private void CbFilled_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!_Updating)
            {
                if (OnPropertiesChanged != null)
                    OnPropertiesChanged();
            }
        }

        private void CbAnonymizer_Checked(object sender, RoutedEventArgs e)
        {
            if (!_Updating)
            {
                if (OnPropertiesChanged != null)
                    OnPropertiesChanged();
            }
        }

        private void CbAnonymizer_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!_Updating)
            {
                if (OnPropertiesChanged != null)
                    OnPropertiesChanged();
            }
        }

        private void PenStyleValue_SelectionChanged(object sender, EventArgs e)
        {
            if (!_Updating)
            {
                if (OnPropertiesChanged != null)
                    OnPropertiesChanged();
            }
        }

        #endregion
    }
}
