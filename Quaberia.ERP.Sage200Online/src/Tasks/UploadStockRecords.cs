/*
 * Imports new stock products as a workflow task, posting each one to the products resource.
 * PreValidateRecord rejects records that already exist or that lack a code, name or product group.
 * ProcessRecord then fills in missing tax code, product group and warehouse ids through lookup
 * helpers created in Initialise. Finally it replaces the record with the product the API returns.
 */
using System.Linq;
using System.Collections.Generic;

using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Objects;
using Quaberia.ERP.Sage200Online.Helpers;

namespace Quaberia.ERP.Sage200Online.Tasks
{
    [Task("Import Stock Records", "Workflow")]
    [HelpLink("sage-200-online/import-stock-records.html")]
    public class UploadStockRecords : BaseUploadTask<Product>
    {
        private ProductGroupLookupHelper _productGroupHelper;
        private ProductLookupHelper _productHelper;
        private TaxCodeLookupHelper _taxCodeHelper;
        private WarehouseLookupHelper _warehouseHelper;

        public UploadStockRecords()
            : base("products")
        {
            Name = "Import Stock Records";
        }

        protected override void Initialise()
        {
            _productGroupHelper = new ProductGroupLookupHelper(Client);
            _productHelper = new ProductLookupHelper(Client);
            _taxCodeHelper = new TaxCodeLookupHelper(Client);
            _warehouseHelper = new WarehouseLookupHelper(Client);
        }

        protected override void Deinitialise()
        {
            _productGroupHelper = null;
            _productHelper = null;
            _taxCodeHelper = null;
            _warehouseHelper = null;
        }

        /// <summary>
        /// All checks run and each failure is logged, so one record can report several errors.
        /// </summary>
        protected override bool PreValidateRecord(Product record)
        {
            var valid = true;

            // A product counts as existing if it has an id or the product helper finds one for it;
            // this lookup runs before the code check, so it also runs for records with no code.
            if (record.id.HasValue || _productHelper.GetId(record, false).HasValue)
            {
                LogError(record, "You cannot update existing products. If you did not intend to update an existing product, please remove the id element from the XML, or provide a code which doesn't already exist.");
                valid = false;
            }

            if (string.IsNullOrEmpty(record.code))
            {
                LogError(record, "A code must be provided for the product.");
                valid = false;
            }

            if (string.IsNullOrEmpty(record.name))
            {
                LogError(record, "A name must be provided for the product.");
                valid = false;
            }

            // A product_group_id, or else a product_group with a code, is required; a group given
            // only by name fails.
            if (!record.product_group_id.HasValue)
            {
                if (record.product_group == null || string.IsNullOrEmpty(record.product_group.code))
                {
                    LogError(record, "A product_group_id or product_group/code must be provided for the product.");
                    valid = false;
                }
            }

            return valid;
        }

        protected override bool ProcessRecord(ref Product record)
        {
            if (!record.tax_code_id.HasValue)
                record.tax_code_id = _taxCodeHelper.GetId(record.tax_code);

            if (!record.product_group_id.HasValue)
                record.product_group_id = _productGroupHelper.GetId(record.product_group);

            // Holdings that already have a warehouse_id keep it; the rest are resolved from their
            // warehouse object.
            if (record.warehouse_holdings != null && record.warehouse_holdings.Count > 0)
            {
                foreach (var holding in record.warehouse_holdings)
                {
                    if (!holding.warehouse_id.HasValue)
                        holding.warehouse_id = _warehouseHelper.GetId(holding.warehouse);
                }
            }
            else
            {
                // With no holdings given, one holding is added for the warehouse named HOME; if
                // that lookup returns no id, warehouse_holdings is left as it was, null or empty.
                var warehouseId = _warehouseHelper.GetId(new Warehouse { name = "HOME" });
                if (warehouseId.HasValue)
                {
                    record.warehouse_holdings = new List<WarehouseHolding>();
                    record.warehouse_holdings.Add(new WarehouseHolding { warehouse_id = warehouseId });
                }
            }

            // The record is replaced by the API's response, so the caller receives the created
            // product through the ref parameter.
            record = Client.Post<Product>(Resource, record);
            return true;
        }

        /// <summary>
        /// Prefers code, then name, then the base identifier.
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(Product record)
        {
            if (!string.IsNullOrEmpty(record.code))
                return string.Format("product with code '{0}'", record.code);

            if (!string.IsNullOrEmpty(record.name))
                return string.Format("product with name '{0}'", record.name);

            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
