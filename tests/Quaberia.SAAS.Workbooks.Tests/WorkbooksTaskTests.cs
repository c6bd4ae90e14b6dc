using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Workbooks.Enums;
using Quaberia.SAAS.Workbooks.Objects;
using Quaberia.SAAS.Workbooks.Tasks;
using Quaberia.Tests.Shared;
using WorkbooksApi;
using Xunit;

namespace Quaberia.SAAS.Workbooks.Tests
{
    public class WorkbooksTaskTests
    {
        static WorkbooksStandIn _workbooks;

        static WorkbooksStandIn Account()
        {
            WorkflowHost.InitDatabases(truth: true);
            var workbooks = _workbooks = _workbooks ?? new WorkbooksStandIn("wb-key");
            workbooks.Reset();
            workbooks.Define("crm/organisations", new[] { "name" }, "industry");
            workbooks.Define("crm/people", new[] { "name" }, "employer_link");
            return workbooks;
        }

        static ConnectionPointer<WorkbooksConnection> Connection(string apiKey)
        {
            var connection = new WorkbooksConnection { Title = "Workbooks " + Guid.NewGuid().ToString("N").Substring(0, 6), APIKey = apiKey };
            using (var service = new ConnectionService())
            {
                service.SaveConnection(connection);
            }
            return new ConnectionPointer<WorkbooksConnection>(connection);
        }

        static QuaberiaObject NewFile(string folder, string name, string content = null)
        {
            var path = Path.Combine(folder, name);
            if (content != null)
            {
                File.WriteAllText(path, content);
            }
            return new QuaberiaObject(QuaberiaObjectType.FileValue, path);
        }

        static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements("Record").ToArray();

        static string Field(XElement record, string name) => (string)record.Element("Fields")?.Elements("Field").FirstOrDefault(f => (string)f.Attribute("Name") == name)?.Attribute("Value");

        static string[] Errors(XElement record) => record.Element("Errors")?.Elements("Error").Select(e => (string)e.Attribute("Message")).ToArray() ?? new string[0];

