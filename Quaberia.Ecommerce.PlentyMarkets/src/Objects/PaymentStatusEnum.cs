namespace Quaberia.Ecommerce.PlentyMarkets.Objects
{
    public enum PaymentStatusEnum
    {
        /// <summary>
        /// Zero stands for no payment filter; the other values count up from one in declared order.
        /// </summary>
        any = 0, //  - Any order
        unpaid, // 1  - Unpaid order
        partlyPaid, // 2  - Partly paid order
        fullyPaid, // 3  - Fully paid order
        overpaid, // 4  - Overpaid order
    }
}
