namespace Quaberia.SAAS.ShipStation.Objects
{
    /// <summary>
    /// Base export settings.
    /// </summary>
    /// <typeparam name="T">The type for the export type enum.</typeparam>
    public abstract class BaseExportSettings<T>
    {
        /// <summary>
        /// Gets or sets enum value to determine the export type.
        /// </summary>
        public abstract T ExportType { get; set; }
    }
}
