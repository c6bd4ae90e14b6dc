using System.IO;
using System.Linq;
using Quaberia.Tests.Shared;
using WeltaFen.Objects;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage200V8.Tests.TestCompany;

namespace WeltaFen.Sage200V8.Tests
{
    /// <summary>
    /// The v8 imports on their own connection: stock records create and update stock items, and
    /// transactions post to the customers' accounts; records the code rejects go to the fail file.
    /// </summary>
    public class ImportTests
    {
        private static (string Input, string Success, string Fail) Files(string name, WeltaFen.Objects.Company input)
        {
            var path = Input(name, input);
            var folder = Path.GetDirectoryName(path);
            return (path, Path.Combine(folder, "success.xml"), Path.Combine(folder, "fail.xml"));
        }

        [Fact]
        public void ImportStockRecords()
        {
            var group = AddKey("ProductGroup", ("Code", "GEN8"), ("Description", "General"));
            var existing = AddKey("StockItem", ("Code", "V8-BOLT"), ("Name", "Old bolt"), ("ProductGroupID", group));
            Add("StockItemPrice", ("StockItemID", existing), ("PriceBandID", StandardBand), ("Price", 2m), ("UseStandard", false));
            var input = new WeltaFen.Objects.Company();
            input.Products.Add(new Product { Sku = "V8-BOLT", Name = "Bolt 8mm", Manufacturer = "Boltworks" });
            input.Products.Add(new Product { Sku = "V8-NUT", Name = "Nut 8mm", ManufacturerPartNo = "N8" });
            input.Products.Add(new Product { Name = "No code" });
            var files = Files("v8-stock", input);
            var task = new ImportStockRecords
            {
                ConnectionPointer = Connection(), InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Success), FailFile = FileValue(files.Fail),
                DefaultCategory = new Quaberia.Core.Objects.QuaberiaObject(Quaberia.Core.Objects.QuaberiaObjectType.StaticValue, "GEN8")
            };

            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v8-stock", null, task);

            var items = Rows("StockItem").ToDictionary(r => (string)r["Code"]);
            Assert.True(items.ContainsKey("V8-NUT"), log.All);
            Assert.Equal(existing, items["V8-BOLT"]["StockItemID"]);
            Assert.Equal("Bolt 8mm", items["V8-BOLT"]["Name"]);
            Assert.Equal("Boltworks", items["V8-BOLT"]["Manufacturer"]);
            Assert.Equal("N8", items["V8-NUT"]["PartNumber"]);
            Assert.Equal(group, items["V8-NUT"]["ProductGroupID"]);
            Assert.Contains(Rows("StockItemPrice"), r => r["StockItemID"].Equals(items["V8-NUT"]["StockItemID"]) && r["PriceBandID"].Equals(StandardBand));
            Assert.Equal(new[] { "V8-BOLT", "V8-NUT" }, Output(files.Success).Products.Select(p => p.Sku));
            var failed = Output(files.Fail).Products.Single();
            Assert.Equal("No code", failed.Name);
            Assert.Contains(failed.Errors, e => e.Description == "No SKU specified");
        }

        [Fact]
        public void ImportTransactions()
        {
            Add("NLNominalAccount", ("AccountNumber", "4000"), ("Reference", "4000"), ("CostCentreCode", ""), ("DepartmentCode", ""), ("AccountName", "Sales"));
            Add("SLCustomerAccount", ("CustomerAccountNumber", "V8TRAN"), ("CustomerAccountName", "Transaction Customer"), ("DefaultTaxCodeID", StandardRate));
            var input = new WeltaFen.Objects.Company();
            input.Transactions.Add(new Transaction { Id = "V8T1", TransactionType = TransactionType.SalesInvoice, AccountReference = "V8TRAN", Reference = "V8-INV-1", NetAmount = 100, TaxAmount = 20, TaxCode = 1, NominalCode = "4000" });
            input.Transactions.Add(new Transaction { Id = "V8T2", TransactionType = TransactionType.SalesInvoice, AccountReference = "V8TRAN", Reference = "V8-INV-2", NetAmount = 50, TaxAmount = 10, TaxCode = 1, NominalCode = "4000" });
            input.Transactions.Add(new Transaction { Id = "V8T3", TransactionType = TransactionType.SalesInvoice, AccountReference = "NOPE01", Reference = "V8-INV-3", NetAmount = 10, TaxAmount = 2, TaxCode = 1, NominalCode = "4000" });
            var files = Files("v8-transactions", input);
            var task = new ImportTransactions { ConnectionPointer = Connection(), InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Success), FailFile = FileValue(files.Fail) };

            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v8-transactions", null, task);

