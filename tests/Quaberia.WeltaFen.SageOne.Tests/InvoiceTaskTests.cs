using System.Linq;
using Quaberia.Core.Objects;
using WeltaFen.SageOne.Tasks;
using Xunit;
using static Quaberia.WeltaFen.SageOne.Tests.SageOneBusiness;

namespace Quaberia.WeltaFen.SageOne.Tests
{
    public class InvoiceTaskTests
    {
        [Fact]
        public void ImportSalesAndPurchaseInvoicesAndCreditNotesMatchContactsItemsAccountsAndRatesWorkOutTaxAndRejectUnknownDuplicateOrInvalidOnes()
        {
            var business = Start();
            var ann = business.Add("contacts", new { name = "Ann's Cafe", reference = "ANN001", contact_types = new[] { new { id = "CUSTOMER" } } });
            var leaf = business.Add("contacts", new { name = "Leaf Growers", reference = "LEAF001", contact_types = new[] { new { id = "VENDOR" } } });
            var sales = business.Add("ledger_accounts", new { name = "Sales", nominal_code = 4000, visible_in_sales = true });
            var costs = business.Add("ledger_accounts", new { name = "Purchases", nominal_code = 5000, visible_in_expenses = true });
            business.Add("tax_rates", new { name = "Standard 20.00%", percentage = 20.0 });
            var mug = business.Add("products", new { item_code = "MUG", description = "Blue mug" });
            var connection = business.SignedIn();
            business.Add("sales_invoices", new { reference = "PO-9", invoice_number = "SI-0", contact = new { id = ann["id"] } });

            var invoices = new ImportSalesInvoices
            {
                ConnectionPointer = connection.Pointer(),
                InputFile = NewFile("ImportSalesInvoices", "invoices.xml", "<sage_one_company><sales_invoices>" +
                    "<sales_invoice><external_id>web-1</external_id><reference>PO-1</reference><contact_reference>ANN001</contact_reference><date>2024-03-01T00:00:00</date><invoice_lines>" +
                    "<invoice_line><product><item_code>MUG</item_code></product><ledger_account><nominal_code>4000</nominal_code></ledger_account><quantity>3</quantity><unit_price>10</unit_price><discount_amount>2</discount_amount><tax_rate><name>Standard 20.00%</name></tax_rate></invoice_line>" +
                    "</invoice_lines></sales_invoice>" +
                    "<sales_invoice><reference>PO-2</reference><contact><name>Ann's Cafe</name></contact><invoice_lines><invoice_line><description>Delivery</description><ledger_account_id>" + sales["id"] + "</ledger_account_id><quantity>1</quantity><unit_price>5</unit_price></invoice_line></invoice_lines></sales_invoice>" +
                    "<sales_invoice><reference>PO-3</reference><contact_reference>ZED001</contact_reference><invoice_lines><invoice_line><description>Tea</description></invoice_line></invoice_lines></sales_invoice>" +
                    "<sales_invoice><reference>PO-9</reference><contact_reference>ANN001</contact_reference><invoice_lines><invoice_line><description>Tea</description></invoice_line></invoice_lines></sales_invoice>" +
                    "</sales_invoices></sage_one_company>"),
                SuccessFile = NewFile("ImportSalesInvoices", "success.xml"),
                FailFile = NewFile("ImportSalesInvoices", "fail.xml")
            };
            var saved = Quaberia.Tests.Shared.WorkflowHost.Save("sageone-import-sales-invoices", invoices);
            var run = Quaberia.Tests.Shared.WorkflowHost.Run(saved);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var created = business.Store["sales_invoices"].Skip(1).ToList();
            Assert.Equal(new[] { "PO-1", "PO-2" }, created.Select(i => i.Value("reference")));
            Assert.All(created, i => Assert.Equal((string)ann["id"], i.Value("contact.id")));
            Assert.Equal((string)mug["id"], created[0].Value("invoice_lines[0].product.id"));
            Assert.Equal("Blue mug", created[0].Value("invoice_lines[0].description"));
            Assert.Equal((string)sales["id"], created[0].Value("invoice_lines[0].ledger_account.id"));
            Assert.Equal(28.8, (double)created[0]["total_amount"]);
            var imported = Records(invoices.SuccessFile, "sales_invoices");
            Assert.Equal(new[] { "SI-2", "SI-3" }, imported.Select(i => i.Value("invoice_number")));
            Assert.Equal("web-1", imported[0].Value("external_id"));
            var failed = Records(invoices.FailFile, "sales_invoices");
            Assert.Equal("No matching customer was found in Sage Business Cloud Accounting.", failed[0].Errors());
            Assert.Equal($"The reference 'PO-9' already exists (Sage Business Cloud Accounting ID: {business.Store["sales_invoices"][0]["id"]}).", failed[1].Errors());

            // Imported again, the first invoice is known by its external id and not sent twice.
            run = Quaberia.Tests.Shared.WorkflowHost.Run(saved);
            Assert.Equal(3, business.Store["sales_invoices"].Count);
            Assert.Equal($"This record has already been processed (Sage Business Cloud Accounting ID: {created[0]["id"]}).", Records(invoices.FailFile, "sales_invoices")[0].Errors());

            var creditNotes = new ImportSalesCreditNotes
            {
                ConnectionPointer = connection.Pointer(),
                InputFile = NewFile("ImportSalesCreditNotes", "credits.xml", "<sage_one_company><sales_credit_notes>" +
                    "<sales_credit_note><reference>CR-1</reference><contact_reference>ANN001</contact_reference><credit_note_lines><credit_note_line><description>Broken mug</description><ledger_account><nominal_code>4000</nominal_code></ledger_account><quantity>1</quantity><unit_price>8</unit_price></credit_note_line></credit_note_lines></sales_credit_note>" +
                    "<sales_credit_note><reference>CR-2</reference><contact_reference>ANN001</contact_reference><credit_note_lines><credit_note_line><description>Late</description><ledger_account><nominal_code>4000</nominal_code></ledger_account><quantity>1</quantity><unit_price>2</unit_price></credit_note_line></credit_note_lines></sales_credit_note>" +
                    "<sales_credit_note><reference>CR-3</reference><contact_reference>ANN001</contact_reference><credit_note_lines><credit_note_line><description>Tea</description><eu_goods_services_type_id>FOOD</eu_goods_services_type_id></credit_note_line></credit_note_lines></sales_credit_note>" +
                    "</sales_credit_notes></sage_one_company>"),
                SuccessFile = NewFile("ImportSalesCreditNotes", "success.xml"),
                FailFile = NewFile("ImportSalesCreditNotes", "fail.xml")
            };
            run = Run("sageone-import-sales-credit-notes", creditNotes);
            Assert.Equal(new[] { "CR-1", "CR-2" }, business.Store["sales_credit_notes"].Select(i => i.Value("reference")));
            Assert.Equal(new[] { "SCN-1", "SCN-2" }, Records(creditNotes.SuccessFile, "sales_credit_notes").Select(i => i.Value("credit_note_number")));
            Assert.Equal("The EU goods/services type 'FOOD' is invalid. Must be either \"GOODS\" or \"SERVICES\".", Records(creditNotes.FailFile, "sales_credit_notes").Single().Errors());

            var bills = new ImportPurchaseInvoices
            {
                ConnectionPointer = connection.Pointer(),
                InputFile = NewFile("ImportPurchaseInvoices", "bills.xml", "<sage_one_company><purchase_invoices>" +
                    "<purchase_invoice><reference>B-1</reference><vendor_reference>L-77</vendor_reference><contact_reference>LEAF001</contact_reference><invoice_lines><InvoiceLine><description>Leaves</description><ledger_account><nominal_code>5000</nominal_code></ledger_account><quantity>10</quantity><unit_price>4</unit_price></InvoiceLine></invoice_lines></purchase_invoice>" +
                    "<purchase_invoice><reference>B-2</reference><contact_reference>LEAF001</contact_reference><invoice_lines><InvoiceLine><description>Boxes</description><ledger_account><nominal_code>5000</nominal_code></ledger_account><quantity>2</quantity><unit_price>3</unit_price></InvoiceLine></invoice_lines></purchase_invoice>" +
                    "<purchase_invoice><reference>B-3</reference><contact_reference>LEAF001</contact_reference><invoice_lines><InvoiceLine><description>Sales</description><ledger_account><nominal_code>4000</nominal_code></ledger_account></InvoiceLine></invoice_lines></purchase_invoice>" +
                    "</purchase_invoices></sage_one_company>"),
                SuccessFile = NewFile("ImportPurchaseInvoices", "success.xml"),
                FailFile = NewFile("ImportPurchaseInvoices", "fail.xml")
            };
            run = Run("sageone-import-purchase-invoices", bills);
            Assert.Equal(new[] { "B-1", "B-2" }, business.Store["purchase_invoices"].Select(i => i.Value("reference")));
            Assert.All(business.Store["purchase_invoices"], i => Assert.Equal((string)leaf["id"], i.Value("contact.id")));
            Assert.Equal((string)costs["id"], business.Store["purchase_invoices"][0].Value("invoice_lines[0].ledger_account.id"));
            Assert.Equal(40.0, (double)business.Store["purchase_invoices"][0]["total_amount"]);
            Assert.StartsWith("No matching ledger account was found in the expenses category in Sage Business Cloud Accounting with nominal code 4000", Records(bills.FailFile, "purchase_invoices").Single().Errors());

            var purchaseCredits = new ImportPurchaseCreditNotes
            {
                ConnectionPointer = connection.Pointer(),
                InputFile = NewFile("ImportPurchaseCreditNotes", "credits.xml", "<sage_one_company><purchase_credit_notes>" +
                    "<purchase_credit_note><reference>PC-1</reference><contact_reference>LEAF001</contact_reference><credit_note_lines><credit_note_line><description>Damp leaves</description><ledger_account><nominal_code>5000</nominal_code></ledger_account><quantity>1</quantity><unit_price>4</unit_price></credit_note_line></credit_note_lines></purchase_credit_note>" +
                    "<purchase_credit_note><reference>PC-2</reference><contact_reference>LEAF001</contact_reference><credit_note_lines><credit_note_line><description>Short</description><ledger_account><nominal_code>5000</nominal_code></ledger_account><quantity>1</quantity><unit_price>1</unit_price></credit_note_line></credit_note_lines></purchase_credit_note>" +
                    "<purchase_credit_note><reference>PC-3</reference><contact_reference>LEAF001</contact_reference><credit_note_lines /></purchase_credit_note>" +
                    "</purchase_credit_notes></sage_one_company>"),
                SuccessFile = NewFile("ImportPurchaseCreditNotes", "success.xml"),
                FailFile = NewFile("ImportPurchaseCreditNotes", "fail.xml")
            };
            run = Run("sageone-import-purchase-credit-notes", purchaseCredits);
            Assert.Equal(new[] { "PC-1", "PC-2" }, business.Store["purchase_credit_notes"].Select(i => i.Value("reference")));
            Assert.Equal(2, Records(purchaseCredits.SuccessFile, "purchase_credit_notes").Length);
            Assert.Equal("RecordInvalid - credit_note_lines - can't be blank", Records(purchaseCredits.FailFile, "purchase_credit_notes").Single().Errors());
        }

