/*
 * Import task that sends inventory updates to "products/stocklocationinventory". Its generic
 * arguments are the update record, the per-item response, and the batch response, which here is a
 * collection response of those items. The base constructor receives "inventory_updates".
 */
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.StoreFeeder.Tasks;
using InventoryUpdate = Quaberia.Ecommerce.StoreFeeder.API.Model.Products.InventoryUpdate;
using InventoryUpdateResponseItem = Quaberia.Ecommerce.StoreFeeder.API.Model.Products.InventoryUpdateResponseItem;
using ImportBatchCollectionResponse = Quaberia.Ecommerce.StoreFeeder.API.Model.Objects.ImportBatchCollectionResponse<Quaberia.Ecommerce.StoreFeeder.API.Model.Products.InventoryUpdateResponseItem>;

namespace Quaberia.Ecommerce.StoreFeeder.Tasks
{
    [HelpLink("storefeeder/import-inventory-updates.html")]
    [Task("Import Inventory Updates", "Workflow")]
    public class ImportInventoryUpdates : BaseStoreFeederImportTask<InventoryUpdate, InventoryUpdateResponseItem, ImportBatchCollectionResponse>
    {
        public ImportInventoryUpdates() : base("inventory_updates")
        {
            Name = "Import Inventory Updates";
        }

        protected override string Resource => "products/stocklocationinventory";

        /// <summary>
        /// Identifies each update by the Value of its Product.
        /// </summary>
        protected override string GetFriendlyIdentifier(InventoryUpdate record)
        {
            return record.Product.Value;
        }

        /// <summary>
        /// Overridden because the default would give "inventoryupdate".
        /// </summary>
        protected override string GetFriendlyTypeName()
        {
            return "inventory update";
        }
    }
}
