using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage200V10.Tests.TestCompany;

namespace WeltaFen.Sage200V10.Tests
{
    /// <summary>
    /// The SDK exports of purchase orders, price bands and customers read the company's records with
    /// their lines, prices and contacts and write each one to the output file; an order still under a
    /// temporary number is passed over, and prices and contacts unchanged since the stored OpLock are
    /// left out when only changes are asked for.
    /// </summary>
    public class OrderExportTests
    {
        public OrderExportTests()
        {
            TestCompany.Connection.ToString();
        }

        private static T Export<T>(T task, string name, out string file) where T : BaseSdkExportTask
        {
            file = Path.Combine(WorkflowHost.NewFolder(name), name + ".xml");
            task.ConnectionPointer = TestCompany.Connection;
            task.OutputFile = FileValue(file);
            task.ExportSettings.ExportType = ExportTypeEnum.All;
            return task;
        }

        /// <summary>Limits the export to this test's records by a where condition of its query settings (other tests keep records of their own in the shared company).</summary>
        private static T Where<T>(T task, string field, ComparisonEnum comparison, string value, bool literal) where T : BaseSdkExportTask
        {
            task.SdkQuerySettings.Where.Add(new Quaberia.Database.SqlBuilder.Objects.Where { FieldName = field, Comparison = comparison, Value = value, LiteralValue = literal });
            return task;
        }

        private static List<XElement> Exported(string file, string element) => XDocument.Load(file).Root.Element(element).Elements().ToList();

