using System;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.ERP.SageIntacct.Enums;
using Quaberia.ERP.SageIntacct.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.ERP.SageIntacct.Tests.IntacctCompany;

namespace Quaberia.ERP.SageIntacct.Tests
{
    public class SageIntacctTaskTests
    {
        static T Import<T>(string name, string records, Action<T> settings = null) where T : SageIntacctBaseImportTask, new()
        {
            var task = new T
            {
                ConnectionPointer = new ConnectionPointer<SageIntacctConnection>(SignedIn),
                InputFile = NewFile(name, "input.xml", records),
                SuccessFile = NewFile(name, "success.xml"),
                FailFile = NewFile(name, "fail.xml")
            };
            settings?.Invoke(task);
            return task;
        }

        static string Error(XElement failed) => string.Join(" | ", failed.Element("ERRORS").Elements("ERROR").Select(e => e.Value));

        [Fact]
        public void ImportContactsCustomersAndVendorsCreateOrUpdateByNameWithTheirContactsAndRejectWhatIsMissingOrUnknown()
        {
            var company = Start();
            company.Add(new XElement("CONTACT", new XElement("CONTACTNAME", "Ann Smith"), new XElement("PRINTAS", "Ann Smith"), new XElement("EMAIL1", "old@shop.test")));
            company.Add(new XElement("CUSTOMER", new XElement("CUSTOMERID", "C-BRICK"), new XElement("NAME", "Brick Co"), new XElement("STATUS", "active")));

            var contacts = Import<ImportContacts>("ImportContacts", "<CONTACTS>" +
                "<CONTACT><NAME>Ann Smith</NAME><PRINTAS>Ann Smith</PRINTAS><EMAIL1>ann@shop.test</EMAIL1></CONTACT>" +
                "<CONTACT><NAME>Bob Jones</NAME><FIRSTNAME>Bob</FIRSTNAME><MAILADDRESS><CITY>Leeds</CITY></MAILADDRESS></CONTACT>" +
                "<CONTACT><EMAIL1>nobody@shop.test</EMAIL1></CONTACT></CONTACTS>");
            var run = WorkflowHost.SaveAndRun("intacct-import-contacts", null, contacts);

            run.Ran(ResultCode.Success);
            Assert.Equal(new[] { "Ann Smith", "Bob Jones" }, company.Records("CONTACT").Values("CONTACTNAME"));
            Assert.Equal("ann@shop.test", (string)company.Records("CONTACT")[0].Element("EMAIL1"));
            Assert.Equal(new[] { "Bob Jones", "Leeds" }, new[] { (string)company.Records("CONTACT")[1].Element("PRINTAS"), (string)company.Records("CONTACT")[1].Element("MAILADDRESS").Element("CITY") });
            Assert.Equal(new[] { "Ann Smith", "Bob Jones" }, Records(contacts.SuccessFile).Values("CONTACTNAME"));
            Assert.Equal("'NAME' is required when importing a contact.", Error(Records(contacts.FailFile).Single()));

            var customers = Import<ImportCustomers>("ImportCustomers", "<CUSTOMERS>" +
                "<CUSTOMER><NAME>Acme Ltd</NAME><DISPLAYCONTACT><NAME>Acme Ltd</NAME><PRINTAS>Acme Ltd</PRINTAS><EMAIL1>buy@acme.test</EMAIL1><MAILADDRESS><CITY>York</CITY></MAILADDRESS></DISPLAYCONTACT>" +
                "<BILLTO><NAME>Ann Smith</NAME><PRINTAS>Ann Smith</PRINTAS></BILLTO><SHIPTO><NAME>Bob Jones</NAME><PRINTAS>Bob Jones</PRINTAS></SHIPTO><CREDITLIMIT>2500</CREDITLIMIT></CUSTOMER>" +
                "<CUSTOMER><NAME>Brick Co</NAME><STATUS>inactive</STATUS></CUSTOMER>" +
                "<CUSTOMER><NAME>Nowhere Ltd</NAME><DISPLAYCONTACT><NAME>Nowhere Ltd</NAME></DISPLAYCONTACT></CUSTOMER></CUSTOMERS>", t => t.AutoCreateContacts = true);
            run = WorkflowHost.SaveAndRun("intacct-import-customers", null, customers);

            run.Ran(ResultCode.Success);
            var stored = company.Records("CUSTOMER");
            Assert.Equal(new[] { "Brick Co", "Acme Ltd" }, stored.Values("NAME"));
            Assert.Equal("inactive", (string)stored[0].Element("STATUS"));
            var acme = stored[1];
            Assert.Equal(new[] { "Acme Ltd", "buy@acme.test", "York", "Ann Smith", "Bob Jones", "2500" }, new[] { (string)acme.Element("DISPLAYCONTACT").Element("CONTACTNAME"),
                (string)acme.Element("DISPLAYCONTACT").Element("EMAIL1"), (string)acme.Element("DISPLAYCONTACT").Element("MAILADDRESS").Element("CITY"),
                (string)acme.Element("BILLTO").Element("CONTACTNAME"), (string)acme.Element("SHIPTO").Element("CONTACTNAME"), (string)acme.Element("CREDITLIMIT") });
            Assert.Contains("Acme Ltd", company.Records("CONTACT").Values("CONTACTNAME"));
            Assert.Equal(new[] { (string)acme.Element("CUSTOMERID"), "C-BRICK" }, Records(customers.SuccessFile).Values("CUSTOMERID"));
            Assert.Equal("'BILLTO' is required and must be provided. | 'SHIPTO' is required and must be provided.", Error(Records(customers.FailFile).Single()));

            var vendors = Import<ImportVendors>("ImportVendors", "<VENDORS>" +
                "<VENDOR><NAME>Paper Mill</NAME><DISPLAYCONTACT><NAME>Paper Mill</NAME><PHONE1>0113 496 0000</PHONE1></DISPLAYCONTACT><PAYTO><NAME>Ann Smith</NAME><PRINTAS>Ann Smith</PRINTAS></PAYTO><RETURNTO><NAME>Bob Jones</NAME></RETURNTO></VENDOR>" +
                "<VENDOR><NAME>Ink Supplies</NAME><DISPLAYCONTACT><NAME>Ink Supplies</NAME></DISPLAYCONTACT><PAYTO><NAME>Carl Unknown</NAME></PAYTO><RETURNTO><NAME>Bob Jones</NAME></RETURNTO></VENDOR>" +
                "<VENDOR><DISPLAYCONTACT><NAME>No Name</NAME></DISPLAYCONTACT></VENDOR></VENDORS>");
            run = WorkflowHost.SaveAndRun("intacct-import-vendors", null, vendors);

            run.Ran(ResultCode.Success);
            var vendor = company.Records("VENDOR").Single();
            Assert.Equal(new[] { "Paper Mill", "0113 496 0000", "Ann Smith", "Bob Jones" }, new[] { (string)vendor.Element("NAME"), (string)vendor.Element("DISPLAYCONTACT").Element("PHONE1"),
                (string)vendor.Element("PAYTO").Element("CONTACTNAME"), (string)vendor.Element("RETURNTO").Element("CONTACTNAME") });
            Assert.Equal(new[] { (string)vendor.Element("VENDORID") }, Records(vendors.SuccessFile).Values("VENDORID"));
            var failed = Records(vendors.FailFile);
            Assert.Contains("Carl Unknown", Error(failed[0]));
            Assert.Equal("'NAME' is required when importing a vendor.", Error(failed[1]));
        }

