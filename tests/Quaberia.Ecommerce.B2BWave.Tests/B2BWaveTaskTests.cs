using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using B2BWaveApi;
using Newtonsoft.Json.Linq;
using Quaberia.Common.Serialization;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.B2BWave.Objects;
using Quaberia.Ecommerce.B2BWave.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Ecommerce.B2BWave.Tests
{
    public class B2BWaveTaskTests
    {
        static B2BWaveStandIn _shop;

        static B2BWaveStandIn Start()
        {
            if (_shop == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _shop = new B2BWaveStandIn("app-4711", "token-xyz");
            }
            _shop.Reset();
            return _shop;
        }

        static ConnectionPointer<B2BWaveConnection> Pointer(string token)
        {
            var connection = new B2BWaveConnection { Title = "B2B Wave " + token, URL = _shop.ApiUrl, AppCode = _shop.AppCode, APIToken = token };
            using (var service = new ConnectionService())
            {
                service.SaveConnection(connection);
            }
            return new ConnectionPointer<B2BWaveConnection>(connection);
        }

        static QuaberiaObject NewFile(string task, string name) => new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder(task), name));

        static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        [Fact]
        public void ExportTasksGiveBackEveryRecordOfTheirResourceAndAWrongTokenIsRefused()
        {
            var shop = Start();
            var resources = new[] { "vat_groups", "vat_classes", "categories", "status_orders", "pricelists", "products" };
            foreach (var resource in resources)
            {
                shop.Store.Add(resource, new JObject { ["name"] = resource + " one", ["code"] = "A" });
                shop.Store.Add(resource, new JObject { ["name"] = resource + " two", ["code"] = "B" });
            }
            var pointer = Pointer(shop.ApiToken);
            var exports = new B2BWaveBaseTask[]
            {
                new ExportVATGroups { ConnectionPointer = pointer, OutputFile = NewFile("ExportVATGroups", "out.xml") },
                new ExportVATClasses { ConnectionPointer = pointer, OutputFile = NewFile("ExportVATClasses", "out.xml") },
                new ExportCategories { ConnectionPointer = pointer, OutputFile = NewFile("ExportCategories", "out.xml") },
                new ExportOrderStatus { ConnectionPointer = pointer, OutputFile = NewFile("ExportOrderStatus", "out.xml") },
                new ExportPriceLists { ConnectionPointer = pointer, OutputFile = NewFile("ExportPriceLists", "out.xml") },
                new ExportProducts { ConnectionPointer = pointer, OutputFile = NewFile("ExportProducts", "out.xml") }
            };

            var run = WorkflowHost.SaveAndRun("b2bwave-exports", null, exports);

            for (int i = 0; i < resources.Length; i++)
            {
                Assert.True(ResultCode.Success == run.Workflow.Tasks[i].LastResult, resources[i] + run.Log.All);
                var output = (QuaberiaObject)exports[i].GetType().GetProperty("OutputFile").GetValue(exports[i]);
                Assert.Equal(new[] { resources[i] + " one", resources[i] + " two" }, Records(output).Select(r => (string)r.Element("name")));
            }

            var export = new ExportVATGroups { ConnectionPointer = Pointer("wrong-token"), OutputFile = NewFile("ExportVATGroups", "refused.xml") };
            run = WorkflowHost.SaveAndRun("b2bwave-export-vat-groups-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Unauthorized"));
        }

        [Fact]
        public void ImportProductsUpdatesByCodeCreatesTheRestAndRejectsOneWithoutACode()
        {
            var shop = Start();
            shop.Store.Add("categories", new JObject { ["name"] = "Kitchen" });
            shop.Store.Add("products", new JObject { ["code"] = "MUG-1", ["name"] = "Mug", ["price1"] = "5" });
            var input = NewFile("ImportProducts", "products.xml");
            using (var stream = File.Create((string)input.Value))
            {
                SerializeStreamHelper.Serialize(stream, new List<Product>
                {
                    new Product { code = "MUG-1", name = "Mug", price1 = "6", category = "Kitchen" },
                    new Product { code = "TEA-1", name = "Tea", price1 = "3.5", category = "Kitchen" },
                    new Product { name = "Pot", category = "Kitchen" }
                });
            }
            var import = new ImportProducts { ConnectionPointer = Pointer(shop.ApiToken), InputFile = input, SuccessFile = NewFile("ImportProducts", "success.xml"), FailFile = NewFile("ImportProducts", "fail.xml") };

            var run = WorkflowHost.SaveAndRun("b2bwave-import-products", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "MUG-1", "TEA-1" }, shop.Store["products"].Select(p => (string)p["code"]));
            Assert.Equal(new[] { "6", "3.5" }, shop.Store["products"].Select(p => (string)p["price1"]));
            Assert.Equal(2, Records(import.SuccessFile).Length);
            Assert.Single(Records(import.FailFile));
        }
    }
}
