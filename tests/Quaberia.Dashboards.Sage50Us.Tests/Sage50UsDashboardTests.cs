using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Common.Models;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Dashboards.Sage50Us.DashboardElements;
using Quaberia.Dashboards.Sage50Us.Editors;
using Quaberia.ERP.Sage50US;
using Quaberia.Tests.Shared;
using Sage.Peachtree.API;
using Xunit;

namespace Quaberia.Dashboards.Sage50Us.Tests
{
    /// <summary>
    /// A stand-in Sage 50 US company (created as the accounts program does, listed for the SDK) whose
    /// database, read by the elements' queries through the ODBC driver "Pervasive ODBC Engine
    /// Interface", holds journal entries (sales orders, invoices, purchase orders, quotes, a receipt,
    /// some opening balances) dated today, 10, 100 and 400 days ago, and customer balances.
    /// </summary>
    public class Sage50UsDashboardTests
    {
        static readonly DateTime T = DateTime.Today;
        static readonly (int Journal, int BeginningBalance, DateTime Date, double[] Lines)[] Entries =
        {
            (19, 0, T, new[] { -100.0, -50 }), (19, 0, T.AddDays(-10), new[] { -200.0 }), (19, 1, T, new[] { -999.0 }), (19, 0, T.AddDays(-100), new[] { -400.0 }), (19, 0, T.AddDays(-400), new[] { -800.0 }),
            (8, 0, T, new[] { -500.0 }), (10, 0, T.AddDays(-10), new[] { -250.0, -30 }), (8, 1, T, new[] { -77.0 }), (8, 0, T.AddDays(-400), new[] { -1000.0 }),
            (18, 0, T, new[] { 120.0 }), (18, 0, T.AddDays(-10), new[] { 80.0 }), (18, 0, T.AddDays(-100), new[] { 300.0 }),
            (21, 0, T, new[] { -70.0 }), (21, 0, T.AddDays(-10), new[] { -30.0 }), (3, 0, T, new[] { -45.0 })
        };
        static readonly double[] Balances = { 150, 250, -40, 0 };
        static ConnectionPointer<Sage50USConnection> _connection;

