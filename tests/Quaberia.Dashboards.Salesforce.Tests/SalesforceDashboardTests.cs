using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Common.Models;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Dashboards.Salesforce.DashboardElements;
using Quaberia.Dashboards.Salesforce.Editors;
using Quaberia.SAAS.SalesForce.Objects;
using Quaberia.Tests.Shared;
using Xunit;
using File = System.IO.File;
using static Quaberia.SAAS.SalesForce.Tests.SalesforceOrg;

namespace Quaberia.Dashboards.Salesforce.Tests
{
    /// <summary>
    /// The Salesforce stand-in's organisation holds accounts, contacts, leads (some converted),
    /// opportunities (open, won, lost) and quotes, created or closed today and 2 to 400 days ago,
    /// some deleted; each element's query runs there through the Salesforce Query task.
    /// </summary>
    public class SalesforceDashboardTests : IDisposable
    {
        // In New York, where a local time written as UTC is hours early; set before Now is taken.
        readonly LocalZone _zone = LocalZone.NewYork();
        readonly DateTime Now = DateTime.Now.AddMinutes(-1);
        /// <summary>The element module each record counts for, the date it counts on and its amount.</summary>
        readonly List<(string Module, DateTime When, double? Amount)> _facts = new List<(string, DateTime, double?)>();

        string At(int days) => Now.AddDays(days).ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
        string Day(int days) => Now.AddDays(days).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

        public void Dispose() => _zone.Dispose();

        void Seed()
        {
            var org = Start();
            foreach (var (days, deleted) in new[] { (0, false), (0, false), (-3, false), (-20, false), (-100, false), (-400, false), (0, true) })
            {
                org.Add("Account", new { Name = "Account " + days, CreatedDate = At(days), IsDeleted = deleted });
                if (!deleted) _facts.Add(("Account", Now.AddDays(days), null));
            }
            foreach (var (days, deleted) in new[] { (0, false), (0, false), (-3, false), (-40, false), (-400, false), (-1, true) })
            {
                org.Add("Contact", new { LastName = "Contact " + days, CreatedDate = At(days), IsDeleted = deleted });
                if (!deleted) _facts.Add(("Contact", Now.AddDays(days), null));
            }
            foreach (var (days, converted, deleted) in new[] { (0, (int?)null, false), (0, null, false), (-5, 0, false), (-30, 0, false), (-200, -5, false), (-2, 0, true) })
            {
                org.Add("Lead", new { LastName = "Lead " + days, Company = "Co", CreatedDate = At(days), ConvertedDate = converted.HasValue ? Day(converted.Value) : null, IsConverted = converted.HasValue, IsDeleted = deleted });
                if (deleted) continue;
                _facts.Add(("NewLead", Now.AddDays(days), null));
                if (converted.HasValue) _facts.Add(("ConvertedLead", Now.AddDays(converted.Value).Date, null));
            }
            string opportunity = null;
            foreach (var (days, stage, amount, close) in new[] { (0, "Prospecting", (double?)1000, 30), (0, "Closed Won", 2500, 0), (-2, "Negotiation/Review", 400, 10), (0, "Qualification", null, 20),
                (-20, "Closed Won", 1200, 0), (-20, "Closed Lost", 900, -3), (-100, "Closed Won", 5000, -50), (-400, "Closed Won", 7000, -380) })
            {
                opportunity = (string)org.Add("Opportunity", new { Name = stage + " " + days, StageName = stage, Amount = amount, CloseDate = Day(close), CreatedDate = At(days) })["Id"];
                _facts.Add(("NewOpportunity", Now.AddDays(days), amount));
                if (!stage.StartsWith("Closed")) _facts.Add(("OpportunityPipeline", Now.AddDays(days), amount));
                if (stage == "Closed Won") _facts.Add(("WonOpportunity", Now.AddDays(close).Date, amount));
            }
            foreach (var (days, total, deleted) in new[] { (0, 300.0, false), (0, 600, false), (-4, 150, false), (-60, 1000, false), (-400, 50, false), (0, 999, true) })
            {
                org.Add("Quote", new { Name = "Quote " + days, OpportunityId = opportunity, TotalPrice = total, CreatedDate = At(days), IsDeleted = deleted });
                if (!deleted) _facts.Add(("NewQuote", Now.AddDays(days), total));
            }
        }

