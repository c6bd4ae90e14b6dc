using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage200Online.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.ERP.Sage200Online.Tests.Sage200Company;

namespace Quaberia.ERP.Sage200Online.Tests
{
    public class ImportTests
    {
        [Fact]
        public void CustomersAndSuppliersAreUpdatedByReferenceOrCreatedWithAGeneratedOne()
        {
            var company = Start();
            foreach (var (task, trader) in new (BaseSage200OnlineTask, string)[] { (new UploadCustomers(), "Customer"), (new UploadSuppliers(), "Supplier") })
            {
                var type = trader.ToLower();
                company.Reset();
                var acme = company.Add(type + "s", new { reference = "ACME", name = "Acme Ltd", contacts = new[] { new { name = "Ann", is_default = true, emails = new[] { new { email = "ann@old.test", is_default = true } } } } });
                var contact = company.Store[type + "_contacts"].Single();
                var gb = company.Add("country_codes", new { code = "GB", name = "United Kingdom" });
                var pound = company.Add("currencies", new { name = "Pound", currency_iso_code_id = company.Add("currency_iso_codes", new { code = "GBP" })["id"] });
                var vat = company.Add("tax_codes", new { code = 1, tax_rate = 20 });
                ((ReferenceGenerationSettings)task.GetType().GetProperty("AutoGenerateAccountReferences").GetValue(task)).AutoGenerateAccountReference = true;

                var (imported, failed) = Import(task, trader,
                    $"<{trader}><reference>ACME</reference><name>Acme Group</name><contacts><contact><name>Ann Smith</name><emails><email><email>ann@acme.test</email></email></emails></contact></contacts></{trader}>" +
                    $"<{trader}><name>Zed Stores</name><country_code><code>GB</code></country_code><currency><currency_iso_code><code>GBP</code></currency_iso_code></currency><default_tax_code><code>1</code></default_tax_code>" +
                    $"<main_address><address_1>1 High Street</address_1><address_country_code><code>GB</code></address_country_code></main_address><contacts><contact><name>Zoe</name><salutation><code>Dr</code></salutation></contact></contacts></{trader}>" +
                    $"<{trader}><reference>NONAME</reference></{trader}>" +
                    $"<{trader}><reference>EURO</reference><name>Euro Ltd</name><currency><currency_iso_code><code>EUR</code></currency_iso_code></currency></{trader}>");

                // The existing account, its default contact and e-mail are changed in place.
                Assert.Equal(new[] { "ACME", "ZEDS0001" }, company.Store[type + "s"].Select(t => (string)t["reference"]));
                Assert.Equal("Acme Group", (string)acme["name"]);
                Assert.Equal(new[] { "Ann Smith", "Zoe" }, company.Store[type + "_contacts"].Select(c => (string)c["name"]));
                Assert.Equal("ann@acme.test", (string)company.Store[type + "_emails"].Single()["email"]);
                var zed = company.Store[type + "s"][1];
                Assert.Equal(new[] { (int)gb["id"], (int)pound["id"], (int)vat["id"], (int)gb["id"] }, new[] { zed["country_code_id"], zed["currency_id"], zed["default_tax_code_id"], zed["main_address"]["address_country_code_id"] }.Select(v => (int)v));
                // A salutation Sage does not have yet is added.
                Assert.Equal((int)company.Store["salutations"].Single(s => (string)s["code"] == "Dr")["id"], (int)company.Store[type + "_contacts"][1]["salutation_id"]);
                Assert.Equal(new[] { "ACME", "ZEDS0001" }, imported.Select(r => r.Value("reference")));
                Assert.Equal((string)contact["id"], imported[0].Value("contacts/contact/id"));
                Assert.Equal($"A name must be provided for the {type}.", Error(failed[0]));
                Assert.Equal("No CurrencyIsoCode was found in Sage 200 with the criteria code eq 'EUR'.", Error(failed[1]));
            }
        }

        [Fact]
        public void AnExistingCustomerImportedWithTwoNewContactsKeepsBoth()
        {
            var company = Start();
            company.Add("customers", new { reference = "ACME", name = "Acme Ltd", contacts = new[] { new { name = "Ann", is_default = true } } });
            var import = Task(new UploadCustomers(), "<Customers><Customer><reference>ACME</reference><name>Acme Ltd</name><contacts><contact><name>Ann Smith</name></contact><contact><name>Bob Jones</name></contact></contacts></Customer></Customers>");
            var extra = SignIn();
            extra.Edition = Objects.EditionEnum.Extra;
            import.ConnectionPointer = new Core.Connections.ConnectionPointer<Sage200OnlineConnection>(Save(extra));

            WorkflowHost.SaveAndRun("sage200-customer-contacts", null, import);

            Assert.Equal(new[] { "Ann Smith", "Bob Jones" }, company.Store["customer_contacts"].Select(c => (string)c["name"]));
        }

