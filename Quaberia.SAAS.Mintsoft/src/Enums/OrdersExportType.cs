namespace Quaberia.SAAS.Mintsoft.Enums
{
    /// <summary>
    /// New is the default; Modified picks up orders that changed after they were exported.
    /// </summary>
    public enum OrdersExportType
    {
        /// <summary>
        /// Orders that have never been exported previously
        /// </summary>
        New,
        /// <summary>
        /// Orders that have been modified since last export
        /// </summary>
        Modified,
        /// <summary>
        /// All Orders. May include ones that have been exported previously
        /// </summary>
        All
    }
}