        /// <summary>What an element named Module + Measure + Period shows for the records above (financial year from April).</summary>
        double Expected(string element)
        {
            if (element == nameof(CustomQueryDashboardElement)) return _facts.Where(f => f.Module == "WonOpportunity").Sum(f => f.Amount.Value);
            var name = Regex.Match(element, "^(Account|Contact|NewLead|ConvertedLead|NewOpportunity|OpportunityPipeline|WonOpportunity|NewQuote)(Count|Total|Average)(Dtd|Wtd|Mtd|Ytd)?(Dashboard|Dasboard)Element$");
            Assert.True(name.Success, element);
            var today = DateTime.Today;
            var from = new Dictionary<string, DateTime>
            {
                [""] = DateTime.MinValue, ["Dtd"] = today, ["Mtd"] = new DateTime(today.Year, today.Month, 1),
                ["Wtd"] = today.AddDays(-(((int)today.DayOfWeek - (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek + 7) % 7)),
                ["Ytd"] = new DateTime(today.Month < 4 ? today.Year - 1 : today.Year, 4, 1)
            }[name.Groups[3].Value];
            var rows = _facts.Where(f => f.Module == name.Groups[1].Value && f.When >= from).ToList();
            var total = rows.Sum(f => f.Amount ?? 0);
            return name.Groups[2].Value == "Count" ? rows.Count : name.Groups[2].Value == "Total" ? total : rows.Count == 0 ? 0 : total / rows.Count;
        }

        static SalesforceDashboard Dashboard(string file, SalesforceOAuthConnection connection, params BaseDashboardElement[] elements)
        {
            var dashboard = new SalesforceDashboard { ConnectionPointer = connection == null ? new ConnectionPointer<SalesforceOAuthConnection>(Guid.Empty) : Pointer(connection), OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder("pages"), file)) };
            dashboard.DashboardSettings.Elements.AddRange(elements);
            return dashboard;
        }

        static CustomQueryDashboardElement Custom(string title, string query)
        {
            var element = new CustomQueryDashboardElement { Title = title };
            element.CustomQuery.Value = query;
            return element;
        }

        [Fact]
        public void TheDashboardShowsEveryElementOfTheDesignerWithItsValueFromTheOrganisation()
        {
            Seed();
            // The element types the dashboard designer offers: those of the assembly its type editor names.
            var elements = new SalesforceDashboardTypeEditor().LoadDashboardElementsFrom.GetTypes().Where(t => typeof(BaseDashboardElement).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => (BaseDashboardElement)Activator.CreateInstance(t)).ToList();
            elements.ForEach(e => e.Title = e.GetType().Name);
            elements.OfType<CustomQueryDashboardElement>().Single().CustomQuery.Value = "SELECT SUM(Amount) FROM Opportunity WHERE IsWon = true";
            var dashboard = Dashboard("salesforce.html", SignedIn, elements.ToArray());
            dashboard.DashboardSettings.YearStartMonth = MonthEnum.April;

            var run = WorkflowHost.SaveAndRun("salesforce-dashboard", null, dashboard);

            Assert.True(run.Log.Errors.Count == 0, run.Log.All);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var page = (DashboardPage)run.Workflow.Object;
            Assert.Equal(67, page.Elements.Count);
            Assert.All(page.Elements, e => Assert.True(Math.Abs(Expected(e.Title) - ((NumericElementData)e.Data).RawValue) < 1e-9, e.Title + " = " + ((NumericElementData)e.Data).RawValue + ", expected " + Expected(e.Title)));
            Assert.Matches("CustomQueryDashboardElement</div>\\s*<div class=\"value\">15.7k</div>", File.ReadAllText(dashboard.OutputFile));
        }

        [Fact]
        public void AQueryThatGivesNoNumberARefusedSignInOrNoConnectionFailsAndWritesNoPage()
        {
            Seed();
            var names = Dashboard("names.html", SignedIn, new AccountCountDashboardElement { Title = "Accounts" }, Custom("Names", "SELECT Name FROM Account ORDER BY Name"));
            var refused = Dashboard("refused.html", WrongToken, new ContactCountDashboardElement { Title = "Contacts" });
            var none = Dashboard("none.html", null, new ContactCountDashboardElement { Title = "Contacts" });

            var run = WorkflowHost.SaveAndRun("salesforce-dashboard-bad", null, names, refused, none);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Fail, t.LastResult));
            Assert.Equal(new[] { 1, 1 }, new[] { run.Workflow.Tasks[0].OutCount, run.Workflow.Tasks[0].ErrorCount });
            Assert.Contains(run.Log.Errors, e => e.Contains("The query returned 'Account -100', which could not be interpreted as a number."));
            Assert.Contains("Failed to get the value of the 'Names' element.", run.Log.Errors);
            Assert.Contains(run.Log.Errors, e => e.Contains("An error occurred when requesting the access token from Salesforce"));
            Assert.Contains("Failed to get the value of the 'Contacts' element.", run.Log.Errors);
            Assert.Contains("No connection to Salesforce.", run.Log.Errors);
            Assert.DoesNotContain(new[] { names, refused, none }, d => File.Exists((string)d.OutputFile.Value));
        }
    }
}
