namespace Quaberia.SAAS.DhlExpress.Model
{
    /// <summary>
    ///     An enum made up of predefined function types
    ///     - metric
    ///     - imperial
    /// </summary>
    public enum UnitOfMeasurementEnum
    {
        /// <summary>
        /// Serialized by name, so the service receives "metric" or "imperial".
        /// </summary>
        metric = 1,
        imperial = 2
    }
}
