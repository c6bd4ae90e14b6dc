using System;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Objects;
using Quaberia.Microsoft.Nav.ServiceReferenceRef;
using Xunit;

namespace Quaberia.Microsoft.Nav.Tests
{
    public class ExportTests
    {
        static QuaberiaObject Filter(string value) => new QuaberiaObject(QuaberiaObjectType.StaticValue, value);

        [Fact]
        public void ExportCustomersWritesThoseModifiedSinceTheLastRunOrMatchingTheFilterAndFailsOnARefusedSignIn()
        {
            var nav = NavServer.Start();
            nav.Add("Customers", new JObject { ["No"] = "C001", ["Name"] = "Ann's Cafe", ["City"] = "Leeds", ["Balance_LCY"] = "120.50", ["Last_Date_Modified"] = "2024-03-01" });
            nav.Add("Customers", new JObject { ["No"] = "C002", ["Name"] = "Bob's Bakery", ["City"] = "York", ["Last_Date_Modified"] = "2023-06-30" });
            nav.Add("Customers", new JObject { ["No"] = "C003", ["Name"] = "Cat's Deli", ["City"] = "Leeds", ["Last_Date_Modified"] = "2024-02-10" });
            // Modified on the day of the last run, after it.
            nav.Add("Customers", new JObject { ["No"] = "C004", ["Name"] = "Dan's Diner", ["City"] = "Leeds", ["Last_Date_Modified"] = "2024-01-01" });
            var export = new ExportCustomers { OutputFile = NavServer.NewFile("ExportCustomers", "customers.xml"), LastRan = new DateTime(2024, 1, 1) };

            var run = NavServer.Run("nav-export-customers", export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "C001", "C003", "C004" }, NavServer.Values(export.OutputFile, "No"));
            Assert.Equal("120.50", NavServer.Records(export.OutputFile)[0].Value("Balance_LCY"));

            export.ExportAll = true;
            export.FilterField = Customers_Fields.City;
            export.FilterValue = Filter("York|Hull");
            run = NavServer.Run("nav-export-customers-filter", export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "C002" }, NavServer.Values(export.OutputFile, "No"));

            run = NavServer.Run("nav-export-customers-refused", export, "wrong-pass");

            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("401"));
        }

        [Fact]
        public void ExportProductsWritesTheModifiedItemsMatchingTheFilterAndFailsOnAFilterNavRefuses()
        {
            var nav = NavServer.Start();
            nav.Add("Items", new JObject { ["No"] = "I100", ["Description"] = "Oak Chair", ["Unit_Price"] = "45.00", ["Last_Date_Modified"] = "2024-02-01" });
            nav.Add("Items", new JObject { ["No"] = "I200", ["Description"] = "Pine Table", ["Unit_Price"] = "120.00", ["Last_Date_Modified"] = "2024-02-03" });
            nav.Add("Items", new JObject { ["No"] = "I300", ["Description"] = "Garden chair", ["Unit_Price"] = "19.99", ["Last_Date_Modified"] = "2024-03-12" });
            nav.Add("Items", new JObject { ["No"] = "I400", ["Description"] = "Office Chair", ["Unit_Price"] = "89.00", ["Last_Date_Modified"] = "2023-11-20" });
            var export = new ExportProducts
            {
                OutputFile = NavServer.NewFile("ExportProducts", "items.xml"),
                LastRan = new DateTime(2024, 1, 1),
                FilterField = Items_Fields.Description,
                FilterValue = Filter("@*CHAIR*")
            };

            var run = NavServer.Run("nav-export-products", export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "I100", "I300" }, NavServer.Values(export.OutputFile, "No"));
            Assert.Equal(new[] { "45.00", "19.99" }, NavServer.Values(export.OutputFile, "Unit_Price"));

            export.FilterField = Items_Fields.Last_Date_Modified;
            export.FilterValue = Filter("soon");
            run = NavServer.Run("nav-export-products-refused", export);

            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The filter \"soon\" is not valid for the Last Date Modified field"));
        }

        [Fact]
        public void ExportPricesWritesEveryPriceOrThoseOfTheFilteredItemAndFailsOnAFilterNavRefuses()
        {
            var nav = NavServer.Start();
            nav.Add("SalesPrices", new JObject { ["Sales_Type"] = "All_Customers", ["Item_No"] = "I100", ["Minimum_Quantity"] = "0", ["Unit_Price"] = "45.00", ["Starting_Date"] = "2024-01-01" });
            nav.Add("SalesPrices", new JObject { ["Sales_Type"] = "Customer", ["Sales_Code"] = "C001", ["Item_No"] = "I100", ["Minimum_Quantity"] = "10", ["Unit_Price"] = "40.00" });
            nav.Add("SalesPrices", new JObject { ["Sales_Type"] = "All_Customers", ["Item_No"] = "I200", ["Minimum_Quantity"] = "0", ["Unit_Price"] = "120.00" });
            var export = new ExportPrices { OutputFile = NavServer.NewFile("ExportPrices", "prices.xml") };

            var run = NavServer.Run("nav-export-prices", export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "I100", "I100", "I200" }, NavServer.Values(export.OutputFile, "Item_No"));

            export.FilterField = SalesPrices_Fields.Item_No;
            export.FilterValue = Filter("I100");
            run = NavServer.Run("nav-export-prices-item", export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "All_Customers", "Customer" }, NavServer.Values(export.OutputFile, "Sales_Type"));
            Assert.Equal(new[] { "45.00", "40.00" }, NavServer.Values(export.OutputFile, "Unit_Price"));
            Assert.Equal(new[] { "2024-01-01", null }, NavServer.Values(export.OutputFile, "Starting_Date"));

            export.FilterField = SalesPrices_Fields.Starting_Date;
            export.FilterValue = Filter("someday");
            run = NavServer.Run("nav-export-prices-refused", export);

            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The filter \"someday\" is not valid for the Starting Date field"));
        }
    }
}