        [Fact]
        public void ExportPurchaseOrders()
        {
            var ireland = Add("SYSCountryCode", ("Code", "IE"), ("Name", "Ireland"));
            var supplier = Add("PLSupplierAccount", ("SupplierAccountNumber", "POEXP01"), ("SupplierAccountName", "Export Supplier"), ("DefaultTaxCodeID", StandardRate),
                ("SYSCurrencyID", BaseCurrency), ("MainTelephoneSubscriberNumber", "555 0101"));
            Add("PLSupplierLocation", ("PLSupplierAccountID", supplier), ("AddressLine1", "1 Mill Lane"), ("City", "Leeds"), ("PostCode", "LS1 1AA"), ("SYSCountryCodeID", ireland));
            var standardLine = Add("LineType", ("Name", "Standard item"));
            var commentLine = Add("LineType", ("Name", "Comment line"));
            var bolt = Add("StockItem", ("Code", "POBOLT"), ("Name", "Export Bolt"), ("ItemType", (long)Sage.Accounting.Stock.StockItemTypeEnum.StockItem));
            var boltHolding = Add("WarehouseItem", ("WarehouseID", HomeWarehouse), ("ItemID", bolt));
            Add("StockItem", ("Code", "PONUT"), ("Name", "Export Nut"), ("ItemType", (long)Sage.Accounting.Stock.StockItemTypeEnum.StockItem));
            Add("AnalysisCodeMapping", ("EntityTable", "POPOrderReturn"), ("PropertyName", "AnalysisCode1"), ("SlotIndex", 1), ("Configured", "Region"));
            var delivery = Add("POPDocDelAddress", ("PostalName", "Goods In"), ("AddressLine1", "9 Dock Road"), ("City", "Hull"), ("PostCode", "HU1 2BB"), ("SYSCountryCodeID", ireland),
                ("TaxCodeID", StandardRate), ("Contact", "Dan Dock"), ("EmailAddress", "goods@example.test"));
            long Order(string number, string supplierRef, long? deliveryAddress = null) => Add("POPOrderReturn", ("DocumentNo", number), ("DocumentType", (long)Sage.Accounting.POP.POPDocumentTypeEnum.Order),
                ("DocumentStatus", (long)Sage.Accounting.OrderProcessing.DocumentStatusEnum.ordStatusPartProcessed), ("PLSupplierAccountID", supplier), ("WarehouseID", HomeWarehouse),
                ("SupplierDocumentNo", supplierRef), ("DocumentDate", new DateTime(2026, 11, 3)), ("POPDocDelAddressID", deliveryAddress), ("AnalysisCode1", "North"), ("DateTimeCreated", DateTime.Now));
            var first = Order("POX0001", "SUP-1", delivery);
            var second = Order("POX0002", "SUP-2");
            var pending = Order(Sage.Accounting.Common.TemporaryDocumentNumberManager.GetNextTemporaryDocumentNumber(), "SUP-3");
            var line = Add("POPOrderReturnLine", ("POPOrderReturnID", first), ("LineTypeID", standardLine), ("ItemCode", "POBOLT"), ("ItemDescription", "Bolts"), ("LineQuantity", 10m),
                ("ReceiptReturnQuantity", 4m), ("UnitBuyingPrice", 2.5m), ("TaxCodeID", StandardRate), ("LineTotalValue", 25m), ("LineTaxValue", 5m), ("WarehouseItemID", boltHolding));
            Add("RequestedDeliveryDate", ("POPOrderReturnLineID", line), ("DeliveryDate", new DateTime(2026, 12, 1)), ("Quantity", 4m));
            Add("RequestedDeliveryDate", ("POPOrderReturnLineID", line), ("DeliveryDate", new DateTime(2026, 12, 8)), ("Quantity", 6m));
            Add("POPOrderReturnLine", ("POPOrderReturnID", first), ("LineTypeID", commentLine), ("ItemCode", "PONUT"), ("ItemDescription", "Deliver to bay 2"), ("TaxCodeID", StandardRate));
            Add("POPOrderReturnLine", ("POPOrderReturnID", second), ("LineTypeID", standardLine), ("ItemCode", "PONUT"), ("ItemDescription", "Nuts"), ("LineQuantity", 50m),
                ("UnitBuyingPrice", 0.1m), ("TaxCodeID", StandardRate), ("LineTotalValue", 5m), ("LineTaxValue", 1m));
            Add("POPOrderReturnLine", ("POPOrderReturnID", pending), ("LineTypeID", standardLine), ("ItemCode", "PONUT"), ("LineQuantity", 1m), ("TaxCodeID", StandardRate));

            var task = Where(Export(new ExportPurchaseOrdersV2(), "purchase-orders", out var file), "POPOrderReturn.PLSupplierAccountID", ComparisonEnum.EqualTo, supplier.ToString(), true);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-purchase-orders", null, task);

            var orders = Exported(file, "PurchaseOrders").Where(o => (string)o.Element("AccountReference") == "POEXP01").ToDictionary(o => (string)o.Element("PurchaseOrderNumber"));
            Assert.True(orders.Count == 2, log.All);
            Assert.Equal(new[] { "POX0001", "POX0002" }, orders.Keys.OrderBy(k => k));
            var order = orders["POX0001"];
            Assert.Equal("SUP-1", (string)order.Element("SupplierOrderNumber"));
            Assert.Equal("HOME", (string)order.Element("DefaultWarehouse"));
            Assert.Equal("GBP", (string)order.Element("Currency"));
            Assert.Equal("InProgress", (string)order.Element("Status"));
            Assert.Equal("1 Mill Lane", (string)order.Element("PurchaseOrderAddress").Element("Address1"));
            Assert.Equal("IE", (string)order.Element("PurchaseOrderAddress").Element("Country"));
            Assert.Equal("9 Dock Road", (string)order.Element("PurchaseOrderDeliveryAddress").Element("Address1"));
            Assert.Equal("Dan Dock", (string)order.Element("PurchaseOrderDeliveryAddress").Element("ContactName"));
            Assert.Equal("1", (string)order.Element("GlobalTaxCode"));
            Assert.Equal("North", (string)order.Element("AnalysisCodes").Elements().Single(a => (string)a.Element("Name") == "Region").Element("Value"));
            var items = order.Element("PurchaseOrderItems").Elements().ToList();
            Assert.Equal(2, items.Count);
            Assert.Equal("POBOLT", (string)items[0].Element("Sku"));
            Assert.Equal("Export Bolt", (string)items[0].Element("Name"));
            Assert.Equal(10d, (double)items[0].Element("QtyOrdered"));
            Assert.Equal(4d, (double)items[0].Element("QtyReceived"));
            Assert.Equal(2.5d, (double)items[0].Element("UnitPrice"));
            Assert.Equal("HOME", (string)items[0].Element("Location"));
            Assert.Equal(new[] { 4d, 6d }, items[0].Element("RequestedDeliveryDates").Elements().Select(d => (double)d.Element("Quantity")));
            Assert.Equal("CommentLine", (string)items[1].Element("Type"));
            Assert.Equal("Deliver to bay 2", (string)items[1].Element("Text"));
            Assert.Null(orders["POX0002"].Element("PurchaseOrderDeliveryAddress").Element("Address1"));
            Assert.Equal("Nuts", (string)orders["POX0002"].Element("PurchaseOrderItems").Elements().Single().Element("Description"));
            Assert.Equal(ResultCode.Success, workflow.Tasks[0].LastResult);
        }