        [Fact]
        public void ImportItemsSalesOrdersAndPurchaseOrdersCreateThemWithTheirLinesAndRejectIncompleteOnesOrThoseTheCompanyRefuses()
        {
            var company = Start();
            company.Add(new XElement("CUSTOMER", new XElement("CUSTOMERID", "C-ACME"), new XElement("NAME", "Acme Ltd")));
            company.Add(new XElement("VENDOR", new XElement("VENDORID", "V-PAPER"), new XElement("NAME", "Paper Mill")));

            var items = Import<ImportItems>("ImportItems", "<ITEMS>" +
                "<ITEM><ITEMIDENTIFIER>MUG</ITEMIDENTIFIER><NAME>Mug</NAME><ITEMTYPE>Non-Inventory</ITEMTYPE><BASEPRICE>4.50</BASEPRICE></ITEM>" +
                "<ITEM><ITEMIDENTIFIER>TEA</ITEMIDENTIFIER><NAME>Tea</NAME><UPC>5000</UPC></ITEM>" +
                "<ITEM><ITEMID>X1</ITEMID><NAME>Unknown</NAME></ITEM>" +
                "<ITEM><ITEMIDENTIFIER>Y1</ITEMIDENTIFIER></ITEM></ITEMS>");
            var run = WorkflowHost.SaveAndRun("intacct-import-items", null, items);

            run.Ran(ResultCode.Success);
            var stored = company.Records("ITEM");
            Assert.Equal(new[] { "MUG", "TEA" }, stored.Values("ITEMID"));
            Assert.Equal(new[] { "4.50", "Non-Inventory", "Inventory", "5000" }, new[] { (string)stored[0].Element("BASEPRICE"), (string)stored[0].Element("ITEMTYPE"), (string)stored[1].Element("ITEMTYPE"), (string)stored[1].Element("UPC") });
            Assert.Equal(new[] { "MUG", "TEA" }, Records(items.SuccessFile).Values("ITEMID"));
            var refused = Records(items.FailFile);
            // An item given by its ITEMID is one to update: the company has no X1.
            Assert.Contains("X1", Error(refused[0]));
            Assert.Contains("Required field NAME is missing", Error(refused[1]));

            string Line(string item, string quantity, string extra) => $"<ITEMID>{item}</ITEMID><QUANTITY>{quantity}</QUANTITY><PRICE>4.50</PRICE><LOCATIONID>LEEDS</LOCATIONID>{extra}";
            var salesOrders = Import<ImportSalesOrders>("ImportSalesOrders", "<SODOCUMENTS>" +
                "<SODOCUMENT><PONUMBER>PO-77</PONUMBER><CUSTVENDID>C-ACME</CUSTVENDID><SODOCUMENTENTRIES>" +
                $"<sodocumententry>{Line("MUG", "2", "<WAREHOUSE><NAME>Main</NAME></WAREHOUSE><SHIPTO><NAME>Ann Smith</NAME></SHIPTO>")}</sodocumententry>" +
                $"<sodocumententry>{Line("TEA", "5", "<WAREHOUSE><NAME>Main</NAME></WAREHOUSE><SHIPTO><NAME>Ann Smith</NAME></SHIPTO>")}</sodocumententry></SODOCUMENTENTRIES></SODOCUMENT>" +
                "<SODOCUMENT><PONUMBER>PO-78</PONUMBER><CUSTVENDID>C-ACME</CUSTVENDID><SODOCUMENTENTRIES>" +
                $"<sodocumententry>{Line("NOPE", "1", "<WAREHOUSE><NAME>Main</NAME></WAREHOUSE><SHIPTO><NAME>Ann Smith</NAME></SHIPTO>")}</sodocumententry></SODOCUMENTENTRIES></SODOCUMENT>" +
                "<SODOCUMENT><PONUMBER>PO-79</PONUMBER><CUSTVENDID>C-ACME</CUSTVENDID></SODOCUMENT></SODOCUMENTS>");
            run = WorkflowHost.SaveAndRun("intacct-import-sales-orders", null, salesOrders);

            run.Ran(ResultCode.Success);
            var order = company.Records("SODOCUMENT").Single();
            Assert.Equal(new[] { "Sales Order", "PO-77", "C-ACME" }, new[] { (string)order.Element("DOCPARID"), (string)order.Element("PONUMBER"), (string)order.Element("CUSTVENDID") });
            Assert.Equal(new[] { "1|MUG|2|Each", "2|TEA|5|Each" }, order.Element("SODOCUMENTENTRIES").Elements().Select(l => $"{l.Element("LINE_NO").Value}|{l.Element("ITEMID").Value}|{l.Element("QUANTITY").Value}|{l.Element("UNIT").Value}"));
            Assert.Equal(new[] { (string)order.Element("DOCID") }, Records(salesOrders.SuccessFile).Values("DOCID"));
            var failed = Records(salesOrders.FailFile);
            Assert.Contains("NOPE", Error(failed[0]));
            Assert.Equal("At least one 'sodocumententry' is required and must be provided.", Error(failed[1]));

            var purchaseOrders = Import<ImportPurchaseOrders>("ImportPurchaseOrders", "<PODOCUMENTS>" +
                "<PODOCUMENT><PONUMBER>B-1</PONUMBER><CUSTVENDID>V-PAPER</CUSTVENDID><PODOCUMENTENTRIES>" +
                $"<podocumententry>{Line("MUG", "100", "<DEPARTMENTID>STORES</DEPARTMENTID>")}</podocumententry>" +
                $"<podocumententry>{Line("TEA", "40", "<DEPARTMENTID>STORES</DEPARTMENTID>")}</podocumententry></PODOCUMENTENTRIES></PODOCUMENT>" +
                "<PODOCUMENT><PONUMBER>B-2</PONUMBER><CUSTVENDID>V-PAPER</CUSTVENDID><PODOCUMENTENTRIES>" +
                $"<podocumententry>{Line("MUG", "1", "")}</podocumententry></PODOCUMENTENTRIES></PODOCUMENT></PODOCUMENTS>");
            run = WorkflowHost.SaveAndRun("intacct-import-purchase-orders", null, purchaseOrders);

            run.Ran(ResultCode.Success);
            var purchase = company.Records("PODOCUMENT").Single();
            Assert.Equal(new[] { "Purchase Order", "B-1", "V-PAPER" }, new[] { (string)purchase.Element("DOCPARID"), (string)purchase.Element("PONUMBER"), (string)purchase.Element("CUSTVENDID") });
            Assert.Equal(new[] { "MUG|100|STORES", "TEA|40|STORES" }, purchase.Element("PODOCUMENTENTRIES").Elements().Select(l => $"{l.Element("ITEMID").Value}|{l.Element("QUANTITY").Value}|{l.Element("DEPARTMENTID").Value}"));
            Assert.Equal(new[] { (string)purchase.Element("DOCID") }, Records(purchaseOrders.SuccessFile).Values("DOCID"));
            Assert.Equal("Purchase order item with item id 'MUG'. 'DEPARTMENTID' is required and must be provided.", Error(Records(purchaseOrders.FailFile).Single()));
        }

