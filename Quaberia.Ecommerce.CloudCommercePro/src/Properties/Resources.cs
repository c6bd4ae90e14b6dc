namespace Quaberia.Ecommerce.CloudCommercePro.Properties
{
    /// <summary>
    /// The resources of the part: the logo the connection editor shows.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Quaberia.Ecommerce.CloudCommercePro.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap CCPLogo
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("CCPLogo"); }
        }
    }
}
