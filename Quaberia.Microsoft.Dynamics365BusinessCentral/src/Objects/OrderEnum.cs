namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Objects
{
    /// <summary>
    /// Enumerates the possible ordering options.
    /// </summary>
    public enum OrderEnum
    {
        /// <summary>
        /// This option indicates ascending order.
        /// </summary>
        asc,

        /// <summary>
        /// This option indicates descending order.
        /// </summary>
        desc,
    }
}
