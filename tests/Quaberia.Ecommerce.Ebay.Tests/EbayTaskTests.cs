using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Common.Serialization;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Ebay.Objects;
using Quaberia.Ecommerce.Ebay.User_Controls;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.Ecommerce.Ebay.Tests.EbaySeller;

namespace Quaberia.Ecommerce.Ebay.Tests
{
    public class EbayTaskTests
    {
        static readonly DateTime Now = DateTime.Now;

        [Fact]
        public void UpdateInventoryLooksUpItemsAndVariationsBySkuRevisesTheirQuantitiesAndFailsUnknownOnes()
        {
            var seller = Start();
            var mug = seller.AddItem("MUG-1", 5, 9.5, Now.AddDays(-3), Now.AddDays(27));
            var shirt = seller.AddItem("TSHIRT", 0, 15, Now.AddDays(-3), Now.AddDays(27), ("TSHIRT-S", 2), ("TSHIRT-M", 3));
            var input = NewFile("UpdateInventory", "inventory.xml");
            using (var stream = File.Create((string)input.Value))
            {
                SerializeStreamHelper.Serialize(stream, new List<QuaberiaInventoryStatusType>
                {
                    new QuaberiaInventoryStatusType { SKU = "MUG-1", Quantity = 8, QuantitySpecified = true },
                    new QuaberiaInventoryStatusType { SKU = "TSHIRT-S", ParentSKU = "TSHIRT", Quantity = 6, QuantitySpecified = true },
                    new QuaberiaInventoryStatusType { SKU = "TSHIRT-M", ParentSKU = "TSHIRT", Quantity = 3, QuantitySpecified = true },
                    new QuaberiaInventoryStatusType { SKU = "GONE-1", Quantity = 1, QuantitySpecified = true },
                    new QuaberiaInventoryStatusType { ItemID = "110000000999", Quantity = 4, QuantitySpecified = true },
                    new QuaberiaInventoryStatusType { Quantity = 1, QuantitySpecified = true }
                });
            }
            var update = new UploadInventory
            {
                ConnectionPointer = new ConnectionPointer<EbayConnection>(SignedIn),
                InputFile = input,
                SuccessFile = NewFile("UpdateInventory", "success.xml"),
                FailFile = NewFile("UpdateInventory", "fail.xml"),
                LookupItemIds = true
            };

            var run = WorkflowHost.SaveAndRun("ebay-update-inventory", null, update);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(8, (int)mug["Quantity"]);
            Assert.Equal(new[] { 6, 3 }, shirt["Variations"].Select(v => (int)v["Quantity"]));
            // The variation already at its quantity is not sent.
            Assert.Equal(3, seller.Requests.Count(r => r.Query["callname"] == "ReviseInventoryStatus"));
            var succeeded = Elements(update.SuccessFile, "InventoryStatusType");
            Assert.Equal(new[] { "TSHIRT-M", "MUG-1", "TSHIRT-S" }, succeeded.Select(s => s.Value("SKU")));
            Assert.Equal(new[] { (string)shirt["ItemID"], (string)mug["ItemID"], (string)shirt["ItemID"] }, succeeded.Select(s => s.Value("ItemID")));
            var failed = Elements(update.FailFile, "InventoryStatusType");
            Assert.Equal(new[] { "GONE-1", null, null }, failed.Select(f => f.Value("SKU")));
            Assert.Equal("No active listing was found with this SKU", failed[0].Descendants().First(e => e.Name.LocalName == "LongMessage").Value);
            Assert.Equal("110000000999", failed[1].Value("ItemID"));
            Assert.Contains("Error updating item with ID 110000000999: Item not found. - The item 110000000999 does not exist.", run.Log.Errors);
            Assert.Equal("No SKU or ItemID was provided", failed[2].Descendants().First(e => e.Name.LocalName == "LongMessage").Value);
        }

