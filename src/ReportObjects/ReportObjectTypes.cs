namespace Imaging.Reports.ReportObjects
{
    using System;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Shapes;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    using Imaging.Utility;
    using Imaging.Reports.PrintDialog;

    using Leadtools;
    using Leadtools.Codecs;

    /// <summary>
    /// None means the object has no default layout slot; Left and Right pick a side slot.
    /// </summary>
    internal enum DefaultLayoutImageDesignation
    {
        None,
        Default,
        DefaultLeft,
        DefaultRight
    }

    public enum Veltalor3DImageType
    {
        XRAY_LATERAL,
        XRAY_PANO,
        XRAY_FRONTAL,
        XRAY_SMV,
        XRAY_SECTIONS,
        XRAY_SECTIONS_L,
        XRAY_SECTIONS_R,
        XRAY_PROJECTION_GUIDE,
        VOLUME_VIEW,
        SAGITTAL_SLICE,
        CORONAL_SLICE,
        AXIAL_SLICE,
        XRAY_TMJ_SAGITTAL_R,
        XRAY_TMJ_CORONAL_R,
        XRAY_TMJ_CORONAL_L,
        XRAY_TMJ_SAGITTAL_L,
        /// <summary>
        /// NO_TYPE marks an image with no recognised kind; keep it last so existing values stay
        /// stable.
        /// </summary>
        NO_TYPE
    }

    public enum HAlign
    {
        Left,
        Right,
        Center
    }

    public interface IPropDialog
    {
        event PropDialogClosing OnPropDialogClosing;
        /// <summary>
        /// The dialog edits the object passed here; UpdateProps refreshes the dialog from it.
        /// </summary>
        void SetTarget(ReportObjectBase obj);
        void CloseDialog();
        void UpdateProps();
        void UndoChanges();
        void RedoChanges();
    }

    public enum ImageClusterAnnotationLocation
    {
        Top,
        Center,
        Bottom
    }

    public enum ImageClusterLayoutStyle
    {
        FullSize,       //* full image
        RowCol,         //* rows and columns
    }

  
    public enum ImageClusterNumberLocation
    {
        /// <summary>
        /// Numbering starts at zero and runs clockwise from the top row; there is no CenterCenter
        /// position.
        /// </summary>
        TopLeft = 0,
        TopCenter,
        TopRight,

        CenterLeft,
        CenterRight,

        BottomLeft,
        BottomCenter,
        BottomRight
    }

    /// <summary>
    /// Raised when a property dialog closes so the owner can release it.
    /// </summary>
    public delegate void PropDialogClosing(IPropDialog sender);

    public delegate void ReportObjectChanged(ReportObjectBase sender);

    /// <summary>
    /// ReportObjectDesignatedTimepoint indicates which timepoint
    /// a ReportObject uses to render its content.
    /// 
    /// Current - use the timepoint currently on-screen
    /// First - (date) the earliest timepoint stored in the database
    /// Last - (date) the most recent timepoint stored in the database
    /// Initial - (any timepoint) the timepoint specified at treatment can generation (ITK form)
    /// Progress - (any timepoint) the timepoint specified at treatment can generation (progress note)
    /// Final - (any timepoint) the timepoint specified at treatment can generation (final print)
    /// AskUser - don't designate a timepoint; always ask the clinician for it.
    /// CurrentMinusOne - one timepoint before "Current"
    /// CurrentMinusTwo - two timepoints before "Current"
    /// CurrentMinusThree - three timepoints before "Current"
    /// </summary>
    public enum ReportObjectDesignatedTimepoint
    {
        /// <summary>
        /// Values are positional, so append new members at the end to keep stored designations
        /// meaning the same.
        /// </summary>
        Current,
        First,
        Last,
        Initial,
        Progress,
        Final,
        AskUser,
        /// <summary>
        /// Custom has no entry in the summary above; it is the only member between AskUser and the
        /// relative ones.
        /// </summary>
        Custom,
        /// <summary>
        /// The CurrentMinus values count back from Current, which is the visit on screen.
        /// </summary>
        CurrentMinusOne,
        CurrentMinusTwo,
        CurrentMinusThree
    }

    public enum ReportShapeLineStyle
    {
        Solid,
        Dashed,
        DashDot
    }

    /// <summary>
    /// Specifies constraints on the endpoint of a report shape.
    /// 
    /// Free -> no constraints.
    /// 
    /// Vertical -> the endpoint always has the same X coordinate
    /// as the origin of the shape.
    /// 
    /// Horizontal -> the endpoint always has the same Y coordinate
    /// as the origin of the shape.
    /// </summary>
    public enum ReportShapeLock
    {
        Free,
        /// <summary>
        /// Vertical keeps the endpoint's X equal to the origin's X, so only Y changes while
        /// dragging.
        /// </summary>
        Vertical,
        Horizontal
    }

    public enum ReportShapeType
    {
        Arrow,
        Line,
        Ellipse,
        Rectangle
    }

    public enum SliceRulerGroupNumberPosition
    {
        Center,
        Left,
        Right,
    }

    public enum TickRulerLocation
    {
        Left,
        Right,
        Top,
        Bottom
    }

    public enum VAlign
    {
        Top,
        Bottom,
        Center
    }
}
