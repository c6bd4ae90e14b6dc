/*
 * A purchase invoice line with exactly the fields and hash of Line.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class PurchaseInvoiceLine : Line {
	} // PurchaseInvoiceLine
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
