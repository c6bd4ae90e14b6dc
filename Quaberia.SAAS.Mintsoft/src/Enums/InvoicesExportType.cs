namespace Quaberia.SAAS.Mintsoft.Enums
{
    /// <summary>
    /// New is the default value of this export filter.
    /// </summary>
    public enum InvoicesExportType
    {
        /// <summary>
        /// Invoices that have never been exported previously
        /// </summary>
        New,
        /// <summary>
        /// All Invoices. May include ones that have been exported previously
        /// </summary>
        All,
    }
}
