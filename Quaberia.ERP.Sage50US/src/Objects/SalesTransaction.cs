/*
 * Holds the customer, sales tax, freight and note fields shared by sales orders and invoices, and
 * adds them to the base transaction hash. Subclasses build on this hash and extend it with their
 * own fields. Each nullable value is replaced by a default before it is hashed, so an unset value
 * and its default contribute equally.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Objects;
using Quaberia.Core.Properties;
using Quaberia.ERP.Sage50US.Objects.COM;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable()]
    public abstract class SalesTransaction : BaseTransaction
    {
        public string CustomerReference { get; set; }

        public string CustomerPurchaseOrderNumber { get; set; }

        public string SalesRepresentativeReference { get; set; }

        public DateTime? DiscountDate { get; set; }

        public decimal? SalesTaxAmount { get; set; }

        public string SalesTaxCodeReference { get; set; }

        public decimal? FreightAmount { get; set; }

        public string FreightAccountReference { get; set; }

        public bool? PrintCustomerNoteAfterLineItems { get; set; }

        public string CustomerNote { get; set; }

        public string StatementNote { get; set; }

        /// <summary>
        /// Null strings hash as empty strings, null decimals as 0 and null dates as
        /// DateTime.MinValue; for example, a null FreightAmount and a FreightAmount of 0 add the
        /// same value to the sum.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode()
                + (this.CustomerReference ?? string.Empty).GetHashCode()
                + (this.CustomerPurchaseOrderNumber ?? string.Empty).GetHashCode()
                + (this.SalesRepresentativeReference ?? string.Empty).GetHashCode()
                + (this.DiscountDate ?? DateTime.MinValue).GetHashCode()
                + this.SalesTaxAmount.GetValueOrDefault().GetHashCode()
                + (this.SalesTaxCodeReference ?? string.Empty).GetHashCode()
                + this.FreightAmount.GetValueOrDefault().GetHashCode()
                + (this.FreightAccountReference ?? string.Empty).GetHashCode()
                + this.PrintCustomerNoteAfterLineItems.GetValueOrDefault().GetHashCode()
                + (this.CustomerNote ?? string.Empty).GetHashCode()
                + (this.StatementNote ?? string.Empty).GetHashCode();
        }
    }
}
