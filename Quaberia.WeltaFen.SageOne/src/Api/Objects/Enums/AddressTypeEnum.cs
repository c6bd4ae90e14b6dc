namespace WeltaFen.SageOne.Api.Objects.Enums
{
    /// <summary>
    /// Represents an address type.
    /// </summary>
    public enum AddressTypeEnum
    {
        /// <summary>
        /// The address is a delivery address.
        /// </summary>
        DELIVERY,

        /// <summary>
        /// The address is a account address.
        /// </summary>
        ACCOUNTS,

        /// <summary>
        /// The address is a sales address.
        /// </summary>
        SALES,

        /// <summary>
        /// The address is a purchasing address.
        /// </summary>
        PURCHASING
    }
}
