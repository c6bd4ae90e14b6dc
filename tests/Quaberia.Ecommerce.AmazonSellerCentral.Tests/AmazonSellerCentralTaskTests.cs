using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.AmazonSellerCentral.Objects;
using Quaberia.Ecommerce.AmazonSellerCentral.Tasks;
using Quaberia.Ecommerce.AmazonSpApi.UI;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.Ecommerce.AmazonSellerCentral.Tests.AmazonSeller;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Tests
{
    public class AmazonSellerCentralTaskTests
    {
        static object Order(string id, string status, string updated) => new
        {
            AmazonOrderId = id, OrderStatus = status, FulfillmentChannel = "MFN", MarketplaceId = UkId, PurchaseDate = updated, LastUpdateDate = updated,
            OrderTotal = new { CurrencyCode = "GBP", Amount = "12.50" }, BuyerInfo = new { BuyerEmail = "buyer@marketplace.example" },
            ShippingAddress = new { Name = "Ann Buyer", AddressLine1 = "1 High St", City = "Leeds", PostalCode = "LS1 1AA", CountryCode = "GB" }
        };

        static object Item(string sku, string id) => new { ASIN = "B000" + sku, SellerSKU = sku, OrderItemId = id, QuantityOrdered = 1, Title = "Item " + sku };

        static object Event(string orderId, string marketplace, string posted, string list, params double[] amounts) => new
        {
            AmazonOrderId = orderId, MarketplaceName = marketplace, PostedDate = posted,
            ShipmentItemList = new[]
            {
                new
                {
                    SellerSKU = "SKU-MUG", OrderItemId = "OI-" + orderId.Substring(12), QuantityShipped = 1,
                    ItemFeeList = list == "fees" ? amounts.Select(a => new { FeeType = "Commission", FeeAmount = new { CurrencyCode = "GBP", CurrencyAmount = a } }).ToArray() : null,
                    ItemChargeAdjustmentList = list == "charges" ? amounts.Select(a => new { ChargeType = "Principal", ChargeAmount = new { CurrencyCode = "GBP", CurrencyAmount = a } }).ToArray() : null
                }
            }
        };

        [Fact]
        public void ExportOrdersTakesModifiedOrdersPageByPageWithItemsAddressesAndFinancialEventsOrByIdAndARevokedTokenIsRefused()
        {
            var seller = Start();
            seller.PageSize = 1;
            seller.AddOrder(Order("202-1000001-0000001", "Shipped", "2024-03-01T10:00:00Z"), Item("SKU-MUG", "OI-1"), Item("SKU-TEA", "OI-2"));
            seller.AddOrder(Order("202-1000002-0000002", "Shipped", "2024-03-02T11:00:00Z"), Item("SKU-TEA", "OI-3"));
            seller.AddOrder(Order("202-1000003-0000003", "Unshipped", "2024-03-02T12:00:00Z"), Item("SKU-MUG", "OI-4"));
            seller.AddOrder(Order("202-1000004-0000004", "Shipped", "2024-01-01T08:00:00Z"), Item("SKU-MUG", "OI-5"));
            seller.AddFinancialEvent("ShipmentEventList", Event("202-1000001-0000001", "Amazon.co.uk", "2024-03-01T12:00:00Z", "fees", -1.5));
            var export = new ExportOrders { ConnectionPointer = Pointer(Connected), OutputFile = NewFile("ExportOrders", "orders.xml"), ExportFinancialEvents = true };
            export.ExportSettings.ModifiedDates.Europe = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();

            var run = WorkflowHost.SaveAndRun("amazon-export-orders", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var orders = Records(export.OutputFile);
            Assert.Equal(new[] { "202-1000001-0000001", "202-1000002-0000002" }, orders.Select(o => o.Value("AmazonOrderId")));
            Assert.Equal(new[] { "SKU-MUG", "SKU-TEA" }, orders[0].Element("OrderItems").Elements().Select(i => i.Value("SellerSKU")));
            // The address and buyer come under the restricted data token the task asks for.
            Assert.Equal("1 High St", orders[1].Value("ShippingAddress/AddressLine1"));
            Assert.Equal("buyer@marketplace.example", orders[1].Value("BuyerInfo/BuyerEmail"));
            Assert.Equal("-1.5", orders[0].Value("FinancialEvents/ShipmentEventList/ShipmentEvent/ShipmentItemList/ShipmentItem/ItemFeeList/FeeComponent/FeeAmount"));
            Assert.Single(seller.Requests, r => r.Path == "/tokens/2021-03-01/restrictedDataToken");
            Assert.Contains(seller.Requests, r => r.Path == "/orders/v0/orders" && r.Query["LastUpdatedAfter"] == "2024-02-01T00:00:00.000Z" && r.Query["OrderStatuses"] == "Shipped");
            Assert.Contains(seller.Requests, r => r.Path == "/orders/v0/orders" && r.Query["NextToken"] != null);
            Assert.Equal(new DateTime(2024, 3, 2, 11, 0, 1, DateTimeKind.Utc), ((ExportOrders)run.Workflow.Tasks[0]).ExportSettings.ModifiedDates.Europe.ToUniversalTime());

            export.OrderIds = new QuaberiaObject(QuaberiaObjectType.StaticValue, "202-1000003-0000003, 12345, 202-9999999-9999999");
            run = WorkflowHost.SaveAndRun("amazon-export-orders-by-id", null, export);
            Assert.Equal(new[] { "202-1000003-0000003" }, Records(export.OutputFile).Select(o => o.Value("AmazonOrderId")));
            Assert.Equal(2, run.Workflow.Tasks[0].ErrorCount);
            Assert.Contains(run.Log.Warnings, w => w.Contains("'12345' is not a valid Amazon order ID"));
            Assert.Contains(run.Log.Errors, e => e.Contains("The order ID 202-9999999-9999999 was not found"));

            export.ConnectionPointer = Pointer(Revoked);
            run = WorkflowHost.SaveAndRun("amazon-export-orders-revoked", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains("invalid grant parameter : refresh_token", run.Log.All);
        }

        [Fact]
        public void FinancialEventsCommissionsAndRefundsAreExportedSinceTheLastRunAndAnInvalidDateRangeIsRefused()
        {
            var seller = Start();
            seller.AddFinancialEvent("ShipmentEventList", Event("202-1000001-0000001", "Amazon.co.uk", "2024-03-01T12:00:00Z", "fees", -1.5, -0.25));
            seller.AddFinancialEvent("ShipmentEventList", Event("202-1000002-0000002", "Amazon.co.uk", "2024-03-02T12:00:00Z", "fees", -2));
            seller.AddFinancialEvent("ShipmentEventList", Event("302-1000003-0000003", "Amazon.de", "2024-03-03T12:00:00Z", "fees", -4));
            seller.AddFinancialEvent("ShipmentEventList", Event("202-1000000-0000000", "Amazon.co.uk", "2023-12-01T12:00:00Z", "fees", -9));
            seller.AddFinancialEvent("RefundEventList", Event("202-1000001-0000001", "Amazon.co.uk", "2024-03-05T09:00:00Z", "charges", -12.5, 1));
            seller.AddFinancialEvent("RefundEventList", Event("202-1000002-0000002", "Amazon.co.uk", "2024-03-04T09:00:00Z", "charges", -3));
            var from = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
            var events = new ExportFinancialEvents { ConnectionPointer = Pointer(Connected), OutputFile = NewFile("ExportFinancialEvents", "events.xml"), DownloadFrom = from };
            var commissions = new ExportCommissions { ConnectionPointer = Pointer(Connected), OutputFile = NewFile("ExportCommissions", "commissions.xml"), DownloadFrom = from };
            var refunds = new ExportRefunds { ConnectionPointer = Pointer(Connected), OutputFile = NewFile("ExportRefunds", "refunds.xml"), DownloadFrom = from };

            var run = WorkflowHost.SaveAndRun("amazon-export-finances", null, events, commissions, refunds);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            var financialEvents = System.Xml.Linq.XElement.Load((string)events.OutputFile.Value);
            Assert.Equal(new[] { "202-1000001-0000001", "202-1000002-0000002", "302-1000003-0000003" }, financialEvents.Element("ShipmentEventList").Elements().Select(e => e.Value("AmazonOrderId")));
            Assert.Equal(2, financialEvents.Element("RefundEventList").Elements().Count());
            Assert.True(((ExportFinancialEvents)run.Workflow.Tasks[0]).DownloadFrom.ToUniversalTime() > new DateTime(2024, 3, 5, 9, 0, 0, DateTimeKind.Utc));
            // Commissions and refunds of the enabled marketplace (UK) only, totalled per order.
            var commission = Records(commissions.OutputFile);
            Assert.Equal(new[] { "202-1000001-0000001", "202-1000002-0000002" }, commission.Select(c => c.Value("AmazonOrderId")));
            Assert.Equal(new[] { "1.75", "2" }, commission.Select(c => c.Value("Total")));
            Assert.Equal("SKU-MUG", commission[0].Value("FinanceItems/FinanceItem/Sku"));
            var refund = Records(refunds.OutputFile);
            Assert.Equal(new[] { "Refund", "Refund" }, refund.Select(r => r.Value("FinanceType")));
            Assert.Equal(new[] { "12.5", "3" }, refund.Select(r => r.Value("Total")));
            Assert.Contains(seller.Requests, r => r.Path == "/finances/v0/financialEvents" && r.Query["PostedAfter"] == "2024-02-01T00:00:00.000Z");

            refunds.DownloadFrom = DateTime.Now.AddDays(1);
            run = WorkflowHost.SaveAndRun("amazon-export-refunds-future", null, refunds);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("InvalidInput: Date range is invalid"));
        }

        [Fact]
        public void CommissionsAndRefundsExportedWithoutDetailMoveTheStartPastTheNewestEvent()
        {
            var seller = Start();
            seller.AddFinancialEvent("ShipmentEventList", Event("202-1000001-0000001", "Amazon.co.uk", "2024-03-01T12:00:00Z", "fees", -1.5));
            seller.AddFinancialEvent("RefundEventList", Event("202-1000001-0000001", "Amazon.co.uk", "2024-03-05T09:00:00Z", "charges", -12.5));
            var from = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
            var commissions = new ExportCommissions { ConnectionPointer = Pointer(Connected), OutputFile = NewFile("ExportCommissions", "summary.xml"), DownloadFrom = from, ExportDetailed = false };
            var refunds = new ExportRefunds { ConnectionPointer = Pointer(Connected), OutputFile = NewFile("ExportRefunds", "summary.xml"), DownloadFrom = from, ExportDetailed = false };

            var run = WorkflowHost.SaveAndRun("amazon-export-finance-summaries", null, commissions, refunds);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            Assert.Equal(new DateTime(2024, 3, 1, 12, 0, 0), ((ExportCommissions)run.Workflow.Tasks[0]).DownloadFrom.ToUniversalTime());
            Assert.Equal(new DateTime(2024, 3, 5, 9, 0, 0), ((ExportRefunds)run.Workflow.Tasks[1]).DownloadFrom.ToUniversalTime());
        }

        [Fact]
        public void ExportFinancialEventsCountsTheEventsOfEveryList()
        {
            var seller = Start();
            seller.AddFinancialEvent("ShipmentEventList", Event("202-1000001-0000001", "Amazon.co.uk", "2024-03-01T12:00:00Z", "fees", -1.5));
            seller.AddFinancialEvent("RefundEventList", Event("202-1000001-0000001", "Amazon.co.uk", "2024-03-05T09:00:00Z", "charges", -12.5));
            seller.AddFinancialEvent("RefundEventList", Event("202-1000002-0000002", "Amazon.co.uk", "2024-03-04T09:00:00Z", "charges", -3));
            var from = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
            var events = new ExportFinancialEvents { ConnectionPointer = Pointer(Connected), OutputFile = NewFile("ExportFinancialEvents", "counted.xml"), DownloadFrom = from };

            var run = WorkflowHost.SaveAndRun("amazon-export-finances-counted", null, events);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(3, run.Workflow.Tasks[0].OutCount);
        }

        [Fact]
        public void ExportCatalogueItemsReadsEachAsinOfTheInputInTheEnabledMarketplaceAndLogsThoseNotFound()
        {
            var seller = Start();
            seller.AddCatalogItem(new
            {
                asin = "B000MUG001", summaries = new[] { new { marketplaceId = UkId, itemName = "Mug", brandName = "Quaberia" } },
                identifiers = new[] { new { marketplaceId = UkId, identifiers = new[] { new { identifierType = "EAN", identifier = "5012345678900" } } } },
                productTypes = new[] { new { marketplaceId = UkId, productType = "DRINKING_CUP" } }
            });
            seller.AddCatalogItem(new { asin = "B000TEA002", summaries = new[] { new { marketplaceId = DeId, itemName = "Tee", brandName = "Q" }, new { marketplaceId = UkId, itemName = "Tea", brandName = "Q" } } });
            seller.AddCatalogItem(new { asin = "B000DE0003", summaries = new[] { new { marketplaceId = DeId, itemName = "Nur DE", brandName = "Q" } } });
            var export = new ExportCatalogueItems
            {
                ConnectionPointer = Pointer(Connected), OutputFile = NewFile("ExportCatalogueItems", "items.xml"),
                InputFile = NewFile("ExportCatalogueItems", "asins.xml", "<Items><Item><Asin>B000MUG001</Asin></Item><Item><Asin>B000TEA002</Asin></Item><Item><Asin>B000DE0003</Asin></Item><Item /></Items>")
            };

            var run = WorkflowHost.SaveAndRun("amazon-export-catalogue-items", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var items = Records(export.OutputFile);
            Assert.Equal(new[] { "B000MUG001", "B000TEA002" }, items.Select(i => i.Value("Asin")));
            Assert.Equal(new[] { "Mug", "Tea" }, items.Select(i => i.Element("Summaries").Elements().Single().Value("ItemName")));
            Assert.Equal("5012345678900", items[0].Element("Identifiers").Elements().Single().Element("Identifiers").Elements().Single().Value("Identifier"));
            Assert.Equal(2, run.Workflow.Tasks[0].ErrorCount);
            Assert.Contains(run.Log.Errors, e => e.Contains("Failed to get the catalogue item with ASIN 'B000DE0003'") && e.Contains("not found in marketplace(s) " + UkId));
            Assert.Contains(run.Log.Errors, e => e.Contains("position 4: No ASIN was specified"));
            Assert.Contains(seller.Requests, r => r.Path == "/catalog/2020-12-01/items/B000MUG001" && r.Query["includedData"] == "identifiers,productTypes,summaries");
        }

        [Fact]
        public void TheEditorsGenerateSignsInOnSellerCentralAndItsTokenExportsCatalogueItems()
        {
            var seller = Start();
            seller.AddCatalogItem(new { asin = "B000MUG001", summaries = new[] { new { marketplaceId = UkId, itemName = "Mug", brandName = "Quaberia" } } });
            var connection = new AmazonSellerCentralConnection { Title = "Amazon " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            using (var form = new Form())
            {
                var editor = new AmazonSpApiConnectionEditor();
                form.Controls.Add(editor);
                form.Show();
                editor.Connection = connection;
                SignInBrowser.Play(() => ((Button)editor.Controls.Find("btnGenerateEuToken", true)[0]).PerformClick());
                connection = (AmazonSellerCentralConnection)editor.Connection;
            }
            Assert.Contains(seller.Requests, r => r.Host == "sellercentral-europe.amazon.com" && r.Path == "/apps/authorize/consent");
            using (var service = new ConnectionService()) service.SaveConnection(connection);
            var export = new ExportCatalogueItems
            {
                ConnectionPointer = Pointer(connection), OutputFile = NewFile("ExportCatalogueItems", "items.xml"),
                InputFile = NewFile("ExportCatalogueItems", "asins.xml", "<Items><Item><Asin>B000MUG001</Asin></Item></Items>")
            };

            var run = WorkflowHost.SaveAndRun("amazon-signed-in", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("Mug", Records(export.OutputFile).Single().Element("Summaries").Elements().Single().Value("ItemName"));
            Assert.Contains(seller.Requests, r => r.Path == "/auth/o2/token" && r.Text.Contains("grant_type=refresh_token") && r.Text.Contains(Uri.EscapeDataString(connection.EuToken.RefreshToken)));
        }

        [Fact]
        public void ImportFeedUploadsTheInventoryFeedAndSplitsTheMessagesByTheProcessingReportAndRefusesAMarketplaceOfARegionWithoutToken()
        {
            var seller = Start();
            seller.AddListing("SKU-MUG", "Mug", 5, 7.50m);
            seller.AddListing("SKU-TEA", "Tea", 10, 3.20m);
            const string feed = "<?xml version=\"1.0\" encoding=\"utf-8\"?><AmazonEnvelope><Header><DocumentVersion>1.01</DocumentVersion><MerchantIdentifier>M_SELLER</MerchantIdentifier></Header><MessageType>Inventory</MessageType>" +
                "<Message><MessageID>1</MessageID><OperationType>Update</OperationType><Inventory><SKU>SKU-MUG</SKU><Quantity>12</Quantity></Inventory></Message>" +
                "<Message><MessageID>2</MessageID><OperationType>Update</OperationType><Inventory><SKU>SKU-TEA</SKU><Quantity>0</Quantity></Inventory></Message>" +
                "<Message><MessageID>3</MessageID><OperationType>Update</OperationType><Inventory><SKU>SKU-NONE</SKU><Quantity>4</Quantity></Inventory></Message></AmazonEnvelope>";
            var import = new ImportFeed
            {
                ConnectionPointer = Pointer(Connected), InputFile = NewFile("ImportFeed", "inventory.xml", feed),
                SuccessFile = NewFile("ImportFeed", "success.xml"), FailFile = NewFile("ImportFeed", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("amazon-import-feed", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(12, (int)seller.Listing("SKU-MUG")["quantity"]);
            Assert.Equal(0, (int)seller.Listing("SKU-TEA")["quantity"]);
            var sent = seller.Store["feeds"].Single();
            Assert.Equal("POST_INVENTORY_AVAILABILITY_DATA", (string)sent["feedType"]);
            Assert.Equal(UkId, (string)sent["marketplaceIds"][0]);
            Assert.Equal(feed, seller.DocumentText((string)seller.Store["documents"][0]["id"]));
            Assert.Equal(new[] { "1", "2" }, Records(import.SuccessFile).Where(m => m.Name == "Message").Select(m => m.Value("MessageID")));
            var failed = Records(import.FailFile).Where(m => m.Name == "Message").ToArray();
            Assert.Equal("3", failed.Single().Value("MessageID"));
            Assert.Equal("The SKU 'SKU-NONE' does not match any SKU in our records.", failed[0].Value("Result/ResultDescription"));
            Assert.Equal(1, run.Workflow.Tasks[0].ErrorCount);

            import.Marketplaces.US = true;
            run = WorkflowHost.SaveAndRun("amazon-import-feed-no-token", null, import);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("does not contain a token for the North America region"));
            Assert.Single(seller.Store["feeds"]);
        }

        [Fact]
        public void ExportReportRequestsTheListingsReportAndWritesItsUnzippedDocumentAndAnEndBeforeTheStartIsRefused()
        {
            var seller = Start();
            seller.AddListing("SKU-MUG", "Mug", 5, 7.50m);
            seller.AddListing("SKU-TEA", "Tea", 10, 3.20m);
            var export = new ExportReport
            {
                ConnectionPointer = Pointer(Connected), ReportType = RequestableReportTypeEnum.GET_MERCHANT_LISTINGS_ALL_DATA,
                OutputFile = NewFile("ExportReport", "listings.txt"), StartDate = new QuaberiaObject(QuaberiaObjectType.StaticValue, "2024-03-01")
            };

            var run = WorkflowHost.SaveAndRun("amazon-export-report", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "item-name\tseller-sku\tprice\tquantity", "Mug\tSKU-MUG\t7.50\t5", "Tea\tSKU-TEA\t3.20\t10" }, File.ReadAllLines((string)export.OutputFile.Value));
            var created = seller.Store["reports"].Single();
            Assert.Equal("DONE", (string)created["processingStatus"]);
            Assert.Equal(new[] { UkId }, created["marketplaceIds"].Select(m => (string)m));

            export.StartDate = new QuaberiaObject(QuaberiaObjectType.StaticValue, "2024-03-10");
            export.EndDate = new QuaberiaObject(QuaberiaObjectType.StaticValue, "2024-03-01");
            run = WorkflowHost.SaveAndRun("amazon-export-report-end-before-start", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("InvalidInput: dataEndTime must be later than dataStartTime"));
            Assert.Single(seller.Store["reports"]);
        }
    }
}