        [Fact]
        public void SalesAndPurchaseOrdersAreCreatedWithTheirLinesProductsAndWarehouses()
        {
            var company = Start();
            var acme = company.Add("customers", new { reference = "ACME", name = "Acme Ltd" });
            var supplier = company.Add("suppliers", new { reference = "POTS", name = "Pots Ltd" });
            var mug = company.Add("products", new { code = "MUG", name = "Mug", product_group_id = 1 });
            var home = company.Add("warehouses", new { name = "HOME" });
            var vat = company.Add("tax_codes", new { code = 1, tax_rate = 20 });
            company.Add("country_codes", new { code = "GB" });
            string Line(string product) => $"<line><product><code>{product}</code></product><line_quantity>2</line_quantity><tax_code><code>1</code></tax_code><warehouse><name>HOME</name></warehouse></line>";

            var sales = Import(new UploadSalesOrders(), "SalesOrder",
                $"<SalesOrder><customer_document_no>C-1</customer_document_no><customer><reference>ACME</reference></customer><delivery_address><address_1>1 Road</address_1><address_country_code><code>GB</code></address_country_code></delivery_address><lines>{Line("MUG")}{Line("MUG")}</lines></SalesOrder>" +
                $"<SalesOrder><customer_document_no>C-2</customer_document_no><customer_id>{acme["id"]}</customer_id><lines>{Line("MUG")}</lines></SalesOrder>" +
                $"<SalesOrder><customer_document_no>C-3</customer_document_no><customer><reference>ACME</reference></customer><lines>{Line("NOPE")}</lines></SalesOrder>" +
                $"<SalesOrder><document_no>0000001</document_no><customer><reference>ACME</reference></customer><lines>{Line("MUG")}</lines></SalesOrder>");

            Assert.Equal(new[] { "C-1", "C-2" }, company.Store["sop_orders"].Select(o => (string)o["customer_document_no"]));
            Assert.All(company.Store["sop_orders"], o => Assert.Equal((int)acme["id"], (int)o["customer_id"]));
            Assert.All(company.Store["sop_orders"].SelectMany(o => o["lines"]), l => Assert.Equal(new[] { (int)mug["id"], (int)home["id"], (int)vat["id"] }, new[] { (int)l["product_id"], (int)l["warehouse_id"], (int)l["tax_code_id"] }));
            Assert.Equal(company.Store["sop_orders"].Select(o => (string)o["id"]), sales.Imported.Select(r => r.Value("id")));
            Assert.Equal("No Product was found in Sage 200 with the criteria code eq 'NOPE'.", Error(sales.Failed[0]));
            Assert.StartsWith("You cannot update existing sales orders.", Error(sales.Failed[1]));

            var purchases = Import(new UploadPurchaseOrders(), "PurchaseOrder",
                $"<PurchaseOrder><supplier_document_no>S-1</supplier_document_no><supplier><reference>POTS</reference></supplier><lines>{Line("MUG")}</lines></PurchaseOrder>" +
                $"<PurchaseOrder><supplier_document_no>S-2</supplier_document_no><supplier><reference>POTS</reference></supplier><lines>{Line("MUG")}{Line("MUG")}</lines></PurchaseOrder>" +
                $"<PurchaseOrder><supplier_document_no>S-3</supplier_document_no><supplier><reference>NOPE</reference></supplier><lines>{Line("MUG")}</lines></PurchaseOrder>" +
                $"<PurchaseOrder><supplier_document_no>S-4</supplier_document_no><lines>{Line("MUG")}</lines></PurchaseOrder>");

            Assert.Equal(new[] { "S-1", "S-2" }, company.Store["pop_orders"].Select(o => (string)o["supplier_document_no"]));
            Assert.All(company.Store["pop_orders"], o => Assert.Equal((int)supplier["id"], (int)o["supplier_id"]));
            Assert.Equal(new[] { 1, 2 }, company.Store["pop_orders"].Select(o => o["lines"].Count()));
            Assert.Equal(new[] { "S-1", "S-2" }, purchases.Imported.Select(r => r.Value("supplier_document_no")));
            Assert.Equal("The supplier_id field is required.", Error(purchases.Failed[0]));
            Assert.Equal("A supplier_id or supplier/reference must be provided for the purchase order.", Error(purchases.Failed[1]));
        }

        [Fact]
        public void StockRecordsCreateProductsHeldInTheHomeWarehouseAndRefuseCodesInUse()
        {
            var company = Start();
            var group = company.Add("product_groups", new { code = "CUPS" });
            var home = company.Add("warehouses", new { name = "HOME" });
            var depot = company.Add("warehouses", new { name = "DEPOT" });
            company.Add("products", new { code = "MUG", name = "Mug", product_group_id = group["id"] });

            var (imported, failed) = Import(new UploadStockRecords(), "Product",
                "<Product><code>CUP</code><name>Cup</name><product_group><code>CUPS</code></product_group></Product>" +
                "<Product><code>JUG</code><name>Jug</name><product_group><code>CUPS</code></product_group><warehouse_holdings><warehouse_holding><warehouse><name>DEPOT</name></warehouse></warehouse_holding></warehouse_holdings></Product>" +
                "<Product><code>MUG</code><name>Mug again</name><product_group><code>CUPS</code></product_group></Product>" +
                "<Product><code>BOWL</code><name>Bowl</name><product_group><code>BOWLS</code></product_group></Product>");

            Assert.Equal(new[] { "MUG", "CUP", "JUG" }, company.Store["products"].Select(p => (string)p["code"]));
            Assert.Equal(new[] { (int)home["id"], (int)depot["id"] }, company.Store["products"].Skip(1).Select(p => (int)p["warehouse_holdings"][0]["warehouse_id"]));
            Assert.All(company.Store["products"].Skip(1), p => Assert.Equal((int)group["id"], (int)p["product_group_id"]));
            Assert.Equal(new[] { "CUP", "JUG" }, imported.Select(r => r.Value("code")));
            Assert.StartsWith("You cannot update existing products.", Error(failed[0]));
            Assert.Equal("The product_group_id field is required.", Error(failed[1]));

            // An import in which every record fails has processed none.
            var again = Task(new UploadStockRecords(), "<Products><Product><code>MUG</code><name>Mug</name><product_group><code>CUPS</code></product_group></Product><Product><code>BOWL</code><name>Bowl</name></Product></Products>");
            Assert.Equal(ResultCode.NoRecordsProcessed, WorkflowHost.SaveAndRun("sage200-failed", null, again).Workflow.Tasks[0].LastResult);
            Assert.Equal(2, again.Records("FailFile").Length);
        }
    }
}