        [Fact]
        public void ImportItemsUpdatesTheItemOfTheSameIdAndCreatesANewOneThatSharesABarcode()
        {
            var company = Start();
            company.Add(new XElement("ITEM", new XElement("ITEMID", "MUG"), new XElement("NAME", "Mug"), new XElement("ITEMTYPE", "Inventory"), new XElement("UPC", "5000")));

            var items = Import<ImportItems>("ImportItems", "<ITEMS>" +
                "<ITEM><ITEMIDENTIFIER>TEA</ITEMIDENTIFIER><NAME>Tea</NAME><UPC>5000</UPC></ITEM>" +
                "<ITEM><ITEMIDENTIFIER>MUG</ITEMIDENTIFIER><NAME>Big Mug</NAME></ITEM></ITEMS>");
            WorkflowHost.SaveAndRun("intacct-import-items-again", null, items).Ran(ResultCode.Success);

            Assert.Equal(new[] { "MUG|Big Mug", "TEA|Tea" }, company.Records("ITEM").Select(r => $"{r.Element("ITEMID").Value}|{r.Element("NAME").Value}"));
            Assert.Empty(Records(items.FailFile));
        }

        [Fact]
        public void ImportCustomersUpdatesTheOneCustomerThatTwoRecordsOfTheSameNameMatch()
        {
            var company = Start();
            company.Add(new XElement("CUSTOMER", new XElement("CUSTOMERID", "C-BRICK"), new XElement("NAME", "Brick Co"), new XElement("STATUS", "active")));

            var customers = Import<ImportCustomers>("ImportCustomers", "<CUSTOMERS>" +
                "<CUSTOMER><NAME>Brick Co</NAME><STATUS>inactive</STATUS></CUSTOMER><CUSTOMER><NAME>Brick Co</NAME><STATUS>inactive</STATUS></CUSTOMER></CUSTOMERS>");
            WorkflowHost.SaveAndRun("intacct-import-customers-twice", null, customers).Ran(ResultCode.Success);

            Assert.Equal(new[] { "C-BRICK|inactive" }, company.Records("CUSTOMER").Select(r => $"{r.Element("CUSTOMERID").Value}|{r.Element("STATUS").Value}"));
            Assert.Equal(new[] { "C-BRICK", "C-BRICK" }, Records(customers.SuccessFile).Values("CUSTOMERID"));
        }

