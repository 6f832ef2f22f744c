namespace Imaging.Reports.ReportObjects
{
    using System;
    using System.Windows.Media.Effects;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;


    /// <summary>
    /// Defines a delegate for ImageSetIdMismatch event.
    /// </summary>
    /// <exclude>Excluding method from Sandcastle documentation because Sandcastle-generated
    /// disambiguation topics conflict with manually-generated disambiguation topics.</exclude>
    public delegate void ImageSetIdMismatch(Guid mismatchedImageID);
}
