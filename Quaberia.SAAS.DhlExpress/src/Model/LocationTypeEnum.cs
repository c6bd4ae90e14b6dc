namespace Quaberia.SAAS.DhlExpress.Model
{
    /// <summary>
    ///     An enum containing predefined location types
    ///     - BUSINESS
    ///     - RESIDENCE
    /// </summary>
    public enum LocationTypeEnum
    {
        /// <summary>
        /// Serialized by name, so the lowercase spelling is what the service receives.
        /// </summary>
        business = 1,
        residence = 2
    }
}
