/*
 * An order line on a purchase invoice, with exactly Line's fields and hash.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class PurchaseInvoiceOrderLine : Line {
	} // PurchaseInvoiceOrderLine
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
