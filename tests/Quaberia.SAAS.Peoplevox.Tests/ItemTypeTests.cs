using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Enums;
using Quaberia.SAAS.Peoplevox.Objects;
using Quaberia.SAAS.Peoplevox.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.SAAS.Peoplevox.Tests
{
    public class ItemTypeTests
    {
        static string Item(string code, string name, string barcode, string group = null) =>
            $"<ItemType><ItemCode>{code}</ItemCode><Name>{name}</Name><Barcode>{barcode}</Barcode><ItemGroup>{group}</ItemGroup><RetailPrice>9.99</RetailPrice></ItemType>";

        [Fact]
        public void ImportItemTypesCreatesGroupsAndRefusesABarcodeInUseThenKittingsAndExport()
        {
            var pvx = Peoplevox.Start();
            pvx.Add("Item types", "ItemCode", "OLD-1", "Name", "Old mug", "Barcode", "5000001");
            var import = new ImportItemTypes
            {
                ConnectionPointer = Peoplevox.Connection(),
                AutoCreateItemGroups = true,
                InputFile = Peoplevox.NewFile("items.xml", "<ItemTypes>" + Item("MUG-1", "Blue mug", "5000002", "Mugs") + Item("CUP-1", "Red cup", "5000003", "Cups") + Item("MUG-2", "Green mug", "5000001") + "</ItemTypes>"),
                SuccessFile = Peoplevox.NewFile("success.xml"),
                FailFile = Peoplevox.NewFile("fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("peoplevox-import-item-types", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "OLD-1", "MUG-1", "CUP-1" }, pvx.Records("Item types").Select(i => (string)i["ItemCode"]));
            Assert.Equal("Mugs", (string)pvx.Records("Item types")[1]["ItemGroup"]);
            Assert.Equal("9.99", (string)pvx.Records("Item types")[2]["RetailPrice"]);
            Assert.Equal(new[] { "Mugs", "Cups" }, pvx.Records("Item type groups").Select(g => (string)g["Name"]));
            var failed = Assert.Single(Peoplevox.Records(import.FailFile));
            Assert.Contains("The barcode (5000001) you have provided for item 'MUG-2' already exists", failed.ToString());

            var kittings = new ImportItemTypeKittings
            {
                ConnectionPointer = Peoplevox.Connection(),
                InputFile = Peoplevox.NewFile("kits.xml", "<ItemTypeKittings>"
                    + "<ItemTypeKitting><ParentItemCode>MUG-1</ParentItemCode><ChildItemCode>CUP-1</ChildItemCode><Quantity>2</Quantity></ItemTypeKitting>"
                    + "<ItemTypeKitting><ParentItemCode>MUG-1</ParentItemCode><ChildItemCode>OLD-1</ChildItemCode><Quantity>1</Quantity></ItemTypeKitting>"
                    + "<ItemTypeKitting><ParentItemCode>MUG-1</ParentItemCode><ChildItemCode>NOPE-9</ChildItemCode><Quantity>1</Quantity></ItemTypeKitting>"
                    + "</ItemTypeKittings>"),
                SuccessFile = Peoplevox.NewFile("kit-success.xml"),
                FailFile = Peoplevox.NewFile("kit-fail.xml")
            };
            run = WorkflowHost.SaveAndRun("peoplevox-import-item-type-kittings", null, kittings);

            Assert.Equal(new[] { "CUP-1:2", "OLD-1:1" }, pvx.Records("Item type kittings").Select(k => (string)k["ChildItemCode"] + ":" + (string)k["Quantity"]));
            Assert.Equal(2, Peoplevox.Records(kittings.SuccessFile).Length);
            Assert.Contains("ChildItemCode 'NOPE-9' does not exist", Assert.Single(Peoplevox.Records(kittings.FailFile)).ToString());

            var export = new ExportItemTypes
            {
                ConnectionPointer = Peoplevox.Connection(),
                OutputFile = Peoplevox.NewFile("export.xml"),
                ApiCallDelay = 0,
                ItemsPerPage = 2,
                SearchClauses = new List<SearchClause> { new SearchClause("ItemCode", false, OperatorEnum.AND, ComparisonEnum.StartsWith, "MUG") { SubSearchClauses = { new SubSearchClause("ItemCode", false, OperatorEnum.OR, ComparisonEnum.Equals2, "OLD-1") } } }
            };
            run = WorkflowHost.SaveAndRun("peoplevox-export-item-types", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "OLD-1", "MUG-1" }, Peoplevox.Records(export.OutputFile).Select(r => (string)r.Element("ItemCode")));
            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);

            export.SearchClauses = new List<SearchClause> { new SearchClause("Colour", false, OperatorEnum.AND, ComparisonEnum.Equals2, "Blue") };
            run = WorkflowHost.SaveAndRun("peoplevox-export-item-types-bad-clause", null, export);

            Assert.NotEqual(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The field 'Colour' is not in the template 'Item types'"));
        }
    }
}