        [Fact]
        public void ImportSalesInvoicesCreatesAnInvoiceWhoseReferenceIsOnlyPartOfAnExistingOne()
        {
            var business = Start();
            var ann = business.Add("contacts", new { name = "Ann's Cafe", reference = "ANN001", contact_types = new[] { new { id = "CUSTOMER" } } });
            business.Add("sales_invoices", new { reference = "PO-10", invoice_number = "SI-0", contact = new { id = ann["id"] } });
            var invoices = new ImportSalesInvoices
            {
                ConnectionPointer = business.SignedIn().Pointer(),
                InputFile = NewFile("ImportSalesInvoicesPart", "invoices.xml", "<sage_one_company><sales_invoices><sales_invoice><reference>PO-1</reference><contact_reference>ANN001</contact_reference>" +
                    "<invoice_lines><invoice_line><description>Tea</description><quantity>1</quantity><unit_price>5</unit_price></invoice_line></invoice_lines></sales_invoice></sales_invoices></sage_one_company>"),
                SuccessFile = NewFile("ImportSalesInvoicesPart", "success.xml"),
                FailFile = NewFile("ImportSalesInvoicesPart", "fail.xml")
            };

            Run("sageone-import-sales-invoices-part", invoices);

            Assert.Empty(Records(invoices.FailFile, "sales_invoices"));
            Assert.Equal(new[] { "PO-10", "PO-1" }, business.Store["sales_invoices"].Select(i => i.Value("reference")));
        }
    }
}
