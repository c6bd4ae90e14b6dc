/*
 * Exports warehouses from the "warehouses" resource. It passes "warehouses" to the export base and
 * identifies each record by its Name. It keeps the default type name, "warehouse".
 */
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.StoreFeeder.Tasks;
using Warehouse = Quaberia.Ecommerce.StoreFeeder.API.Model.Warehouses.Warehouse;

namespace Quaberia.Ecommerce.StoreFeeder.Tasks
{
    [HelpLink("storefeeder/export-warehouses.html")]
    [Task("Export Warehouses", "Workflow")]
    public class ExportWarehouses : BaseStoreFeederExportTask<Warehouse>
    {
        public ExportWarehouses() : base("warehouses")
        {
            Name = "Export Warehouses";
        }

        protected override string Resource => "warehouses";

        protected override string GetFriendlyIdentifier(Warehouse record)
        {
            return record.Name;
        }
    }
}
