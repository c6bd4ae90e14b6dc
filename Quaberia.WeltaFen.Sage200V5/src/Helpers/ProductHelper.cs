/*
 * Looks up Sage stock items by code, and the warehouse/bin records for an item. GetWarehouseBin
 * finds the product first, then filters warehouse-bin views by the item key. It can also filter by
 * warehouse name and bin name, and returns the first match, or null when the product is not found.
 */
using Quaberia.Core.Interfaces;
using Sage.Accounting.Stock;
using Sage.ObjectStore;
using Sage.Accounting.Stock.Views;
using Sage.Accounting.Exceptions;
using Sage.Accounting.Common;
using Quaberia.Core.Extensions;
using WeltaFen.Sage200V10.Helpers;

namespace WeltaFen.Sage200V5.Helpers
{
    public class ProductHelper : GenericHelper
    {
        public ProductHelper(ILog log, ITruth truth, string workflowId) : base(log, truth, workflowId)
        {
            _log = log;
        }

        public StockItem GetProduct(string sku)
        {
            StockItem product = null;
            var products = new StockItems();
            // Filters on Code equal to sku.
            products.Query.Filters.Add(new Filter(nameof(product.Code), sku));
            products.Find();
            // First is read before the collection is disposed.
            product = products.First;
            products.Dispose();
            return product;
        }

        public BinItemWarehouseView GetWarehouseBin(string sku, string location, string bin)
        {
            BinItemWarehouseView warehouseBin = null;

            StockItem product = GetProduct(sku);
            if (product != null)
            {
                var warehouseBins = new BinItemWarehouseViews();
                // The filter always includes the product's item key; warehouse and bin filters are
                // only added after it.
                warehouseBins.Query.Filters.Add(new Filter(nameof(warehouseBin.ItemDbKey), product.Item));
                // The bin filter is added only inside the location branch, so a bin given with a
                // null location is ignored.
                if (location != null)
                {
                    warehouseBins.Query.Filters.Add(new Filter(nameof(warehouseBin.Name), location));
                    if (bin != null)
                    {
                        warehouseBins.Query.Filters.Add(new Filter(nameof(warehouseBin.BinName), bin));
                    }
                }
                
                warehouseBins.Find();
                // With several matches, for example when no location is given, only the first
                // record is returned.
                warehouseBin = warehouseBins.First;
                warehouseBins.Dispose();
                warehouseBins = null;
            }
            return warehouseBin;
        }
    }
}
