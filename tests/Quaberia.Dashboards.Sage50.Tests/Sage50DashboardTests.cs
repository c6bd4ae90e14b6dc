using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Database;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Common.Models;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Dashboards.Sage50.DashboardElements;
using Quaberia.Dashboards.Sage50.Editors;
using Quaberia.Sage.Sage50.Objects;
using Quaberia.Tests.Shared;
using SageDataObject120;
using Xunit;

namespace Quaberia.Dashboards.Sage50.Tests
{
    /// <summary>
    /// A stand-in Sage 50 company (its store filled through the data objects, read by the elements'
    /// queries through the ODBC data source SageLine50v29) with sales orders, quotes, invoices,
    /// purchase orders, audit transactions and customer balances dated today, 10, 100 and 400
    /// days ago; credits and quotes on invoices only 100 days ago, so that the day's and the month's
    /// query of them finds no rows; and a company with no records at all.
    /// </summary>
    public class Sage50DashboardTests
    {
        static readonly DateTime T = DateTime.Today;
        static readonly (DateTime Date, int Type, int Status, double Net)[] SalesOrders =
            { (T, 0, 0, 100), (T, 1, 0, 50), (T, 0, 3, 999), (T.AddDays(-100), 3, 0, 20), (T.AddDays(-10), 2, 0, 200), (T.AddDays(-100), 4, 0, 30), (T.AddDays(-100), 0, 0, 400), (T.AddDays(-400), 0, 0, 800), (T, 9, 0, 70), (T.AddDays(-10), 9, 0, 30) };
        static readonly (DateTime Date, int Type, double Net)[] Invoices =
            { (T, 0, 500), (T.AddDays(-10), 1, 250), (T.AddDays(-100), 3, 40), (T.AddDays(-100), 4, 10), (T.AddDays(-100), 6, 15), (T.AddDays(-100), 8, 45), (T.AddDays(-400), 0, 1000) };
        static readonly (DateTime Date, double Net)[] PurchaseOrders = { (T, 120), (T.AddDays(-10), 80), (T.AddDays(-100), 300), (T.AddDays(-400), 50) };
        static readonly (DateTime Date, string Type, double Net)[] Transactions = { (T, "SI", 100), (T.AddDays(-10), "SI", 60), (T.AddDays(-100), "SI", 20), (T, "SR", 35), (T.AddDays(-400), "SI", 5) };
        static ConnectionPointer<Sage50Company> _connection;

        public Sage50DashboardTests()
        {
            if (_connection != null) return;
            WorkflowHost.Init();
            RunTime.UpdateDatabaseSettings();
            RunTime.CreateLogDatabase(out var created);
            using (var database = new QuaberiaDatabase()) database.Upgrade();
            using (var logDatabase = new LogDatabase()) logDatabase.Upgrade(created);
            var dataPath = Path.Combine(WorkflowHost.NewFolder("sage50-dashboards"), "ACCDATA");
            Directory.CreateDirectory(dataPath);
            File.WriteAllText(Path.Combine(dataPath, "..", "odbc.ini"), "[SageLine50v29]\nDriver=" + Path.Combine(WorkflowHost.ProgramFolder, "libsageline50odbc.so") + "\n");
            Environment.SetEnvironmentVariable("ODBCINI", Path.Combine(dataPath, "..", "odbc.ini"));
            var workspace = Open(dataPath);
            int number = 0;
            foreach (var o in SalesOrders) Add(workspace, "SopData", ("ORDER_NUMBER", ++number), ("ORDER_DATE", o.Date), ("ORDER_TYPE_CODE", o.Type), ("STATUS", o.Status), ("INVOICE_NET", o.Net));
            foreach (var i in Invoices) Add(workspace, "InvoiceData", ("INVOICE_NUMBER", ++number), ("INVOICE_DATE", i.Date), ("INVOICE_TYPE_CODE", i.Type), ("INVOICE_NET", i.Net));
            foreach (var p in PurchaseOrders) Add(workspace, "PopData", ("ORDER_NUMBER", ++number), ("ORDER_DATE", p.Date), ("INVOICE_NET", p.Net));
            foreach (var t in Transactions) Add(workspace, "HeaderData", ("HEADER_NUMBER", ++number), ("TRAN_NUMBER", number), ("TYPE", t.Type), ("DATE", t.Date), ("NET_AMOUNT", t.Net));
            foreach (var balance in new[] { 150.0, 250, -40, 0 }) Add(workspace, "SalesRecord", ("ACCOUNT_REF", "C" + ++number), ("NAME", "Customer " + number), ("BALANCE", balance));
            workspace.Disconnect();
            _connection = Company(dataPath);
        }

        static WorkSpace Open(string dataPath)
        {
            var workspace = (WorkSpace)new SDOEngine().Workspaces.Add("Tests");
            workspace.Connect(dataPath, "manager", string.Empty, "Tests");
            return workspace;
        }

