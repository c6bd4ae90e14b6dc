using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.SAAS.Peoplevox.Tests
{
    public class OrderTests
    {
        static string Order(string number, string supplier, params string[] lines) =>
            $"<PurchaseOrder><PurchaseOrderNumber>{number}</PurchaseOrderNumber><Reference>REF-{number}</Reference><Supplier>{supplier}</Supplier><PurchaseOrderItems>"
            + string.Concat(lines.Select((l, i) => $"<PurchaseOrderItem><Line>{i + 1}</Line><ItemCode>{l.Split(':')[0]}</ItemCode><Quantity>{l.Split(':')[1]}</Quantity></PurchaseOrderItem>"))
            + "</PurchaseOrderItems></PurchaseOrder>";

        [Fact]
        public void ImportPurchaseOrdersReplacesLinesAndRefusesUnknownItemsThenExportsOrdersAndGoodsIn()
        {
            var pvx = Peoplevox.Start();
            pvx.Add("Item types", "ItemCode", "MUG-1", "Name", "Blue mug", "Barcode", "5000002");
            pvx.Add("Item types", "ItemCode", "CUP-1", "Name", "Red cup", "Barcode", "5000003");
            pvx.Add("Purchase orders", "PurchaseOrderNumber", "PO-1", "Supplier", "Potters");
            pvx.Add("Purchase order items", "PurchaseOrderNumber", "PO-1", "Line", "1", "ItemCode", "MUG-1", "Quantity", "5");
            pvx.Add("Purchase order items", "PurchaseOrderNumber", "PO-1", "Line", "2", "ItemCode", "CUP-1", "Quantity", "9");
            var import = new ImportPurchaseOrders
            {
                ConnectionPointer = Peoplevox.Connection(),
                RemoveItems = true,
                InputFile = Peoplevox.NewFile("orders.xml", "<PurchaseOrders>" + Order("PO-1", "Potters", "MUG-1:12") + Order("PO-2", "Glassworks", "CUP-1:4", "MUG-1:1") + Order("PO-3", "Potters", "BOWL-7:3") + "</PurchaseOrders>"),
                SuccessFile = Peoplevox.NewFile("success.xml"),
                FailFile = Peoplevox.NewFile("fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("peoplevox-import-purchase-orders", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "PO-1:Potters", "PO-2:Glassworks" }, pvx.Records("Purchase orders").Select(o => (string)o["PurchaseOrderNumber"] + ":" + (string)o["Supplier"]));
            Assert.Equal(new[] { "PO-1/1 MUG-1 x12", "PO-2/1 CUP-1 x4", "PO-2/2 MUG-1 x1" },
                pvx.Records("Purchase order items").Select(i => $"{i["PurchaseOrderNumber"]}/{i["Line"]} {i["ItemCode"]} x{i["Quantity"]}").OrderBy(i => i));
            Assert.Contains("Please create an item with the 'ItemCode' set to 'BOWL-7'", Assert.Single(Peoplevox.Records(import.FailFile)).ToString());

            pvx.Add("Goods in summary", "Goods in reference number", "GI-1", "Purchase order number", "PO-1", "Reconciled date", "05/03/2024 10:00:00", "Item code", "MUG-1", "Quantity", "12");
            pvx.Add("Goods in summary", "Goods in reference number", "GI-0", "Purchase order number", "PO-2", "Reconciled date", "28/02/2024 09:00:00", "Item code", "CUP-1", "Quantity", "4");
            pvx.Add("Goods in summary", "Goods in reference number", "GI-2", "Purchase order number", "PO-2", "Reconciled date", "06/03/2024 11:30:00", "Item code", "MUG-1", "Quantity", "1");
            var orders = new ExportPurchaseOrders { ConnectionPointer = Peoplevox.Connection(), OutputFile = Peoplevox.NewFile("orders-export.xml"), ApiCallDelay = 0, ExportItemTypes = true, ExportGoodsInSummary = true };
            var goodsIn = new ExportGoodsIn { ConnectionPointer = orders.ConnectionPointer, OutputFile = Peoplevox.NewFile("goods-in.xml"), ApiCallDelay = 0, CreatedSince = new DateTime(2024, 3, 1), ExportPurchaseOrders = true };
            run = WorkflowHost.SaveAndRun("peoplevox-export-purchase-orders-and-goods-in", null, orders, goodsIn);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var exported = Peoplevox.Records(orders.OutputFile);
            Assert.Equal(new[] { "PO-1", "PO-2" }, exported.Select(o => (string)o.Element("PurchaseOrderNumber")));
            Assert.Equal(new[] { "CUP-1", "MUG-1" }, exported[1].Element("PurchaseOrderItems").Elements().Select(i => (string)i.Element("ItemCode")));
            Assert.Equal("Red cup", (string)exported[1].Element("PurchaseOrderItems").Elements().First().Element("ItemTypes").Element("ItemType").Element("Name"));
            Assert.Equal(new[] { "GI-0", "GI-2" }, exported[1].Element("GoodsInSummary").Elements().Select(g => (string)g.Element("Goods_in_reference_number")));
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[1].LastResult);
            var received = Peoplevox.Records(goodsIn.OutputFile);
            Assert.Equal(new[] { "GI-1", "GI-2" }, received.Select(g => (string)g.Element("Goods_in_reference_number")));
            Assert.Equal("Glassworks", (string)received[1].Element("PurchaseOrder").Element("Supplier"));
            Assert.Equal(new DateTime(2024, 3, 6, 11, 30, 1), ((ExportGoodsIn)run.Workflow.Tasks[1]).CreatedSince);

            orders.SearchClauses = new List<Quaberia.SAAS.Peoplevox.Objects.SearchClause> { new Quaberia.SAAS.Peoplevox.Objects.SearchClause("Buyer", false, Quaberia.SAAS.Peoplevox.Enums.OperatorEnum.AND, Quaberia.SAAS.Peoplevox.Enums.ComparisonEnum.Equals2, "Jo") };
            run = WorkflowHost.SaveAndRun("peoplevox-export-purchase-orders-bad-clause", null, orders);

            Assert.NotEqual(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The field 'Buyer' is not in the template 'Purchase orders'"));

            goodsIn.Columns = new QuaberiaObject(QuaberiaObjectType.ListValue, new List<string> { "Goods in reference number", "Bin" });
            run = WorkflowHost.SaveAndRun("peoplevox-export-goods-in-bad-column", null, goodsIn);

            Assert.NotEqual(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The column 'Bin' is not in the report."));
        }
    }
}
