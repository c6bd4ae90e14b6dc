/*
 * Describes a purchase invoice built on PurchaseTransaction, with a customer reference, drop-ship
 * and waiting-for-bill flags, a customer sales order number, a due date, plain invoice lines and a
 * group of lines belonging to a purchase order. PurchaseInvoiceOrderLineList stores that order's
 * external id, key and reference number as XML attributes on its element, and holds the order's
 * lines inside it. The constructor creates both line containers empty, and HasErrors checks both,
 * skipping either one when it is null.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.ERP.Sage50US.Objects
{
    public class PurchaseInvoice : PurchaseTransaction
    {
        #region Properties
        public string CustomerReference { get; set; }
        public bool? DropShip { get; set; }
        public bool? WaitingForBill { get; set; }
        public string CustomerSalesOrderNumber { get; set; }
        public DateTime? DateDue { get; set; }
        public BaseObjectList<PurchaseInvoiceLine> PurchaseInvoiceLines { get; set; }
        public PurchaseInvoiceOrderLineList PurchaseInvoiceOrderLines { get; set; }
        #endregion

        public PurchaseInvoice()
        {
            this.PurchaseInvoiceLines = new BaseObjectList<PurchaseInvoiceLine>();
            this.PurchaseInvoiceOrderLines = new PurchaseInvoiceOrderLineList();
        }

        public override bool HasErrors
        {
            get { return base.HasErrors || (this.PurchaseInvoiceLines != null && this.PurchaseInvoiceLines.HasErrors()) || (this.PurchaseInvoiceOrderLines != null && this.PurchaseInvoiceOrderLines.HasErrors()); }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() +
                (this.CustomerReference != null ? this.CustomerReference.GetHashCode() : 0) +
                (this.DropShip ?? false).GetHashCode() +
                (this.DateDue ?? DateTime.MinValue).GetHashCode() +
                (this.PurchaseInvoiceLines != null ? this.PurchaseInvoiceLines.GetHashCode() : 0) +
                (this.PurchaseInvoiceOrderLines != null ? this.PurchaseInvoiceOrderLines.GetHashCode() : 0);
        }
    }

    public class PurchaseInvoiceOrderLineList
    {
        [XmlAttribute]
        public string PurchaseOrderExternalId { get; set; }

        [XmlAttribute]
        public string PurchaseOrderKey { get; set; }

        [XmlAttribute]
        public string PurchaseOrderReferenceNumber { get; set; }

        /// <summary>
        /// XmlElement on the collection makes XmlSerializer write each item directly as a
        /// PurchaseInvoiceOrderLine element inside the list's element, without an extra wrapper
        /// element.
        /// </summary>
        [XmlElement("PurchaseInvoiceOrderLine")]
        public BaseObjectList<PurchaseInvoiceOrderLine> List { get; set; }

        public PurchaseInvoiceOrderLineList()
        {
            this.List = new BaseObjectList<PurchaseInvoiceOrderLine>();
        }

        /// <summary>
        /// The class does not derive from BaseObject, so this method has no base flag to combine
        /// with. A null List counts as error-free.
        /// </summary>
        public bool HasErrors()
        {
            return this.List != null && this.List.HasErrors();
        }
    }
}
