namespace Quaberia.SAAS.DhlExpress.Model
{
    /// <summary>
    ///     An enum made up of predefined function types
    ///     - personal
    ///     - commercial
    /// </summary>
    public enum ShipmentTypeEnum
    {
        /// <summary>
        /// Serialized by name, so the lowercase spelling is what the service receives.
        /// </summary>
        personal = 1,
        commercial = 2
    }
}
