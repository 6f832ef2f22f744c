namespace Imaging.Reports
{
    /// <summary>
    /// The unit page sizes and margins are shown in; PageSetupData stores it as "Inches" or "Metric".
    /// </summary>
    public enum PageUnit
    {
        Inches,
        Millimeter
    }
}
