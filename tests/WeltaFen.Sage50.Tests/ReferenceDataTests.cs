using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage50.Tests.TestCompany;

namespace WeltaFen.Sage50.Tests
{
    /// <summary>The exports of the company's lists, run together in one workflow as a user would chain them.</summary>
    public class ReferenceDataTests
    {
        [Fact]
        public void ListExportsWriteTheCompanysCurrenciesDepartmentsCategoriesCouriersAndProducts()
        {
            new LedgerTests().ImportStockTransactionsMovesStockAndFailsAnUnknownProduct();
            var workspace = Open();
            Add(workspace, "DepartmentData", ("NUMBER", 1), ("NAME", "Retail"));
            Add(workspace, "DepartmentData", ("NUMBER", 2), ("NAME", "Trade"));
            Add(workspace, "CourierWWWData", ("NUMBER", 1), ("NAME", "Parcel Co"), ("WWW", "parcel.test"));
            Add(workspace, "CourierWWWData", ("NUMBER", 2), ("NAME", "Van Ltd"), ("WWW", "van.test"));
            workspace.Disconnect();
            Sql("INSERT INTO STOCK_CAT (NUMBER, NAME) VALUES (1, 'Hardware'), (2, 'Spares'), (3, '')");
            var folder = WorkflowHost.NewFolder("lists");
            string File(string name) => Path.Combine(folder, name + ".xml");
            Task Export(Task task, string name)
            {
                dynamic export = task;
                export.ConnectionPointer = Connection;
                export.OutputFile = FileValue(File(name));
                export.ExportSettings.ExportType = ExportTypeEnum.All;
                return task;
            }

            var (workflow, log) = WorkflowHost.SaveAndRun("lists", null,
                Export(new ExportCurrencies(), "currencies"), Export(new ExportDepartments(), "departments"), Export(new ExportStockCategories(), "categories"),
                Export(new ExportCouriers(), "couriers"), Export(new ExportInventory(), "inventory"));

            Assert.All(workflow.Tasks, t => Assert.True(t.Success, log.All));
            string[] Values(string name, string element) => XDocument.Load(File(name)).Descendants(element).Select(e => e.Value).ToArray();
            Assert.Equal(new[] { "GBP" }, Values("currencies", "Code"));
            Assert.Equal(new[] { "Retail", "Trade" }, Values("departments", "Name"));
            Assert.Equal(new[] { "Hardware", "Spares" }, Values("categories", "Name"));
            Assert.Equal(new[] { "Parcel Co", "Van Ltd" }, Values("couriers", "Name"));
            Assert.Contains("WIDGET", Values("inventory", "Sku"));
        }

        [Fact]
        public void ExportDepartmentsListsTheAccountsOfTheDepartmentsNumber()
        {
            var file = Path.Combine(WorkflowHost.NewFolder("department-accounts"), "departments.xml");
            var task = new ExportDepartments { ConnectionPointer = Connection, OutputFile = FileValue(file) };
            task.ExportSettings.ExportType = ExportTypeEnum.All;
            var workspace = Open();
            Add(workspace, "DepartmentData", ("NUMBER", 7), ("NAME", "Online"), ("REFERENCE", 70));
            Add(workspace, "SalesRecord", ("ACCOUNT_REF", "WEB07"), ("NAME", "Web Shopper"), ("CURRENCY", 1), ("DEPT_NUMBER", 7));
            Add(workspace, "PurchaseRecord", ("ACCOUNT_REF", "HOST07"), ("NAME", "Web Host"), ("CURRENCY", 1), ("DEPT_NUMBER", 7));
            workspace.Disconnect();
            try
            {
                var (workflow, log) = WorkflowHost.SaveAndRun("department-accounts", null, task);
                Assert.True(workflow.Tasks[0].Success, log.All);
            }
            finally
            {
                // The list export above expects only its own departments.
                Sql("DELETE FROM DEPARTMENT WHERE NUMBER = 7");
            }

            var online = XDocument.Load(file).Descendants("Department").Single(d => (string)d.Element("Name") == "Online");
            string[] Accounts(string list) => online.Elements(list).Elements("AccountReference").Select(e => e.Value).ToArray();
            Assert.Equal(new[] { "WEB07" }, Accounts("Customers"));
            Assert.Equal(new[] { "HOST07" }, Accounts("Suppliers"));
        }
    }
}
