/*
 * Purchase order statuses as upper-case names; member order fixes their numeric values.
 */
namespace Quaberia.CRM.MagneticHQ.Enums
{
	public enum PurchaseOrderStatusEnum
	{
		DRAFT,
		CANCELLED,
		CHECKED,
		INVOICED,
		PART_INVOICED,
		ISSUED
	}
}
