/*
 * Wraps purchase order lines together with three purchase order identifiers, which are written as
 * XML attributes.
 */
using System.Xml.Serialization;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	public class PurchaseInvoiceOrderLineList {
		[XmlAttribute()]
		public string PurchaseOrderExternalId { get; set; } 
		[XmlAttribute()]
		public string PurchaseOrderKey { get; set; } 
		[XmlAttribute()]
		public string PurchaseOrderReferenceNumber { get; set; } 
		/// <summary>
		/// Writes each line as a repeated PurchaseInvoiceOrderLine element directly inside the
		/// parent, with no wrapper element.
		/// </summary>
		[XmlElement("PurchaseInvoiceOrderLine")]
		public BaseObjectList<PurchaseInvoiceOrderLine> List { get; set; } 

		public PurchaseInvoiceOrderLineList() : base() {
			List = new BaseObjectList<PurchaseInvoiceOrderLine>();
		} 

		// Members
		public bool HasErrors() {
		 	// Returns false when the list is null.
		 	return List != null && List.HasErrors();
		}

	} // PurchaseInvoiceOrderLineList
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
