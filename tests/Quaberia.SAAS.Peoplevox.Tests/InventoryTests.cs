using System.Collections.Generic;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Enums;
using Quaberia.SAAS.Peoplevox.Objects;
using Quaberia.SAAS.Peoplevox.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.SAAS.Peoplevox.Tests
{
    public class InventoryTests
    {
        [Fact]
        public void ExportInventoryGathersStockPerSiteWithItemTypesAndChanges()
        {
            var pvx = Peoplevox.Start();
            pvx.Add("Sites", "Name", "Leeds warehouse", "Reference", "LDS");
            pvx.Add("Sites", "Name", "York store", "Reference", "YRK");
            pvx.Add("Item types", "ItemCode", "MUG-1", "Name", "Blue mug", "Barcode", "5000002");
            pvx.Add("Item types", "ItemCode", "CUP-1", "Name", "Red cup", "Barcode", "5000003");
            pvx.Add("Item inventory summary all sites", "Item code", "MUG-1", "Item name", "Blue mug", "On hand", "15", "Allocated", "3", "Available", "12");
            pvx.Add("Item inventory summary all sites", "Item code", "CUP-1", "Item name", "Red cup", "On hand", "4", "Allocated", "0", "Available", "4");
            pvx.Add("Item inventory summary", "Item code", "MUG-1", "Item name", "Blue mug", "On hand", "11", "Allocated", "3", "Available", "8", "Site reference", "LDS", "Description", "350ml stoneware");
            pvx.Add("Item inventory summary", "Item code", "MUG-1", "Item name", "Blue mug", "On hand", "4", "Allocated", "0", "Available", "4", "Site reference", "YRK");
            pvx.Add("Item inventory summary", "Item code", "CUP-1", "Item name", "Red cup", "On hand", "4", "Allocated", "0", "Available", "4", "Site reference", "YRK");
            pvx.Add("Incremental Changes Report V1", "Item code", "MUG-1", "Item current available quantity", "8", "Incremental change ID", "7", "Timestamp", "02/03/2024 09:00:00", "Site reference", "LDS");

            var inventory = new ExportInventory { ConnectionPointer = Peoplevox.Connection(), OutputFile = Peoplevox.NewFile("inventory.xml"), ApiCallDelay = 0, ExportItemTypes = true, ExportItemInventorySummary = true, ExportItemInventoryChanges = true };
            var run = WorkflowHost.SaveAndRun("peoplevox-export-inventory", null, inventory);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var items = Peoplevox.Records(inventory.OutputFile);
            Assert.Equal(new[] { "MUG-1:15", "CUP-1:4" }, items.Select(i => (string)i.Element("ItemCode") + ":" + (string)i.Element("TotalOnHand")));
            Assert.Equal(new[] { "LDS:11", "YRK:4" }, items[0].Element("Sites").Elements().Select(s => (string)s.Element("Reference") + ":" + (string)s.Element("OnHand")));
            Assert.Equal(new[] { "LDS:0", "YRK:4" }, items[1].Element("Sites").Elements().Select(s => (string)s.Element("Reference") + ":" + (string)s.Element("OnHand")));
            Assert.Equal("350ml stoneware", (string)items[0].Element("Sites").Elements().First().Element("InventorySummary").Element("Description"));
            Assert.Equal("7", (string)items[0].Element("Sites").Elements().First().Element("InventoryChanges").Element("InventoryChange").Element("IncrementalChangeID"));
            Assert.Equal("Red cup", (string)items[1].Element("ItemTypes").Element("ItemType").Element("Name"));

            inventory.SearchClauses = new List<SearchClause> { new SearchClause("[Bin]", false, OperatorEnum.AND, ComparisonEnum.Equals, "A-01") };
            run = WorkflowHost.SaveAndRun("peoplevox-export-inventory-bad-clause", null, inventory);

            Assert.NotEqual(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The field 'Bin' is not in the template 'Item inventory summary all sites'"));
        }

        /// <summary>Ends the warehouse's sessions before the second page of item types (after Update(10)); cancels the run at the twelfth.</summary>
        class SessionEndsAfterFirstItemTypesPage : IProgress
        {
            public PeoplevoxApi.PeoplevoxStandIn Pvx;
            int _pages = -1;
            public bool Cancelled { get { if (_pages >= 0 && ++_pages == 2) Pvx.Reset(); return _pages > 12; } set { } }
            public void Update(int progress) { if (progress == 10) _pages = 0; }
            public void Cancel() { }
            public void Complete() { }
        }

        [Fact]
        public void ExportInventoryStopsPagingItemTypesOnceAPageFails()
        {
            var pvx = Peoplevox.Start();
            pvx.Add("Item types", "ItemCode", "MUG-1", "Name", "Blue mug");
            pvx.Add("Item types", "ItemCode", "CUP-1", "Name", "Red cup");
            var inventory = new ExportInventory { ConnectionPointer = Peoplevox.Connection(), OutputFile = Peoplevox.NewFile("inventory.xml"), ApiCallDelay = 0, ItemsPerPage = 1, ExportItemTypes = true };
            var log = new MemoryLog();
            RunTime.RunWorkflow(WorkflowHost.Save("peoplevox-export-inventory-session-ends", inventory), new SessionEndsAfterFirstItemTypesPage { Pvx = pvx }, log);

            Assert.Single(log.Errors, e => e.Contains("Failed to retrieve all Item types"));
        }
    }
}
