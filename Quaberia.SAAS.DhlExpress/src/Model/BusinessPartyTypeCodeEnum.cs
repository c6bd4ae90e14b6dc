namespace Quaberia.SAAS.DhlExpress.Model
{
    /// <summary>
    ///     Describes the resale action that is implied by the recipient having a VAT
    ///     identification number
    /// </summary>
    public enum BusinessPartyTypeCodeEnum
    {
        /// <summary>
        /// Member names are lowercase because StringEnumConverter writes the name exactly as
        /// declared. "private" needs the @ prefix because it is a C# keyword.
        /// </summary>
        business = 1,
        direct_consumer = 2,
        government = 3,
        other = 4,
        @private = 5,
        reseller = 6
    }
}
