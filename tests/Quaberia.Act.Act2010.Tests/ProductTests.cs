using System.IO;
using System.Linq;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;
using Quaberia.Act.Objects;
using Xunit;
using static Quaberia.Act.Act2010.Tests.TestAct;
using static Quaberia.Tests.Shared.TestFiles;

namespace Quaberia.Act.Act2010.Tests
{
    public class ProductTests
    {
        [Fact]
        public void ImportProductsCreatesAndUpdatesByIdAndFailsAnUnnamedProduct()
        {
            var database = NewDatabase("import-products");
            var existing = Seed(database, "product", ("NAME", "Widget"), ("ITEMNUMBER", "W-1"), ("PRICE", 10m), ("COST", 4m));
            var folder = Input("import-products", "Products",
                new Product { Id = "p-1", Name = "Gadget", ItemNumber = "G-1", Price = 25m, Cost = 11m },
                new Product { UniqueId = existing.Id.ToString(), Name = "Widget", ItemNumber = "W-2", Price = 12.5m },
                new Product { Id = "p-3", ItemNumber = "X-1", Price = 1m });
            var task = new ImportProducts { ConnectionPointer = Connection(database), InputFile = FileValue(Path.Combine(folder, "input.xml")), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) };

            Run("import-products", task);

            var products = Stored(database, "product");
            Assert.Equal(2, products.Count);
            var gadget = products.Single(p => (string)p["TBL_PRODUCT.NAME"] == "Gadget");
            Assert.Equal("G-1", gadget["TBL_PRODUCT.ITEMNUMBER"]);
            Assert.Equal(25m, gadget["TBL_PRODUCT.PRICE"]);
            Assert.Equal(11m, gadget["TBL_PRODUCT.COST"]);
            var widget = products.Single(p => p.Id == existing.Id);
            Assert.Equal("W-2", widget["TBL_PRODUCT.ITEMNUMBER"]);
            Assert.Equal(12.5m, widget["TBL_PRODUCT.PRICE"]);
            Assert.Equal(4m, widget["TBL_PRODUCT.COST"]);
            Assert.Equal(new[] { gadget.Id.ToString(), existing.Id.ToString() }, Output<Product>(Path.Combine(folder, "ok.xml"), "Products").Select(p => p.UniqueId));
            var failed = Output<Product>(Path.Combine(folder, "fail.xml"), "Products").Single();
            Assert.Equal("p-3", failed.Id);
            Assert.Contains(failed.Messages, m => m.Description.Contains("must have a name"));
        }

        [Fact]
        public void ExportProductsWritesTheCatalogueAndRefusesAWrongPassword()
        {
            var database = NewDatabase("export-products");
            var widget = Seed(database, "product", ("NAME", "Widget"), ("ITEMNUMBER", "W-1"), ("PRICE", 10m), ("COST", 4m));
            var gadget = Seed(database, "product", ("NAME", "Gadget"), ("ITEMNUMBER", "G-1"), ("PRICE", 25m));
            var folder = Quaberia.Tests.Shared.WorkflowHost.NewFolder("export-products");
            var task = new ExportProducts { ConnectionPointer = Connection(database), OutputFile = FileValue(Path.Combine(folder, "products.xml")) };
            task.ExportSetting.ExportType = ExportTypeEnum.All;

            Run("export-products", task);

            var products = Output<Product>(Path.Combine(folder, "products.xml"), "Products");
            Assert.Equal(2, products.Count);
            var exported = products.Single(p => p.UniqueId == widget.Id.ToString());
            Assert.Equal(("Widget", "W-1", 10m, 4m), (exported.Name, exported.ItemNumber, exported.Price.Value, exported.Cost.Value));
            Assert.Equal("G-1", products.Single(p => p.UniqueId == gadget.Id.ToString()).ItemNumber);

            var refused = new ExportProducts { ConnectionPointer = Connection(database, "wrong"), OutputFile = FileValue(Path.Combine(folder, "refused.xml")) };
            var log = Run("export-products-refused", refused);
            Assert.Contains(log.Errors, e => e.Contains("connect to ACT!"));
            Assert.False(File.Exists(Path.Combine(folder, "refused.xml")));
        }
    }
}
