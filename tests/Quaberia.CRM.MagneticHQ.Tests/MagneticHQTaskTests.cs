using System;
using System.IO;
using System.Linq;
using MagneticHQApi;
using Newtonsoft.Json.Linq;
using Quaberia.Common.Serialization;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.CRM.MagneticHQ.Enums;
using Quaberia.CRM.MagneticHQ.Objects;
using Quaberia.CRM.MagneticHQ.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.CRM.MagneticHQ.Tests
{
    /// <summary>
    /// The MagneticHQ stand-in as https://app.magnetichq.com (an /etc/hosts name for 127.0.0.1),
    /// with connections as a user would have saved them: the account's API token, a wrong one and
    /// one that has expired.
    /// </summary>
    public class MagneticHQTaskTests
    {
        static MagneticHQStandIn _api;
        static MagneticHQConnection _signedIn, _wrong, _expired;

        static MagneticHQStandIn Start()
        {
            if (_api == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _api = new MagneticHQStandIn("token-account-1");
                _signedIn = Save(new MagneticHQConnection { APIToken = "token-account-1" });
                _wrong = Save(new MagneticHQConnection { APIToken = "token-account-0" });
                _expired = Save(new MagneticHQConnection { APIToken = _api.ExpiredToken() });
            }
            _api.Reset();
            return _api;
        }

        static MagneticHQConnection Save(MagneticHQConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "MagneticHQ " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        static QuaberiaObject NewFile(string task, string name, MagneticHQData content = null)
        {
            var path = Path.Combine(WorkflowHost.NewFolder(task), name);
            if (content != null)
            {
                using (var stream = File.Create(path)) SerializeStreamHelper.Serialize(stream, content);
            }
            return new QuaberiaObject(QuaberiaObjectType.FileValue, path);
        }

        static MagneticHQData Read(QuaberiaObject file)
        {
            using (var stream = File.OpenRead((string)file.Value)) return SerializeStreamHelper.Deserialize<MagneticHQData>(stream);
        }

        static long Ms(int year, int month, int day) => (long)(new DateTime(year, month, day) - new DateTime(1970, 1, 1)).TotalMilliseconds;

        static JObject Company(string name, bool customer, bool supplier, long modified) =>
            new JObject { ["name"] = name, ["approvedAccountsCustomer"] = customer, ["approvedAccountsSupplier"] = supplier, ["modifiedDate"] = modified };

        static JObject Account(string refCode, string status, long modified) =>
            new JObject { ["account"] = new JObject { ["refCode"] = refCode, ["status"] = status, ["description"] = refCode + " desc", ["modifiedDate"] = modified }, ["lineItems"] = new JArray() };

        [Fact]
        public void ImportCustomersAndSuppliersCreateOrUpdateByNameAndRefuseOnesWithoutName()
        {
            var api = Start();
            var acme = api.Seed("companies", Company("Acme Ltd", false, false, Ms(2024, 1, 1)));
            var data = new MagneticHQData();
            data.Customers.Add(new ContactCompany { Name = "Acme Ltd", EmailAddress = "sales@acme.test", ApprovedAccountsCustomer = true, ExternalId = "C1" });
            data.Customers.Add(new ContactCompany { Name = "Bolt plc", ContactNumber = "0123", ApprovedAccountsCustomer = true, ExternalId = "C2" });
            data.Customers.Add(new ContactCompany { EmailAddress = "nobody@nowhere.test", ExternalId = "C3" });
            var import = new ImportCustomers { ConnectionPointer = new ConnectionPointer<MagneticHQConnection>(_signedIn),
                InputFile = NewFile("ImportCustomers", "in.xml", data), SuccessFile = NewFile("ImportCustomers", "ok.xml"), FailFile = NewFile("ImportCustomers", "fail.xml") };

            var run = WorkflowHost.SaveAndRun("magnetichq-import-customers", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Acme Ltd", "Bolt plc" }, api.Store["companies"].Select(c => (string)c["name"]));
            Assert.Equal("sales@acme.test", (string)api.Store["companies"][0]["emailAddress"]);
            Assert.Equal((long)acme["id"], (long)api.Store["companies"][0]["id"]);
            Assert.Equal(new[] { "Acme Ltd", "Bolt plc" }, Read(import.SuccessFile).Customers.Select(c => c.Name));
            Assert.Equal("nobody@nowhere.test", Read(import.FailFile).Customers.Single().EmailAddress);
            Assert.Contains(run.Log.Errors, e => e.Contains("The field 'name' is required"));

            data = new MagneticHQData();
            data.Suppliers.Add(new ContactCompany { Name = "Bolt plc", ApprovedAccountsSupplier = true, ExternalId = "S1" });
            data.Suppliers.Add(new ContactCompany { Name = "Cogs Co", ApprovedAccountsSupplier = true, ExternalId = "S2" });
            var suppliers = new UpdateSuppliers { ConnectionPointer = new ConnectionPointer<MagneticHQConnection>(_signedIn),
                InputFile = NewFile("UpdateSuppliers", "in.xml", data), SuccessFile = NewFile("UpdateSuppliers", "ok.xml"), FailFile = NewFile("UpdateSuppliers", "fail.xml") };
            run = WorkflowHost.SaveAndRun("magnetichq-import-suppliers", null, suppliers);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Acme Ltd", "Bolt plc", "Cogs Co" }, api.Store["companies"].Select(c => (string)c["name"]));
            Assert.True((bool)api.Store["companies"][1]["approvedAccountsSupplier"]);
            Assert.Equal(2, Read(suppliers.SuccessFile).Suppliers.Count);
        }

        [Fact]
        public void ImportCustomersReadsCustomFieldsAndUpdatesACompanyFoundByANameWithAnAmpersandWithItsNewKeyPerson()
        {
            var api = Start();
            api.Seed("companies", Company("Smith & Sons", false, false, Ms(2024, 1, 1)));
            var data = new MagneticHQData();
            data.Customers.Add(new ContactCompany { Name = "Smith & Sons", ApprovedAccountsCustomer = true, ExternalId = "C1", KeyPerson = new Contact { FirstName = "Sam" },
                CustomFields = new SerializableDictionary<long, JToken> { [7] = new JArray("red", "blue"), [8] = new JObject { ["1"] = "a", ["2"] = "b" } } });
            var import = new ImportCustomers { ConnectionPointer = new ConnectionPointer<MagneticHQConnection>(_signedIn),
                InputFile = NewFile("ImportCustomers", "in.xml", data), SuccessFile = NewFile("ImportCustomers", "ok.xml"), FailFile = NewFile("ImportCustomers", "fail.xml") };

            var run = WorkflowHost.SaveAndRun("magnetichq-import-customers-key-person", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var company = api.Store["companies"].Single();
            Assert.Equal("Sam", (string)company["keyPerson"]["firstName"]);
            Assert.True((bool)company["approvedAccountsCustomer"]);
            Assert.Equal("Smith & Sons", Read(import.SuccessFile).Customers.Single().Name);
        }

        [Fact]
        public void ExportCustomersAndSuppliersTakeApprovedOnesChangedSinceTheLastRunAndAWrongTokenIsRefused()
        {
            var api = Start();
            api.Seed("companies", Company("Old Ltd", true, false, Ms(2024, 1, 1)));
            api.Seed("companies", Company("Acme Ltd", true, true, Ms(2024, 3, 1)));
            api.Seed("companies", Company("Bolt plc", true, false, Ms(2024, 3, 5)));
            api.Seed("companies", Company("Cogs Co", false, true, Ms(2024, 3, 2)));
            var export = new ExportCustomers { ConnectionPointer = new ConnectionPointer<MagneticHQConnection>(_signedIn), OutputFile = NewFile("ExportCustomers", "out.xml") };
            export.ExportSettings.ExportDate = new DateTime(2024, 2, 1);

            var run = WorkflowHost.SaveAndRun("magnetichq-export-customers", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Acme Ltd", "Bolt plc" }, Read(export.OutputFile).Customers.Select(c => c.Name));
            Assert.Equal(new DateTime(2024, 3, 5), ((ExportCustomers)run.Workflow.Tasks[0]).ExportSettings.ExportDate);

            var suppliers = new ExportSuppliers { ConnectionPointer = new ConnectionPointer<MagneticHQConnection>(_signedIn), OutputFile = NewFile("ExportSuppliers", "out.xml") };
            suppliers.ExportSettings.ExportAll = true;
            run = WorkflowHost.SaveAndRun("magnetichq-export-suppliers", null, suppliers);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Acme Ltd", "Cogs Co" }, Read(suppliers.OutputFile).Suppliers.Select(c => c.Name));

            suppliers.ConnectionPointer = new ConnectionPointer<MagneticHQConnection>(_wrong);
            run = WorkflowHost.SaveAndRun("magnetichq-export-suppliers-refused", null, suppliers);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Invalid token"));
        }

        [Fact]
        public void ExportAllCustomersDropsCharactersNotAllowedInXml()
        {
            var api = Start();
            api.Seed("companies", Company("Acme\u0001 Ltd", true, false, Ms(2024, 1, 1)));
            var export = new ExportCustomers { ConnectionPointer = new ConnectionPointer<MagneticHQConnection>(_signedIn), OutputFile = NewFile("ExportAllCustomers", "out.xml") };
            export.ExportSettings.ExportAll = true;

            var run = WorkflowHost.SaveAndRun("magnetichq-export-all-customers", null, export);

            Assert.Equal("Acme Ltd", Read(export.OutputFile).Customers.Single().Name);
        }

        [Fact]
        public void ImportPurchaseOrdersAndTaxInvoicesCreateOrUpdateByIdAndRefuseOnesWithoutReference()
        {
            var api = Start();
            var po = api.Seed("purchaseOrders", Account("PO-1", "DRAFT", Ms(2024, 1, 1)));
            var data = new MagneticHQData();
            data.PurchaseOrders.Add(new Order { Account = new Account { Id = (long)po["account"]["id"], RefCode = "PO-1", Status = "INVOICED", Description = "Paper" } });
            data.PurchaseOrders.Add(new Order { Account = new Account { RefCode = "PO-2", Status = "DRAFT", Description = "Ink" }, ExternalId = "P2" });
            data.PurchaseOrders.Add(new Order { Account = new Account { Description = "No reference" }, ExternalId = "P3" });
            var import = new ImportPurchaseOrders { ConnectionPointer = new ConnectionPointer<MagneticHQConnection>(_signedIn),
                InputFile = NewFile("ImportPurchaseOrders", "in.xml", data), SuccessFile = NewFile("ImportPurchaseOrders", "ok.xml"), FailFile = NewFile("ImportPurchaseOrders", "fail.xml") };

            var run = WorkflowHost.SaveAndRun("magnetichq-import-purchase-orders", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "PO-1", "PO-2" }, api.Store["purchaseOrders"].Select(o => (string)o["account"]["refCode"]));
            Assert.Equal("INVOICED", (string)api.Store["purchaseOrders"][0]["account"]["status"]);
            Assert.Equal(new[] { "PO-1", "PO-2" }, Read(import.SuccessFile).PurchaseOrders.Select(o => o.Account.RefCode));
            Assert.Equal("No reference", Read(import.FailFile).PurchaseOrders.Single().Account.Description);
            Assert.Contains(api.Requests, r => r.Method == "PUT" && r.Path == "/Magnetic/rest/accountsAPI/purchaseOrder");

            data = new MagneticHQData();
            data.TaxInvoices.Add(new Order { Account = new Account { RefCode = "INV-1", Status = "PAID" }, ExternalId = "T1" });
            data.TaxInvoices.Add(new Order { Account = new Account { RefCode = "INV-2", Status = "PAID" }, ExternalId = "T2" });
            var invoices = new ImportTaxInvoices { ConnectionPointer = new ConnectionPointer<MagneticHQConnection>(_signedIn),
                InputFile = NewFile("ImportTaxInvoices", "in.xml", data), SuccessFile = NewFile("ImportTaxInvoices", "ok.xml"), FailFile = NewFile("ImportTaxInvoices", "fail.xml") };
            run = WorkflowHost.SaveAndRun("magnetichq-import-tax-invoices", null, invoices);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "INV-1", "INV-2" }, api.Store["taxInvoices"].Select(o => (string)o["account"]["refCode"]));
            Assert.Equal(2, Read(invoices.SuccessFile).TaxInvoices.Count);
        }

        [Fact]
        public void ExportPurchaseOrdersAndTaxInvoicesTakeThoseOfTheStatusAndAnExpiredTokenIsRefused()
        {
            var api = Start();
            api.Seed("purchaseOrders", Account("PO-1", "INVOICED", Ms(2024, 3, 1)));
            api.Seed("purchaseOrders", Account("PO-2", "DRAFT", Ms(2024, 3, 2)));
            api.Seed("purchaseOrders", Account("PO-3", "INVOICED", Ms(2024, 3, 3)));
            api.Seed("taxInvoices", Account("INV-1", "PAID", Ms(2024, 1, 1)));
            api.Seed("taxInvoices", Account("INV-2", "PAID", Ms(2024, 3, 4)));
            api.Seed("taxInvoices", Account("INV-3", "PAID", Ms(2024, 3, 6)));
            var export = new ExportPurchaseOrders { ConnectionPointer = new ConnectionPointer<MagneticHQConnection>(_signedIn), OutputFile = NewFile("ExportPurchaseOrders", "out.xml") };
            export.ExportSettings.ExportAll = true;

            var run = WorkflowHost.SaveAndRun("magnetichq-export-purchase-orders", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "PO-1", "PO-3" }, Read(export.OutputFile).PurchaseOrders.Select(o => o.Account.RefCode));

            var invoices = new ExportTaxInvoices { ConnectionPointer = new ConnectionPointer<MagneticHQConnection>(_signedIn), OutputFile = NewFile("ExportTaxInvoices", "out.xml") };
            invoices.ExportSettings.ExportDate = new DateTime(2024, 2, 1);
            run = WorkflowHost.SaveAndRun("magnetichq-export-tax-invoices", null, invoices);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "INV-2", "INV-3" }, Read(invoices.OutputFile).TaxInvoices.Select(o => o.Account.RefCode));

            invoices.ConnectionPointer = new ConnectionPointer<MagneticHQConnection>(_expired);
            run = WorkflowHost.SaveAndRun("magnetichq-export-tax-invoices-expired", null, invoices);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Token has expired"));
        }
    }
}
