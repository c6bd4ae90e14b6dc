using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Enums;
using Quaberia.SAAS.Peoplevox.Objects;
using Quaberia.SAAS.Peoplevox.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.SAAS.Peoplevox.Tests
{
    public class SiteAndServiceTypeTests
    {
        [Fact]
        public void ExportSitesAndServiceTypesPageThroughTheWarehouseAndFailUnderAnUnknownClient()
        {
            var pvx = Peoplevox.Start();
            pvx.Add("Sites", "Name", "Leeds warehouse", "Reference", "LDS");
            pvx.Add("Sites", "Name", "York store", "Reference", "YRK");
            pvx.Add("Sites", "Name", "Hull depot", "Reference", "HUL");
            pvx.Add("Service types", "Carrier", "Royal Mail", "Name", "First class", "Code", "RM1");
            pvx.Add("Service types", "Carrier", "DPD", "Name", "Next day", "Code", "DPD24");

            var sites = new ExportSites { ConnectionPointer = Peoplevox.Connection(), OutputFile = Peoplevox.NewFile("sites.xml"), ApiCallDelay = 0, ItemsPerPage = 2 };
            var services = new ExportServiceTypes
            {
                ConnectionPointer = sites.ConnectionPointer, OutputFile = Peoplevox.NewFile("services.xml"), ApiCallDelay = 0,
                SearchClauses = new List<SearchClause> { new SearchClause("Carrier", false, OperatorEnum.AND, ComparisonEnum.NotEqualTo, "DPD") }
            };
            var run = WorkflowHost.SaveAndRun("peoplevox-export-sites-and-services", null, sites, services);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "LDS", "YRK", "HUL" }, Peoplevox.Records(sites.OutputFile).Select(r => (string)r.Element("Reference")));
            Assert.Equal(2, pvx.Requests.Count(r => r.Text.Contains("<TemplateName>Sites</TemplateName>")));
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[1].LastResult);
            var service = Assert.Single(Peoplevox.Records(services.OutputFile));
            Assert.Equal("First class", (string)service.Element("Name"));

            var connection = new Quaberia.SAAS.Peoplevox.PeoplevoxConnection { ClientId = "other", Username = "integrator", Password = "pvx-pass", TimeZoneInfoId = "Europe/London", Website = pvx.Website.Replace("/qtest/", "/other/"), Title = "Peoplevox other" };
            using (var service2 = new Quaberia.Core.Connections.ConnectionService()) service2.SaveConnection(connection);
            services.ConnectionPointer = new Quaberia.Core.Connections.ConnectionPointer<Quaberia.SAAS.Peoplevox.PeoplevoxConnection>(connection);
            run = WorkflowHost.SaveAndRun("peoplevox-export-services-unknown-client", null, services);

            Assert.NotEqual(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The client 'other'"));

            sites.ItemsPerPage = null;
            run = WorkflowHost.SaveAndRun("peoplevox-export-sites-no-page-size", null, sites);

            Assert.NotEqual(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("You have not provided a value for filtering items per page."));
        }
    }
}
