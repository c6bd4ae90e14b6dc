/*
 * Describes one invoice line: amounts, hours, dates and ids as nullable values, plus a nested
 * activity, a department list and a dimension value. InvoiceId ties a line back to its invoice by
 * number only, and there is no reference to the Invoice object.
 */
using System;
using System.Collections.Generic;

namespace Quaberia.SAAS.Workbook.Objects
{
    public class InvoiceItem : BaseWorkbookObject
    {
        #region Attributes

        public Nullable<int> InvoiceId { get; set; }
        public Nullable<int> CompanyId { get; set; }
        public Nullable<int> PhaseNumber { get; set; }
        /// <summary>
        /// Line and PhaseNumber are nullable ints, and the order of lines is not enforced here.
        /// </summary>
        public Nullable<int> Line { get; set; }
        public Nullable<int> ActivityId { get; set; }
        public string ActivityGroupCode { get; set; }
        public string Description { get; set; }
        public Nullable<decimal> MaterialSale { get; set; }
        public Nullable<decimal> ExternalProfit { get; set; }
        public Nullable<decimal> ExternalCost { get; set; }
        public Nullable<decimal> PurchasesCurrency { get; set; }
        public Nullable<decimal> ExtraSale { get; set; }
        public Nullable<decimal> ExtraSaleCurrency { get; set; }
        public Nullable<decimal> AmountNetCurrency { get; set; }
        /// <summary>
        /// Both AmountNet and NetAmount exist, each with its own Currency twin. They are separate
        /// properties with no computed link.
        /// </summary>
        public Nullable<decimal> AmountNet { get; set; }
        public Nullable<decimal> NetAmountCurrency { get; set; }
        public Nullable<decimal> NetAmount { get; set; }
        public Nullable<decimal> DiscountCurrency { get; set; }
        public Nullable<int> ResourceId { get; set; }
        public Nullable<decimal> Hours { get; set; }
        public Nullable<decimal> HoursSale { get; set; }
        public Nullable<int> PageBreak { get; set; }
        public Nullable<decimal> MaterialSaleCurrency { get; set; }
        public Nullable<decimal> Discount { get; set; }
        public Nullable<int> TaxCodeId { get; set; }
        public Nullable<DateTime> StartDate { get; set; }
        public Nullable<DateTime> EndDate { get; set; }
        public string ExternalReference { get; set; }
        public Nullable<decimal> VATRate { get; set; }
        public Nullable<decimal> AmountVATCurrency { get; set; }

        public Activity Activity { get; set; }
        /// <summary>
        /// The list has no initializer, so it is null on a new instance; callers must create it
        /// before adding departments.
        /// </summary>
        public List<Department> Departments { get; set; }
        public DimensionValue DimensionValue { get; set; }

        #endregion
    }
}
