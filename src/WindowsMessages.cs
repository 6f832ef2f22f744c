namespace Imaging.Reports
{
    /// <summary>
    /// A Windows message number (WM_...) that RedirectMessageFilter redirects; it compares the
    /// value with Message.Msg, so a message is given as its number cast to this type.
    /// </summary>
    public enum WindowsMessages
    {
    }
}
