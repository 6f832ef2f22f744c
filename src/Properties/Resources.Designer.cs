namespace Imaging.Reports.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Imaging.Reports.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The lens overlay the magnifier draws over the zoomed image when RelectiveLens is set.
        /// </summary>
        internal static global::System.Drawing.Bitmap MagControl
        {
            get
            {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("MagControl");
            }
        }
    }
}
