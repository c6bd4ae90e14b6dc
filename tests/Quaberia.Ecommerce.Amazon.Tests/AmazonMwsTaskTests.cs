using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Amazon.Objects;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.Ecommerce.Amazon.Tests.AmazonSeller;

namespace Quaberia.Ecommerce.Amazon.Tests
{
    public class AmazonMwsTaskTests
    {
        static string Envelope(string type, params string[] messages) =>
            $"<AmazonEnvelope><Header><DocumentVersion>1.01</DocumentVersion><MerchantIdentifier>{EuSeller}</MerchantIdentifier></Header><MessageType>{type}</MessageType>" +
            string.Concat(messages.Select((m, i) => $"<Message><MessageID>{i + 1}</MessageID>{m}</Message>")) + "</AmazonEnvelope>";

        [Fact]
        public void ExportOrdersTakesThoseUpdatedSinceTheLastRunPageByPageWithTheirItemsOrByIdAndAWrongTokenIsRefused()
        {
            var mws = Start();
            mws.PageSize = 1;
            mws.AddOrder("202-1000001-0000001", "Shipped", "2024-03-01T09:00:00Z", "2024-03-02T10:00:00Z", "MUG", "TEA");
            mws.AddOrder("202-1000002-0000002", "Shipped", "2024-03-01T11:00:00Z", "2024-03-03T10:00:00Z", "CUP");
            mws.AddOrder("202-1000003-0000003", "Shipped", "2024-01-01T09:00:00Z", "2024-01-02T10:00:00Z", "MUG");
            mws.AddOrder("202-1000004-0000004", "Unshipped", "2024-03-01T09:00:00Z", "2024-03-02T12:00:00Z", "MUG");
            var export = new DownloadOrders
            {
                ConnectionPointer = Pointer(Connected), OutputFile = NewFile("ExportOrders", "orders.xml"), APICallDelay = 10,
                DownloadFromDates = new DateSettings(new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime())
            };

            var run = WorkflowHost.SaveAndRun("amazon-export-orders", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var orders = Load(export.OutputFile).Elements("Order").ToArray();
            Assert.Equal(new[] { "202-1000001-0000001", "202-1000002-0000002" }, orders.Select(o => (string)o.Attribute("AmazonOrderId")));
            var items = orders[0].Element("OrderItems").Elements("OrderItem").ToArray();
            Assert.Equal(new[] { "MUG", "TEA" }, items.Select(i => (string)i.Attribute("SellerSKU")));
            Assert.Equal("10.00", (string)items[1].Element("ItemPrice").Attribute("Amount"));
            Assert.Equal("Leeds", (string)orders[1].Element("ShippingAddress").Attribute("City"));
            Assert.Equal("True", (string)orders[1].Attribute("IsPrime"));
            Assert.Contains(mws.Requests, r => r.Text.Contains("Action=ListOrdersByNextToken"));
            Assert.Contains(mws.Requests, r => r.Text.Contains("Action=ListOrderItemsByNextToken"));
            // The next run takes what changed after the newest change exported.
            Assert.Equal(new DateTime(2024, 3, 3, 10, 0, 0, DateTimeKind.Utc).ToLocalTime(), ((DownloadOrders)run.Workflow.Tasks[0]).DownloadFromDates.UK);

            export.OrderId = new QuaberiaObject(QuaberiaObjectType.StaticValue, "202-1000004-0000004, not-an-order,202-1000003-0000003");
            run = WorkflowHost.SaveAndRun("amazon-export-orders-by-id", null, export);
            Assert.Equal(new[] { "202-1000003-0000003", "202-1000004-0000004" }, Load(export.OutputFile).Elements("Order").Select(o => (string)o.Attribute("AmazonOrderId")));
            Assert.Contains(run.Log.Errors, e => e.Contains("'not-an-order'"));

            export.OrderId = new QuaberiaObject(QuaberiaObjectType.StaticValue, "");
            export.ConnectionPointer = Pointer(WrongToken);
            run = WorkflowHost.SaveAndRun("amazon-export-orders-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Access to requested resource is denied."));
        }

