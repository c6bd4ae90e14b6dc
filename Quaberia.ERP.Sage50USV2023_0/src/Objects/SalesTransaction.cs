/*
 * Holds the header fields shared by sales invoices and sales orders: customer and rep references,
 * discount date, tax, freight, and note texts. Derived classes add their own fields and lines, and
 * they start their hash from this class's sum.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects
{
    [Serializable]
    public abstract class SalesTransaction : BaseTransaction
    {
        #region Properties

        public string CustomerReference { get; set; }

        public string CustomerPurchaseOrderNumber { get; set; }

        public string SalesRepresentativeReference { get; set; }

        public DateTime? DiscountDate { get; set; }

        public decimal? SalesTaxAmount { get; set; }

        public string SalesTaxCodeReference { get; set; }

        public decimal? FreightAmount { get; set; }

        public string FreightAccountReference { get; set; }

        public bool? PrintCustomerNoteAfterLineItems { get; set; }

        /// <summary>
        /// Two separate note texts; CustomerNote is paired with the print-position flag above.
        /// </summary>
        public string CustomerNote { get; set; }

        public string StatementNote { get; set; }

        #endregion

        public override int GetHashCode()
        {
            // Null strings hash like empty ones and null amounts or dates like their defaults.
            // Summing makes field order irrelevant, so swapping the texts of CustomerNote and
            // StatementNote leaves the total unchanged.
            return base.GetHashCode() +
                (CustomerReference ?? string.Empty).GetHashCode() + 
                (CustomerPurchaseOrderNumber ?? string.Empty).GetHashCode() + 
                (SalesRepresentativeReference ?? string.Empty).GetHashCode() + 
                (DiscountDate.GetValueOrDefault().GetHashCode()) + 
                SalesTaxAmount.GetValueOrDefault().GetHashCode() + 
                (SalesTaxCodeReference ?? string.Empty).GetHashCode() + 
                FreightAmount.GetValueOrDefault().GetHashCode() + 
                (FreightAccountReference ?? string.Empty).GetHashCode() + 
                PrintCustomerNoteAfterLineItems.GetValueOrDefault().GetHashCode() +
                (CustomerNote ?? string.Empty).GetHashCode() + 
                (StatementNote ?? string.Empty).GetHashCode();
        }
    }
}
