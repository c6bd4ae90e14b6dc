/*
 * Imports purchase credit notes. Validation rejects duplicates, records carrying a urn, and
 * records that cannot identify a supplier. Processing then resolves the supplier id and each tax
 * analysis item's id, and derives the header tax when there is more than one tax item. The note is
 * posted to "purchase_credit_notes" and the transaction response is merged back by
 * TransactionHelper. The lookup helpers exist only between Initialise and Deinitialise.
 */
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage200Online.Helpers;
using Quaberia.ERP.Sage200Online.Objects;

// ReSharper disable RedundantCaseLabel
namespace Quaberia.ERP.Sage200Online.Tasks
{
    [Task("Import Purchase Credit Notes", "Workflow")]
    [HelpLink("sage-200-online/import-purchase-credit-notes.html")]
    public class UploadPurchaseCreditNotes : BaseUploadTask<PurchaseCreditNote>
    {
        /// <summary>
        /// True by default. Records reported by IsDuplicate then fail pre-validation.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        public UploadPurchaseCreditNotes() : base("purchase_credit_notes")
        {
            Name = "Import Purchase Credit Notes";
            PreventReprocessing = true;
        }

        private SupplierLookupHelper _supplierHelper;
        private TaxCodeLookupHelper _taxCodeHelper;

        protected override void Initialise()
        {
            _supplierHelper = new SupplierLookupHelper(Client);
            _taxCodeHelper = new TaxCodeLookupHelper(Client);
        }

        protected override void Deinitialise()
        {
            _supplierHelper = null;
            _taxCodeHelper = null;
        }

        /// <summary>
        /// All checks are evaluated before returning, so each problem with a note is logged.
        /// </summary>
        protected override bool PreValidateRecord(PurchaseCreditNote record)
        {
            bool result = true;

            if (PreventReprocessing && IsDuplicate(record))
            {
                result = false;
            }

            // A urn marks an existing credit note, and updates are refused.
            if (!string.IsNullOrEmpty(record.urn))
            {
                LogError(record, "You cannot update existing purchase credit notes. If you did not intend to update an existing purchase credit note, please remove the urn element from the XML.");

                result = false;
            }

            // A supplier_id, a supplier reference or a supplier external_id is accepted. The error
            // is logged only when all three are missing, and the null-conditional accesses cover a
            // null supplier.
            if (!record.supplier_id.HasValue)
            {
                if (string.IsNullOrEmpty(record.supplier?.reference))
                {
                    if (string.IsNullOrEmpty(record.supplier?.external_id))
                    {
                        LogError(record, "A supplier_id or supplier/reference must be provided for the purchase credit note.");

                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The supplier id is looked up only when absent. ProcessRecord relies on PreValidateRecord
        /// having ensured a supplier that SupplierLookupHelper can resolve.
        /// </summary>
        protected override bool ProcessRecord(ref PurchaseCreditNote record)
        {
            if (!record.supplier_id.HasValue)
            {
                record.supplier_id = _supplierHelper.GetId(record.supplier);
            }

            // Each tax analysis item keeps its given id, or gets one resolved from its tax_code.
            foreach (var tax in record.tax_analysis_items)
            {
                if (!tax.id.HasValue)
                {
                    tax.id = _taxCodeHelper.GetId(tax.tax_code);
                }
            }

            // The header tax is calculated only when there are two or more tax items and no
            // document_tax_value was supplied. With exactly one item, document_tax_value is left
            // as it came in.
            if (record.tax_analysis_items.Count > 1)
            {
                if (!record.document_tax_value.HasValue)
                {
                    record.document_tax_value = TransactionHelper.CalculateHeaderTax(record.tax_analysis_items, _taxCodeHelper);
                }
            }

            // The response is passed to PopulateFields, which writes the transaction details back
            // onto the record and logs through Parent.Log.
            var response = Client.Post<TransactionResponse>("purchase_credit_notes", record);

            TransactionHelper.PopulateFields(Client, response, record, Parent.Log);

            return true;
        }

        /// <summary>
        /// A reference of "PCN4" gives "purchase credit note with reference 'PCN4'"; without one,
        /// the base identifier is used.
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(PurchaseCreditNote record)
        {
            if (!string.IsNullOrEmpty(record.reference))
            {
                return $"purchase credit note with reference '{record.reference}'";
            }

            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