        [Fact]
        public void FeedsSubmittedAreProcessedWhenListedAndTheirResultsReadWhileWrongFeedTypesTokensAndIdsAreRefused()
        {
            var mws = Start();
            mws.PageSize = 1;
            var mug = mws.AddListing(EuSeller, Uk, "MUG", "B0MUG00001", "Mug", 4.99m, 3);
            var tea = mws.AddListing(EuSeller, Uk, "TEA", "B0TEA00001", "Tea", 2.50m, 10);
            var shipped = mws.AddOrder("202-1000001-0000001", "Unshipped", "2024-03-01T09:00:00Z", "2024-03-02T10:00:00Z", "MUG");
            var from = DateTime.Now.AddMinutes(-1);
            var inventory = new SubmitInventoryFeed
            {
                ConnectionPointer = Pointer(Connected), APICallDelay = 10, OutputFile = NewFile("InventoryFeed", "responses.xml"),
                InputFile = NewFile("InventoryFeed", "inventory.xml", Envelope("Inventory", "<Inventory><SKU>MUG</SKU><Quantity>7</Quantity></Inventory>",
                    "<Inventory><SKU>TEA</SKU><Quantity>0</Quantity></Inventory>", "<Inventory><SKU>JAM</SKU><Quantity>1</Quantity></Inventory>"))
            };
            var price = new SubmitPriceFeed
            {
                ConnectionPointer = Pointer(Connected), APICallDelay = 10, OutputFile = NewFile("PriceFeed", "responses.xml"),
                InputFile = NewFile("PriceFeed", "prices.xml", Envelope("Price", "<Price><SKU>MUG</SKU><StandardPrice currency=\"GBP\">5.49</StandardPrice></Price>",
                    "<Price><SKU>TEA</SKU><StandardPrice currency=\"GBP\">-1</StandardPrice></Price>"))
            };
            var fulfilment = new SubmitFeedBase
            {
                ConnectionPointer = Pointer(Connected), APICallDelay = 10, FeedType = FeedType._POST_ORDER_FULFILLMENT_DATA_, OutputFile = NewFile("SubmitFeed", "responses.xml"),
                InputFile = NewFile("SubmitFeed", "fulfilment.xml", Envelope("OrderFulfillment",
                    "<OrderFulfillment><AmazonOrderID>202-1000001-0000001</AmazonOrderID><FulfillmentDate>2024-03-04T10:00:00Z</FulfillmentDate></OrderFulfillment>",
                    "<OrderFulfillment><AmazonOrderID>202-9999999-9999999</AmazonOrderID><FulfillmentDate>2024-03-04T10:00:00Z</FulfillmentDate></OrderFulfillment>"))
            };

            foreach (var submit in new SubmitFeedBase[] { inventory, price, fulfilment })
            {
                var submitted = WorkflowHost.SaveAndRun("amazon-submit-" + submit.Name, null, submit);
                Assert.Equal(ResultCode.Success, submitted.Workflow.Tasks[0].LastResult);
                Assert.Equal(mws.Feeds.Last().Id, Load(submit.OutputFile).Value("SubmitFeedResponse/SubmitFeedResult/FeedSubmissionInfo/FeedSubmissionId"));
                Assert.Equal(System.IO.File.ReadAllText((string)submit.InputFile.Value), mws.Feeds.Last().Content);
            }
            Assert.Equal(new[] { "_POST_INVENTORY_AVAILABILITY_DATA_", "_POST_PRODUCT_PRICING_DATA_", "_POST_ORDER_FULFILLMENT_DATA_" }, mws.Feeds.Select(f => f.FeedType));
            Assert.All(mws.Feeds, f => Assert.Equal(new[] { Uk }, f.MarketplaceIds));

            var list = new GetFeedSubmissionList { ConnectionPointer = Pointer(Connected), APICallDelay = 10, OutputFile = NewFile("FeedList", "feeds.xml"), SubmittedFrom = from, SubmittedTo = DateTime.Now.AddMinutes(1) };
            WorkflowHost.SaveAndRun("amazon-feed-list", null, list);
            Assert.Equal(new[] { "_IN_PROGRESS_", "_IN_PROGRESS_", "_IN_PROGRESS_" }, Load(list.OutputFile).Descendants("FeedProcessingStatus").Select(s => s.Value));
            var listed = WorkflowHost.SaveAndRun("amazon-feed-list-again", null, list);
            Assert.Equal(ResultCode.Success, listed.Workflow.Tasks[0].LastResult);
            Assert.Equal(mws.Feeds.Select(f => f.Id), Load(list.OutputFile).Descendants("FeedSubmissionId").Select(s => s.Value));
            Assert.Equal(new[] { "_DONE_", "_DONE_", "_DONE_" }, Load(list.OutputFile).Descendants("FeedProcessingStatus").Select(s => s.Value));
            Assert.Contains(mws.Requests, r => r.Text.Contains("Action=GetFeedSubmissionListByNextToken"));
            Assert.Equal((7, 5.49m), (mug.Quantity, mug.Price));
            Assert.Equal((0, 2.50m), (tea.Quantity, tea.Price));
            Assert.Equal("Shipped", shipped.Value("OrderStatus"));

            var result = new GetFeedSubmissionResult { ConnectionPointer = Pointer(Connected), OutputFile = NewFile("FeedResult", "result.xml"), SubmissionId = new QuaberiaObject(QuaberiaObjectType.StaticValue, mws.Feeds[1].Id) };
            var read = WorkflowHost.SaveAndRun("amazon-feed-result", null, result);
            Assert.Equal(ResultCode.Success, read.Workflow.Tasks[0].LastResult);
            using (var md5 = MD5.Create())
            {
                Assert.Equal(Convert.ToBase64String(md5.ComputeHash(Encoding.UTF8.GetBytes(mws.Feeds[1].ProcessingReport))), Load(result.OutputFile).Descendants("ContentMD5").Single().Value);
            }
            var report = XElement.Parse(mws.Feeds[1].ProcessingReport);
            Assert.Equal(new[] { "2" }, report.Descendants("Result").Select(r => r.Value("MessageID")));
            Assert.Contains("not a price above zero", report.Descendants("ResultDescription").Single().Value);

            result.SubmissionId = new QuaberiaObject(QuaberiaObjectType.StaticValue, "4711");
            read = WorkflowHost.SaveAndRun("amazon-feed-result-unknown", null, result);
            Assert.Equal(ResultCode.Fail, read.Workflow.Tasks[0].LastResult);
            Assert.Contains(read.Log.Errors, e => e.Contains("Invalid FeedSubmissionId: 4711"));

            fulfilment.FeedType = FeedType._POST_PAYMENT_ADJUSTMENT_DATA_;
            var refused = WorkflowHost.SaveAndRun("amazon-submit-refused-type", null, fulfilment);
            Assert.Equal(ResultCode.Fail, refused.Workflow.Tasks[0].LastResult);
            Assert.Contains(refused.Log.Errors, e => e.Contains("Invalid FeedType: _POST_PAYMENT_ADJUSTMENT_DATA_"));
            foreach (var task in new Core.Task[] { inventory, price, list })
            {
                ((AmazonBase)task).ConnectionPointer = Pointer(WrongToken);
                refused = WorkflowHost.SaveAndRun("amazon-refused-" + task.Name, null, task);
                Assert.Equal(ResultCode.Fail, refused.Workflow.Tasks[0].LastResult);
                Assert.Contains(refused.Log.Errors, e => e.Contains("Access to requested resource is denied."));
            }
            Assert.Equal(3, mws.Feeds.Count);
        }

