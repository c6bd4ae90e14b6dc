using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using HubSpotApi;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.CRM.HubSpot.Objects;
using Quaberia.CRM.HubSpot.Tasks;
using Quaberia.CRM.HubSpot.UI;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.CRM.HubSpot.Tests.HubSpotPortal;

namespace Quaberia.CRM.HubSpot.Tests
{
    public class HubSpotTaskTests
    {
        [Fact]
        public void ImportContactsMatchesByKeyCreatesTheRestWithTheirDealsAndRejectsInvalidOnes()
        {
            var portal = Start();
            var sam = portal.AddOwner("sam@portal.test", "Sam", "Sales");
            var ann = portal.Add("contacts", new { email = "ann@shop.test", firstname = "Ann" });
            var import = new ImportObjects
            {
                ConnectionPointer = new ConnectionPointer<HubSpotConnection>(SignedIn),
                InputFile = NewFile("ImportObjects", "contacts.xml", "<HubSpotObjects ObjectType=\"contacts\">" +
                    "<HubSpotObject><Key>email</Key><Properties><Property Name=\"email\" Value=\"ann@shop.test\" /><Property Name=\"firstname\" Value=\"Annie\" />" +
                    "<Property Name=\"hubspot_owner_id\"><LookupProperty Name=\"email\" Value=\"sam@portal.test\" /></Property></Properties>" +
                    "<Associations ObjectType=\"deals\"><Association><HubSpotObject><Properties><Property Name=\"dealname\" Value=\"Mugs order\" /><Property Name=\"amount\" Value=\"120\" /></Properties></HubSpotObject></Association></Associations></HubSpotObject>" +
                    "<HubSpotObject><Key>email</Key><Properties><Property Name=\"email\" Value=\"bob@shop.test\" /><Property Name=\"lifecyclestage\" Value=\"lead\" /></Properties></HubSpotObject>" +
                    "<HubSpotObject><Properties><Property Name=\"email\" Value=\"cat@shop.test\" /><Property Name=\"lifecyclestage\" Value=\"vip\" /></Properties></HubSpotObject>" +
                    "<HubSpotObject /></HubSpotObjects>"),
                SuccessFile = NewFile("ImportObjects", "success.xml"),
                FailFile = NewFile("ImportObjects", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("hubspot-import-contacts", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "ann@shop.test", "bob@shop.test" }, portal.Store["0-1"].Select(c => HubSpotStandIn.Value(c, "email")));
            Assert.Equal("Annie", HubSpotStandIn.Value(ann, "firstname"));
            Assert.Equal((string)sam["id"], HubSpotStandIn.Value(ann, "hubspot_owner_id"));
            var deal = portal.Store["0-3"].Single();
            Assert.Equal("Mugs order", HubSpotStandIn.Value(deal, "dealname"));
            Assert.Contains(portal.Store["associations"], a => (string)a["fromId"] == (string)ann["id"] && (string)a["toId"] == (string)deal["id"]);
            var imported = Records(import.SuccessFile);
            Assert.Equal(portal.Store["0-1"].Select(c => (string)c["id"]), imported.Select(c => (string)c.Element("Id")));
            Assert.Equal("lead", imported[1].Property("lifecyclestage"));
            var failed = Records(import.FailFile);
            Assert.Equal(2, failed.Length);
            Assert.StartsWith("'vip' is not a valid value for the 'lifecyclestage' property", (string)failed[0].Element("Errors").Element("Error").Element("Description"));
            Assert.StartsWith("At least one 'Property' element must be specified", (string)failed[1].Element("Errors").Element("Error").Element("Description"));
        }

        [Fact]
        public void DealsCreatedInOneBatchEachKeepTheIdAndPropertiesHubSpotGaveThem()
        {
            var portal = Start();
            var import = new ImportObjects
            {
                ConnectionPointer = new ConnectionPointer<HubSpotConnection>(SignedIn),
                InputFile = NewFile("ImportObjects", "deals.xml", "<HubSpotObjects ObjectType=\"contacts\"><HubSpotObject><Properties><Property Name=\"email\" Value=\"ann@shop.test\" /></Properties><Associations ObjectType=\"deals\">" +
                    "<Association><HubSpotObject><Properties><Property Name=\"dealname\" Value=\"Mugs\" /></Properties></HubSpotObject></Association>" +
                    "<Association><HubSpotObject><Properties><Property Name=\"dealname\" Value=\"Tea\" /></Properties></HubSpotObject></Association></Associations></HubSpotObject></HubSpotObjects>"),
                SuccessFile = NewFile("ImportObjects", "success.xml"),
                FailFile = NewFile("ImportObjects", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("hubspot-import-batch", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var deals = Records(import.SuccessFile).Single().Element("Associations").Elements("Association").Select(a => a.Element("HubSpotObject")).ToArray();
            Assert.Equal(new[] { "Mugs", "Tea" }, deals.Select(d => d.Property("dealname")));
            Assert.Equal(new[] { "Mugs", "Tea" }, deals.Select(d => HubSpotStandIn.Value(portal.Find("deals", (string)d.Element("Id")), "dealname")));
        }

        [Fact]
        public void ExportDealsTakesThoseModifiedSinceTheLastRunOrAllPageByPageWithTheirContactsAndAWrongTokenIsRefused()
        {
            using var zone = LocalZone.NewYork();
            var portal = Start();
            var ann = portal.Add("contacts", new { email = "ann@shop.test", firstname = "Ann" });
            portal.Add("deals", new { dealname = "Old", amount = "10" }).Modified("2024-01-01T09:00:00.000Z");
            portal.Add("deals", new { dealname = "Late", amount = "20" }).Modified("2024-01-31T22:00:00.000Z");
            var mugs = portal.Add("deals", new { dealname = "Mugs", amount = "120" }).Modified("2024-03-01T10:00:00.000Z");
            portal.Add("deals", new { dealname = "Tea", amount = "30" }).Modified("2024-03-02T11:30:00.000Z");
            portal.Associate("deals", (string)mugs["id"], "contacts", (string)ann["id"]);
            var export = new ExportObjects { ConnectionPointer = new ConnectionPointer<HubSpotConnection>(SignedIn), OutputFile = NewFile("ExportObjects", "deals.xml") };
            export.ObjectSettings.ObjectType = new QuaberiaObject(QuaberiaObjectType.StaticValue, "deals");
            export.ObjectSettings.Associations.Add(new ObjectExportSettings { ObjectType = new QuaberiaObject(QuaberiaObjectType.StaticValue, "contacts"), Properties = new PropertyExportSettings { ExportAll = false, SelectedProperties = { "email" } } });
            export.ExportSettings.DateTimeModified = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();

            var run = WorkflowHost.SaveAndRun("hubspot-export-deals", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var deals = Records(export.OutputFile);
            Assert.Equal(new[] { "Mugs", "Tea" }, deals.Select(d => d.Property("dealname")));
            Assert.Equal("ann@shop.test", deals[0].Element("Associations").Element("Association").Element("HubSpotObject").Property("email"));
            Assert.Null(deals[1].Element("Associations"));
            // The next run takes what changed after the newest change exported.
            Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 0), ((ExportObjects)run.Workflow.Tasks[0]).ExportSettings.DateTimeModified.ToUniversalTime());

            export.ExportSettings.ExportType = ExportTypeEnum.All;
            export.PageSize = 2;
            run = WorkflowHost.SaveAndRun("hubspot-export-deals-all", null, export);
            Assert.Equal(new[] { "Old", "Late", "Mugs", "Tea" }, Records(export.OutputFile).Select(d => d.Property("dealname")));
            Assert.Equal("ann@shop.test", Records(export.OutputFile)[2].Element("Associations").Element("Association").Element("HubSpotObject").Property("email"));
            Assert.Contains(portal.Requests, r => r.Path == "/crm/v3/objects/0-3" && r.Query["after"] == "2" && r.Query["associations"] == "0-1");

            export.ConnectionPointer = new ConnectionPointer<HubSpotConnection>(WrongToken);
            run = WorkflowHost.SaveAndRun("hubspot-export-deals-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("missing or invalid refresh token"));
        }

        [Fact]
        public void SignInFromTheEditorGivesTokensAndThePortalThatAnExportRunsWithAndItsCodeIsTakenOnce()
        {
            var portal = Start();
            portal.Add("contacts", new { email = "ann@shop.test" });
            using var form = new Form();
            var editor = new HubSpotConnectionEditor();
            form.Controls.Add(editor);
            form.Show();
            editor.Connection = new HubSpotConnection { Title = "HubSpot signed in" };

            SignInBrowser.Play(() => ((Button)editor.Controls["btnSignIn"]).PerformClick());

            var connection = (HubSpotConnection)editor.Connection;
            Assert.Equal(new[] { "owner@portal.test", "portal.test", "4711", "portal.test" }, new[] { connection.User, connection.HubDomain, connection.HubId, editor.Controls["txtHubDomain"].Text });
            using (var service = new ConnectionService()) service.SaveConnection(connection);
            var export = new ExportObjects { ConnectionPointer = new ConnectionPointer<HubSpotConnection>(connection), OutputFile = NewFile("ExportObjects", "contacts.xml") };
            export.ObjectSettings.ObjectType = new QuaberiaObject(QuaberiaObjectType.StaticValue, "contacts");
            export.ExportSettings.ExportType = ExportTypeEnum.All;
            var run = WorkflowHost.SaveAndRun("hubspot-signed-in", null, export);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("ann@shop.test", Records(export.OutputFile).Single().Property("email"));

            var code = Regex.Match(SignInBrowser.Visited.Last().Query, "code=([^&]+)").Groups[1].Value;
            var used = Assert.Throws<WebException>(() => new WebClient().UploadString("https://api.hubapi.com/oauth/v1/token", "grant_type=authorization_code&client_id=YOUR_CLIENT_ID&client_secret=YOUR_CLIENT_SECRET&redirect_uri=https%3A%2F%2Fwww.vendor.example&code=" + code));
            Assert.Equal(HttpStatusCode.BadRequest, ((HttpWebResponse)used.Response).StatusCode);
        }
    }
}
