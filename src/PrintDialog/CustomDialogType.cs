namespace Imaging.Reports.PrintDialog
{
    /// <summary>
    /// Which extension control CustomPrintDialog embeds below the native print dialog. The first
    /// two embed none.
    /// </summary>
    internal enum CustomDialogType
    {
        NoCustomization,
        NoControl,
        OneToOneAndPreview,
        InlcudeTracingAndPreview
    }
}