        [Fact]
        public void ImportFeedWaitsForTheFeedToBeProcessedAndSplitsItsMessagesIntoSuccessAndFailFiles()
        {
            var mws = Start();
            var mug = mws.AddListing(EuSeller, Uk, "MUG", "B0MUG00001", "Mug", 4.99m, 3);
            var tea = mws.AddListing(EuSeller, Uk, "TEA", "B0TEA00001", "Tea", 2.50m, 10);
            var import = new ImportFeed
            {
                ConnectionPointer = Pointer(Connected), APICallDelay = 10, FeedType = FeedType._POST_INVENTORY_AVAILABILITY_DATA_,
                InputFile = NewFile("ImportFeed", "inventory.xml", Envelope("Inventory", "<Inventory><SKU>MUG</SKU><Quantity>12</Quantity></Inventory>",
                    "<Inventory><SKU>JAM</SKU><Quantity>1</Quantity></Inventory>", "<Inventory><SKU>TEA</SKU><Quantity>4</Quantity></Inventory>")),
                SuccessFile = NewFile("ImportFeed", "success.xml"), FailFile = NewFile("ImportFeed", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("amazon-import-feed", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal((12, 4), (mug.Quantity, tea.Quantity));
            Assert.Equal(new[] { "MUG", "TEA" }, Load(import.SuccessFile).Elements("Message").Select(m => m.Value("Inventory/SKU")));
            var failed = Load(import.FailFile).Elements("Message").Single();
            Assert.Equal("JAM", failed.Value("Inventory/SKU"));
            Assert.Equal("The SKU 'JAM' does not match any SKU in our records.", failed.Value("Result/ResultDescription"));
            Assert.Equal((2, 1), (run.Workflow.Tasks[0].OutCount, run.Workflow.Tasks[0].ErrorCount));
            Assert.Equal("_DONE_", mws.Feeds.Single().Status);
        }

        [Fact]
        public void ExportReportRequestsAListingsReportWaitsForItAndSavesItWhileAnUnservedTypeFailsAndNoListingsGiveNoData()
        {
            var mws = Start();
            mws.AddListing(EuSeller, Uk, "MUG", "B0MUG00001", "Mug", 4.99m, 3);
            mws.AddListing(EuSeller, Uk, "TEA", "B0TEA00001", "Tea", 2.50m, 0);
            mws.AddListing(EuSeller, Uk, "JAM", "B0JAM00001", "Jam", 3.25m, 8);
            mws.AddListing(EuSeller, De, "MUG", "B0MUG00001", "Becher", 5.99m, 1);
            var export = new ExportReport { ConnectionPointer = Pointer(Connected), APICallDelay = 10, ReportType = ReportType._GET_MERCHANT_LISTINGS_DATA_, OutputFile = NewFile("ExportReport", "listings.txt") };

            var run = WorkflowHost.SaveAndRun("amazon-export-report", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("item-name\tseller-sku\tprice\tquantity\tasin1\nMug\tMUG\t4.99\t3\tB0MUG00001\nJam\tJAM\t3.25\t8\tB0JAM00001\n", System.IO.File.ReadAllText((string)export.OutputFile.Value));
            Assert.Equal("_DONE_", mws.Reports.Single().Status);

            mws.Listings.ForEach(l => l.Quantity = 0);
            run = WorkflowHost.SaveAndRun("amazon-export-report-no-data", null, export);
            Assert.Equal(ResultCode.NoRecordsProcessed, run.Workflow.Tasks[0].LastResult);

            export.ReportType = ReportType._GET_V1_SELLER_PERFORMANCE_REPORT_;
            run = WorkflowHost.SaveAndRun("amazon-export-report-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Report type _GET_V1_SELLER_PERFORMANCE_REPORT_ is not served."));
            Assert.Equal(2, mws.Reports.Count);
        }

        [Fact]
        public void ExportProductsMatchesEachProductByItsIdTypeAndCountsUnknownIdsAndThoseWithoutAType()
        {
            var mws = Start();
            mws.AddListing(EuSeller, Uk, "MUG", "B0MUG00001", "Mug", 4.99m, 3);
            mws.AddListing(EuSeller, Uk, "TEA", "B0TEA00001", "Tea", 2.50m, 0);
            var export = new ExportProducts
            {
                ConnectionPointer = Pointer(Connected), OutputFile = NewFile("ExportProducts", "products.xml"),
                InputFile = NewFile("ExportProducts", "ids.xml", "<Products><Product Id=\"B0MUG00001\" IdType=\"ASIN\" /><Product Id=\"B0NONE0000\" IdType=\"ASIN\" />" +
                    "<Product Id=\"TEA\" IdType=\"SellerSKU\" /><Product Id=\"X1\" /></Products>")
            };

            var run = WorkflowHost.SaveAndRun("amazon-export-products", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var matches = Load(export.OutputFile).Elements("MatchingProduct").ToArray();
            Assert.Equal(new[] { "B0MUG00001:Success", "B0NONE0000:ClientError", "TEA:Success" }, matches.Select(m => m.Attribute("Id").Value + ":" + m.Attribute("Status").Value));
            Assert.Equal("Mug", matches[0].Value("Products/Product/AttributeSets/ItemAttributes/Title"));
            Assert.Equal("B0TEA00001", matches[2].Value("Products/Product/Identifiers/MarketplaceASIN/ASIN"));
            Assert.Equal("Invalid ASIN identifier B0NONE0000 for marketplace " + Uk, matches[1].Value("Error/Message"));
            Assert.Equal((4, 2, 2), (run.Workflow.Tasks[0].InCount, run.Workflow.Tasks[0].OutCount, run.Workflow.Tasks[0].ErrorCount));
            Assert.Contains(run.Log.Errors, e => e.Contains("no IdType was specified: X1"));
        }

        [Fact]
        public void FinancialEventsAndCommissionsKeepTheAmazonComEventsOfTheUsChannel()
        {
            var mws = Start();
            mws.AddFinancialEvent(NaSeller, "ShipmentEventList", "<ShipmentEvent><AmazonOrderId>111-1000001-0000001</AmazonOrderId><MarketplaceName>Amazon.com</MarketplaceName><PostedDate>2024-03-02T10:00:00Z</PostedDate></ShipmentEvent>");
            var from = new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
            var events = new ExportFinancialEvents { ConnectionPointer = Pointer(Connected), DownloadFrom = from, OutputFile = NewFile("FinancialEvents", "us.xml") };
            events.Channels = new ChannelSettings { UK = false, US = true };
            var commissions = new DownloadCommissions { ConnectionPointer = Pointer(Connected), DownloadFrom = from, OutputFile = NewFile("Commissions", "us.xml") };
            commissions.Channels = new ChannelSettings { UK = false, US = true };

            var run = WorkflowHost.SaveAndRun("amazon-export-financial-events-us", null, events, commissions);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            Assert.Equal(new[] { "111-1000001-0000001" }, Load(events.OutputFile).Element("ShipmentEventList").Elements().Select(e => e.Value("AmazonOrderId")));
            Assert.Equal(new[] { "111-1000001-0000001" }, Load(commissions.OutputFile).Elements("Finance").Select(r => r.Value("AmazonOrderId")));
        }

        [Fact]
        public void CommissionsRefundsAndFinancialEventsAreExportedForTheEnabledChannelsByDateOrOrderAndRefusedInputIsReported()
        {
            var mws = Start();
            mws.PageSize = 2;
            string Shipment(string order, string market, string posted, string items) =>
                $"<ShipmentEvent><AmazonOrderId>{order}</AmazonOrderId><MarketplaceName>{market}</MarketplaceName><PostedDate>{posted}</PostedDate>{items}</ShipmentEvent>";
            string Fee(string type, string amount) => $"<FeeComponent><FeeType>{type}</FeeType><FeeAmount><CurrencyCode>GBP</CurrencyCode><CurrencyAmount>{amount}</CurrencyAmount></FeeAmount></FeeComponent>";
            string Charge(string type, string amount) => $"<ChargeComponent><ChargeType>{type}</ChargeType><ChargeAmount><CurrencyCode>GBP</CurrencyCode><CurrencyAmount>{amount}</CurrencyAmount></ChargeAmount></ChargeComponent>";
            mws.AddFinancialEvent(EuSeller, "ShipmentEventList", Shipment("202-1000001-0000001", "Amazon.co.uk", "2024-03-02T10:00:00Z",
                $"<ShipmentItemList><ShipmentItem><SellerSKU>MUG</SellerSKU><OrderItemId>11</OrderItemId><QuantityShipped>1</QuantityShipped><ItemFeeList>{Fee("Commission", "-1.50")}{Fee("FBAPerUnitFulfillmentFee", "-0.255")}</ItemFeeList></ShipmentItem></ShipmentItemList>"));
            mws.AddFinancialEvent(EuSeller, "ShipmentEventList", Shipment("202-1000002-0000002", "Amazon.co.uk", "2024-03-03T10:00:00Z",
                $"<ShipmentItemList><ShipmentItem><SellerSKU>TEA</SellerSKU><OrderItemId>21</OrderItemId><QuantityShipped>2</QuantityShipped><ItemFeeList>{Fee("Commission", "-0.75")}</ItemFeeList></ShipmentItem></ShipmentItemList>"));
            mws.AddFinancialEvent(EuSeller, "ShipmentEventList", Shipment("302-1000003-0000003", "Amazon.de", "2024-03-03T11:00:00Z",
                $"<ShipmentItemList><ShipmentItem><SellerSKU>MUG</SellerSKU><OrderItemId>31</OrderItemId><QuantityShipped>1</QuantityShipped><ItemFeeList>{Fee("Commission", "-2.00")}</ItemFeeList></ShipmentItem></ShipmentItemList>"));
            mws.AddFinancialEvent(EuSeller, "RefundEventList", Shipment("202-1000001-0000001", "Amazon.co.uk", "2024-03-05T10:00:00Z",
                $"<ShipmentItemAdjustmentList><ShipmentItem><SellerSKU>MUG</SellerSKU><OrderItemId>11</OrderItemId><ItemChargeAdjustmentList>{Charge("Principal", "-10.00")}{Charge("Restocking", "2.00")}{Charge("Shipping", "-0.50")}</ItemChargeAdjustmentList></ShipmentItem></ShipmentItemAdjustmentList>"));
            mws.AddFinancialEvent(EuSeller, "RefundEventList", Shipment("202-1000002-0000002", "Amazon.co.uk", "2024-03-06T10:00:00Z",
                $"<ShipmentItemAdjustmentList><ShipmentItem><SellerSKU>TEA</SellerSKU><OrderItemId>21</OrderItemId><ItemChargeAdjustmentList>{Charge("Principal", "-3.00")}</ItemChargeAdjustmentList></ShipmentItem></ShipmentItemAdjustmentList>"));
            mws.AddFinancialEvent(EuSeller, "ServiceFeeEventList", "<ServiceFeeEvent><FeeReason>Subscription</FeeReason><PostedDate>2024-03-04T00:00:00Z</PostedDate></ServiceFeeEvent>");
            var from = new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();

            var commissions = new DownloadCommissions { ConnectionPointer = Pointer(Connected), DownloadFrom = from, DownloadDetailed = true, OutputFile = NewFile("Commissions", "commissions.xml") };
            var run = WorkflowHost.SaveAndRun("amazon-export-commissions", null, commissions);
            var records = Load(commissions.OutputFile).Elements("Finance").ToArray();
            Assert.Equal(new[] { "202-1000001-0000001:1.76", "202-1000002-0000002:0.75" }, records.Select(r => r.Value("AmazonOrderId") + ":" + r.Value("Total")));
            Assert.Equal(new[] { "MUG:1:1.76" }, records[0].Element("FinanceItems").Elements().Select(i => $"{i.Value("Sku")}:{i.Value("Qty")}:{i.Value("Total")}"));
            Assert.Equal("Commission", records[1].Value("FinanceType"));
            Assert.Contains(mws.Requests, r => r.Text.Contains("Action=ListFinancialEventsByNextToken"));

            var refunds = new DownloadRefunds
            {
                ConnectionPointer = Pointer(Connected), OutputFile = NewFile("Refunds", "refunds.xml"),
                OrderIds = new QuaberiaObject(QuaberiaObjectType.StaticValue, "202-1000001-0000001, 202-1000002-0000002")
            };
            run = WorkflowHost.SaveAndRun("amazon-export-refunds", null, refunds);
            Assert.Equal(new[] { "202-1000001-0000001:10.5:Refund", "202-1000002-0000002:3:Refund" }, Load(refunds.OutputFile).Elements("Finance").Select(r => $"{r.Value("AmazonOrderId")}:{r.Value("Total")}:{r.Value("FinanceType")}"));
            Assert.Null(Load(refunds.OutputFile).Element("Finance").Element("FinanceItems"));

            var events = new ExportFinancialEvents { ConnectionPointer = Pointer(Connected), DownloadFrom = from, OutputFile = NewFile("FinancialEvents", "events.xml") };
            run = WorkflowHost.SaveAndRun("amazon-export-financial-events", null, events);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var saved = Load(events.OutputFile);
            Assert.Equal(new[] { "202-1000001-0000001", "202-1000002-0000002" }, saved.Element("ShipmentEventList").Elements().Select(e => e.Value("AmazonOrderId")));
            Assert.Equal(2, saved.Element("RefundEventList").Elements().Count());
            Assert.Single(saved.Element("ServiceFeeEventList").Elements());
            Assert.Equal(5, run.Workflow.Tasks[0].OutCount);

            refunds.DownloadToSettings = new DownloadToSettings { DownloadToEnabled = true, DownloadToDate = refunds.DownloadFrom.AddDays(-1) };
            run = WorkflowHost.SaveAndRun("amazon-export-refunds-refused", null, refunds);
            Assert.Contains(run.Log.Errors, e => e.Contains("Your download to date must be after your download from date."));
            foreach (var task in new AmazonBase[] { commissions, events })
            {
                task.ConnectionPointer = Pointer(WrongToken);
                run = WorkflowHost.SaveAndRun("amazon-refused-" + task.Name, null, task);
                Assert.NotEqual(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
                Assert.Contains(run.Log.Errors, e => e.Contains("Access to requested resource is denied."));
            }
        }
    }
}
