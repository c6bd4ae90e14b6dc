/*
 * Purchase quote keyed by PurchaseQuoteNumber, adding a shipping date and shipping address to the
 * shared purchase fields.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    using System;
    
    public class PurchaseQuote : PurchaseDocument
    {
        public string PurchaseQuoteNumber { get; set; }

        public DateTime? ShippingDate { get; set; }

        public ShippingAddress ShippingAddress { get; set; }

        public override string InternalId
        {
            get
            {
                return PurchaseQuoteNumber;
            }
            set
            {
                PurchaseQuoteNumber = value;
            }
        }

        /// <summary>
        /// A null or empty number falls back to the base identifier, which is built from ExternalId
        /// when that is present.
        /// </summary>
        public override string GetFriendlyIdentifier()
        {
            if (!string.IsNullOrEmpty(PurchaseQuoteNumber))
            {
                return "purchase quote with number '" + PurchaseQuoteNumber + "'";
            }

            return base.GetFriendlyIdentifier();
        }
    }
}
