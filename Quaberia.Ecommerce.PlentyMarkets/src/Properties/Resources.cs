namespace Quaberia.Ecommerce.PlentyMarkets.Properties
{
    /// <summary>
    /// The resources of the part: the country list that CountryHelper searches.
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
                    resourceMan = new global::System.Resources.ResourceManager("Quaberia.Ecommerce.PlentyMarkets.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string CountryIds => ResourceManager.GetString("CountryIds");
    }
}
