using System.Linq;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Objects;
using Xunit;

namespace Quaberia.Microsoft.Nav.Tests
{
    public class ImportTests
    {
        [Fact]
        public void ImportCustomersUpdatesKnownAndCreatesNewCustomersAndFailsThoseNavRefuses()
        {
            var nav = NavServer.Start();
            nav.Add("Customers", new JObject { ["No"] = "C001", ["Name"] = "Ann's Cafe", ["City"] = "Leeds", ["Last_Date_Modified"] = "2023-06-30" });
            var import = new ImportCustomers
            {
                InputFile = NavServer.InputFile("ImportCustomers", "Customers",
                    new JObject { ["No"] = "C001", ["Name"] = "Ann's Cafe", ["City"] = "Harrogate" },
                    new JObject { ["No"] = "C010", ["Name"] = "Eve's Eatery", ["City"] = "Hull", ["E_Mail"] = "eve@eatery.test" },
                    new JObject { ["Name"] = "Fay's Farm Shop", ["City"] = "Ripon" },
                    new JObject { ["No"] = "C011", ["Name"] = "Gus's Grill", ["Bill_to_Customer_No"] = "C999" }),
                SuccessFile = NavServer.NewFile("ImportCustomers", "success.xml"),
                FailFile = NavServer.NewFile("ImportCustomers", "fail.xml")
            };

            var run = NavServer.Run("nav-import-customers", import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var customers = nav.Store["Customers"];
            Assert.Equal(new[] { "Ann's Cafe", "Eve's Eatery", "Fay's Farm Shop" }, customers.Select(c => (string)c["Name"]));
            Assert.Equal(new[] { "Harrogate", "Hull", "Ripon" }, customers.Select(c => (string)c["City"]));
            Assert.Equal("eve@eatery.test", (string)customers[1]["E_Mail"]);
            Assert.NotNull((string)customers[2]["No"]);
            Assert.Equal(new[] { "C001", "C010", (string)customers[2]["No"] }, NavServer.Values(import.SuccessFile, "No"));
            Assert.Equal(new[] { "C011" }, NavServer.Values(import.FailFile, "No"));
            Assert.Contains(run.Log.Errors, e => e.Contains("The Customer does not exist. Identification fields and values: No.='C999'"));
        }

        [Fact]
        public void ImportSalesOrdersCreatesOrdersWithTheirLinesAndCustomersAndFailsRepeatsAndOrdersNavRefuses()
        {
            var nav = NavServer.Start();
            nav.Add("Customers", new JObject { ["No"] = "C001", ["Name"] = "Ann's Cafe", ["Address"] = "1 Main St", ["City"] = "Leeds" });
            nav.Add("Customers", new JObject { ["No"] = "C002", ["Name"] = "Bob's Bakery", ["City"] = "York" });
            nav.Add("Items", new JObject { ["No"] = "I100", ["Description"] = "Oak Chair" });
            nav.Add("Items", new JObject { ["No"] = "I200", ["Description"] = "Pine Table" });
            var import = new ImportSalesOrders
            {
                InputFile = NavServer.InputFile("ImportSalesOrders", "SalesOrders",
                    new JObject
                    {
                        ["Sell_to_Customer_No"] = "C001", ["Order_Date"] = "2024-03-01", ["External_Document_No"] = "WEB-1001",
                        ["SalesLines"] = new JArray(
                            new JObject { ["Type"] = "Item", ["No"] = "I100", ["Quantity"] = "2", ["Unit_Price"] = "45" },
                            new JObject { ["Type"] = "Item", ["No"] = "I200", ["Quantity"] = "1", ["Unit_Price"] = "120" })
                    },
                    new JObject
                    {
                        ["Sell_to_Customer_Name"] = "Dan's Diner", ["Sell_to_Address"] = "2 High St", ["Sell_to_City"] = "Hull", ["External_Document_No"] = "WEB-1002",
                        ["SalesLines"] = new JArray(new JObject { ["Type"] = "Item", ["No"] = "I200", ["Quantity"] = "3" })
                    },
                    new JObject
                    {
                        ["Sell_to_Customer_No"] = "C002", ["External_Document_No"] = "WEB-1003",
                        ["SalesLines"] = new JArray(new JObject { ["Type"] = "Item", ["No"] = "I999", ["Quantity"] = "1" })
                    },
                    new JObject { ["Sell_to_Customer_No"] = "C002", ["External_Document_No"] = "WEB-1001" }),
                SuccessFile = NavServer.NewFile("ImportSalesOrders", "success.xml"),
                FailFile = NavServer.NewFile("ImportSalesOrders", "fail.xml")
            };

            var run = NavServer.Run("nav-import-sales-orders", import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var orders = nav.Store["SalesOrders"];
            Assert.Equal(2, orders.Count);
            var dan = nav.Store["Customers"].Single(c => (string)c["Name"] == "Dan's Diner");
            Assert.Equal("Hull", (string)dan["City"]);
            Assert.Equal(new[] { "C001", (string)dan["No"] }, orders.Select(o => (string)o["Sell_to_Customer_No"]));
            Assert.Equal(new[] { "Ann's Cafe", "Dan's Diner" }, orders.Select(o => (string)o["Bill_to_Name"]));
            Assert.Equal(new[] { "WEB-1001", "WEB-1002" }, orders.Select(o => (string)o["External_Document_No"]));
            Assert.Equal("2024-03-01", (string)orders[0]["Order_Date"]);
            var lines = orders.SelectMany(o => (JArray)o["SalesLines"]).ToList();
            Assert.Equal(new[] { "I100", "I200", "I200" }, lines.Select(l => (string)l["No"]));
            Assert.Equal(new[] { "Item", "Item", "Item" }, lines.Select(l => (string)l["Type"]));
            Assert.Equal(new[] { "2", "1", "3" }, lines.Select(l => (string)l["Quantity"]));
            Assert.Equal((string)orders[0]["No"], (string)lines[0]["Document_No"]);
            Assert.Equal(orders.Select(o => (string)o["No"]), NavServer.Values(import.SuccessFile, "No"));
            Assert.Equal(new[] { "WEB-1003", "WEB-1001" }, NavServer.Values(import.FailFile, "External_Document_No"));
            Assert.Contains(run.Log.Errors, e => e.Contains("The Item does not exist. Identification fields and values: No.='I999'"));
            Assert.Contains("Record already exists with external document no WEB-1001", run.Log.Warnings);
        }
    }
}
