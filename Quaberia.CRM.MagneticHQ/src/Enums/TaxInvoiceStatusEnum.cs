/*
 * Tax invoice statuses as upper-case names; member order fixes their numeric values.
 */
namespace Quaberia.CRM.MagneticHQ.Enums
{
	public enum TaxInvoiceStatusEnum
	{
		DRAFT,
		CANCELLED,
		ISSUED,
		CREDITED,
		PART_CREDITED,
		PAID,
		PART_PAID
	}
}
