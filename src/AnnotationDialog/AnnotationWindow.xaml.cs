using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Imaging.Reports.AnnotationDialog
{
    /// <summary>
    /// The annotation editor the host opens for one image file with ShowDialog: the image with the
    /// annotations and measurements its footer holds, a button per drawing tool, and the property
    /// panel of the tool chosen or the annotation selected. OK writes the annotations, the
    /// measurements and a changed calibration into the file's footer; Cancel writes nothing.
    /// </summary>
    public partial class AnnotationWindow : Window
    {
        private readonly string _FileName;
        private readonly ImageCanvas _Canvas = new ImageCanvas();
        // The mode the window opened with; the canvas marks no change when only the mode changes.
        private readonly ImageCalibrationMode _OpenedCalibration;
        // One panel per kind of annotation, starting at the annotations' own widths; measurements
        // have none.
        private readonly Dictionary<AnnotationType, IPropertiesControl> _Panels = new Dictionary<AnnotationType, IPropertiesControl>
        {
            { AnnotationType.Line, new LineProperties { PenWidth = 2 } },
            { AnnotationType.Arrow, new ArrowProperties { PenWidth = 2, HeadWidth = 10, HeadLength = 10 } },
            { AnnotationType.Ellipse, new EllipseProperties { PenWidth = 2 } },
            { AnnotationType.Rectangle, new RectangleProperties { PenWidth = 2 } },
            { AnnotationType.Label, new LabelProperties() }
        };
        private static readonly Dictionary<AnnotationTool, AnnotationType> _ToolTypes = new Dictionary<AnnotationTool, AnnotationType>
        {
            { AnnotationTool.AnnotationLine, AnnotationType.Line },
            { AnnotationTool.AnnotationArrow, AnnotationType.Arrow },
            { AnnotationTool.AnnotationEllipse, AnnotationType.Ellipse },
            { AnnotationTool.AnnotationRectangle, AnnotationType.Rectangle },
            { AnnotationTool.AnnotationLabel, AnnotationType.Label }
        };

        public AnnotationWindow(string imageFileName)
        {
            InitializeComponent();
            _FileName = imageFileName;
            CanvasHost.Child = _Canvas;
            _Canvas.LoadImage(imageFileName);
            MisarioImageFooterInfo footer = new MisarioImageFooterInfo(imageFileName);
            byte[] data;
            if (footer.GetDevData(VeltalorFooterTag.ANNOTATION_TAG, out data))
                FooterAnnotations.Read(data).ForEach(_Canvas.AddAnnotation);
            if (footer.GetDevData(VeltalorFooterTag.IMAGE_MEASUREMENTS_TAG, out data))
                FooterAnnotations.Read(data).ForEach(_Canvas.AddAnnotation);
            // The stored calibration, the six floats of GetCalibrationFooterData (none stored reads
            // as mode 0); a caliper of zeros, as a DPI-only block holds, keeps the starting caliper.
            float[] calibration = new float[6];
            if (footer.GetDevData(VeltalorFooterTag.IMAGE_CALIBRATION_TAG, out data))
                Buffer.BlockCopy(data, 0, calibration, 0, 24);
            float[] caliper = new float[4];
            Array.Copy(calibration, 1, caliper, 0, 4);
            if (Array.Exists(caliper, c => c != 0))
                _Canvas.SetCalibrationCoordinates(caliper, calibration[5]);
            // The mode codes in ImageCalibrationMode's order, which is the mode list's.
            CalibrationMode.SelectedIndex = Array.IndexOf(new float[] { 0, -1, 1 }, calibration[0]);
            _OpenedCalibration = _Canvas.Calibration;
            // Attached after they show the stored values, so showing them changes nothing.
            CalibrationDistanceValue.Value = _Canvas.CalibrationDistance;
            DpiValue.Value = _Canvas.ImageDPI;
            CalibrationDistanceValue.OnValueChanged += CalibrationDistance_OnValueChanged;
            DpiValue.OnValueChanged += Dpi_OnValueChanged;

            // A new annotation takes the values of the drawing tool's own panel, shown or not.
            _Canvas.PropertiesCallback = () => _Panels[_ToolTypes[_Canvas.DrawingTool]].GetAnnotationProperties();
            _Canvas.OnAnnotationSelected += ShowPanel;
            foreach (IPropertiesControl panel in _Panels.Values)
            {
                panel.OnPropertiesChanged += () =>
                {
                    if (_Canvas.SelectedAnnotation != null)
                    {
                        _Canvas.SelectedAnnotation.ChangeProperties(panel);
                        _Canvas.InvalidateVisual();
                    }
                };
            }
        }

        /// <summary>
        /// Shows the panel of the annotation selected, filled from it, else that of the drawing tool.
        /// </summary>
        private void ShowPanel(AnnotationBase selected)
        {
            IPropertiesControl panel = null;
            AnnotationType type;
            if (selected != null)
                _Panels.TryGetValue(selected.AnnotationType, out panel);
            else if (_ToolTypes.TryGetValue(_Canvas.DrawingTool, out type))
                panel = _Panels[type];
            if (selected != null && panel != null)
                selected.FillPropertiesControl(panel);
            PropertiesHost.Content = panel;
        }

        private void Tool_Click(object sender, RoutedEventArgs e)
        {
            _Canvas.DrawingTool = (AnnotationTool)((FrameworkElement)e.OriginalSource).Tag;
            _Canvas.ClearSelection();
            ShowPanel(null);
        }

        // The caliper is shown and dragged while the mode is Distance.
        private void CalibrationMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _Canvas.Calibration = (ImageCalibrationMode)CalibrationMode.SelectedIndex;
            _Canvas.EditingCalibration = _Canvas.Calibration == ImageCalibrationMode.Distance;
        }

        // The caliper's distance in mm gives the DPI, and a DPI gives the caliper's distance.
        private void CalibrationDistance_OnValueChanged(object sender, double val)
        {
            _Canvas.CalibrationDistance = (float)val;
            _Canvas.UpdateCalibrationDPI();
            _Canvas.InvalidateVisual();
        }

        private void Dpi_OnValueChanged(object sender, double val)
        {
            _Canvas.ImageDPI = (int)val;
            _Canvas.UpdateCalibrationDistance();
            _Canvas.InvalidateVisual();
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            _Canvas.DeleteSelectedAnnotation();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            MisarioImageFooterInfo footer = new MisarioImageFooterInfo(_FileName);
            footer.AddAnnotationTag(FooterAnnotations.Write(_Canvas.GetAnnotationsOnly()));
            footer.AddMeasurementsTag(FooterAnnotations.Write(_Canvas.GetMeasurementsOnly()));
            if (_Canvas.CalibrationChanged || _Canvas.Calibration != _OpenedCalibration)
            {
                byte[] calibration = new byte[24];
                Buffer.BlockCopy(_Canvas.GetCalibrationFooterData(), 0, calibration, 0, 24);
                footer.AddCalibrationTag(calibration);
            }
            footer.WriteTagCache(_Canvas.ImageDPI != _Canvas.LoadedDPI ? _Canvas.SaveImage() : null);
            DialogResult = true;
        }

        // Keys go to the canvas (label text, zoom, panning), except while a panel's field has focus.
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!PropertiesHost.IsKeyboardFocusWithin)
                _Canvas.HandleKeyDown(e);
        }

        private void Window_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (!PropertiesHost.IsKeyboardFocusWithin)
                _Canvas.HandleKeyUp(e);
        }

        private void Window_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!PropertiesHost.IsKeyboardFocusWithin)
                _Canvas.HandleTextInput(e);
        }
    }
}