        [Fact]
        public void ImportContactsPastTheCallTrackersWarningLimitImportsWhenTheRecipientListEndsWithASemicolon()
        {
            var company = Start();
            var tracked = new SageIntacctConnection { Title = "Sage Intacct tracked " + Guid.NewGuid().ToString("N").Substring(0, 6), CompanyId = "quaberia-test", Username = "api-user", Password = "s3cret!",
                IsApiCallTrackerEnabled = true, WarningLimit = 1, WarningEmailRecipient = "ops@shop.test;" };
            using (var service = new ConnectionService())
            {
                service.SaveConnection(tracked);
            }

            var contacts = Import<ImportContacts>("ImportContacts", "<CONTACTS><CONTACT><NAME>Ann Smith</NAME><PRINTAS>Ann Smith</PRINTAS></CONTACT></CONTACTS>",
                t => t.ConnectionPointer = new ConnectionPointer<SageIntacctConnection>(tracked));
            WorkflowHost.SaveAndRun("intacct-import-contacts-tracked", null, contacts);

            Assert.Equal(new[] { "Ann Smith" }, Records(contacts.SuccessFile).Values("CONTACTNAME"));
            Assert.Empty(Records(contacts.FailFile));
        }

        [Fact]
        public void EveryExportWritesTheRecordsOfItsObjectReadInFullPageByPageAndAWrongPasswordIsRefused()
        {
            var company = Start();
            XElement Seed(string objectName, string idField, string id, params object[] fields) => company.Add(new XElement(objectName, new XElement(idField, id), fields));
            var exports = new (SageIntacctBaseExportTask Task, string Object, string IdField)[]
            {
                (new ExportCustomers(), "CUSTOMER", "CUSTOMERID"), (new ExportVendors(), "VENDOR", "VENDORID"), (new ExportContacts(), "CONTACT", "CONTACTNAME"),
                (new ExportItems(), "ITEM", "ITEMID"), (new ExportDepartments(), "DEPARTMENT", "DEPARTMENTID"), (new ExportLocations(), "LOCATION", "LOCATIONID"),
                (new ExportWarehouses(), "WAREHOUSE", "WAREHOUSEID"), (new ExportInvoices(), "ARINVOICE", "RECORDID"), (new ExportBills(), "APBILL", "RECORDID"),
                (new ExportARPayments(), "ARPAYMENT", "DESCRIPTION"), (new ExportAPPayments(), "APPAYMENT", "DESCRIPTION"), (new ExportAllocations(), "ALLOCATION", "ALLOCATIONID"),
                (new ExportSalesOrders(), "SODOCUMENT", "DOCID"), (new ExportPurchaseOrders(), "PODOCUMENT", "DOCID")
            };
            foreach (var export in exports)
            {
                foreach (var id in new[] { "A-1", "A-2" })
                {
                    Seed(export.Object, export.IdField, $"{export.Object}-{id}", new XElement("BILLTO", new XElement("CONTACTNAME", "Ann Smith")));
                }
                export.Task.ConnectionPointer = new ConnectionPointer<SageIntacctConnection>(SignedIn);
                export.Task.OutputFile = NewFile(export.Task.Name.Replace(" ", ""), "output.xml");
                export.Task.ExportType = ExportType.All;
                export.Task.PageSize = 1;

                var run = WorkflowHost.SaveAndRun("intacct-" + export.Object, null, export.Task);

                run.Ran(ResultCode.Success);
                var records = Records(export.Task.OutputFile);
                var ran = (SageIntacctBaseExportTask)run.Workflow.Tasks[0];
                Assert.Equal(new[] { $"{export.Object}-A-1", $"{export.Object}-A-2" }, records.Values(export.IdField));
                // The query refuses the record's parts; they come from reading each record in full.
                Assert.Equal(new[] { "BILLTO" }, ran.LookupSettings.FieldsToExclude);
                Assert.Equal("Ann Smith", (string)records[0].Element("BILLTO").Element("CONTACTNAME"));
                Assert.Contains(company.Requests, r => r.Text.Contains($"<object>{export.Object}</object>") && r.Text.Contains("<offset>1</offset>"));

                export.Task.ConnectionPointer = new ConnectionPointer<SageIntacctConnection>(WrongPassword);
                run = WorkflowHost.SaveAndRun("intacct-" + export.Object + "-refused", null, export.Task);
                run.Ran(ResultCode.Fail);
                Assert.Contains(run.Log.Errors, e => e.Contains("Sign-in information is incorrect"));
            }
            // Customers, contacts, invoices, bills and orders name each contact part as it is imported.
            Assert.Equal("Ann Smith", (string)Records(exports[7].Task.OutputFile)[1].Element("BILLTO").Element("NAME"));
        }

