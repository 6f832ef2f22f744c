namespace Imaging.Reports
{
    /// <summary>
    /// How strongly images are compressed in exported PDF files; OptionsContainer stores the name.
    /// </summary>
    public enum PDFCompression
    {
        None,
        Low,
        Medium,
        High
    }
}