        [Fact]
        public void ExportOrdersTakesCompletedOrdersChangedSinceTheLastRunPageByPageWithTheirItemsOrOneByIdAndAWrongTokenIsRefused()
        {
            var seller = Start();
            var mug = seller.AddItem("MUG-1", 5, 9.5, Now.AddDays(-30), Now.AddDays(27));
            var tea = seller.AddItem("TEA-1", 5, 3, Now.AddDays(-30), Now.AddDays(27));
            seller.AddOrder("O-1", "Completed", Now.AddDays(-5), Now.AddDays(-4), (string)mug["ItemID"]);
            var newest = Now.AddDays(-2).AddTicks(-Now.AddDays(-2).Ticks % TimeSpan.TicksPerSecond);
            seller.AddOrder("O-2", "Completed", Now.AddDays(-3), newest, (string)tea["ItemID"], (string)mug["ItemID"]);
            seller.AddOrder("O-3", "Active", Now.AddDays(-2), Now.AddDays(-1), (string)tea["ItemID"]);
            seller.AddOrder("O-4", "Completed", Now.AddDays(-25), Now.AddDays(-3), (string)tea["ItemID"]);
            seller.AddOrder("O-5", "Completed", Now.AddDays(-16), Now.AddDays(-15), (string)tea["ItemID"]);
            var export = new DownloadOrders
            {
                ConnectionPointer = new ConnectionPointer<EbayConnection>(SignedIn),
                OutputFile = NewFile("ExportOrders", "orders.xml"),
                DownloadDate = Now.AddDays(-20),
                DownloadFrom = Now.AddDays(-10),
                PageSize = 1
            };

            var run = WorkflowHost.SaveAndRun("ebay-export-orders", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var orders = Elements(export.OutputFile, "Order");
            Assert.Equal(new[] { "O-1", "O-2" }, orders.Select(o => o.Value("OrderID")));
            Assert.Equal(new[] { "TEA-1", "MUG-1" }, orders[1].Descendants().Where(e => e.Name.LocalName == "Item").Select(i => i.Value("SKU")));
            Assert.Equal(3, seller.Requests.Count(r => r.Query["callname"] == "GetOrders"));
            Assert.Equal(newest.AddSeconds(1), ((DownloadOrders)run.Workflow.Tasks[0]).DownloadFrom);

            export.OrderID = new QuaberiaObject(QuaberiaObjectType.StaticValue, "O-3");
            run = WorkflowHost.SaveAndRun("ebay-export-order", null, export);
            Assert.Equal(new[] { "O-3" }, Elements(export.OutputFile, "Order").Select(o => o.Value("OrderID")));

            export.ConnectionPointer = new ConnectionPointer<EbayConnection>(WrongToken);
            run = WorkflowHost.SaveAndRun("ebay-export-orders-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Invalid IAF token."));
        }

        [Fact]
        public void ExportListingsTakesThoseStartedInTheWindowPageByPageWithVariationsAndRefusesAnUnreadableDate()
        {
            var seller = Start();
            seller.AddItem("MUG-1", 5, 9.5, Now.AddDays(-3), Now.AddDays(27));
            seller.AddItem("TSHIRT", 0, 15, Now.AddDays(-2), Now.AddDays(28), ("TSHIRT-S", 2), ("TSHIRT-M", 3));
            seller.AddItem("OLD-1", 1, 2, Now.AddDays(-10), Now.AddDays(20));
            var export = new DownloadListings
            {
                ConnectionPointer = new ConnectionPointer<EbayConnection>(SignedIn),
                OutputFile = NewFile("ExportListings", "listings.xml"),
                IncludeVariations = true,
                PageSize = 1
            };

            var run = WorkflowHost.SaveAndRun("ebay-export-listings", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var items = Elements(export.OutputFile, "Item");
            Assert.Equal(new[] { "MUG-1", "TSHIRT" }, items.Select(i => i.Value("SKU")));
            Assert.Equal(new[] { "TSHIRT-S", "TSHIRT-M" }, items[1].Descendants().Where(e => e.Name.LocalName == "Variation").Select(v => v.Value("SKU")));
            Assert.Equal("2", Elements(export.OutputFile, "ReturnedItemCountActual").Single().Value);
            Assert.Equal(2, seller.Requests.Count);

            export.ListingStartTo = new QuaberiaObject(QuaberiaObjectType.StaticValue, "next week");
            run = WorkflowHost.SaveAndRun("ebay-export-listings-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Unable to parse the date provided in the 'Download Date (To)' setting: next week"));
            Assert.Equal(2, seller.Requests.Count);
        }

