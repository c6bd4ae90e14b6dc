/*
 * Imports purchase invoices. It validates each invoice for reprocessing, a urn and a supplier
 * identity. It then resolves the supplier id and the tax analysis ids, and fills in header tax for
 * invoices with several tax items. Each invoice is posted to "purchase_invoices", and
 * TransactionHelper copies the response back onto it. The helpers are created in Initialise and
 * released in Deinitialise.
 */
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage200Online.Helpers;
using Quaberia.ERP.Sage200Online.Objects;

// ReSharper disable RedundantCaseLabel
namespace Quaberia.ERP.Sage200Online.Tasks
{
    [Task("Import Purchase Invoices", "Workflow")]
    [HelpLink("sage-200-online/import-purchase-invoices.html")]
    public class UploadPurchaseInvoices : BaseUploadTask<PurchaseInvoice>
    {
        /// <summary>
        /// Initialised to true. Invoices flagged by IsDuplicate are then rejected before
        /// processing.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        public UploadPurchaseInvoices() : base("purchase_invoices")
        {
            Name = "Import Purchase Invoices";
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
        /// Failures are accumulated rather than returned at once, so an invoice can log several
        /// errors.
        /// </summary>
        protected override bool PreValidateRecord(PurchaseInvoice record)
        {
            bool result = true;

            if (PreventReprocessing && IsDuplicate(record))
            {
                result = false;
            }

            // An invoice carrying a urn is treated as an update of an existing invoice and
            // rejected.
            if (!string.IsNullOrEmpty(record.urn))
            {
                LogError(record, "You cannot update existing purchase invoices. If you did not intend to update an existing purchase invoice, please remove the urn element from the XML.");

                result = false;
            }

            // Any one of supplier_id, supplier.reference or supplier.external_id satisfies this
            // check. A null supplier counts as having neither string.
            if (!record.supplier_id.HasValue)
            {
                if (string.IsNullOrEmpty(record.supplier?.reference))
                {
                    if (string.IsNullOrEmpty(record.supplier?.external_id))
                    {
                        LogError(record, "A supplier_id or supplier/reference must be provided for the purchase invoice.");

                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Missing ids are resolved through the helpers; supplied ids are left alone.
        /// </summary>
        protected override bool ProcessRecord(ref PurchaseInvoice record)
        {
            if (!record.supplier_id.HasValue)
            {
                record.supplier_id = _supplierHelper.GetId(record.supplier);
            }

            // The tax code of an item is looked up only when that item has no id.
            foreach (var tax in record.tax_analysis_items)
            {
                if (!tax.id.HasValue)
                {
                    tax.id = _taxCodeHelper.GetId(tax.tax_code);
                }
            }

            // With two or more tax items and no document_tax_value, the header tax is computed
            // from the items. A single-item invoice keeps document_tax_value as given.
            if (record.tax_analysis_items.Count > 1)
            {
                if (!record.document_tax_value.HasValue)
                {
                    record.document_tax_value = TransactionHelper.CalculateHeaderTax(record.tax_analysis_items, _taxCodeHelper);
                }
            }

            // The transaction response is merged back by PopulateFields, which logs through the
            // parent task.
            var response = Client.Post<TransactionResponse>("purchase_invoices", record);

            TransactionHelper.PopulateFields(Client, response, record, Parent.Log);

            return true;
        }

        /// <summary>
        /// For instance, reference "INV2" produces "purchase invoice with reference 'INV2'".
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(PurchaseInvoice record)
        {
            if (!string.IsNullOrEmpty(record.reference))
            {
                return $"purchase invoice with reference '{record.reference}'";
            }

            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