            var posted = Rows("SLPostedCustomerTran").Where(r => ((string)r["TransactionReference"]).StartsWith("V8-")).ToArray();
            Assert.True(posted.Length == 2, log.All);
            Assert.Equal(new[] { "V8-INV-1", "V8-INV-2" }, posted.Select(r => (string)r["TransactionReference"]));
            Assert.Equal(new[] { 120m, 60m }, posted.Select(r => (decimal)r["GoodsValueInAccountCurrency"]));
            Assert.Equal(new[] { "V8T1", "V8T2" }, Output(files.Success).Transactions.Select(t => t.Id));
            var failed = Output(files.Fail).Transactions.Single();
            Assert.Equal("V8T3", failed.Id);
            Assert.Contains(failed.Errors, e => e.Description == "The account reference NOPE01 does not exist in Sage");
        }

        [Fact]
        public void UpdatePurchaseOrders()
        {
            var standard = AddKey("LineType", ("Name", "Standard Item"));
            var supplier = AddKey("PLSupplierAccount", ("SupplierAccountNumber", "V8STEEL"), ("SupplierAccountName", "Steel Co"), ("DefaultTaxCodeID", StandardRate));
            var orderType = AddKey("DocumentType", ("DocumentTypeEnum", (long)Sage.Accounting.POP.POPDocumentTypeEnum.Order));
            long Order(string number, bool complete) => AddKey("POPOrderReturn", ("DocumentNo", number), ("DocumentType", Sage.Accounting.POP.POPDocumentTypeEnum.Order), ("DocumentTypeID", orderType),
                ("DocumentStatus", Sage.Accounting.OrderProcessing.DocumentStatusEnum.Live), ("PLSupplierAccountID", supplier), ("IsComplete", complete));
            var order = Order("V8PO1", false);
            Order("V8PO2", true);
            var bolt = AddKey("POPOrderReturnLine", ("POPOrderReturnID", order), ("LineTypeID", standard), ("ItemCode", "V8-BOLT"), ("LineQuantity", 10m), ("PrintSequenceNumber", 1L));
            var nut = AddKey("POPOrderReturnLine", ("POPOrderReturnID", order), ("LineTypeID", standard), ("ItemCode", "V8-NUT"), ("LineQuantity", 5m), ("PrintSequenceNumber", 2L));
            PurchaseOrder Input(string number, params Item[] items)
            {
                var o = new PurchaseOrder { Id = "U" + number, PurchaseOrderNumber = number, PurchaseOrderType = PurchaseOrderType.PopInvoice };
                foreach (var item in items) o.PurchaseOrderItems.Add(item);
                return o;
            }
            var input = new WeltaFen.Objects.Company();
            input.PurchaseOrders.Add(Input("V8PO1", new Item { Sku = "V8-BOLT", RequestedDeliveryDate = new System.DateTime(2024, 4, 1) }, new Item { Sku = "v8-nut", RequestedDeliveryDate = new System.DateTime(2024, 4, 2) }));
            input.PurchaseOrders.Add(Input("V8PO2", new Item { Sku = "V8-BOLT", RequestedDeliveryDate = new System.DateTime(2024, 5, 1) }));
            input.PurchaseOrders.Add(Input("V8PO9"));
            var undated = new Item { Sku = "V8-BOLT", RequestedDeliveryDates = new RequestedDeliveryDates() };
            undated.RequestedDeliveryDates.Items.Add(new RequestedDeliveryDate { Quantity = 10 });
            input.PurchaseOrders.Add(Input("V8PO1", undated));
            var files = Files("v8-update-po", input);
            var task = new UpdatePurchaseOrders { ConnectionPointer = Connection(), InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Success), FailFile = FileValue(files.Fail) };

            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v8-update-po", null, task);

            var lines = Rows("POPOrderReturnLine").ToDictionary(r => System.Convert.ToInt64(r["POPOrderReturnLineID"]));
            Assert.True(lines[bolt].ContainsKey("RequestedDeliveryDate"), log.All);
            Assert.Equal(new System.DateTime(2024, 4, 1), System.Convert.ToDateTime(lines[bolt]["RequestedDeliveryDate"]));
            Assert.Equal(new System.DateTime(2024, 4, 2), System.Convert.ToDateTime(lines[nut]["RequestedDeliveryDate"]));
            Assert.True(Output(files.Success).PurchaseOrders.Select(o => o.PurchaseOrderNumber).SequenceEqual(new[] { "V8PO1" }), log.All);
            var failed = Output(files.Fail).PurchaseOrders;
            Assert.Equal(new[] { "V8PO2", "V8PO9", "V8PO1" }, failed.Select(o => o.PurchaseOrderNumber));
            Assert.Contains("is complete in Sage therefore cannot be updated.", failed[0].Errors.Single().Description);
            Assert.StartsWith("Could not find", failed[1].Errors.Single().Description);
            Assert.Equal("A Date must be specified for every RequestedDeliveryDate in the RequestedDeliveryDates collection.", failed[2].Errors.Single().Description);
        }
    }
}