        [Fact]
        public void ExportAllSellingTakesTheActiveListingsPageByPageAndAWrongTokenIsRefused()
        {
            var seller = Start();
            seller.AddItem("MUG-1", 5, 9.5, Now.AddDays(-3), Now.AddDays(27));
            seller.AddItem("TEA-1", 7, 3, Now.AddDays(-40), Now.AddDays(2));
            seller.AddItem("OLD-1", 1, 2, Now.AddDays(-40), Now.AddDays(-10));
            var export = new ExportAllSelling
            {
                ConnectionPointer = new ConnectionPointer<EbayConnection>(SignedIn),
                OutputFile = NewFile("ExportAllSelling", "selling.xml"),
                PageSize = 1
            };

            var run = WorkflowHost.SaveAndRun("ebay-export-all-selling", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var items = Elements(export.OutputFile, "Item");
            Assert.Equal(new[] { "MUG-1", "TEA-1" }, items.Select(i => i.Value("SKU")));
            Assert.Equal(new[] { "5", "7" }, items.Select(i => i.Value("Quantity")));
            Assert.Equal(2, seller.Requests.Count);

            export.ConnectionPointer = new ConnectionPointer<EbayConnection>(WrongToken);
            run = WorkflowHost.SaveAndRun("ebay-export-all-selling-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Invalid IAF token."));
        }

        [Fact]
        public void SignInFromTheEditorFetchesTheSellersTokenThatAnExportRunsWith()
        {
            Start().AddItem("MUG-1", 5, 9.5, Now.AddDays(-3), Now.AddDays(27));
            using var form = new Form();
            var editor = new EbayConnectionEditor();
            form.Controls.Add(editor);
            form.Show();
            editor.Connection = new EbayConnection();

            SignInBrowser.Play(() => editor.Controls.OfType<Button>().Single().PerformClick());

            Assert.Contains("isAuthSuccessful=true", SignInBrowser.Visited.Last().Query);
            Assert.Equal(new[] { "MUG-1" }, ExportedSkus(Save((EbayConnection)editor.Connection)));
        }

        [Fact]
        public void EbayLoginSignsInAndKeepsTheSellersTokenInTheWorkflowVariables()
        {
            Start().AddItem("MUG-1", 5, 9.5, Now.AddDays(-3), Now.AddDays(27));
            (Core.Workflow Workflow, MemoryLog Log) run = default;

            SignInBrowser.Play(() => run = WorkflowHost.SaveAndRun("ebay-login", null, new EbayLogin()));

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var variables = run.Workflow.Variables;
            Assert.Equal(new[] { "MUG-1" }, ExportedSkus(Save(new EbayConnection { UserToken = variables.Search("Ebay.UserToken"), ExpiryDate = DateTime.Parse(variables.Search("Ebay.ExpiryDate")) })));
        }

        static IEnumerable<string> ExportedSkus(EbayConnection connection)
        {
            var export = new ExportAllSelling { ConnectionPointer = new ConnectionPointer<EbayConnection>(connection), OutputFile = NewFile("ExportAllSelling", "selling.xml") };
            var run = WorkflowHost.SaveAndRun("ebay-signed-in", null, export);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            return Elements(export.OutputFile, "Item").Select(i => i.Value("SKU"));
        }
    }
}
