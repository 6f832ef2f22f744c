namespace Imaging.Reports.GraphicsUtil
{
    /// <summary>
    /// The look a scrollbar part is drawn in.
    /// </summary>
    public enum VeltalorScrollbarState
    {
        Normal,
        Hot,
        Pressed,
        Disabled
    }
}
