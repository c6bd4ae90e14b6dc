using System;
using System.Linq;
using Quaberia.Core.Extensions;

namespace Quaberia.ERP.SageEvolutionV7.Model
{
    /// <summary>
    /// Basic Customer Transaction
    /// </summary>
    [Serializable]
    public class CustomerTransaction : BaseSageEvolutionObject
    {
        #region Properties
        /// <summary>
        /// Reference to allocate to. You can get these from sales order 
        /// OR transaction listing onwards
        /// </summary>
        public string AllocateToReference { get; set; }
        /// <summary>
        /// Transaction Amount
        /// </summary>
        public double? Amount { get; set; }
        /// <summary>
        /// The branch linked to this transaction
        /// </summary>
        public LookupByCodeObject Branch { get; set; }
        /// <summary>
        /// Where you receive money
        /// </summary>
        public double? Credit { get; set; }
        /// <summary>
        /// The customer Linked to this transaction
        /// </summary>
        public Customer Customer { get; set; }
        /// <summary>
        /// Layby Date, NULL - Current Day
        /// </summary>
        public DateTime? Date { get; set; }
        /// <summary>
        /// When you spend Money.
        /// </summary>
        public double? Debit { get; set; }
        /// <summary>
        /// Reference Description
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Exchange Rate
        /// </summary>
        public double? ExchangeRate { get; set; }
        /// <summary>
        /// External Order Number
        /// </summary>
        public string ExtOrderNo { get; set; }
        /// <summary>
        /// Foreign Amount
        /// </summary>
        public double? ForeignAmount { get; set; }
        /// <summary>
        /// Foreign Tax Amount
        /// </summary>
        public double? ForeignTax { get; set; }
        /// <summary>
        /// Which module is this transaction belong to
        /// </summary>
        public Pastel.Evolution.ModuleID? ModId { get; set; }
        /// <summary>
        /// Original Order Number from External System
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// Override Credit Account
        /// </summary>
        public LookupByCodeObject OverrideCreditAccount { get; set; }
        /// <summary>
        /// Override Debit Account
        /// </summary>
        public LookupByCodeObject OverrideDebitAccount { get; set; }
        /// <summary>
        /// Is this transaction a post dated cheqeue.
        /// </summary>
        public bool? PostDated { get; set; }
        /// <summary>
        /// The project linked to this transaction
        /// </summary>
        public LookupByCodeObject Project { get; set; }
        /// <summary>
        /// Document Reference
        /// </summary>
        public string Reference { get; set; }
        /// <summary>
        /// Statement Reference
        /// </summary>
        public string Reference2 { get; set; }
        /// <summary>
        /// The linked sales rep
        /// </summary>
        public LookupByCodeObject SalesRep { get; set; }
        /// <summary>
        /// settlement terms linked to transaction
        /// </summary>
        public LookupByCodeObject SettlementTerms { get; set; }
        /// <summary>
        /// Tax Amount
        /// </summary>
        public double? Tax { get; set; }
        /// <summary>
        /// The tax rate linked to this transaction
        /// </summary>
        public LookupByCodeObject TaxRate { get; set; }
        /// <summary>
        /// Optional till; null means no till was supplied.
        /// </summary>
        public int? TillId { get; set; }
        /// <summary>
        /// Transaction Code
        /// </summary>
        public TransactionCode TransactionCode { get; set; }
        /// <summary>
        /// Transaction Type
        /// </summary>
        public int? TransactionType { get; set; }
        #endregion

        /// <inheritdoc/>
        public override string GetFriendlyIdentifier()
        {
            // Reference comes before Description. Reference2 and OrderNo are never used for
            // identification. Reference "INV1" gives "customer transaction with Reference INV1".
            // If Reference is empty, a Description "Deposit" gives "customer transaction with
            // Description Deposit".
            if (!string.IsNullOrEmpty(Reference)) return $"customer transaction with Reference {Reference}";
            if (!string.IsNullOrEmpty(Description)) return $"customer transaction with Description {Description}";
            // Neither text is set, so it falls back to the base order: ExternalId, then Id, then
            // type name. InternalId is not overridden here, so it is Id as a string, or null
            // without an Id.
            return base.GetFriendlyIdentifier();
        }
    }
}
