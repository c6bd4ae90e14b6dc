using System.Linq;
using Quaberia.Core.Objects;
using WeltaFen.SageOne.Tasks;
using Xunit;
using static Quaberia.WeltaFen.SageOne.Tests.SageOneBusiness;

namespace Quaberia.WeltaFen.SageOne.Tests
{
    public class PaymentTaskTests
    {
        [Fact]
        public void ImportContactPaymentsResolveContactsBanksMethodsAndInvoicesTheyPayAndRejectIncompleteOnes()
        {
            var business = Start();
            var ann = business.Add("contacts", new { name = "Ann's Cafe", reference = "ANN001", contact_types = new[] { new { id = "CUSTOMER" } } });
            var leaf = business.Add("contacts", new { name = "Leaf Growers", reference = "LEAF001", contact_types = new[] { new { id = "VENDOR" } } });
            var bank = business.Add("bank_accounts", new { displayed_as = "Current (1200)", nominal_code = 1200 });
            var transfer = business.Add("payment_methods", new { displayed_as = "Bank Transfer" });
            var invoice = business.Add("sales_invoices", new { invoice_number = "SI-1", reference = "PO-1", total_amount = 120.0, outstanding_amount = 120.0, contact = new { id = ann["id"] } });
            var bill = business.Add("purchase_invoices", new { reference = "B-7", total_amount = 40.0, outstanding_amount = 40.0, contact = new { id = leaf["id"] } });
            var import = new ImportContactPayments
            {
                ConnectionPointer = business.SignedIn().Pointer(),
                InputFile = NewFile("ImportContactPayments", "payments.xml", "<sage_one_company><contact_payments>" +
                    "<contact_payment><transaction_type_id>CUSTOMER_RECEIPT</transaction_type_id><contact><reference>ANN001</reference></contact><bank_account><nominal_code>1200</nominal_code></bank_account>" +
                    "<payment_method><displayed_as>Bank Transfer</displayed_as></payment_method><date>2024-03-05T00:00:00</date><total_amount>100</total_amount>" +
                    "<allocated_artefacts><allocated_artefact><artefact><sales_invoice><invoice_number>SI-1</invoice_number></sales_invoice></artefact><amount>100</amount></allocated_artefact></allocated_artefacts></contact_payment>" +
                    "<contact_payment><transaction_type><id>VENDOR_PAYMENT</id></transaction_type><contact><reference>LEAF001</reference></contact><bank_account><displayed_as>Current (1200)</displayed_as></bank_account><total_amount>40</total_amount>" +
                    "<allocated_artefacts><allocated_artefact><artefact><purchase_invoice><reference>B-7</reference></purchase_invoice></artefact><amount>40</amount></allocated_artefact></allocated_artefacts></contact_payment>" +
                    "<contact_payment><contact><reference>ANN001</reference></contact><bank_account><nominal_code>1200</nominal_code></bank_account><total_amount>5</total_amount></contact_payment>" +
                    "<contact_payment><transaction_type_id>CUSTOMER_RECEIPT</transaction_type_id><contact><reference>ANN001</reference></contact><bank_account><nominal_code>1200</nominal_code></bank_account><total_amount>5</total_amount>" +
                    "<allocated_artefacts><allocated_artefact><artefact><sales_invoice><invoice_number>SI-99</invoice_number></sales_invoice></artefact><amount>5</amount></allocated_artefact></allocated_artefacts></contact_payment>" +
                    "</contact_payments></sage_one_company>"),
                SuccessFile = NewFile("ImportContactPayments", "success.xml"),
                FailFile = NewFile("ImportContactPayments", "fail.xml")
            };

            var run = Run("sageone-import-contact-payments", import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var payments = business.Store["contact_payments"];
            Assert.Equal(new[] { (string)ann["id"], (string)leaf["id"] }, payments.Select(p => p.Value("contact.id")));
            Assert.All(payments, p => Assert.Equal((string)bank["id"], p.Value("bank_account.id")));
            Assert.Equal((string)transfer["id"], payments[0].Value("payment_method.id"));
            Assert.Equal("VENDOR_PAYMENT", payments[1].Value("transaction_type.id"));
            Assert.Equal(20.0, (double)invoice["outstanding_amount"]);
            Assert.Equal(0.0, (double)bill["outstanding_amount"]);
            Assert.Equal(payments.Select(p => (string)p["id"]), Records(import.SuccessFile, "contact_payments").Select(p => p.Value("id")));
            var failed = Records(import.FailFile, "contact_payments");
            Assert.Equal("A transaction_type_id must be specified", failed[0].Errors());
            Assert.Equal("No matching sales invoice was found in Sage Business Cloud Accounting with invoice number 'SI-99' or reference ''.", failed[1].Errors());
        }
    }
}
