/*
 * Imports purchase orders. Validation rejects duplicates, records that look like existing orders,
 * and orders with no way to identify the supplier. Processing fills in missing supplier, product,
 * tax code, warehouse and delivery-country ids through lookup helpers, and defaults each line to
 * the standard type. It then posts to "pop_orders" and replaces the caller's record with the order
 * the API returns. Unlike the transaction imports, no TransactionHelper step follows the post.
 */
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage200Online.Helpers;
using Quaberia.ERP.Sage200Online.Objects;

// ReSharper disable RedundantCaseLabel
namespace Quaberia.ERP.Sage200Online.Tasks
{
    [Task("Import Purchase Orders", "Workflow")]
    [HelpLink("sage-200-online/import-purchase-orders.html")]
    public class UploadPurchaseOrders : BaseUploadTask<PurchaseOrder>
    {
        /// <summary>
        /// True by default, so orders reported by IsDuplicate fail pre-validation.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        public UploadPurchaseOrders() : base("purchase_orders")
        {
            Name = "Import Purchase Orders";
            PreventReprocessing = true;
        }

        private CountryCodeLookupHelper _countryCodeHelper;
        private ProductLookupHelper _productHelper;
        private SupplierLookupHelper _supplierHelper;
        private TaxCodeLookupHelper _taxCodeHelper;
        private WarehouseLookupHelper _warehouseHelper;

        protected override void Initialise()
        {
            _countryCodeHelper = new CountryCodeLookupHelper(Client);
            _productHelper = new ProductLookupHelper(Client);
            _supplierHelper = new SupplierLookupHelper(Client);
            _taxCodeHelper = new TaxCodeLookupHelper(Client);
            _warehouseHelper = new WarehouseLookupHelper(Client);
        }

        protected override void Deinitialise()
        {
            _countryCodeHelper = null;
            _productHelper = null;
            _supplierHelper = null;
            _taxCodeHelper = null;
        }

        /// <summary>
        /// Every check is evaluated, so all problems with an order are logged together.
        /// </summary>
        protected override bool PreValidateRecord(PurchaseOrder record)
        {
            bool result = true;

            if (PreventReprocessing && IsDuplicate(record))
            {
                result = false;
            }

            // Either an id or a document_no counts as an existing order and rejects the record.
            if (record.id.HasValue || !string.IsNullOrEmpty(record.document_no))
            {
                LogError(record, "You cannot update existing purchase orders. If you did not intend to update an existing order, please remove the id and document_no elements from the XML.");

                result = false;
            }

            // A supplier_id, supplier.reference or supplier.external_id is enough; the error is
            // logged only when none is present.
            if (!record.supplier_id.HasValue)
            {
                if (string.IsNullOrEmpty(record.supplier?.reference))
                {
                    if (string.IsNullOrEmpty(record.supplier?.external_id))
                    {
                        LogError(record, "A supplier_id or supplier/reference must be provided for the purchase order.");

                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Because record is passed by ref, the assignment after the post hands the API's returned
        /// order back to the caller.
        /// </summary>
        protected override bool ProcessRecord(ref PurchaseOrder record)
        {
            // A missing supplier object skips the lookup here, unlike the invoice and credit note
            // tasks.
            if (!record.supplier_id.HasValue && record.supplier != null)
            {
                record.supplier_id = _supplierHelper.GetId(record.supplier);
            }

            foreach (var line in record.lines)
            {
                // A line without a type is set to standard before the switch, so Value is safe to
                // read.
                if (!line.line_type.HasValue)
                {
                    line.line_type = OrderReturnLineTypeEnum.EnumLineTypeStandard;
                }

                // Only standard lines resolve a product id; every other line type skips the
                // product lookup.
                switch(line.line_type.Value)
                {
                    case OrderReturnLineTypeEnum.EnumLineTypeStandard:

                        if (!line.product_id.HasValue)
                        {
                            line.product_id = _productHelper.GetId(line.product);
                        }

                        break;
                }

                // Tax code and warehouse ids are resolved for every line, whatever its type.
                if (!line.tax_code_id.HasValue)
                {
                    line.tax_code_id = _taxCodeHelper.GetId(line.tax_code);
                }

                if (!line.warehouse_id.HasValue)
                {
                    line.warehouse_id = _warehouseHelper.GetId(line.warehouse);
                }
            }

            // The country code id is resolved only when a delivery address exists and has no id.
            if (record.delivery_address != null)
            {
                if (!record.delivery_address.country_code_id.HasValue)
                {
                    record.delivery_address.country_code_id = _countryCodeHelper.GetId(record.delivery_address.address_country_code);
                }
            }

            record = Client.Post<PurchaseOrder>("pop_orders", record);

            return true;
        }

        /// <summary>
        /// document_no is preferred, then supplier_document_no, then the base identifier. For
        /// example, an order with only supplier_document_no "S12" is reported as "purchase order
        /// with supplier_document_no 'S12'".
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(PurchaseOrder record)
        {
            if (!string.IsNullOrEmpty(record.document_no))
            {
                return $"purchase order with document_no '{record.document_no}'";
            }
            else if (!string.IsNullOrEmpty(record.supplier_document_no))
            {
                return $"purchase order with supplier_document_no '{record.supplier_document_no}'";
            }

            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
