/*
 * Lists the billing options a billing cycle can use.
 */
namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// No explicit values, so members number 0, 1, 2 in declaration order.
    /// </summary>
    public enum BillingOptionsEnum
    {
        RegularPayment,
        ProrateFirst,
        FullPaymentFirst
    }
}
