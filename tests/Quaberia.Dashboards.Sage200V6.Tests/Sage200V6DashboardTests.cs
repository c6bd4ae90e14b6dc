using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Common.Models;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Dashboards.Sage200V6.DashboardElements;
using Quaberia.Dashboards.Sage200V6.Editors;
using Quaberia.Dashboards.Sage200V6.UI;
using Quaberia.Tests.Shared;
using Sage.ObjectStore;
using WeltaFen.Sage200V6.Helpers;
using Xunit;

namespace Quaberia.Dashboards.Sage200V6.Tests
{
    /// <summary>
    /// A stand-in Sage 200 company whose store holds posted customer transactions, sales orders
    /// with their profit analysis, purchase orders and customer balances dated today, 10, 100 and
    /// 400 days ago, read by the elements' queries through the SQL Server ODBC driver stand-in.
    /// </summary>
    public class Sage200V6DashboardTests
    {
        static readonly DateTime T = DateTime.Today;
        static readonly (DateTime Date, long Type, decimal Goods)[] Transactions = { (T, 4, 100), (T.AddDays(-10), 4, 60), (T.AddDays(-100), 4, 20), (T, 6, 35), (T, 5, 12), (T.AddDays(-400), 4, 5) };
        static readonly (DateTime Date, long Type, decimal Net, decimal? Profit)[] SalesOrders = { (T, 0, 100, 30), (T, 1, 50, 10), (T.AddDays(-10), 0, 200, 70), (T.AddDays(-100), 0, 400, null), (T.AddDays(-400), 0, 800, 300) };
        static readonly (DateTime Date, decimal Net)[] PurchaseOrders = { (T, 120), (T.AddDays(-10), 80), (T.AddDays(-100), 300), (T.AddDays(-400), 50) };
        static readonly decimal[] Balances = { 150, 250, -40, 0 };
        static ConnectionPointer<Sage200Company> _connection;

        public Sage200V6DashboardTests()
        {
            if (_connection != null) return;
            WorkflowHost.InitDatabases();
            // The SQL Server ODBC driver, as a Sage 200 installation registers it.
            var drivers = WorkflowHost.NewFolder("odbc");
            File.WriteAllText(Path.Combine(drivers, "odbcinst.ini"), "[SQL Server]\nDriver=" + Path.Combine(WorkflowHost.ProgramFolder, "libsage200sqlodbc.so") + "\n");
            Environment.SetEnvironmentVariable("ODBCSYSINI", drivers);
            var companies = WorkflowHost.NewFolder("sage200-companies");
            Environment.SetEnvironmentVariable("SAGE200_COMPANIES", companies);

            var store = CompanyStore.Open(Path.Combine(companies, "Dashboards Ltd"));
            // The company holds its trader transaction types from the start (4 Invoice, 5 Credit Note, 6 receipt, 7 payment).
            foreach (var t in Transactions) store.Insert("SLPostedCustomerTran", Row(("TransactionDate", t.Date), ("SYSTraderTranTypeID", t.Type), ("GoodsValueInAccountCurrency", t.Goods)));
            foreach (var o in SalesOrders)
            {
                var order = store.Insert("SOPOrderReturn", Row(("DocumentDate", o.Date), ("DocumentTypeID", o.Type), ("TotalNetValue", o.Net)));
                if (o.Profit.HasValue) store.Insert("SOPOrderProfitAnalysis", Row(("SOPOrderReturnID", order["SOPOrderReturnID"]), ("EstimatedProfitValue", o.Profit.Value)));
            }
            foreach (var p in PurchaseOrders) store.Insert("POPOrderReturn", Row(("DocumentDate", p.Date), ("TotalNetValue", p.Net)));
            foreach (var b in Balances) store.Insert("SLCustomerAccount", Row(("AccountBalance", b)));
            store.Save();

            var company = new Sage200Company { CompanyName = "Dashboards Ltd", Title = "Sage 200 v6 " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            using (var service = new ConnectionService()) service.SaveConnection(company);
            _connection = new ConnectionPointer<Sage200Company>(company);
        }

        static StoreRow Row(params (string Column, object Value)[] values)
        {
            var row = new StoreRow();
            foreach (var value in values) row[value.Column] = value.Value;
            return row;
        }

        /// <summary>What an element named Module + Measure + Period shows for the records above.</summary>
        static double Expected(string element)
        {
            if (element.StartsWith("TotalDebtors")) return 400;
            if (element.StartsWith("TotalCreditors")) return 40;
            if (element.StartsWith("CustomQuery")) return Balances.Length;
            var name = Regex.Match(element, "^(Invoice|SalesOrder|PurchaseOrder|Transaction)(Count|Total|Average|Profit)(Dtd|Mtd|Ytd)");
            var from = name.Groups[3].Value == "Dtd" ? T : name.Groups[3].Value == "Mtd" ? new DateTime(T.Year, T.Month, 1) : new DateTime(T.Year, 1, 1);
            IEnumerable<(DateTime Date, decimal Value)> rows;
            switch (name.Groups[1].Value)
            {
                case "SalesOrder":
                    rows = SalesOrders.Where(o => o.Type == 0 && (name.Groups[2].Value != "Profit" || o.Profit.HasValue)).Select(o => (o.Date, name.Groups[2].Value == "Profit" ? o.Profit.Value : o.Net));
                    break;
                case "PurchaseOrder":
                    rows = PurchaseOrders;
                    break;
                default:
                    // Invoices and the transaction elements' default type (Sales Invoice) are type 4.
                    rows = Transactions.Where(t => t.Type == 4).Select(t => (t.Date, t.Goods));
                    break;
            }
            var found = rows.Where(r => r.Date >= from).Select(r => (double)r.Value).ToList();
            return name.Groups[2].Value == "Count" ? found.Count : name.Groups[2].Value == "Average" ? found.Sum() / found.Count : found.Sum();
        }

        static Sage200Dashboard Dashboard(string file, params BaseDashboardElement[] elements)
        {
            var dashboard = new Sage200Dashboard { ConnectionPointer = _connection, OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder("pages"), file)) };
            dashboard.DashboardSettings.Elements.AddRange(elements);
            return dashboard;
        }

