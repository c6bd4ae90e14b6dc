namespace Quaberia.ERP.Sage50CAV2024_1.Objects
{
    /// <summary>
    /// The type of a Sage 50 CA item.
    /// </summary>
    public enum ItemTypeEnum
    {
        /// <summary>
        /// Stored in the ledger as IsServiceType, where Service is true and Inventory is false.
        /// </summary>
        Inventory,
        Service
    }
}
