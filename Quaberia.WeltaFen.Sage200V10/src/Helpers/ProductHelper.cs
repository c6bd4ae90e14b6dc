/*
 * Looks up Sage stock items by code and the warehouse bin records of one item. Each query opens a
 * Sage collection and disposes it after taking its first match. GetWarehouseBin builds on
 * GetProduct and narrows its bin search step by step.
 */
using Sage.Accounting.Stock;
using Sage.Accounting.Stock.Views;
using Sage.Common.Collections.Generic;
using Sage.ObjectStore;

namespace WeltaFen.Sage200V10.Helpers
{
    public class ProductHelper : GenericHelper
    {
        public ProductHelper(Quaberia.Core.Interfaces.ILog log, Quaberia.Core.Interfaces.ITruth truth, string workflowId) : base(log, truth, workflowId)
        {
            _log = log;
        }

        public StockItem GetProduct(string sku)
        {
            StockItem retVal = null;

            // Fetch our product from the target Sage system
            StockItems queryResult = new StockItems();
            queryResult.Query.Filters.Add(new Filter("Code", sku));
            queryResult.Find();
            // Only the first match is kept; GetWarehouseBin treats a null result as no product
            // with that code.
            retVal = queryResult.First;
            queryResult.Dispose();
            queryResult = null;

            return retVal;
        }

        public BinItemWarehouseView GetWarehouseBin(string sku, string location, string bin)
        {
            BinItemWarehouseView returnValue = null;

            StockItem sageProduct = GetProduct(sku);
            if (sageProduct != null)
            {
                // First find the specific warehouse on the product
                BinItemWarehouseViews warehouseBins = new BinItemWarehouseViews();
                warehouseBins.Query.Filters.Add(new Filter("ItemDbKey", sageProduct.Item));
                // The bin filter applies only together with a location, so a bin with no location
                // is ignored, and with neither the item's first warehouse bin is returned.
                if (location != null)
                {
                    warehouseBins.Query.Filters.Add(new Filter("Name", location));
                    if (bin != null)
                    {
                        warehouseBins.Query.Filters.Add(new Filter("BinName", bin));
                    }
                }
                warehouseBins.Find();
                returnValue = warehouseBins.First;
                warehouseBins.Dispose();
                warehouseBins = null;
            }

            return returnValue;
        }
    }
}
