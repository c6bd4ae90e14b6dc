namespace Quaberia.ERP.Sage50USV2023_0.Properties
{
    /// <summary>
    /// The strings of Resources.resx.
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
                    resourceMan = new global::System.Resources.ResourceManager("Quaberia.ERP.Sage50USV2023_0.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The fields of each record type, as XML: Types/Type with its Name and Fields/Field.
        /// </summary>
        internal static string FieldNames
        {
            get
            {
                return ResourceManager.GetString("FieldNames");
            }
        }
    }
}