        static ConnectionPointer<Sage50Company> Company(string dataPath)
        {
            var company = new Sage50Company { DataPath = dataPath, Title = "Sage 50 " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            using (var service = new ConnectionService()) service.SaveConnection(company);
            return new ConnectionPointer<Sage50Company>(company);
        }

        static void Add(WorkSpace workspace, string type, params (string Field, object Value)[] values)
        {
            var record = (SDOObject)workspace.CreateObject(type);
            record.AddNew();
            foreach (var value in values) record.Fields.Item(value.Field).Value = value.Value;
            Assert.True(record.Update());
        }

        /// <summary>What an element named Module + Measure + Period shows for the records above.</summary>
        static double Expected(string element)
        {
            if (element.StartsWith("TotalDebtors")) return 400;
            if (element.StartsWith("TotalCreditors")) return 40;
            var name = Regex.Match(element, "^(SalesOrder|Quote|Invoice|PurchaseOrder|Transaction)(Count|Total|Average)(Dtd|Mtd|Ytd)");
            var from = name.Groups[3].Value == "Dtd" ? T : name.Groups[3].Value == "Mtd" ? new DateTime(T.Year, T.Month, 1) : new DateTime(T.Year, 1, 1);
            IEnumerable<(DateTime Date, double Net)> main, less = new (DateTime, double)[0];
            switch (name.Groups[1].Value)
            {
                case "SalesOrder":
                    main = SalesOrders.Where(o => o.Type <= 2 && o.Status != 3).Select(o => (o.Date, o.Net));
                    less = SalesOrders.Where(o => (o.Type == 3 || o.Type == 4) && o.Status != 3).Select(o => (o.Date, o.Net));
                    break;
                case "Quote":
                    main = SalesOrders.Where(o => o.Type == 9).Select(o => (o.Date, o.Net)).Concat(Invoices.Where(i => i.Type == 6 || i.Type == 8).Select(i => (i.Date, i.Net)));
                    break;
                case "Invoice":
                    main = Invoices.Where(i => i.Type <= 2).Select(i => (i.Date, i.Net));
                    less = Invoices.Where(i => i.Type == 3 || i.Type == 4).Select(i => (i.Date, i.Net));
                    break;
                case "PurchaseOrder":
                    main = PurchaseOrders;
                    break;
                default:
                    main = Transactions.Where(t => t.Type == "SI").Select(t => (t.Date, t.Net));
                    break;
            }
            var rows = main.Where(r => r.Date >= from).ToList();
            return name.Groups[2].Value == "Count" ? rows.Count : name.Groups[2].Value == "Total" ? rows.Sum(r => r.Net) - less.Where(r => r.Date >= from).Sum(r => r.Net) : rows.Sum(r => r.Net) / rows.Count;
        }

        static Sage50Dashboard Dashboard(string file, params BaseDashboardElement[] elements)
        {
            var dashboard = new Sage50Dashboard { ConnectionPointer = _connection, OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder("pages"), file)) };
            dashboard.DashboardSettings.Elements.AddRange(elements);
            return dashboard;
        }

        /// <summary>An element of each type the dashboard designer offers (those of the assembly its type editor names), titled with its type's name.</summary>
        static BaseDashboardElement[] DesignerElements() => new Sage50DashboardTypeEditor().LoadDashboardElementsFrom.GetTypes().Where(t => typeof(BaseDashboardElement).IsAssignableFrom(t) && !t.IsAbstract)
            .Select(t => { var e = (BaseDashboardElement)Activator.CreateInstance(t); e.Title = t.Name; return e; }).ToArray();

        [Fact]
        public void TheDashboardShowsEveryElementOfTheDesignerWithItsValueFromTheStore()
        {
            var dashboard = Dashboard("sage50.html", DesignerElements());

            var run = WorkflowHost.SaveAndRun("sage50-dashboard", null, dashboard);

            Assert.True(run.Log.Errors.Count == 0, run.Log.All);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var page = (DashboardPage)run.Workflow.Object;
            Assert.Equal(34, page.Elements.Count);
            Assert.All(page.Elements, e => Assert.True(Math.Abs(Expected(e.Title) - ((NumericElementData)e.Data).RawValue) < 1e-9, e.Title + " = " + ((NumericElementData)e.Data).RawValue + ", expected " + Expected(e.Title)));
            Assert.Matches("TotalDebtorsDashboardElement</div>\\s*<div class=\"value\">400</div>", File.ReadAllText(dashboard.OutputFile));
        }

        [Fact]
        public void ACompanyWithNoRowsToSumShowsNoughtsAndADashboardWithoutAConnectionFailsAndWritesNoPage()
        {
            // No purchase orders, ledger entries or balances in the month, the year or ever.
            var dataPath = Path.Combine(WorkflowHost.NewFolder("sage50-empty"), "ACCDATA");
            Directory.CreateDirectory(dataPath);
            Open(dataPath).Disconnect();
            var empty = Dashboard("empty.html", DesignerElements());
            empty.ConnectionPointer = Company(dataPath);
            var none = Dashboard("none.html", new TotalDebtorsDashboardElement { Title = "Debtors" });
            none.ConnectionPointer = new ConnectionPointer<Sage50Company>(Guid.Empty);

            var run = WorkflowHost.SaveAndRun("sage50-dashboard-bad", null, empty, none);

            Assert.Equal(new[] { "No connection to Sage 50." }, run.Log.Errors);
            Assert.Equal(new[] { ResultCode.Success, ResultCode.Fail }, run.Workflow.Tasks.Select(t => t.LastResult).ToArray());
            Assert.All(((DashboardPage)run.Workflow.Object).Elements, e => Assert.True(((NumericElementData)e.Data).RawValue == 0, e.Title));
            Assert.True(File.Exists((string)empty.OutputFile.Value) && !File.Exists((string)none.OutputFile.Value));
        }
    }
}
