namespace Imaging.Reports
{
    /// <summary>
    /// The shell icon size IconExtractor asks for.
    /// </summary>
    public enum IconSize
    {
        Large,
        Small
    }
}
