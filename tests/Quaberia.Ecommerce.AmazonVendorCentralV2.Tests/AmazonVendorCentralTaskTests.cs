using System;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Objects;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.Ecommerce.AmazonVendorCentralV2.Tests.AmazonVendor;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Tests
{
    public class AmazonVendorCentralTaskTests
    {
        static object VendorOrder(string number, string state, string created, string vendor) => new
        {
            purchaseOrderNumber = number, purchaseOrderState = state,
            orderDetails = new
            {
                purchaseOrderDate = created, purchaseOrderChangedDate = created, purchaseOrderType = "RegularOrder", sellingParty = Party(vendor), shipToParty = Party("LTN1"),
                items = new[] { new { itemSequenceNumber = "1", amazonProductIdentifier = "B000MUG", vendorProductIdentifier = "MUG-1", orderedQuantity = new { amount = 10, unitOfMeasure = "Eaches" }, netCost = new { currencyCode = "GBP", amount = 2.5 } } }
            }
        };

        static object DirectOrder(string number, DateTime created, string warehouse) => new
        {
            purchaseOrderNumber = number,
            orderDetails = new
            {
                customerOrderNumber = "C-" + number, orderDate = created.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ"), orderStatus = "NEW",
                shipFromParty = Party(warehouse), shipToParty = new { name = "Ann Buyer", addressLine1 = "1 High St", city = "Leeds", countryCode = "GB" },
                items = new[] { new { itemSequenceNumber = "1", buyerProductIdentifier = "B000MUG", orderedQuantity = new { amount = 1 } } }
            }
        };

        static string List(string root, params string[] records) => $"<{root}>{string.Concat(records)}</{root}>";

        [Fact]
        public void ExportPurchaseOrdersTakesNewOrdersOfTheVendorPageByPageAndMovesTheCreatedDateOnAndAnUnknownNumberFailsTheRun()
        {
            var api = Start();
            api.AddVendorOrder(VendorOrder("PO100001", "New", "2024-03-01T10:00:00Z", "VEND1"));
            api.AddVendorOrder(VendorOrder("PO100002", "New", "2024-03-02T11:00:00Z", "VEND1"));
            api.AddVendorOrder(VendorOrder("PO100003", "Closed", "2024-03-03T09:00:00Z", "VEND1"));
            api.AddVendorOrder(VendorOrder("PO100004", "New", "2024-03-04T09:00:00Z", "VEND2"));
            api.AddVendorOrder(VendorOrder("PO100000", "New", "2024-01-05T09:00:00Z", "VEND1"));
            var export = new ExportPurchaseOrders { ConnectionPointer = Pointer, OutputFile = NewFile("ExportPurchaseOrders", "orders.xml"), PageSize = 1 };
            export.ExportSettings.ExportType = ExportTypeEnum.New;
            export.ExportSettings.DateTimeCreated = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
            export.OrderingVendorCode = new QuaberiaObject(QuaberiaObjectType.StaticValue, "VEND1");

            var run = WorkflowHost.SaveAndRun("vendor-export-orders", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var orders = Records(export.OutputFile);
            Assert.Equal(new[] { "PO100001", "PO100002" }, orders.Select(o => o.Value("PurchaseOrderNumber")));
            Assert.Equal("MUG-1", orders[0].Value("OrderDetails/Items/Item/VendorProductIdentifier"));
            Assert.Equal("VEND1", orders[1].Value("OrderDetails/SellingParty/PartyId"));
            Assert.Contains(api.Requests, r => r.Path == "/vendor/orders/v1/purchaseOrders/" && r.Query["createdAfter"] == "2024-02-01T00:00:00Z" && r.Query["purchaseOrderState"] == "New" && r.Query["limit"] == "1");
            Assert.Contains(api.Requests, r => r.Path == "/vendor/orders/v1/purchaseOrders/" && r.Query["nextToken"] != null);
            Assert.Equal(new DateTime(2024, 3, 2, 11, 0, 0, DateTimeKind.Utc), ((ExportPurchaseOrders)run.Workflow.Tasks[0]).ExportSettings.DateTimeCreated.ToUniversalTime());

            export.PurchaseOrderNumbers = new QuaberiaObject(QuaberiaObjectType.StaticValue, "PO100003,PO-1,PO999999");
            run = WorkflowHost.SaveAndRun("vendor-export-orders-by-number", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Warnings, w => w.Contains("'PO-1' is not a valid purchase order number"));
            Assert.Contains("NotFound: No vendorOrder with the id PO999999", run.Log.All);
            Assert.Contains(api.Requests, r => r.Path == "/vendor/orders/v1/purchaseOrders/PO100003");
        }

        [Fact]
        public void AcknowledgementsShipmentConfirmationsAndInvoicesAreSubmittedAndTheirTransactionsSplitIntoSuccessAndFailFilesOnTheNextRun()
        {
            var api = Start();
            api.AddVendorOrder(VendorOrder("PO200001", "New", "2024-03-01T10:00:00Z", "VEND1"));
            api.AddVendorOrder(VendorOrder("PO200002", "New", "2024-03-01T11:00:00Z", "VEND1"));
            api.AddVendorOrder(VendorOrder("PO200003", "Acknowledged", "2024-03-01T12:00:00Z", "VEND1"));
            string Ack(string po, string code) => $"<OrderAcknowledgement><PurchaseOrderNumber>{po}</PurchaseOrderNumber><SellingParty><PartyId>VEND1</PartyId></SellingParty><AcknowledgementDate>2024-03-02T09:00:00Z</AcknowledgementDate>" +
                $"<Items><Item><ItemSequenceNumber>1</ItemSequenceNumber><AmazonProductIdentifier>B000MUG</AmazonProductIdentifier><ItemAcknowledgements><ItemAcknowledgement><AcknowledgementCode>{code}</AcknowledgementCode><AcknowledgedQuantity><Amount>10</Amount></AcknowledgedQuantity></ItemAcknowledgement></ItemAcknowledgements></Item></Items></OrderAcknowledgement>";
            string Shipment(string id, string po) => $"<ShipmentConfirmation><ShipmentIdentifier>{id}</ShipmentIdentifier><ShipmentConfirmationType>Original</ShipmentConfirmationType><ShippedDate>2024-03-03T08:00:00Z</ShippedDate>" +
                $"<SellingParty><PartyId>VEND1</PartyId></SellingParty><ShipToParty><PartyId>LTN1</PartyId></ShipToParty><ShippedItems><Item><ItemSequenceNumber>1</ItemSequenceNumber><AmazonProductIdentifier>B000MUG</AmazonProductIdentifier>" +
                $"<ShippedQuantity><Amount>10</Amount></ShippedQuantity><ItemDetails><PurchaseOrderNumber>{po}</PurchaseOrderNumber></ItemDetails></Item></ShippedItems>" +
                "<Cartons><Carton><CartonIdentifiers><ContainerIdentification><ContainerIdentificationType>SSCC</ContainerIdentificationType><ContainerIdentificationNumber>001234</ContainerIdentificationNumber></ContainerIdentification></CartonIdentifiers><CartonSequenceNumber>1</CartonSequenceNumber><Weight><UnitOfMeasure>KG</UnitOfMeasure><Value>2.5</Value></Weight></Carton></Cartons></ShipmentConfirmation>";
            string Invoice(string id, string po, string total) => $"<Invoice><InvoiceType>Invoice</InvoiceType><Id>{id}</Id><Date>2024-03-04T00:00:00Z</Date><RemitToParty><PartyId>VEND1</PartyId></RemitToParty>" +
                (total == null ? "" : $"<InvoiceTotal><CurrencyCode>GBP</CurrencyCode><Amount>{total}</Amount></InvoiceTotal>") +
                $"<Items><Item><ItemSequenceNumber>1</ItemSequenceNumber><AmazonProductIdentifier>B000MUG</AmazonProductIdentifier><InvoicedQuantity><Amount>10</Amount></InvoicedQuantity><NetCost><CurrencyCode>GBP</CurrencyCode><Amount>2.5</Amount></NetCost><PurchaseOrderNumber>{po}</PurchaseOrderNumber></Item></Items></Invoice>";
            var acks = new ImportPurchaseOrderAcknowledgements
            {
                ConnectionPointer = Pointer, InputFile = NewFile("ImportAcks", "acks.xml", List("OrderAcknowledgements", Ack("PO200001", "Accepted"), Ack("PO200002", "Rejected"), Ack("PO200003", "Accepted"))),
                SuccessFile = NewFile("ImportAcks", "success.xml"), FailFile = NewFile("ImportAcks", "fail.xml")
            };
            var shipments = new ImportShipmentConfirmations
            {
                ConnectionPointer = Pointer, InputFile = NewFile("ImportShipments", "shipments.xml", List("ShipmentConfirmations", Shipment("SHIP-1", "PO200001"), Shipment("SHIP-2", "PO999999"))),
                SuccessFile = NewFile("ImportShipments", "success.xml"), FailFile = NewFile("ImportShipments", "fail.xml")
            };
            var invoices = new ImportInvoices
            {
                ConnectionPointer = Pointer, InputFile = NewFile("ImportInvoices", "invoices.xml", List("Invoices", Invoice("INV-1", "PO200001", "25.00"), Invoice("INV-2", "PO200002", "25.00"), Invoice("INV-3", "PO200001", null))),
                SuccessFile = NewFile("ImportInvoices", "success.xml"), FailFile = NewFile("ImportInvoices", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("vendor-import-retail", null, acks, shipments, invoices);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            Assert.Equal(new[] { 3, 2, 3 }, run.Workflow.Tasks.Select(t => t.OutCount));
            Assert.Equal("Acknowledged", (string)api.VendorOrder("PO200001")["purchaseOrderState"]);
            Assert.Equal("Rejected", (string)api.Store["acknowledgements"][1]["items"][0]["itemAcknowledgements"][0]["acknowledgementCode"]);
            Assert.Equal("KG", (string)api.Store["shipmentConfirmations"].Single()["cartons"][0]["weight"]["unitOfMeasure"]);
            Assert.Equal(new[] { "INV-1", "INV-2" }, api.Store["invoices"].Select(i => (string)i["id"]));
            Assert.Equal(25.0, (double)api.Store["invoices"][0]["invoiceTotal"]["amount"]);
            Assert.Empty(Records(acks.SuccessFile));

            // The next run reads how Amazon processed each transaction.
            Rewrite(acks.InputFile, List("OrderAcknowledgements"));
            Rewrite(shipments.InputFile, List("ShipmentConfirmations"));
            Rewrite(invoices.InputFile, List("Invoices"));
            run = WorkflowHost.SaveAndRun("vendor-import-retail", null, acks, shipments, invoices);

            Assert.Equal(new[] { "PO200001", "PO200002" }, Records(acks.SuccessFile).Select(a => a.Value("PurchaseOrderNumber")));
            Assert.Equal("PO200003", Records(acks.FailFile).Single().Value("PurchaseOrderNumber"));
            Assert.Equal("SHIP-1", Records(shipments.SuccessFile).Single().Value("ShipmentIdentifier"));
            Assert.Equal("SHIP-2", Records(shipments.FailFile).Single().Value("ShipmentIdentifier"));
            Assert.Equal(new[] { "INV-1", "INV-2" }, Records(invoices.SuccessFile).Select(i => i.Value("Id")));
            Assert.Equal("invoiceTotal is required", Records(invoices.FailFile).Single().Value("Errors/Error/Message"));
            Assert.Contains(run.Log.Errors, e => e.Contains("The purchase order PO200003 has already been acknowledged"));
            Assert.Contains(run.Log.Errors, e => e.Contains("The purchase order 'PO999999' does not exist"));
            Assert.Equal(8, api.Requests.Count(r => r.Path.StartsWith("/vendor/transactions/v1/transactions/")));
        }

        [Fact]
        public void DirectFulfilmentOrdersAndPackingSlipsAreExportedUnderARestrictedDataTokenAndAnUnknownOrderFailsTheRun()
        {
            var api = Start();
            api.AddDirectOrder(DirectOrder("DF300001", DateTime.Now.AddDays(-2), "WH1"));
            api.AddDirectOrder(DirectOrder("DF300002", DateTime.Now.AddDays(-1), "WH1"));
            api.AddDirectOrder(DirectOrder("DF300003", DateTime.Now.AddDays(-1), "WH2"));
            api.AddDirectOrder(DirectOrder("DF300000", DateTime.Now.AddDays(-20), "WH1"));
            api.AddPackingSlip(new { purchaseOrderNumber = "DF300001", contentType = "application/pdf", content = "JVBERi0=", createdTime = DateTime.UtcNow.AddDays(-9).ToString("yyyy-MM-ddTHH:mm:ssZ"), shipFromPartyId = "WH1" });
            api.AddPackingSlip(new { purchaseOrderNumber = "DF300002", contentType = "application/pdf", content = "JVBERi0=", createdTime = DateTime.UtcNow.AddDays(-1).ToString("yyyy-MM-ddTHH:mm:ssZ"), shipFromPartyId = "WH1" });
            var orders = new ExportDirectFulfilmentOrders
            {
                ConnectionPointer = Pointer, OutputFile = NewFile("ExportDfOrders", "orders.xml"), PageSize = 1, CreatedSince = DateTime.Now.AddDays(-3),
                ShipFromParty = new QuaberiaObject(QuaberiaObjectType.StaticValue, "WH1")
            };
            var slips = new ExportDirectFulfilmentPackingSlips { ConnectionPointer = Pointer, OutputFile = NewFile("ExportDfSlips", "slips.xml"), CreatedSince = DateTime.Now.AddDays(-10) };

            var run = WorkflowHost.SaveAndRun("vendor-export-df", null, orders, slips);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            var exported = Records(orders.OutputFile);
            Assert.Equal(new[] { "DF300001", "DF300002" }, exported.Select(o => o.Value("PurchaseOrderNumber")));
            Assert.Equal("1 High St", exported[0].Value("OrderDetails/ShipToParty/AddressLine1"));
            Assert.Equal(DateTime.Parse((string)api.DirectOrder("DF300002")["orderDetails"]["orderDate"]).ToUniversalTime(), ((ExportDirectFulfilmentOrders)run.Workflow.Tasks[0]).CreatedSince.ToUniversalTime());
            Assert.Equal(new[] { "DF300001", "DF300002" }, Records(slips.OutputFile).Select(s => s.Value("PurchaseOrderNumber")));
            // The ten days are asked for in two windows of at most seven.
            Assert.Equal(2, api.Requests.Count(r => r.Path.EndsWith("/packingSlips")));
            Assert.Equal(2, api.Requests.Count(r => r.Path == "/tokens/2021-03-01/restrictedDataToken"));

            orders.PurchaseOrderNumbers = new QuaberiaObject(QuaberiaObjectType.StaticValue, "DF300003,DF999999");
            run = WorkflowHost.SaveAndRun("vendor-export-df-by-number", null, orders);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains("NotFound: No dfOrder with the id DF999999", run.Log.All);
            Assert.Contains(api.Requests, r => r.Path == "/vendor/directFulfillment/orders/2021-12-28/purchaseOrders/DF300003");
        }

        [Fact]
        public void DirectFulfilmentAcknowledgementsLabelRequestsAndShipmentConfirmationsMoveTheOrdersOnAndTheLabelsAreExported()
        {
            var api = Start();
            api.AddDirectOrder(DirectOrder("DF400001", DateTime.Now.AddDays(-1), "WH1"));
            api.AddDirectOrder(DirectOrder("DF400002", DateTime.Now.AddDays(-1), "WH1"));
            api.AddDirectOrder(DirectOrder("DF400003", DateTime.Now.AddDays(-1), "WH1"));
            string Ack(string po) => $"<OrderAcknowledgement><PurchaseOrderNumber>{po}</PurchaseOrderNumber><VendorOrderNumber>V-{po}</VendorOrderNumber><AcknowledgementDate>2024-03-02T09:00:00Z</AcknowledgementDate>" +
                "<AcknowledgementStatus><Code>00</Code><Description>Accepted</Description></AcknowledgementStatus><SellingParty><PartyId>VEND1</PartyId></SellingParty><ShipFromParty><PartyId>WH1</PartyId></ShipFromParty></OrderAcknowledgement>";
            string Label(string po) => $"<ShippingLabelRequest><PurchaseOrderNumber>{po}</PurchaseOrderNumber><SellingParty><PartyId>VEND1</PartyId></SellingParty><ShipFromParty><PartyId>WH1</PartyId></ShipFromParty></ShippingLabelRequest>";
            string Shipment(string po) => $"<ShipmentConfirmation><PurchaseOrderNumber>{po}</PurchaseOrderNumber><ShipmentDetails><ShipmentStatus>SHIPPED</ShipmentStatus><ShippedDate>2024-03-03T08:00:00Z</ShippedDate></ShipmentDetails>" +
                "<SellingParty><PartyId>VEND1</PartyId></SellingParty><ShipFromParty><PartyId>WH1</PartyId></ShipFromParty><Items><Item><ItemSequenceNumber>1</ItemSequenceNumber><BuyerProductIdentifier>B000MUG</BuyerProductIdentifier><ShippedQuantity><Amount>1</Amount></ShippedQuantity></Item></Items></ShipmentConfirmation>";
            var acks = new ImportDirectFulfilmentOrderAcknowledgements
            {
                ConnectionPointer = Pointer, InputFile = NewFile("ImportDfAcks", "acks.xml", List("OrderAcknowledgements", Ack("DF400001"), Ack("DF400002"), Ack("DF999999"))),
                SuccessFile = NewFile("ImportDfAcks", "success.xml"), FailFile = NewFile("ImportDfAcks", "fail.xml")
            };
            var labels = new ImportDirectFulfilmentShippingLabelRequests
            {
                ConnectionPointer = Pointer, InputFile = NewFile("ImportDfLabels", "labels.xml", List("ShippingLabelRequests", Label("DF400001"), Label("DF400002"), Label("DF400003"))),
                SuccessFile = NewFile("ImportDfLabels", "success.xml"), FailFile = NewFile("ImportDfLabels", "fail.xml")
            };
            var shipments = new ImportDirectFulfilmentShipmentConfirmations
            {
                ConnectionPointer = Pointer, InputFile = NewFile("ImportDfShipments", "shipments.xml", List("ShipmentConfirmations", Shipment("DF400001"), Shipment("DF400003"))),
                SuccessFile = NewFile("ImportDfShipments", "success.xml"), FailFile = NewFile("ImportDfShipments", "fail.xml")
            };
            var export = new ExportDirectFulfilmentShippingLabels { ConnectionPointer = Pointer, OutputFile = NewFile("ExportDfLabels", "labels.xml"), CreatedSince = DateTime.Now.AddHours(-1) };

            var run = WorkflowHost.SaveAndRun("vendor-df-fulfil", null, acks, labels, shipments, export);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            Assert.Equal(new[] { "SHIPPED", "ACCEPTED", "NEW" }, new[] { "DF400001", "DF400002", "DF400003" }.Select(n => (string)api.DirectOrder(n)["orderDetails"]["orderStatus"]));
            var exported = Records(export.OutputFile);
            Assert.Equal(new[] { "DF400001", "DF400002" }, exported.Select(l => l.Value("PurchaseOrderNumber")));
            Assert.Equal("ZPL", exported[0].Value("LabelFormat"));
            Assert.Contains("^FDAnn Buyer^FS", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(exported[0].Value("Labels/Label/Content"))));

            // The next run reads the transactions' outcomes and takes the labels made since this run.
            export.CreatedSince = ((ExportDirectFulfilmentShippingLabels)run.Workflow.Tasks[3]).CreatedSince;
            Assert.True(export.CreatedSince > DateTime.Now.AddMinutes(-1));
            Rewrite(acks.InputFile, List("OrderAcknowledgements"));
            Rewrite(labels.InputFile, List("ShippingLabelRequests"));
            Rewrite(shipments.InputFile, List("ShipmentConfirmations"));
            run = WorkflowHost.SaveAndRun("vendor-df-fulfil", null, acks, labels, shipments, export);

            Assert.Equal(new[] { "DF400001", "DF400002" }, Records(acks.SuccessFile).Select(a => a.Value("PurchaseOrderNumber")));
            Assert.Equal("DF999999", Records(acks.FailFile).Single().Value("PurchaseOrderNumber"));
            Assert.Equal(new[] { "DF400001", "DF400002" }, Records(labels.SuccessFile).Select(a => a.Value("PurchaseOrderNumber")));
            Assert.Equal("The purchase order DF400003 has not been accepted", Records(labels.FailFile).Single().Value("Errors/Error/Message"));
            Assert.Equal("DF400001", Records(shipments.SuccessFile).Single().Value("PurchaseOrderNumber"));
            Assert.Equal("DF400003", Records(shipments.FailFile).Single().Value("PurchaseOrderNumber"));
            Assert.Empty(Records(export.OutputFile));
        }

        [Fact]
        public void OrderScenarioRequestsAreRefusedOutsideTheSandbox()
        {
            var api = Start();
            const string request = "<OrderScenarioRequest><SellingParty><PartyId>VEND1</PartyId></SellingParty><ShipFromParty><PartyId>WH1</PartyId></ShipFromParty></OrderScenarioRequest>";
            var import = new ImportDirectFulfilmentOrderScenarioRequests
            {
                ConnectionPointer = Pointer, InputFile = NewFile("ImportScenarios", "scenarios.xml", List("OrderScenarioRequests", request, request)),
                SuccessFile = NewFile("ImportScenarios", "success.xml"), FailFile = NewFile("ImportScenarios", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("vendor-df-scenarios", null, import);

            Assert.Equal(2, run.Workflow.Tasks[0].ErrorCount);
            Assert.Equal(2, Records(import.FailFile).Length);
            Assert.Contains(run.Log.Errors, e => e.Contains("Order scenarios can only be generated via the sandbox API."));
            Assert.DoesNotContain(api.Requests, r => r.Path.StartsWith("/vendor/"));
        }
    }
}