        [Fact]
        public void ExportPurchaseOrdersWritesTheShowOnDocsOfACommentLine()
        {
            var supplier = Add("PLSupplierAccount", ("SupplierAccountNumber", "POCOM01"), ("SupplierAccountName", "Comment Supplier"), ("DefaultTaxCodeID", StandardRate), ("SYSCurrencyID", BaseCurrency));
            Add("StockItem", ("Code", "POCOMNUT"), ("Name", "Comment Nut"), ("ItemType", (long)Sage.Accounting.Stock.StockItemTypeEnum.StockItem));
            var order = Add("POPOrderReturn", ("DocumentNo", "POC0001"), ("DocumentType", (long)Sage.Accounting.POP.POPDocumentTypeEnum.Order),
                ("DocumentStatus", (long)Sage.Accounting.OrderProcessing.DocumentStatusEnum.ordStatusPartProcessed), ("PLSupplierAccountID", supplier), ("WarehouseID", HomeWarehouse), ("DocumentDate", new DateTime(2026, 11, 3)));
            Add("POPOrderReturnLine", ("POPOrderReturnID", order), ("LineTypeID", Add("LineType", ("Name", "Comment line"))), ("ItemCode", "POCOMNUT"), ("ItemDescription", "Ring first"),
                ("ShowOnSupplierDocs", true), ("TaxCodeID", StandardRate));

            var task = Where(Export(new ExportPurchaseOrdersV2(), "comment-purchase-orders", out var file), "POPOrderReturn.PLSupplierAccountID", ComparisonEnum.EqualTo, supplier.ToString(), true);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-comment-purchase-orders", null, task);

            var line = Exported(file, "PurchaseOrders").Single(o => (string)o.Element("PurchaseOrderNumber") == "POC0001").Element("PurchaseOrderItems").Elements().Single();
            Assert.True((string)line.Element("Text") == "Ring first", log.All);
            Assert.Equal("true", (string)line.Element("ShowOnDocs"));
        }

