namespace Quaberia.Ecommerce.EkmPowershop.Properties
{
    /// <summary>
    /// The resources of the part, where the connection editor looks for its logo.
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
                    resourceMan = new global::System.Resources.ResourceManager("Quaberia.Ecommerce.EkmPowershop.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
