namespace Quaberia.ERP.Sage50US.Objects.COM
{
    /// <summary>
    /// NumOperations is a count of the members before it, not an operation. It must stay last, or
    /// the count is wrong.
    /// </summary>
    public enum FilterOperationEnum
    {
        EqualTo,

        NotEqualTo,

        Range,

        Mask,

        All,

        NumOperations,
    }

    /// <summary>
    /// A list of ID's used to specify the field within the ItemFilters type used to filter the Get methods.
    /// </summary>
    public enum PAWItemFilterFieldEnum
    {
        /// <summary>Filter on the InventoryControl ItemID field supplied as an input string.</summary>
        ItemId,

        /// <summary>Filter on the InventoryControl Description field supplied as an input string.</summary>
        ItemDescription,

        /// <summary>Filter items based on YesNo property</summary>
        ActiveFlag,

        /// <summary>Filter on string containing semi-colon separated list of item class ids</summary>
        ItemClass,

        /// <summary>Filter on list semi-colon separated list item types ie, Standard, Activity, Assembly, Serialized Assembly</summary>
        ItemType,

        /// <summary>Filter items that not have activity item class.</summary>
        ItemClassNoActivity,

        /// <summary>Filter on semi-colon separated item class list of ids to exclude.</summary>
        ItemClassToExclude,

        /// <summary>Filter any item not standard, activity, and assembly item classes.</summary>
        ItemClassNoStockNoAssemblies,

        /// <summary>Filter only standard items - no activity or assembly item class.</summary>
        ItemClassNoActivityNoStockNoAssemblies,

        /// <summary>Filter items that are serialized</summary>
        ItemClassSerialized,

        /// <summary>Number of valid filters</summary>
        NumFilters,
    }

    /// <summary>
    /// A list of ID's used to specify the field within the ReceiptFilters type used to filter the Get methods.
    /// </summary>
    public enum PAWReceiptFilterFieldEnum
    {
        /// <summary>Filter on CheckNumber field supplied as an input string.</summary>
        CheckNumber,

        /// <summary>Filter on CustomerId field supplied as an input string.</summary>
        CustomerId,

        /// <summary>Filter on CustomerType field supplied as an input string.</summary>
        CustomerType,

        /// <summary>Filter on posted transactions only (V10.0 and above). This filter takes an input of YesNo type.</summary>
        TransactionPosted,

        /// <summary>Number of valid filters</summary>
        NumFilters,
    }
}
