/*
 * Exports stock levels for the SKUs listed in an XML file. CloudCommerceProExport deserializes the
 * file into a StockList and looks up each SKU with getProductByManufacturerSKU, filling in
 * ProductID and ProductName on the input records. It then sends the remaining SKUs to
 * GetStockLevelsBySKUList in pages and gathers every returned page into one list. Cancellation is
 * checked before each lookup and before each page. On cancellation LastResult is set to Cancelled
 * and the records gathered so far are returned.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Common.Serialization;
using Quaberia.Ecommerce.CloudCommercePro.Clients;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService;
using Quaberia.Ecommerce.CloudCommercePro.Objects;
using Quaberia.Core.Extensions;

namespace Quaberia.Ecommerce.CloudCommercePro.Tasks
{
    /// <summary>
    /// Reads a list of SKUs from an XML file, matches each to a product, then fetches stock levels
    /// in batches of 500 SKUs.
    /// </summary>
    [Serializable]
    [TaskAttribute("Export Stock Levels", "Workflow")]
    [HelpLink("cloud-commerce-pro/export-stock-levels.html")]
    public class ExportStockLevels : CloudCommerceProBaseExport<Stock, StockList>
    {
        [Category("Cloud Commerce Pro File Settings")]
        [DisplayName("Stock Level File")]
        [Description("The file containing sku codes you'd like to export stock information for.")]
        public QuaberiaObject InputFile { get; set; }

        public ExportStockLevels()
            : base("stock_levels")
        {
            // The default input is a file value named cloud_commerce_pro_stock_levels.xml, so a
            // new task reads that file unless the setting is changed.
            this.InputFile = new QuaberiaObject(Core.Objects.QuaberiaObjectType.FileValue, "cloud_commerce_pro_stock_levels.xml");
            this.Name = "Export Stock Levels";
        }

        protected override StockList CloudCommerceProExport()
        {
            StockList inputStockList;

            // The text passed to OpenRead labels the file. The stream is disposed as soon as the
            // list has been deserialized.
            using (var fs = this.InputFile.OpenRead("Stock Level File"))
            {
                inputStockList = fs.Deserialize<StockList>();
            }

            // An empty or missing list throws rather than producing an empty export.
            if (inputStockList != null && inputStockList.Count > 0)
            {
                // One client is built here and reused for every SKU lookup and every stock page
                // request.
                var client = new CloudCommerceProProductsClient("BasicHttpsBinding_ICCPAPIProductsService", CloudCommerceProConnection.Environment, this.DebugLoggingEnabled);
                var records = new StockList();
                var total = inputStockList.Count;
                // page only numbers the debug log lines. i is the offset into inputStockList where
                // the next batch starts.
                var page = 0;
                var i = 0;

                // Iterates a copy, because records whose lookup errors are removed from
                // inputStockList inside the loop.
                foreach (var rec in inputStockList.ToList())
                {
                    if (this.Progress.Cancelled)
                    {
                        // After this break the paging loop below sees the same cancellation and
                        // breaks on its first pass, so an empty list is returned.
                        this.LastResult = Core.Objects.ResultCode.Cancelled;
                        break;
                    }

                    if (!string.IsNullOrEmpty(rec.SKU))
                    {
                        var queryBySku = new RequestObjectOfString()
                        {
                            BrandID = CloudCommerceProConnection.BrandID.Value,
                            Content = rec.SKU,
                            SecurityHash = CloudCommerceProConnection.SecurityHash
                        };

                        // A non-empty ErrorMessage means the lookup failed. A null Content with no
                        // error means no product matched the SKU.
                        var resultBySku = client.getProductByManufacturerSKU(queryBySku);

                        if (!string.IsNullOrEmpty(resultBySku.ErrorMessage))
                        {
                            // Only lookup errors remove the SKU; SKUs with no match or with no SKU
                            // stay in the list and are still sent in the stock request.
                            inputStockList.Remove(rec);
                            Log.Error(string.Format("{0} - {1}", resultBySku.ErrorLevel, resultBySku.ErrorMessage));
                            continue;
                        }
                        else if(resultBySku.Content == null)
                        {
                            Log.Error(string.Format("Failed to export stock {0}: Skipping record as there was not a matching product found in Cloud Cloud Commerce Pro.", rec.SKU));
                        }
                        else
                        {
                            // These values are written onto the input record. The records returned
                            // by this method come from the stock request instead.
                            rec.ProductID = resultBySku.Content.ID;
                            rec.ProductName = resultBySku.Content.Name;
                            Log.Debug(string.Format("Matching product found in Cloud Commerce Pro for Sku: {0}", rec.SKU));
                        }
                    }
                    else
                    {
                        Log.Error(string.Format("You must provide a Sku code in your XML in order to successfully export stock from Cloud Commerce Pro."));
                    }
                }

                // Runs at least once. total is captured before removals, so the loop and progress
                // use the original count.
                do
                {
                    if (this.Progress.Cancelled)
                    {
                        this.LastResult = Core.Objects.ResultCode.Cancelled;
                        break;
                    }

                    // The post-increment logs 0 for the first page, 1 for the second, and so on.
                    Log.Debug(string.Format("Returning page number {0}... (500 records per page).", page++));

                    // Takes the next batch: with i at 500 and 1,200 SKUs, this sends items 500 to
                    // 999.
                    var searchString = inputStockList.Skip(i).Take(500).Select(s => s.SKU).ToArray();

                    // Only SKU strings are sent, so product IDs found in the lookup loop are not
                    // part of this request.
                    var request = new RequestObjectOfListOfString()
                    {
                        BrandID = CloudCommerceProConnection.BrandID.Value,
                        Content = searchString,
                        SecurityHash = CloudCommerceProConnection.SecurityHash
                    };

                    var result = client.GetStockLevelsBySKUList(request);


                    if (!string.IsNullOrEmpty(result.ErrorMessage))
                    {
                        // A failed page throws, and records from earlier pages are lost with it.
                        throw new Exception(string.Format("{0} - {1}", result.ErrorLevel, result.ErrorMessage));
                    }

                    // Example: total 1,200 gives i = 500, 1,000, 1,500, so three requests, and
                    // progress reads 41, 83, then 125.
                    i = i + 500;
                   
                    // The result is cast to StockList before being added, so Content must be
                    // convertible to that type.
                    records.AddRange((StockList)result.Content);
                    var progress = (float)i / (float)total;
                    var calculation = (uint)(progress * (float)100);
                    // The percentage is truncated toward zero. For example, 500 of 1,200 gives
                    // 0.4166, which becomes 41.
                    this.Progress.Update((int)calculation);
                } while (i < total);

                // Only reached when the input list was non-empty. It holds every page gathered
                // before the loop ended or was cancelled.
                return records;
            }
            else
            {
                throw new Exception("Failed to export stock levels: Please specify at least one valid SKU in your XML.");
            }
        }

        private bool CloudCommerceProExportStockLevels()
        {
            return true;
        }

        protected override string CloudCommerceProRecordFriendlyName()
        {
            return "stock_levels";
        }

        protected override string InternalId(Stock record)
        {
            // The ProductID on each stock record from the service becomes its internal id.
            return record.ProductID.ToString();
        }
    }
}
