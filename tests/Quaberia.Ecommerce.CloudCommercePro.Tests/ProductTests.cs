using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService;
using Quaberia.Ecommerce.CloudCommercePro.Objects;
using Quaberia.Ecommerce.CloudCommercePro.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static CloudCommerceProApi.CloudCommerceProStandIn;

namespace Quaberia.Ecommerce.CloudCommercePro.Tests
{
    public class ProductTests
    {
        [Fact]
        public void ImportProductsAddsProductsWithTheirRangesAndExportProductsReadsThemBack()
        {
            var ccp = CloudCommercePro.Start();
            ccp["products"].Add(CloudCommercePro.Record(new APIProduct { ID = 900, ManufacturerSKU = "C3", Name = "Old chair", BarCodeNumber = "5000001" }));
            var import = new ImportProducts
            {
                ConnectionPointer = CloudCommercePro.Connection(),
                AutoCreateProductRanges = true,
                ProductRangeMask = new QuaberiaObject(QuaberiaObjectType.StaticValue, "R-"),
                InputFile = CloudCommercePro.NewFile("products.xml", "<APIProducts>"
                    + "<APIProduct><ExternalId>P-A1</ExternalId><ManufacturerSKU>A1</ManufacturerSKU><Name>Oak table</Name><BasePrice>120</BasePrice></APIProduct>"
                    + "<APIProduct><ExternalId>P-B2</ExternalId><ManufacturerSKU>B2</ManufacturerSKU><Name>Pine bench</Name><BasePrice>80</BasePrice></APIProduct>"
                    + "<APIProduct><ExternalId>P-C3</ExternalId><ManufacturerSKU>C3</ManufacturerSKU><Name>Oak chair</Name><ProductRangeID>77</ProductRangeID></APIProduct>"
                    + "<APIProduct><ExternalId>P-D4</ExternalId><ManufacturerSKU>D4</ManufacturerSKU></APIProduct>"
                    + "</APIProducts>"),
                SuccessFile = CloudCommercePro.NewFile("success.xml"),
                FailFile = CloudCommercePro.NewFile("fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("ccp-import-products", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "R-A1", "R-B2", "R-D4" }, ccp["ranges"].Select(r => Value(r, "Name")));
            var products = ccp["products"];
            Assert.Equal(new[] { "Oak chair", "Oak table", "Pine bench" }, products.Select(p => Value(p, "Name")).OrderBy(n => n));
            Assert.Equal("900", Value(products.Single(p => Value(p, "ManufacturerSKU") == "C3"), "ID"));
            Assert.Equal(Value(ccp["ranges"][0], "ID"), Value(products.Single(p => Value(p, "ManufacturerSKU") == "A1"), "ProductRangeID"));
            Assert.Equal(new[] { "P-A1", "P-B2", "P-C3" }, CloudCommercePro.Records(import.SuccessFile).Select(r => (string)r.Element("ExternalId")));
            Assert.Equal(Value(products.Single(p => Value(p, "ManufacturerSKU") == "B2"), "ID"), (string)CloudCommercePro.Records(import.SuccessFile)[1].Element("ID"));
            Assert.Equal("P-D4", (string)Assert.Single(CloudCommercePro.Records(import.FailFile)).Element("ExternalId"));
            Assert.Contains(run.Log.Errors, e => e.Contains("Error (Record P-D4): 1 - A product needs a Name and a ManufacturerSKU."));

            var export = new ExportProducts { ConnectionPointer = CloudCommercePro.Connection(), OutputFile = CloudCommercePro.NewFile("export.xml"), ExportProductRanges = true };
            run = WorkflowHost.SaveAndRun("ccp-export-products", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var exported = CloudCommercePro.Records(export.OutputFile);
            Assert.Equal(new[] { "Oak chair", "Oak table", "Pine bench" }, exported.Select(p => (string)p.Element("Name")));
            Assert.Equal("R-A1", (string)exported[1].Element("ProductRange").Element("Name"));
            Assert.Contains(run.Log.Errors, e => e.Contains("The product range 77 was not found."));

            var a1 = Value(products.Single(p => Value(p, "ManufacturerSKU") == "A1"), "ID");
            export.ProductFilters = new List<ProductFilter>
            {
                new ProductFilter { ProductFilterField = ProductFilterType.Id, ProductFilterValue = new QuaberiaObject(QuaberiaObjectType.StaticValue, a1) },
                new ProductFilter { ProductFilterField = ProductFilterType.Barcode, ProductFilterValue = new QuaberiaObject(QuaberiaObjectType.StaticValue, "5000001") },
                new ProductFilter { ProductFilterField = ProductFilterType.Id, ProductFilterValue = new QuaberiaObject(QuaberiaObjectType.StaticValue, "A1") }
            };
            run = WorkflowHost.SaveAndRun("ccp-export-products-filtered", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Oak table", "Oak chair" }, CloudCommercePro.Records(export.OutputFile).Select(p => (string)p.Element("Name")));
            Assert.Contains(run.Log.Errors, e => e.Contains("Failed to export product record A1: The value you have provided is not a valid integer"));
        }

        [Fact]
        public void ImportStockLevelsUpdatesTheProductsAndExportStockLevelsReadsThem()
        {
            var ccp = CloudCommercePro.Start();
            ccp["products"].Add(CloudCommercePro.Record(new APIProduct { ID = 900, ManufacturerSKU = "OAK-1", Name = "Oak table", StockLevel = 3 }));
            ccp["products"].Add(CloudCommercePro.Record(new APIProduct { ID = 901, ManufacturerSKU = "PINE-1", Name = "Pine bench", StockLevel = 4, BarCodeNumber = "5000002" }));
            var import = new ImportStockLevels
            {
                ConnectionPointer = CloudCommercePro.Connection(),
                InputFile = CloudCommercePro.NewFile("stock.xml", "<StockLevels>"
                    + "<StockLevel><ExternalId>S-1</ExternalId><SKU>OAK-1</SKU><StockQuantity>12</StockQuantity><UpdateRealStock>true</UpdateRealStock></StockLevel>"
                    + "<StockLevel><ExternalId>S-2</ExternalId><Barcode>5000002</Barcode><StockQuantity>7</StockQuantity><UpdateRealStock>true</UpdateRealStock></StockLevel>"
                    + "<StockLevel><ExternalId>S-3</ExternalId><SKU>ASH-9</SKU><StockQuantity>1</StockQuantity><UpdateRealStock>true</UpdateRealStock></StockLevel>"
                    + "<StockLevel><ExternalId>S-4</ExternalId><StockQuantity>1</StockQuantity></StockLevel>"
                    + "</StockLevels>"),
                SuccessFile = CloudCommercePro.NewFile("success.xml"),
                FailFile = CloudCommercePro.NewFile("fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("ccp-import-stock-levels", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "12", "7" }, ccp["products"].Select(p => Value(p, "StockLevel")));
            Assert.Equal(2, ccp["stock updates"].Count);
            Assert.Equal(new[] { "S-1", "S-2" }, CloudCommercePro.Records(import.SuccessFile).Select(r => (string)r.Element("ExternalId")));
            Assert.Equal(new[] { "S-3", "S-4" }, CloudCommercePro.Records(import.FailFile).Select(r => (string)r.Element("ExternalId")));
            Assert.Contains(run.Log.Errors, e => e.Contains("The product (SKU = 'ASH-9') was not found in Cloud Commerce Pro."));
            Assert.Contains(run.Log.Errors, e => e.Contains("You must provide one of the following to match the corresponding product"));

            var export = new ExportStockLevels
            {
                ConnectionPointer = CloudCommercePro.Connection(),
                InputFile = CloudCommercePro.NewFile("skus.xml", "<APIProductStockLevels><APIProductStockLevel><SKU>PINE-1</SKU></APIProductStockLevel><APIProductStockLevel><SKU>OAK-1</SKU></APIProductStockLevel><APIProductStockLevel><SKU></SKU></APIProductStockLevel></APIProductStockLevels>"),
                OutputFile = CloudCommercePro.NewFile("levels.xml")
            };
            run = WorkflowHost.SaveAndRun("ccp-export-stock-levels", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var levels = CloudCommercePro.Records(export.OutputFile);
            Assert.Equal(new[] { "PINE-1", "OAK-1" }, levels.Select(l => (string)l.Element("SKU")));
            Assert.Equal(new[] { "7", "12" }, levels.Select(l => (string)l.Element("StockLevel")));
            Assert.Contains(run.Log.Errors, e => e.Contains("You must provide a Sku code in your XML"));
        }
    }
}