        [Fact]
        public void ExportPriceBands()
        {
            var francs = Add("SYSCurrencyISOCode", ("Code", "CHF"), ("Name", "Swiss Franc"));
            var franc = Add("SYSCurrency", ("Symbol", "CHF"), ("Name", "Swiss Franc"), ("SYSCurrencyISOCodeID", francs), ("OneUnitBaseEquals", 1.2m));
            var trade = Add("PriceBand", ("Name", "PB Trade"), ("SYSCurrencyID", BaseCurrency), ("DateTimeCreated", DateTime.Now));
            var export = Add("PriceBand", ("Name", "PB Export"), ("SYSCurrencyID", franc), ("DateTimeCreated", DateTime.Now));
            var washer = Add("StockItem", ("Code", "PBWASHER"), ("Name", "Washer"));
            var screw = Add("StockItem", ("Code", "PBSCREW"), ("Name", "Screw"));
            Add("StockItemPrice", ("PriceBandID", trade), ("StockItemID", washer), ("Price", 0.4m), ("UseStandard", false), ("OpLock", 900L));
            Add("StockItemPrice", ("PriceBandID", trade), ("StockItemID", screw), ("Price", 0.15m), ("UseStandard", false), ("OpLock", 100L));
            Add("StockItemPrice", ("PriceBandID", export), ("StockItemID", washer), ("Price", 0.6m), ("UseStandard", false));
            Add("StockItemPrice", ("PriceBandID", export), ("StockItemID", screw), ("Price", 0.25m), ("UseStandard", true));

            var task = Export(new ExportPriceBandsV3(), "price-bands", out var file);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-price-bands", null, task);

            var lists = Exported(file, "PriceLists").ToDictionary(l => (string)l.Element("Name"));
            Assert.True(lists.ContainsKey("PB Export"), log.All);
            Assert.Equal("GBP", (string)lists["PB Trade"].Element("Currency"));
            var tradePrices = lists["PB Trade"].Descendants("Price").ToDictionary(p => (string)p.Element("StockCode"));
            Assert.Equal(new[] { "PBSCREW", "PBWASHER" }, tradePrices.Keys.OrderBy(k => k));
            Assert.Equal(0.4d, (double)tradePrices["PBWASHER"].Element("StoredPrice"));
            Assert.Equal("CHF", (string)lists["PB Export"].Element("Currency"));
            Assert.Equal(1.2d, (double)lists["PB Export"].Element("ExchangeRate"));
            var exportPrices = lists["PB Export"].Descendants("Price").ToDictionary(p => (string)p.Element("StockCode"));
            // A price kept in the band's currency is converted to base; a standard price to the band's currency.
            Assert.Equal(0.6d, (double)exportPrices["PBWASHER"].Element("StoredPrice"));
            Assert.Equal(0.5d, (double)exportPrices["PBWASHER"].Element("BaseStoredPrice"));
            Assert.Equal(0.3d, (double)exportPrices["PBSCREW"].Element("StoredPrice"));
            Assert.Equal(0.25d, (double)exportPrices["PBSCREW"].Element("BaseStoredPrice"));
            Assert.Equal(lists.Count, workflow.Tasks[0].OutCount);

            // Exported by OpLock, a band carries only the prices changed since the stored OpLock.
            var changed = Export(new ExportPriceBandsV3(), "price-bands-changed", out var changedFile);
            changed.ExportSettings.ExportType = ExportTypeEnum.OpLocks;
            changed.ExportSettings.OpLock = 500;
            (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-price-bands-changed", null, changed);
            lists = Exported(changedFile, "PriceLists").ToDictionary(l => (string)l.Element("Name"));
            Assert.True(lists.ContainsKey("PB Trade"), log.All);
            Assert.Equal(new[] { "PBWASHER" }, lists["PB Trade"].Descendants("Price").Select(p => (string)p.Element("StockCode")));
            Assert.Empty(lists["PB Export"].Descendants("Price"));
        }

        [Fact]
        public void ExportCustomers()
        {
            var france = Add("SYSCountryCode", ("Code", "FR"), ("Name", "France"));
            var main = Add("SYSTraderLocationType", ("Name", "Main"));
            var accountRole = Add("SYSTraderContactRole", ("Role", "Account"));
            var post = Add("SYSDocTransmissionMethod", ("Name", "Post"));
            var standard = Add("SYSDocumentLayoutVersion", ("Name", "Standard"));
            long Customer(string reference, string name) => Add("SLCustomerAccount", ("CustomerAccountNumber", reference), ("CustomerAccountName", name), ("DefaultTaxCodeID", StandardRate),
                ("SYSCurrencyID", BaseCurrency), ("SYSCountryCodeID", france), ("PriceBandID", StandardBand), ("CreditLimit", 5000m), ("AccountBalance", 120.5m),
                ("TaxRegistrationNumber", "GB123456789"), ("PaymentTermsInDays", 30), ("DateTimeCreated", DateTime.Now));
            var first = Customer("CUSEXP1", "First Export Customer");
            var second = Customer("CUSEXP2", "Second Export Customer");
            var location = Add("SLCustomerLocation", ("SLCustomerAccountID", first), ("SYSTraderLocationTypeID", main), ("AddressLine1", "3 High Street"), ("City", "York"), ("PostCode", "YO1 7HH"));
            Add("SLAccountMemo", ("SLCustomerAccountID", first), ("MemoText", "Prefers email"));
            Add("SLCustomerDocument", ("SLCustomerAccountID", first), ("SYSDocumentTypeDbKey", 4), ("SYSDocTransmissionMethodID", post), ("SYSDocumentLayoutVersionID", standard));
            long Contact(long customer, string name, string first_, string last, long oplock) => Add("SLCustomerContact", ("SLCustomerAccountID", customer), ("ContactName", name), ("FirstName", first_), ("LastName", last), ("SLCustomerLocationID", location), ("OpLock", oplock));
            var anna = Contact(first, "Anna Able", "Anna", "Able", 900);
            var ben = Contact(first, "Ben Baker", "Ben", "Baker", 100);
            Contact(second, "Cara Cole", "Cara", "Cole", 100);
            Add("SLCustomerContactRole", ("SLCustomerContactID", anna), ("SYSTraderContactRoleID", accountRole), ("IsPreferredContactForRole", true));
            Add("SLCustomerContactValue", ("SLCustomerContactID", anna), ("SYSContactTypeDbKey", 2), ("IsPreferredValue", true), ("ContactValue", "anna@example.test"));
            Add("SLCustomerContactValue", ("SLCustomerContactID", ben), ("SYSContactTypeDbKey", 0), ("IsPreferredValue", true), ("ContactValueSubscriberNumber", "555 0199"));

            var task = Where(Export(new ExportCustomersV2 { ExportContacts = true, ExportAllContacts = true }, "customers", out var file), "SLCustomerAccount.CustomerAccountNumber", ComparisonEnum.Like, "CUSEXP%", false);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-customers", null, task);

            var customers = Exported(file, "Customers").Where(c => ((string)c.Element("AccountReference")).StartsWith("CUSEXP")).ToDictionary(c => (string)c.Element("AccountReference"));
            Assert.True(customers.Count == 2, log.All);
            var customer = customers["CUSEXP1"];
            Assert.Equal("First Export Customer", (string)customer.Element("CompanyName"));
            Assert.Equal(5000d, (double)customer.Element("CreditLimit"));
            Assert.Equal("GB123456789", (string)customer.Element("VatNumber"));
            Assert.Equal("1", (string)customer.Element("TaxCode"));
            Assert.Equal("30", (string)customer.Element("PaymentDays"));
            Assert.Equal("Prefers email", (string)customer.Element("Memo"));
            Assert.Equal("Standard", (string)customer.Element("PriceListReference"));
            Assert.Equal("PaperStandard", (string)customer.Element("StatementProduction"));
            var invoiceAddress = customer.Element("CustomerInvoiceAddress");
            Assert.Equal("3 High Street", (string)invoiceAddress.Element("Address1"));
            Assert.Equal("Able", (string)invoiceAddress.Element("Surname"));
            Assert.Equal("anna@example.test", (string)invoiceAddress.Element("Email"));
            var contacts = customer.Element("Contacts").Elements().ToDictionary(c => (string)c.Element("Forename"));
            Assert.Equal(new[] { "Anna", "Ben" }, contacts.Keys.OrderBy(k => k));
            Assert.Equal("555 0199", (string)contacts["Ben"].Element("Telephone"));
            Assert.Equal("York", (string)contacts["Ben"].Element("Town"));
            Assert.Equal("Account", (string)contacts["Anna"].Descendants("Role").Single().Element("Name"));
            Assert.Equal("Cara", (string)customers["CUSEXP2"].Element("Contacts").Elements().Single().Element("Forename"));
            Assert.Equal(ResultCode.Success, workflow.Tasks[0].LastResult);

            // With only changed contacts asked for, a contact unchanged since the stored OpLock is left out.
            var changed = Where(Export(new ExportCustomersV2 { ExportContacts = true, ExportAllContacts = false }, "customers-changed", out var changedFile), "SLCustomerAccount.CustomerAccountNumber", ComparisonEnum.Like, "CUSEXP%", false);
            changed.ExportSettings.OpLock = 500;
            (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-customers-changed", null, changed);
            customers = Exported(changedFile, "Customers").Where(c => ((string)c.Element("AccountReference")).StartsWith("CUSEXP")).ToDictionary(c => (string)c.Element("AccountReference"));
            Assert.True(customers.Count == 2, log.All);
            Assert.Equal(new[] { "Anna" }, customers["CUSEXP1"].Element("Contacts").Elements().Select(c => (string)c.Element("Forename")));
            Assert.Empty(customers["CUSEXP2"].Element("Contacts").Elements());
        }
    }
}
