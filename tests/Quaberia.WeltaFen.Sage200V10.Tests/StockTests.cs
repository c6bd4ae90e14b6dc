using System.IO;
using System.Linq;
using Quaberia.Tests.Shared;
using WeltaFen.Objects;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage200V10.Tests.TestCompany;

namespace WeltaFen.Sage200V10.Tests
{
    /// <summary>
    /// The stock record import creates and updates stock items in the default product group and
    /// links their suppliers; a product without a SKU goes to the fail file with its message.
    /// </summary>
    public class StockTests
    {
        [Fact]
        public void ImportStockRecords()
        {
            var group = Add("ProductGroup", ("Code", "GEN"), ("Description", "General"));
            var existing = Add("StockItem", ("Code", "BOLT-10"), ("Name", "Old bolt"), ("ProductGroupID", group));
            Add("StockItemPrice", ("StockItemID", existing), ("PriceBandID", StandardBand), ("Price", 2m), ("UseStandard", false));
            var supplier = Add("PLSupplierAccount", ("SupplierAccountNumber", "STEEL01"), ("SupplierAccountName", "Steel Co"), ("DefaultTaxCodeID", StandardRate));
            var input = new WeltaFen.Objects.Company();
            input.Products.Add(new Product { Sku = "BOLT-10", Name = "Bolt 10mm", Manufacturer = "Boltworks" });
            var nut = new Product { Sku = "NUT-10", Name = "Nut 10mm", ManufacturerPartNo = "N10" };
            nut.ProductSuppliers.Add(new ProductSupplier { AccountReference = "STEEL01", SupplierStockCode = "S-N10", Preferred = true });
            input.Products.Add(nut);
            input.Products.Add(new Product { Name = "No code" });

            var folder = Path.GetDirectoryName(Input("stock", input));
            var success = Path.Combine(folder, "success.xml");
            var fail = Path.Combine(folder, "fail.xml");
            var task = new ImportStockRecords();
            dynamic t = task;
            t.ConnectionPointer = Connection;
            t.InputFile = FileValue(Path.Combine(folder, "stock.xml"));
            t.SuccessFile = FileValue(success);
            t.FailFile = FileValue(fail);
            t.DefaultCategory = new Quaberia.Core.Objects.QuaberiaObject(Quaberia.Core.Objects.QuaberiaObjectType.StaticValue, "GEN");
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-stock", null, task);

            var items = Rows("StockItem").ToDictionary(r => (string)r["Code"]);
            Assert.True(items.ContainsKey("NUT-10"), log.All);
            Assert.Equal(existing, items["BOLT-10"]["StockItemID"]);
            Assert.Equal("Bolt 10mm", items["BOLT-10"]["Name"]);
            Assert.Equal("Boltworks", items["BOLT-10"]["Manufacturer"]);
            Assert.Equal("N10", items["NUT-10"]["PartNumber"]);
            Assert.Contains(Rows("StockItemPrice"), r => r["StockItemID"].Equals(items["NUT-10"]["StockItemID"]) && r["PriceBandID"].Equals(StandardBand));
            var link = Rows("StockItemSupplier").Single();
            Assert.Equal(items["NUT-10"]["StockItemID"], link["ItemDbKey"]);
            Assert.Equal(supplier, link["SupplierDbKey"]);
            Assert.Equal("S-N10", link["SupplierStockCode"]);
            Assert.Equal(new[] { "BOLT-10", "NUT-10" }, Output(success).Products.Select(p => p.Sku));
            var failed = Output(fail).Products.Single();
            Assert.Equal("No code", failed.Name);
            Assert.Contains(failed.Errors, e => e.Description == "No SKU specified");
        }
    }
}
