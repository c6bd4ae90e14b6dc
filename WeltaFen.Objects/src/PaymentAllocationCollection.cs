/*
 * Typed BaseCollection of PaymentAllocation records; it adds no members itself.
 */
namespace WeltaFen.Objects
{
	public class PaymentAllocationCollection : BaseCollection<PaymentAllocation>
	{
	}
}
