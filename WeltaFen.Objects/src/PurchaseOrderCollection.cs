/*
 * Typed BaseCollection of PurchaseOrder objects, with only a parameterless constructor.
 */
namespace WeltaFen.Objects
{
	public class PurchaseOrderCollection : BaseCollection<PurchaseOrder>
	{
		public PurchaseOrderCollection()
		{
		}
	}
}