        public Sage50UsDashboardTests()
        {
            if (_connection != null) return;
            WorkflowHost.InitDatabases();
            // The driver of the company database, as the accounts program's set-up registers it.
            var drivers = WorkflowHost.NewFolder("odbc");
            File.WriteAllText(Path.Combine(drivers, "odbcinst.ini"), "[Pervasive ODBC Engine Interface]\nDriver=" + Path.Combine(WorkflowHost.ProgramFolder, "libpervasiveodbc.so") + "\n");
            Environment.SetEnvironmentVariable("ODBCSYSINI", drivers);
            var database = "DASH" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
            var path = Path.Combine(WorkflowHost.NewFolder("sage50us-dashboards"), database);
            CompanyStore.Create(path, "Dashboards Inc");
            CompanyStore.SetOdbcPassword(path, "secret");

            using (var odbc = new OdbcConnection("Driver={Pervasive ODBC Engine Interface};DBQ=" + database + ";ServerName=localhost;UID=Peachtree;PWD=secret;"))
            {
                odbc.Open();
                int post = 0;
                foreach (var e in Entries)
                {
                    // A DATE is compared as the timestamp of its midnight.
                    Execute(odbc, "INSERT INTO JrnlHdr (PostOrder, JournalEx, IsBegBal, TransactionDate, Reference) VALUES (?, ?, ?, ?, ?)", ++post, e.Journal, e.BeginningBalance, e.Date.ToString("yyyy-MM-dd 00:00:00"), "REF" + post);
                    Execute(odbc, "INSERT INTO JrnlRow (PostOrder, RowType, RowNumber, DistNumber, Amount) VALUES (?, 0, 0, 0, ?)", post, -e.Lines.Sum());
                    for (int line = 0; line < e.Lines.Length; line++) Execute(odbc, "INSERT INTO JrnlRow (PostOrder, RowType, RowNumber, DistNumber, Amount) VALUES (?, 0, ?, ?, ?)", post, line + 1, line + 1, e.Lines[line]);
                }
                for (int i = 0; i < Balances.Length; i++) Execute(odbc, "INSERT INTO Customers (CustomerID, Balance) VALUES (?, ?)", "C" + i, Balances[i]);
            }

            var company = new Sage50USConnection { ServerName = "localhost", CompanyName = "Dashboards Inc", CompanyPath = path, OdbcPassword = "secret", Title = "Sage 50 US " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            using (var service = new ConnectionService()) service.SaveConnection(company);
            _connection = new ConnectionPointer<Sage50USConnection>(company);
        }

        static void Execute(OdbcConnection odbc, string sql, params object[] values)
        {
            using (var command = new OdbcCommand(sql, odbc))
            {
                foreach (var value in values) command.Parameters.AddWithValue("?", value);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>What an element named Module + Measure + Period shows for the entries above.</summary>
        static double Expected(string element)
        {
            if (element.StartsWith("Debtor")) return 400;
            if (element.StartsWith("Creditor")) return -40;
            if (element.StartsWith("CustomQuery")) return Balances.Length;
            var name = Regex.Match(element, "^(SalesOrder|SalesInvoice|PurchaseOrder|Quote)(Count|Total|Average)(Dtd|Mtd|Ytd)");
            var from = name.Groups[3].Value == "Dtd" ? T : name.Groups[3].Value == "Mtd" ? new DateTime(T.Year, T.Month, 1) : new DateTime(T.Year, 1, 1);
            var journals = new Dictionary<string, int[]> { ["SalesOrder"] = new[] { 19 }, ["SalesInvoice"] = new[] { 8, 10 }, ["PurchaseOrder"] = new[] { 18 }, ["Quote"] = new[] { 21 } }[name.Groups[1].Value];
            var rows = Entries.Where(e => journals.Contains(e.Journal) && e.Date >= from).ToList();
            var total = Math.Abs(rows.Where(e => e.BeginningBalance == 0).Sum(e => e.Lines.Sum()));
            // The sales order counts take opening balances in; the other counts leave them out.
            var count = rows.Count(e => e.BeginningBalance == 0 || name.Groups[1].Value == "SalesOrder");
            return name.Groups[2].Value == "Count" ? count : name.Groups[2].Value == "Total" ? total : total / count;
        }

        static Sage50UsDashboard Dashboard(string file, params BaseDashboardElement[] elements)
        {
            var dashboard = new Sage50UsDashboard { ConnectionPointer = _connection, OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder("pages"), file)) };
            dashboard.DashboardSettings.Elements.AddRange(elements);
            return dashboard;
        }

        [Fact]
        public void TheDashboardShowsEveryElementOfTheDesignerWithItsValueFromTheCompany()
        {
            // The element types the dashboard designer offers: those of the assembly its type editor names.
            var elements = new Sage50UsDashboardTypeEditor().LoadDashboardElementsFrom.GetTypes().Where(t => typeof(BaseDashboardElement).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => (BaseDashboardElement)Activator.CreateInstance(t)).ToList();
            elements.ForEach(e => e.Title = e.GetType().Name);
            elements.OfType<CustomQueryDashboardElement>().Single().CustomQuery.Value = "SELECT COUNT(*) FROM Customers";
            var dashboard = Dashboard("sage50us.html", elements.ToArray());

            var run = WorkflowHost.SaveAndRun("sage50us-dashboard", null, dashboard);

            Assert.True(run.Log.Errors.Count == 0, run.Log.All);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var page = (DashboardPage)run.Workflow.Object;
            Assert.Equal(39, page.Elements.Count);
            Assert.All(page.Elements, e => Assert.True(Math.Abs(Expected(e.Title) - ((NumericElementData)e.Data).RawValue) < 1e-9, e.Title + " = " + ((NumericElementData)e.Data).RawValue + ", expected " + Expected(e.Title)));
            Assert.Matches("DebtorTotalDashboardElement</div>\\s*<div class=\"value\">400</div>", File.ReadAllText(dashboard.OutputFile));
        }

        [Fact]
        public void AConnectionWithoutTheOdbcPasswordOrNoConnectionFailsAndWritesNoPage()
        {
            var noPassword = new Sage50USConnection { ServerName = "localhost", CompanyName = "Dashboards Inc", CompanyPath = _connection.GetConnection(new ConnectionService()).CompanyPath, Title = "Sage 50 US " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            using (var service = new ConnectionService()) service.SaveConnection(noPassword);
            var locked = Dashboard("locked.html", new QuoteCountDtdDashboardElement { Title = "Quotes" }, new DebtorTotalDashboardElement { Title = "Debtors" });
            locked.ConnectionPointer = new ConnectionPointer<Sage50USConnection>(noPassword);
            var none = Dashboard("none.html", new DebtorTotalDashboardElement { Title = "Debtors" });
            none.ConnectionPointer = new ConnectionPointer<Sage50USConnection>(Guid.Empty);

            var run = WorkflowHost.SaveAndRun("sage50us-dashboard-bad", null, locked, none);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Fail, t.LastResult));
            Assert.Equal(new[] { 0, 1 }, new[] { run.Workflow.Tasks[0].OutCount, run.Workflow.Tasks[0].ErrorCount });
            Assert.Contains("Failed to get the value of the 'Quotes' element.", run.Log.Errors);
            Assert.Contains(run.Log.Errors, e => e.Contains("You must specify the ODBC password"));
            Assert.Contains("No connection to Sage 50 US.", run.Log.Errors);
            Assert.False(File.Exists((string)locked.OutputFile.Value) || File.Exists((string)none.OutputFile.Value));
        }
    }
}
