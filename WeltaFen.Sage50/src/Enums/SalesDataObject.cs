namespace WeltaFen.Sage50.Enums
{
    /// <summary>
    /// Values of the fields of the sales ledger data objects.
    /// </summary>
    public static class SalesDataObject
    {
        /// <summary>
        /// The DISCOUNT_TYPE of a customer: no discount, a discount on each line, or one of the
        /// discount tables A to E.
        /// </summary>
        public enum DiscountType
        {
            None = 0,
            AdjustLineDiscount = 1,
            TableA = 2,
            TableB = 3,
            TableC = 4,
            TableD = 5,
            TableE = 6
        }
    }
}