        [Fact]
        public void TheDashboardShowsEveryElementOfTheDesignerWithItsValueFromTheCompany()
        {
            // The element types the dashboard designer offers: those of the assembly its type editor names.
            var elements = new Sage200DashboardTypeEditor().LoadDashboardElementsFrom.GetTypes().Where(t => typeof(BaseDashboardElement).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => (BaseDashboardElement)Activator.CreateInstance(t)).ToList();
            elements.ForEach(e => e.Title = e.GetType().Name);
            elements.OfType<CustomQueryDashboardElement>().Single().QueryObj.Value = "SELECT COUNT(*) AS Customers FROM [SLCustomerAccount]";
            var dashboard = Dashboard("sage200.html", elements.ToArray());

            var run = WorkflowHost.SaveAndRun("sage200v6-dashboard", null, dashboard);

            Assert.True(run.Log.Errors.Count == 0, run.Log.All);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var page = (DashboardPage)run.Workflow.Object;
            Assert.Equal(39, page.Elements.Count);
            Assert.All(page.Elements, e => Assert.True(Math.Abs(Expected(e.Title) - ((NumericElementData)e.Data).RawValue) < 1e-9, e.Title + " = " + ((NumericElementData)e.Data).RawValue + ", expected " + Expected(e.Title)));
            Assert.Matches("TotalDebtorsDashboardElement</div>\\s*<div class=\"value\">400</div>", File.ReadAllText(dashboard.OutputFile));
        }

        [Fact]
        public void AQueryOnAnUnknownTableAnUnknownCompanyOrNoConnectionFailsAndWritesNoPage()
        {
            var unknownTable = Dashboard("unknown-table.html", new TransactionCountDtdDashboardElement { Title = "Payments", TransactionType = TransactionTypeEnum.SalesPayment },
                new CustomQueryDashboardElement { Title = "Suppliers", QueryObj = new QuaberiaObject(QuaberiaObjectType.StaticValue, "SELECT COUNT(*) FROM [PLSupplierAccountMissing]") }, new TotalDebtorsDashboardElement { Title = "Debtors" });
            var other = new Sage200Company { CompanyName = "No Such Company", Title = "Sage 200 v6 " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            using (var service = new ConnectionService()) service.SaveConnection(other);
            var unknownCompany = Dashboard("unknown-company.html", new TotalDebtorsDashboardElement { Title = "Debtors" });
            unknownCompany.ConnectionPointer = new ConnectionPointer<Sage200Company>(other);
            var none = Dashboard("none.html", new TotalDebtorsDashboardElement { Title = "Debtors" });
            none.ConnectionPointer = new ConnectionPointer<Sage200Company>(Guid.Empty);

            var run = WorkflowHost.SaveAndRun("sage200v6-dashboard-bad", null, unknownTable, unknownCompany, none);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Fail, t.LastResult));
            Assert.Equal(new[] { 1, 1 }, new[] { run.Workflow.Tasks[0].OutCount, run.Workflow.Tasks[0].ErrorCount });
            Assert.Contains(run.Log.Errors, e => e.Contains("no such table: PLSupplierAccountMissing"));
            Assert.Contains("Failed to get the value of the 'Suppliers' element.", run.Log.Errors);
            Assert.Contains(run.Log.Errors, e => e.Contains("Company 'No Such Company' not found."));
            Assert.Contains("No connection to Sage 200.", run.Log.Errors);
            Assert.False(new[] { unknownTable, unknownCompany, none }.Any(d => File.Exists((string)d.OutputFile.Value)));
        }
    }
}
