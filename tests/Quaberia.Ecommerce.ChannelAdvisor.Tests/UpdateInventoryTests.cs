using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ChannelAdvisorApi;
using Quaberia.Common.Serialization;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.ChannelAdvisor.CA_Inventory;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Ecommerce.ChannelAdvisor.Tests
{
    /// <summary>
    /// The inventory service stand-in, served as https://api.channeladvisor.com through /etc/hosts,
    /// accepting the developer key and password that the task sends.
    /// </summary>
    public class UpdateInventoryTests
    {
        static ChannelAdvisorStandIn _instance;

        static ChannelAdvisorStandIn Start()
        {
            if (_instance == null)
            {
                WorkflowHost.InitDatabases();
                _instance = new ChannelAdvisorStandIn("YOUR_DEVELOPER_KEY", "YOUR_PASSWORD", "account-1");
            }
            _instance.Reset();
            return _instance;
        }

        static UpdateInventory Task(params InventoryItemQuantityAndPrice[] items)
        {
            var folder = WorkflowHost.NewFolder("UpdateInventory");
            var input = Path.Combine(folder, "updates.xml");
            using (var stream = File.Create(input)) SerializeStreamHelper.Serialize(stream, items.ToList());
            return new UpdateInventory
            {
                AccountId = "account-1",
                PageSize = 2,
                InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, input),
                OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "results.xml"))
            };
        }

        [Fact]
        public void UpdatesQuantitiesAndPricesPageByPageRejectsAnUnknownSkuAndFailsOnWrongCredentials()
        {
            var ca = Start();
            ca.AddItem("SKU-1", 5, 10m);
            ca.AddItem("SKU-2", 3, 4m);
            var task = Task(
                new InventoryItemQuantityAndPrice { Sku = "SKU-1", Quantity = 20, UpdateType = "Absolute", PriceInfo = new PriceInfo { RetailPrice = 12.5m } },
                new InventoryItemQuantityAndPrice { Sku = "SKU-2", Quantity = 4, UpdateType = "Relative" },
                new InventoryItemQuantityAndPrice { Sku = "SKU-X", Quantity = 1, UpdateType = "Absolute" });

            var (workflow, log) = WorkflowHost.SaveAndRun("CA update inventory", null, task);

            var ran = (UpdateInventory)workflow.Tasks[0];
            Assert.True(ran.LastResult == ResultCode.Success, log.All);
            Assert.Equal(20, (int)ca.Item("SKU-1")["Quantity"]);
            Assert.Equal(12.5m, (decimal)ca.Item("SKU-1")["RetailPrice"]);
            Assert.Equal(7, (int)ca.Item("SKU-2")["Quantity"]);
            Assert.Equal(4m, (decimal)ca.Item("SKU-2")["RetailPrice"]);
            Assert.Equal(2, ca.Requests.Count);
            XNamespace ns = "http://api.channeladvisor.com/webservices/";
            var results = XElement.Load((string)ran.OutputFile.Value).Elements().Select(e => (string)e.Element(ns + "Sku") + "=" + (string)e.Element(ns + "Result"));
            Assert.Equal(new[] { "SKU-1=true", "SKU-2=true", "SKU-X=false" }, results);
            Assert.Equal(3, ran.InCount);
            Assert.Equal(3, ran.OutCount);

            ca.DeveloperKey = "another-key";
            try
            {
                (workflow, log) = WorkflowHost.SaveAndRun("CA update inventory refused", null, Task(new InventoryItemQuantityAndPrice { Sku = "SKU-1", Quantity = 1, UpdateType = "Absolute" }, new InventoryItemQuantityAndPrice { Sku = "SKU-2", Quantity = 1, UpdateType = "Absolute" }));
            }
            finally
            {
                ca.DeveloperKey = "YOUR_DEVELOPER_KEY";
            }
            ran = (UpdateInventory)workflow.Tasks[0];
            Assert.Equal(ResultCode.Fail, ran.LastResult);
            Assert.Equal(1, ran.ErrorCount);
            Assert.Contains("Authentication failed", log.All);
            Assert.Equal(20, (int)ca.Item("SKU-1")["Quantity"]);
            Assert.Equal(7, (int)ca.Item("SKU-2")["Quantity"]);
        }
    }
}
