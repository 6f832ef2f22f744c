/*
 * Lists the two orientations a page can take.
 */
namespace Imaging.Reports
{
    public enum PageOrientation
    {
        /// <summary>
        /// Value zero, so default(PageOrientation) is Portrait.
        /// </summary>
        Portrait,
        Landscape
    }
}
