using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MyMobileWorkersApi;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.MyMobileWorkers;
using Quaberia.SAAS.MyMobileWorkers.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.SAAS.MyMobileWorkers.Tests
{
    /// <summary>The tasks against the stand-in as https://api.mymobileworkers.com:8181 (an /etc/hosts name for 127.0.0.1).</summary>
    public class MyMobileWorkersTaskTests
    {
        static MyMobileWorkersStandIn _api;
        static MyMobileWorkersConnection Valid, WrongKey;

        static MyMobileWorkersStandIn Start()
        {
            if (_api == null)
            {
                _api = new MyMobileWorkersStandIn("key-1");
                WorkflowHost.InitDatabases();
                Valid = Save(new MyMobileWorkersConnection { ApiKey = "key-1" });
                WrongKey = Save(new MyMobileWorkersConnection { ApiKey = "guess" });
            }
            _api.Reset();
            return _api;
        }

        static MyMobileWorkersConnection Save(MyMobileWorkersConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "My Mobile Workers " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        [Fact]
        public void ExportCategoriesItemsMobileUsersAndRoutesListThemAndAWrongKeyIsRefused()
        {
            var api = Start();
            api.Store["categories"].Add(JObject.FromObject(new { name = "Boilers", external_id = "C1" }));
            api.Store["categories"].Add(JObject.FromObject(new { name = "Radiators", external_id = "C2" }));
            api.Store["items"].Add(JObject.FromObject(new { name = "Valve", price = "4.50", product_code = "V1" }));
            api.Store["items"].Add(JObject.FromObject(new { name = "Pump", price = "80.00", product_code = "P1", warranty = "2 years", serials = new[] { "SN-1", "SN-2" } }));
            api.Store["mobile_users"].Add(JObject.FromObject(new { username = "ann", email = "ann@test" }));
            api.Store["mobile_users"].Add(JObject.FromObject(new { username = "bob", email = "bob@test" }));
            api.Store["routes"].Add(JObject.FromObject(new { route_code = "R1", route_name = "North" }));
            api.Store["routes"].Add(JObject.FromObject(new { route_code = "R2", route_name = "South" }));

            Assert.Equal(new[] { "Boilers", "Radiators" }, Export(new DownloadCategories(), "categories", "name"));
            var items = Export(new DownloadItems(), "items", "product_code");
            Assert.Equal(new[] { "V1", "P1" }, items);
            // A field the item class does not name is written as a custom field.
            Assert.Contains("2 years", _lastOutput);
            // A field holding a list of plain values gives a custom field per value.
            Assert.Contains("SN-2", _lastOutput);
            Assert.Equal(new[] { "ann", "bob" }, Export(new DownloadMobileUsers(), "mobileusers", "username"));
            Assert.Equal(new[] { "North", "South" }, Export(new DownloadRoutes(), "routes", "route_name"));
        }

        [Fact]
        public void ImportCategoriesItemsAndCustomersAddThemAndARecordWithoutANameGoesToTheFailFile()
        {
            var api = Start();
            api.Store["items"].Add(JObject.FromObject(new { name = "Valve", price = "1.00" }));

            Assert.Equal(new[] { "Boilers", "Radiators" }, Import(new UploadCategories(), "Categories", "Category", "<name>Boilers</name>", "<name>Radiators</name>"));
            Assert.Equal(new[] { "Valve", "Pump" }, Import(new UploadItems(), "Items", "Item", "<name>Valve</name><price>4.50</price>", "<name>Pump</name><price>80.00</price>"));
            // The existing item was updated, not added again.
            Assert.Equal("4.50", (string)api.Store["items"][0]["price"]);
            Assert.Equal(new[] { "Acme", "Bolt Ltd" }, Import(new UploadCustomers(), "Customers", "Customer", "<name>Acme</name><postcode>LS1 1AA</postcode>", "<name>Bolt Ltd</name>"));
            Assert.Equal("LS1 1AA", (string)api.Store["customers"][0]["postcode"]);
        }

        /// <summary>Imports the records and one without a name; checks the files and returns the names the stand-in holds.</summary>
        static string[] Import<X, Y, Z>(MyMobileWorkersUploadBase<X, Y, Z> task, string list, string element, params string[] records)
            where X : Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.BaseMyMobileWorkersObject, Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces.IUploadObject<Y>, new()
            where Y : Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects.BaseMyMobileWorkersResponseObject, new()
            where Z : Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces.IResponseObject<Y>
        {
            var folder = WorkflowHost.NewFolder(list);
            var input = Path.Combine(folder, "input.xml");
            File.WriteAllText(input, $"<MyMobileWorkersData><{list}>" + string.Concat(records.Concat(new[] { "<external_id>X9</external_id>" }).Select(r => $"<{element}>{r}</{element}>")) + $"</{list}></MyMobileWorkersData>");
            task.ConnectionPointer = new ConnectionPointer<MyMobileWorkersConnection>(Valid);
            task.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, input);
            task.SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "success.xml"));
            task.FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "fail.xml"));

            var run = WorkflowHost.SaveAndRun("mmw-import-" + list, null, task);

            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, list + ": " + string.Join("; ", run.Log.Errors));
            Assert.Equal(records.Length, XElement.Load(Path.Combine(folder, "success.xml")).Element(list).Elements(element).Count());
            var failed = XElement.Load(Path.Combine(folder, "fail.xml")).Element(list).Elements(element).Single();
            Assert.Equal("X9", failed.Element("external_id").Value);
            Assert.Contains(run.Log.Errors, e => e.Contains("'X9'") && e.Contains("The name is required"));
            return _api.Store[list.ToLower()].Select(r => (string)r["name"]).ToArray();
        }

        [Fact]
        public void ExportJobsAndInvoicesSinceTheLastRunThenUpdateJobStatusesAndNumbersAndAnUnknownJobFails()
        {
            var api = Start();
            var now = DateTime.Now;
            string At(int hours) => now.AddHours(hours).ToString("yyyy-MM-dd HH:mm:ss");
            api.Store["jobs"].Add(JObject.FromObject(new { job_number = "J1", status = "JOB_VERIFIED", updated_at = At(-2), customer = new { name = "Acme" } }));
            api.Store["jobs"].Add(JObject.FromObject(new { job_number = "J2", status = "JOB_VERIFIED", updated_at = At(-1) }));
            api.Store["jobs"].Add(JObject.FromObject(new { job_number = "J3", status = "JOB_STARTED", updated_at = At(-1) }));
            api.Store["jobs"].Add(JObject.FromObject(new { job_number = "J0", status = "JOB_VERIFIED", updated_at = At(-48) }));
            api.Store["invoices"].Add(JObject.FromObject(new { invoice_number = "I1", total = 12.5, job_status = "JOB_VERIFIED", updated_at = At(-2), job = new { job_number = "J1" } }));
            api.Store["invoices"].Add(JObject.FromObject(new { invoice_number = "I2", total = 30, job_status = "JOB_VERIFIED", updated_at = At(-1), job = new { job_number = "J2" } }));
            api.Store["invoices"].Add(JObject.FromObject(new { invoice_number = "I0", total = 1, job_status = "JOB_VERIFIED", updated_at = At(-48) }));

            var jobs = new DownloadJobs { ConnectionPointer = new ConnectionPointer<MyMobileWorkersConnection>(Valid), OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder("jobs"), "jobs.xml")) };
            var invoices = new DownloadInvoices { ConnectionPointer = new ConnectionPointer<MyMobileWorkersConnection>(Valid), OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder("invoices"), "invoices.xml")), DateModified = now.AddDays(-1), JobStatus = new QuaberiaObject(QuaberiaObjectType.StaticValue, "JOB_VERIFIED") };
            var run = WorkflowHost.SaveAndRun("mmw-export-jobs", null, jobs, invoices);
            Assert.True(run.Workflow.Tasks.All(t => t.LastResult == ResultCode.Success), string.Join("; ", run.Log.Errors));
            var exported = XElement.Load((string)jobs.OutputFile.Value).Descendants("job_number").Select(e => e.Value).ToArray();
            Assert.Equal(new[] { "J1", "J2" }, exported);
            var invoiceRecords = XElement.Load((string)invoices.OutputFile.Value).Element("Invoices").Elements().ToArray();
            Assert.Equal(new[] { "I1", "I2" }, invoiceRecords.Select(i => i.Element("invoice_number").Value));
            // The invoice carries the job's full record, fetched by its number.
            Assert.Equal("Acme", invoiceRecords[0].Element("job").Element("customer").Element("name").Value);

            var folder = WorkflowHost.NewFolder("updates");
            var input = Path.Combine(folder, "jobs.xml");
            File.WriteAllText(input, "<MyMobileWorkersData><Jobs><Job><job_number>J1</job_number><po_no>PO-7</po_no><invoice_number>INV-7</invoice_number></Job><Job><job_number>J2</job_number><po_no>PO-8</po_no></Job><Job><job_number>J9</job_number></Job></Jobs></MyMobileWorkersData>");
            QuaberiaObject File_(string name) => new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, name));
            var status = new UpdateJobStatus { ConnectionPointer = new ConnectionPointer<MyMobileWorkersConnection>(Valid), InputFile = File_("jobs.xml"), SuccessFile = File_("status-success.xml"), FailFile = File_("status-fail.xml"), UpdateStatus = new QuaberiaObject(QuaberiaObjectType.StaticValue, "JOB_INVOICED") };
            var numbers = new UpdateJobNumber { ConnectionPointer = new ConnectionPointer<MyMobileWorkersConnection>(Valid), InputFile = File_("jobs.xml"), SuccessFile = File_("numbers-success.xml"), FailFile = File_("numbers-fail.xml") };
            run = WorkflowHost.SaveAndRun("mmw-update-jobs", null, status, numbers);
            Assert.True(run.Workflow.Tasks.All(t => t.LastResult == ResultCode.Success), string.Join("; ", run.Log.Errors));
            Assert.Equal(new[] { "JOB_INVOICED", "JOB_INVOICED", "JOB_STARTED" }, api.Store["jobs"].Take(3).Select(j => (string)j["status"]));
            Assert.Equal(new[] { "PO-7", "PO-8" }, api.Store["jobs"].Take(2).Select(j => (string)j["po_no"]));
            Assert.Equal("INV-7", (string)api.Store["jobs"][0]["invoice_number"]);
            foreach (var name in new[] { "status", "numbers" })
            {
                Assert.Equal(new[] { "J1", "J2" }, XElement.Load(Path.Combine(folder, name + "-success.xml")).Descendants("Job").Select(j => j.Element("job_number").Value));
                Assert.Equal("J9", XElement.Load(Path.Combine(folder, name + "-fail.xml")).Descendants("Job").Single().Element("job_number").Value);
            }
            Assert.Equal(2, run.Log.Errors.Count(e => e.Contains("'J9'") && e.Contains("Job not found")));
        }

        static string _lastOutput;

        /// <summary>Runs the export on the valid connection, then on the refused one; returns the values of one field.</summary>
        static string[] Export(MyMobileWorkersDownloadBase task, string name, string field)
        {
            task.ConnectionPointer = new ConnectionPointer<MyMobileWorkersConnection>(Valid);
            task.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder(name), "output.xml"));

            var run = WorkflowHost.SaveAndRun("mmw-export-" + name, null, task);

            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, name + ": " + string.Join("; ", run.Log.Errors));
            _lastOutput = File.ReadAllText((string)task.OutputFile.Value);
            var values = XElement.Load((string)task.OutputFile.Value).Descendants(field).Select(e => e.Value).ToArray();

            task.ConnectionPointer = new ConnectionPointer<MyMobileWorkersConnection>(WrongKey);
            run = WorkflowHost.SaveAndRun("mmw-export-" + name + "-refused", null, task);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("401"));
            return values;
        }
    }
}