        [Fact]
        public void ExportCustomersTakesThoseModifiedSinceTheLastRunAndMovesTheDateOn()
        {
            var company = Start();
            company.Add(new XElement("CUSTOMER", new XElement("CUSTOMERID", "C-OLD"), new XElement("NAME", "Old Ltd"), new XElement("WHENCREATED", "01/05/2024 09:00:00"), new XElement("WHENMODIFIED", "01/05/2024 09:00:00")));
            company.Add(new XElement("CUSTOMER", new XElement("CUSTOMERID", "C-NEW"), new XElement("NAME", "New Ltd"), new XElement("WHENCREATED", "03/01/2024 10:00:00"), new XElement("WHENMODIFIED", "03/20/2024 11:30:00")));
            company.Add(new XElement("CUSTOMER", new XElement("CUSTOMERID", "C-MID"), new XElement("NAME", "Mid Ltd"), new XElement("WHENCREATED", "02/01/2024 10:00:00"), new XElement("WHENMODIFIED", "03/02/2024 08:00:00")));
            var export = new ExportCustomers
            {
                ConnectionPointer = new ConnectionPointer<SageIntacctConnection>(SignedIn),
                OutputFile = NewFile("ExportCustomers", "customers.xml"),
                ModifiedSince = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime()
            };

            var run = WorkflowHost.SaveAndRun("intacct-export-customers", null, export);

            run.Ran(ResultCode.Success);
            Assert.Equal(new[] { "C-NEW", "C-MID" }, Records(export.OutputFile).Values("CUSTOMERID"));
            var ran = (ExportCustomers)run.Workflow.Tasks[0];
            Assert.Equal(new DateTime(2024, 3, 20, 11, 30, 1), ran.ModifiedSince.ToUniversalTime());

            run = WorkflowHost.Run(WorkflowHost.Save("intacct-export-customers-next", ran));
            run.Ran(ResultCode.SuccessNoData);
            Assert.Empty(Records(ran.OutputFile));
        }
    }
}
