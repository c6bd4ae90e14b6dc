/*
 * Purchase order keyed by PurchaseOrderNumber, adding a shipping date, shipping address, job site
 * and payment to the shared purchase fields.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    using System;

    public class PurchaseOrder : PurchaseDocument
    {
        public string PurchaseOrderNumber { get; set; }

        public DateTime? ShippingDate { get; set; }

        public string JobSite { get; set; }

        public ShippingAddress ShippingAddress { get; set; }

        public DocumentPayment Payment { get; set; }

        public override string InternalId
        {
            get
            {
                return PurchaseOrderNumber;
            }
            set
            {
                PurchaseOrderNumber = value;
            }
        }

        /// <summary>
        /// Uses the order number when set, for example "purchase order with number 'PO7'";
        /// otherwise it returns the base identifier.
        /// </summary>
        public override string GetFriendlyIdentifier()
        {
            if (!string.IsNullOrEmpty(PurchaseOrderNumber))
            {
                return "purchase order with number '" + PurchaseOrderNumber + "'";
            }

            return base.GetFriendlyIdentifier();
        }
    }
}