        [Fact]
        public void ImportRecordsCreatesAndUpdatesOrganisationsAndFailsRejectedRecordsOrAWrongApiKey()
        {
            var workbooks = Account();
            var acme = workbooks.Add("crm/organisations", new JObject { ["name"] = "Acme Ltd", ["industry"] = "Mining" });
            var folder = WorkflowHost.NewFolder("WorkbooksImport");
            var import = new WorkbooksImportTask
            {
                ConnectionPointer = Connection("wb-key"),
                InputFile = NewFile(folder, "organisations.xml", "<Records Endpoint=\"crm/organisations\" Key=\"name\">" +
                    "<Record Operation=\"Create\"><Fields><Field Name=\"name\" Value=\"Bolt Works\" /><Field Name=\"industry\" Value=\"Engineering\" /></Fields></Record>" +
                    "<Record Operation=\"Update\"><Fields><Field Name=\"name\" Value=\"Acme Ltd\" /><Field Name=\"industry\" Value=\"Retail\" /></Fields></Record>" +
                    "<Record><Fields><Field Name=\"name\" Value=\"Cobalt plc\" /></Fields></Record>" +
                    "<Record Operation=\"Create\"><Fields><Field Name=\"name\" Value=\"Acme Ltd\" /></Fields></Record>" +
                    "<Record><Fields><Field Name=\"name\" Value=\"Delta\" /><Field Name=\"colour\" Value=\"red\" /></Fields></Record>" +
                    "</Records>"),
                SuccessFile = NewFile(folder, "success.xml"),
                FailFile = NewFile(folder, "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("workbooks-import-records", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var organisations = workbooks.Store["crm/organisations"];
            Assert.Equal(new[] { "Acme Ltd", "Bolt Works", "Cobalt plc" }, organisations.Select(o => (string)o["name"]));
            Assert.Equal(new[] { "Retail", "Engineering", null }, organisations.Select(o => (string)o["industry"]));
            Assert.Equal(1, (int)acme["lock_version"]);
            var done = Records(import.SuccessFile);
            Assert.Equal(new[] { "Bolt Works", "Acme Ltd", "Cobalt plc" }, done.Select(r => Field(r, "name")));
            Assert.Equal(organisations.Select(o => (string)o["id"]).OrderBy(i => i), done.Select(r => Field(r, "id")).OrderBy(i => i));
            var failed = Records(import.FailFile);
            Assert.Equal(2, failed.Length);
            Assert.Equal(new[] { $"The operation type is set to 'Create' and a record with id '{acme["id"]}' was found matching the criteria, name eq 'Acme Ltd'." }, Errors(failed[0]));
            Assert.Equal(new[] { "colour - is not a field of crm/organisations" }, Errors(failed[1]));

            // A wrong API key is refused: nothing is written and the record goes to the fail file.
            import.ConnectionPointer = Connection("not-the-key");
            import.InputFile = NewFile(folder, "again.xml", "<Records Endpoint=\"crm/organisations\"><Record><Fields><Field Name=\"name\" Value=\"Echo\" /></Fields></Record></Records>");
            run = WorkflowHost.SaveAndRun("workbooks-import-records-wrong-key", null, import);
            Assert.Equal(ResultCode.NoRecordsProcessed, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(3, workbooks.Store["crm/organisations"].Count);
            Assert.Equal(new[] { "Echo" }, Records(import.FailFile).Select(r => Field(r, "name")));
            Assert.Empty(Records(import.SuccessFile));
            Assert.Contains(run.Log.Errors, e => e.Contains("401") && e.Contains("API key is not valid"));
        }

        [Fact]
        public void ExportRecordsPagesThroughFilteredOrganisationsWithTheirPeopleAndFailsOnAWrongApiKey()
        {
            var workbooks = Account();
            var acme = workbooks.Add("crm/organisations", new JObject { ["name"] = "Acme Ltd", ["industry"] = "Retail" });
            var bolt = workbooks.Add("crm/organisations", new JObject { ["name"] = "Bolt Works", ["industry"] = "Engineering" });
            workbooks.Add("crm/organisations", new JObject { ["name"] = "Cobalt plc", ["industry"] = "Mining" });
            workbooks.Add("crm/organisations", new JObject { ["name"] = "Delta", ["industry"] = "Retail" });
            workbooks.Add("crm/people", new JObject { ["name"] = "Ann", ["employer_link"] = acme["id"] });
            workbooks.Add("crm/people", new JObject { ["name"] = "Bob", ["employer_link"] = acme["id"] });
            workbooks.Add("crm/people", new JObject { ["name"] = "Cy", ["employer_link"] = bolt["id"] });
            var folder = WorkflowHost.NewFolder("WorkbooksExport");
            var export = new WorkbooksExportTask
            {
                ConnectionPointer = Connection("wb-key"),
                Endpoint = new QuaberiaObject("crm/organisations"),
                Limit = new QuaberiaObject("2"),
                OutputFile = NewFile(folder, "organisations.xml")
            };
            export.FilterSettings.Filters.Add(new Filter { Field = new QuaberiaObject("industry"), Comparison = ComparisonType.DoesNotEqual, Value = new QuaberiaObject("Mining") });
            export.Relationships.Add(new RelationshipSetting
            {
                Endpoint = new QuaberiaObject("crm/people"),
                LookupFields = { new LookupFieldSetting { Name = new QuaberiaObject("employer_link"), Value = new QuaberiaObject("id"), ValueType = LookupValueType.Field } }
            });

            var run = WorkflowHost.SaveAndRun("workbooks-export-records", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var records = Records(export.OutputFile);
            Assert.Equal(new[] { "Acme Ltd", "Bolt Works", "Delta" }, records.Select(r => Field(r, "name")));
            Assert.Equal(new[] { "Ann,Bob", "Cy", "" }, records.Select(r => string.Join(",", r.Element("Relationships")?.Elements("Relationship").Select(p => Field(p, "name")) ?? new string[0])));
            Assert.Equal(2, workbooks.Requests.Count(r => r.Path == "/crm/organisations.api"));
            Assert.Equal(3, run.Workflow.Tasks[0].OutCount);

            // A wrong API key is refused: the task logs the refusal, exports nothing and fails.
            export.ConnectionPointer = Connection("not-the-key");
            export.OutputFile = NewFile(folder, "refused.xml");
            run = WorkflowHost.SaveAndRun("workbooks-export-records-wrong-key", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("401") && e.Contains("API key is not valid"));
        }

        [Fact]
        public void ExportRecordsSkipsTheRelationshipOfARecordWithoutItsLookupField()
        {
            var workbooks = Account();
            var acme = workbooks.Add("crm/organisations", new JObject { ["name"] = "Acme Ltd" });
            workbooks.Add("crm/people", new JObject { ["name"] = "Ann", ["employer_link"] = acme["id"] });
            workbooks.Add("crm/people", new JObject { ["name"] = "Bob", ["employer_link"] = acme["id"] });
            workbooks.Add("crm/people", new JObject { ["name"] = "Cy" });
            workbooks.Add("crm/people", new JObject { ["name"] = "Di" });
            var export = new WorkbooksExportTask
            {
                ConnectionPointer = Connection("wb-key"),
                Endpoint = new QuaberiaObject("crm/people"),
                OutputFile = NewFile(WorkflowHost.NewFolder("WorkbooksExport"), "people.xml")
            };
            export.Relationships.Add(new RelationshipSetting
            {
                Endpoint = new QuaberiaObject("crm/people"),
                LookupFields = { new LookupFieldSetting { Name = new QuaberiaObject("employer_link"), Value = new QuaberiaObject("employer_link"), ValueType = LookupValueType.Field } }
            });

            var run = WorkflowHost.SaveAndRun("workbooks-export-colleagues", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Ann,Bob", "Ann,Bob", "", "" }, Records(export.OutputFile).Select(r => string.Join(",", r.Element("Relationships")?.Elements("Relationship").Select(p => Field(p, "name")) ?? new string[0])));
        }
    }
}
