/*
 * Holds a sales order as a plain data model over the Pastel.Evolution types. It carries header
 * fields, customer and address references, lookup objects for branch, currency, status and similar
 * codes, order lines, custom fields, and money totals. Each total has a home-currency value and a
 * Foreign counterpart. Every value-type property except Type is nullable, so a field that was
 * never set can be told apart from zero or false. InternalId exposes OrderNo to the base class.
 * GetFriendlyIdentifier builds a readable label from OrderNo, then ExternalOrderNo, then the base
 * class.
 */
using System;
using System.Collections.Generic;
using Pastel.Evolution;

namespace Quaberia.ERP.SageEvolutionV7.Model
{
    /// <summary>
    /// The class performs no validation. Any property accepts any value, including null, and
    /// nothing here checks that the totals agree with each other or with their Foreign
    /// counterparts.
    /// </summary>
    public class SalesOrder : BaseSageEvolutionObject, Interface.ICustomFieldObject
    {
        /// <summary>
        /// Returns OrderNo unchanged, so the identifier is null or empty until an order number is
        /// assigned. ExternalOrderNo is not consulted here, unlike in GetFriendlyIdentifier.
        /// </summary>
        public override string InternalId
        {
            get
            {
                return this.OrderNo;
            }
        }

        /// <summary>
        /// Nullable properties such as this one stay null when not supplied, which keeps "not
        /// given" separate from a real zero, false or enum value.
        /// </summary>
        public Nullable<Int32> AccountId { get; set; }
        public Nullable<Boolean> ActiveSalesOpportunity { get; set; }
        public Nullable<Boolean> AllowInvoiceRounding { get; set; }
        public String Audit { get; set; }
        public Nullable<bool> AutoCompleteOrder { get; set; }
        public LookupByCodeObject Branch { get; set; }
        public LookupByCodeObject Currency { get; set; }
        public Customer Customer { get; set; }
        public Nullable<DateTime> DeliveryDate { get; set; }
        public LookupByDescriptionObject DeliveryMethod { get; set; }
        public String DeliveryNote { get; set; }
        public Address DeliverTo { get; set; }
        public String Description { get; set; }
        /// <summary>
        /// The class never initialises this list, so it is null until a caller assigns one; code
        /// reading the lines must handle null.
        /// </summary>
        public List<Model.OrderItem> OrderItems { get; set; }
        public Nullable<Double> Discount { get; set; }
        public Nullable<Double> DiscountForeign { get; set; }
        public Nullable<Double> DiscountLastProcessed { get; set; }
        public Nullable<double> DiscountPercent { get; set; }
        public Nullable<double> DiscountToProcess { get; set; }
        public Nullable<DateTime> DueDate { get; set; }
        public Nullable<double> ExchangeRate { get; set; }
        public String ExternalOrderNo { get; set; }
        public Nullable<DateTime> InvoiceDate { get; set; }
        public String InvoiceNo { get; set; }
        public Address InvoiceTo { get; set; }
        public Nullable<double> InvTotRounding { get; set; }
        public Nullable<double> InvTotRoundingForeign { get; set; }
        public Nullable<bool> IsLoading { get; set; }
        public Nullable<bool> IsPartialProcessingAllowed { get; set; }
        public Nullable<bool> IsProcessing { get; set; }
        public string MessageLine1 { get; set; }
        public string MessageLine2 { get; set; }
        public string MessageLine3 { get; set; }
        public Nullable<DateTime> OrderDate { get; set; }
        public string OrderNo { get; set; }
        public LookupByDescriptionObject OrderPriority { get; set; }
        public LookupByCodeObject OrderStatus { get; set; }
        public Nullable<Double> OrdTotRounding { get; set; }
        public Nullable<Double> OrdTotRoundingForeign { get; set; }
        public Nullable<Int32> PrintCount { get; set; }
        public Nullable<Boolean> ProcessOnHold { get; set; }
        public LookupByCodeObject Project { get; set; }
        public LookupByCompanyNameObject Prospect { get; set; }
        public String Reference { get; set; }
        public String Reference2 { get; set; }
        public LookupByCodeObject Representative { get; set; }
        public LookupByCodeObject SettlementTerms { get; set; }
        /// <summary>
        /// State and TaxMode use nullable library enums, so an unset order carries null rather than
        /// the enum's first member.
        /// </summary>
        public Nullable<Pastel.Evolution.DocumentState> State { get; set; }
        public Nullable<Pastel.Evolution.TaxMode> TaxMode { get; set; }
        public String TaxNumber { get; set; }
        public LookupByCodeObject TaxType { get; set; }
        public Nullable<Double> TotalDiscountAdjusted { get; set; }
        public Nullable<Double> TotalDiscountAdjustedForeign { get; set; }
        public Nullable<Double> TotalExcl { get; set; }
        public Nullable<Double> TotalExclForeign { get; set; }
        public Nullable<Double> TotalIncl { get; set; }
        public Nullable<Double> TotalInclBeforeInvoiceRounding { get; set; }
        public Nullable<Double> TotalInclForeign { get; set; }
        public Nullable<Double> TotalInclForeignBeforeInvoiceRounding { get; set; }
        public Nullable<Double> TotalLastProcessExcl { get; set; }
        public Nullable<Double> TotalLastProcessExclForeign { get; set; }
        public Nullable<double> TotalLastProcessIncl { get; set; }
        public Nullable<Double> TotalLastProcessInclForeign { get; set; }
        public Nullable<Double> TotalLastProcessTax { get; set; }
        public Nullable<Double> TotalLastProcessTaxForeign { get; set; }
        public Nullable<Double> TotalOutstandingExcl { get; set; }
        public Nullable<Double> TotalOutstandingExclForeign { get; set; }
        public Nullable<Double> TotalOutstandingIncl { get; set; }
        public Nullable<Double> TotalOutstandingInclForeign { get; set; }
        public Nullable<Double> TotalOutstandingTax { get; set; }
        public Nullable<Double> TotalOutstandingTaxForeign { get; set; }
        public Nullable<Double> TotalTax { get; set; }
        public Nullable<Double> TotalTaxForeign { get; set; }
        public Nullable<Double> TotalToProcessExcl { get; set; }
        public Nullable<Double> TotalToProcessExclForeign { get; set; }
        public Nullable<Double> TotalToProcessIncl { get; set; }
        public Nullable<Double> TotalToProcessInclForeign { get; set; }
        public Nullable<Double> TotalToProcessTax { get; set; }
        public Nullable<Double> TotalToProcessTaxForeign { get; set; }
        /// <summary>
        /// Unlike the other value-type properties, Type is not nullable, so an order that never
        /// sets it holds default(DocumentType).
        /// </summary>
        public Pastel.Evolution.DocumentType Type { get; set; }
        public Nullable<Int32> Version { get; set; }

        /// <summary>
        /// Allows users to add custom fields to the object
        /// </summary>
        public List<Quaberia.ERP.SageEvolutionV7.Model.CustomField> CustomFields { get; set; }

        /// <summary>
        /// Returns the first label available in this order: OrderNo, then ExternalOrderNo, then the
        /// base result. For example, with OrderNo empty and ExternalOrderNo "EX-1", the result is
        /// "sales order with ExternalOrderNo EX-1".
        /// </summary>
        public override string GetFriendlyIdentifier()
        {
            // An empty string counts as missing, just like null, so an empty OrderNo falls through
            // to the ExternalOrderNo check.
            if (!String.IsNullOrEmpty(this.OrderNo))
            {
                return $"sales order with OrderNo {this.OrderNo}";
            }

            if (!String.IsNullOrEmpty(this.ExternalOrderNo))
            {
                return $"sales order with ExternalOrderNo {this.ExternalOrderNo}";
            }

            // Reached only when both order numbers are null or empty.
            return base.GetFriendlyIdentifier();
        }
    }
}
