using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using WeltaFen.SageOne.Tasks;
using Xunit;
using static Quaberia.WeltaFen.SageOne.Tests.SageOneBusiness;

namespace Quaberia.WeltaFen.SageOne.Tests
{
    public class ContactTaskTests
    {
        [Fact]
        public void ImportCustomersCreatesMatchesByReferenceAddsAddressesAndPersonsAndRejectsWhatTheApiOrLookupsRefuse()
        {
            var business = Start();
            var sales = business.Add("ledger_accounts", new { name = "Sales Type A", nominal_code = 4000, visible_in_sales = true });
            var ann = business.Add("contacts", new { name = "Ann's Cafe", reference = "ANN001", contact_types = new[] { new { id = "CUSTOMER" } } });
            var import = new ImportCustomers
            {
                ConnectionPointer = business.SignedIn().Pointer(),
                InputFile = NewFile("ImportCustomers", "customers.xml", "<sage_one_company><customers>" +
                    "<customer><reference>ANN001</reference><name>Ann's Cafe</name><notes>Pays on time</notes></customer>" +
                    "<customer><external_id>crm-7</external_id><reference>BOB001</reference><name>Bob's Bakery</name>" +
                    "<main_address><address_line_1>1 High St</address_line_1><country><id>GB</id></country></main_address>" +
                    "<default_sales_ledger_account><nominal_code>4000</nominal_code></default_sales_ledger_account>" +
                    "<addresses><address><name>Warehouse</name><address_line_1>2 Mill Lane</address_line_1></address></addresses>" +
                    "<contact_persons><contact_person><name>Bob Baker</name><email>bob@bakery.test</email><is_main_contact>true</is_main_contact></contact_person></contact_persons></customer>" +
                    "<customer><name>No Reference Ltd</name></customer>" +
                    "<customer><reference>CAT001</reference><name>Cat Co</name><default_sales_ledger_account><nominal_code>9999</nominal_code></default_sales_ledger_account></customer>" +
                    "</customers></sage_one_company>"),
                SuccessFile = NewFile("ImportCustomers", "success.xml"),
                FailFile = NewFile("ImportCustomers", "fail.xml")
            };

            var run = Run("sageone-import-customers", import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var contacts = business.Store["contacts"];
            Assert.Equal(new[] { "ANN001", "BOB001" }, contacts.Select(c => c.Value("reference")));
            Assert.Equal("Pays on time", ann.Value("notes"));
            var bob = contacts[1];
            Assert.Equal("CUSTOMER", bob.Value("contact_types[0].id"));
            Assert.Equal("GB", bob.Value("main_address.country.id"));
            Assert.Equal((string)sales["id"], bob.Value("default_sales_ledger_account.id"));
            var warehouse = business.Store["addresses"].Single(a => a.Value("name") == "Warehouse");
            Assert.Equal(bob.Value("id"), warehouse.Value("contact.id"));
            var person = business.Store["contact_persons"].Single();
            Assert.Equal("bob@bakery.test", person.Value("email"));
            Assert.Equal(bob.Value("main_address.id"), person.Value("address.id"));
            var imported = Records(import.SuccessFile, "customers");
            Assert.Equal(new[] { ann.Value("id"), bob.Value("id") }, imported.Select(c => c.Value("id")));
            Assert.Equal("crm-7", imported[1].Value("external_id"));
            Assert.Equal("Warehouse", imported[1].Element("addresses").Elements().Single().Value("name"));
            var failed = Records(import.FailFile, "customers");
            Assert.Equal(2, failed.Length);
            Assert.Equal("RecordInvalid - reference - can't be blank", failed[0].Errors());
            Assert.StartsWith("No matching ledger account was found in Sage Business Cloud Accounting with nominal code 9999", failed[1].Errors());
        }
            [Fact]
        public void ImportSuppliersGeneratesFreeReferencesAndRejectsAnUnknownPriceType()
        {
            var business = Start();
            business.Add("product_sales_price_types", new { name = "Trade", active = true });
            business.Add("contacts", new { name = "Leaf Co", reference = "LEAF001", contact_types = new[] { new { id = "VENDOR" } } });
            var import = new ImportSuppliers
            {
                ConnectionPointer = business.SignedIn().Pointer(),
                InputFile = NewFile("ImportSuppliers", "suppliers.xml", "<sage_one_company><suppliers>" +
                    "<supplier><name>Leaf Growers</name><product_sales_price_type><name>Trade</name></product_sales_price_type></supplier>" +
                    "<supplier><name>Pot Makers</name></supplier>" +
                    "<supplier><name>Jar Co</name><product_sales_price_type><name>Retail</name></product_sales_price_type></supplier>" +
                    "</suppliers></sage_one_company>"),
                SuccessFile = NewFile("ImportSuppliers", "success.xml"),
                FailFile = NewFile("ImportSuppliers", "fail.xml")
            };
            import.ReferenceGenerationSettings.AutoGenerateReferences = true;

            var run = Run("sageone-import-suppliers", import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var created = business.Store["contacts"].Skip(1).ToList();
            Assert.Equal(new[] { "LEAF002", "POTM001" }, created.Select(c => c.Value("reference")));
            Assert.All(created, c => Assert.Equal("VENDOR", c.Value("contact_types[0].id")));
            Assert.Equal((string)business.Store["product_sales_price_types"][0]["id"], created[0].Value("product_sales_price_type.id"));
            Assert.Equal(2, Records(import.SuccessFile, "suppliers").Length);
            Assert.Equal("No matching product sales price type was found in Sage Business Cloud Accounting with name 'Retail'.", Records(import.FailFile, "suppliers").Single().Errors());
        }

        [Fact]
        public void ImportSuppliersSendsTheContactTypeIdsGiven()
        {
            var business = Start();
            var import = new ImportSuppliers
            {
                ConnectionPointer = business.SignedIn().Pointer(),
                InputFile = NewFile("ImportSuppliersTypes", "suppliers.xml", "<sage_one_company><suppliers><supplier><reference>LEAF001</reference><name>Leaf Growers</name>" +
                    "<contact_type_ids><contact_type_id>CUSTOMER</contact_type_id><contact_type_id>VENDOR</contact_type_id></contact_type_ids></supplier></suppliers></sage_one_company>"),
                SuccessFile = NewFile("ImportSuppliersTypes", "success.xml"),
                FailFile = NewFile("ImportSuppliersTypes", "fail.xml")
            };

            Run("sageone-import-suppliers-types", import);

            Assert.Equal(new[] { "CUSTOMER", "VENDOR" }, business.Store["contacts"].Single()["contact_types"].Select(t => (string)t["id"]));
        }

        [Fact]
        public void ExportContactsCustomersAndSuppliersPageThroughWithAddressesPersonsAndFiltersAndAWrongTokenIsRefused()
        {
            var business = Start();
            var ann = business.Add("contacts", new { name = "Ann's Cafe", reference = "ANN001", contact_types = new[] { new { id = "CUSTOMER" } }, main_address = new { id = "addr-main", address_line_1 = "1 Quay" }, updated_at = "2024-03-01T10:00:00Z" });
            business.Add("contacts", new { name = "Bob's Bakery", reference = "BOB001", contact_types = new[] { new { id = "CUSTOMER" } }, updated_at = "2024-01-01T10:00:00Z" });
            business.Add("contacts", new { name = "Leaf Growers", reference = "LEAF001", contact_types = new[] { new { id = "VENDOR" } }, updated_at = "2024-03-02T10:00:00Z" });
            business.Add("addresses", new { name = "Warehouse", address_line_1 = "2 Mill Lane", contact = new { id = ann["id"] } });
            business.Add("contact_persons", new { name = "Ann Smith", email = "ann@cafe.test", address = new { id = "addr-main" } });
            var connection = business.SignedIn();

            var customers = new ExportCustomers { ConnectionPointer = connection.Pointer(), OutputFile = NewFile("ExportCustomers", "customers.xml"), ExportAll = true, ItemsPerPage = 1, ExportAddresses = true, ExportContactPersons = true };
            var run = Run("sageone-export-customers", customers);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var exported = Records(customers.OutputFile, "customers");
            Assert.Equal(new[] { "ANN001", "BOB001" }, exported.Select(c => c.Value("reference")));
            Assert.Equal("Warehouse", exported[0].Element("addresses").Elements().Single().Value("name"));
            Assert.Equal("ann@cafe.test", exported[0].Element("contact_persons").Elements().Single().Value("email"));
            Assert.Contains(business.Requests, r => r.Path == "/v3.1/contacts" && r.Query["page"] == "2" && r.Query["contact_type_id"] == "CUSTOMER");

            var suppliers = new ExportSuppliers { ConnectionPointer = connection.Pointer(), OutputFile = NewFile("ExportSuppliers", "suppliers.xml"), ExportAll = true };
            suppliers.Search = new QuaberiaObject(QuaberiaObjectType.StaticValue, "leaf");
            run = Run("sageone-export-suppliers", suppliers);
            Assert.Equal(new[] { "LEAF001" }, Records(suppliers.OutputFile, "suppliers").Select(c => c.Value("reference")));

            var contacts = new ExportContacts { ConnectionPointer = connection.Pointer(), OutputFile = NewFile("ExportContacts", "contacts.xml"), ExportFrom = new System.DateTime(2024, 2, 1, 0, 0, 0, System.DateTimeKind.Utc).ToLocalTime() };
            run = Run("sageone-export-contacts", contacts);
            Assert.Equal(new[] { "ANN001", "LEAF001" }, Records(contacts.OutputFile, "contacts").Select(c => c.Value("reference")));
            Assert.Equal(new System.DateTime(2024, 3, 2, 10, 0, 1), ((ExportContacts)run.Workflow.Tasks[0]).ExportFrom.ToUniversalTime());

            business.ExpireAccessTokens();
            connection.AccessTokenResponse.expires = System.DateTime.Now.AddMinutes(5);
            Save(connection);
            run = Run("sageone-export-contacts-refused", contacts);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("AuthenticationFailed - The access token is invalid or has expired."));
        }
    }
}
