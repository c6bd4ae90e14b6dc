using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaberia.ERP.SageEvolutionV7.Model;
using Quaberia.ERP.SageEvolutionV7.Tasks;
using Xunit;
using static Quaberia.ERP.SageEvolutionV7.Tests.TestCompany;
using static Quaberia.Tests.Shared.TestFiles;

namespace Quaberia.ERP.SageEvolutionV7.Tests
{
    public class ImportTests
    {
        public ImportTests()
        {
            Connection.ToString();
        }

        static CustomerTransaction Transaction(string customer, string code, string reference, double amount, string allocateTo = null)
        {
            return new CustomerTransaction
            {
                ExternalId = "tx-" + reference,
                Customer = new Customer { Code = customer },
                TransactionCode = new TransactionCode { Module = Pastel.Evolution.Module.AR, Code = code },
                Reference = reference,
                Amount = amount,
                AllocateToReference = allocateTo
            };
        }

        [Fact]
        public void ImportCustomerTransactionsPostsAndAllocatesAndFailsAnUnknownCustomer()
        {
            var folder = Input("import-transactions", "CustomerTransactions",
                Transaction("CUST1", "IN", "INV-T1", 100), Transaction("CUST1", "PM", "PAY-T1", 60, "INV-T1"), Transaction("NOPE", "IN", "INV-T2", 50),
                Transaction("CUST2", "PM", "PAY-T2", 80), Transaction("CUST2", "IN", "INV-T3", 100, "PAY-T2"));
            var task = new ImportCustomerTransactions { ConnectionPointer = Connection, InputFile = FileValue(Path.Combine(folder, "input.xml")), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) };

            Run("import-transactions", task);

            var posted = Query("select Reference, Debit, Credit, Outstanding from PostAR where Reference like '%-T%'").Rows.Cast<System.Data.DataRow>().ToDictionary(r => (string)r["Reference"]);
            Assert.Equal(4, posted.Count);
            Assert.Equal(100.0, posted["INV-T1"]["Debit"]);
            Assert.Equal(40.0, posted["INV-T1"]["Outstanding"]);
            Assert.Equal(60.0, posted["PAY-T1"]["Credit"]);
            Assert.Equal(0.0, posted["PAY-T1"]["Outstanding"]);
            // An invoice is allocated against the open payment it names.
            Assert.Equal(20.0, posted["INV-T3"]["Outstanding"]);
            Assert.Equal(0.0, posted["PAY-T2"]["Outstanding"]);
            var ok = Output<CustomerTransaction>(Path.Combine(folder, "ok.xml"), "CustomerTransactions");
            Assert.Equal(new[] { "INV-T1", "PAY-T1", "PAY-T2", "INV-T3" }, ok.Select(t => t.Reference));
            Assert.All(ok, t => Assert.True(t.Id > 0));
            var failed = Output<CustomerTransaction>(Path.Combine(folder, "fail.xml"), "CustomerTransactions").Single();
            Assert.Equal("INV-T2", failed.Reference);
            Assert.Contains(failed.Errors, e => e.Message.Contains("NOPE"));
        }

        static SalesOrder Order(string externalId, string customer, params (string Item, double Quantity)[] lines)
        {
            return new SalesOrder
            {
                ExternalId = externalId,
                Customer = new Customer { Code = customer },
                AutoCompleteOrder = true,
                OrderItems = lines.Select(l => new OrderItem { InventoryItem = new LookupByCodeObject { Code = l.Item }, Quantity = l.Quantity }).ToList()
            };
        }

        [Fact]
        public void ImportSalesOrdersSavesAndInvoicesAndFailsAnUnknownItem()
        {
            var folder = Input("import-orders", "SalesOrders",
                Order("web-1", "CUST1", ("WIDGET", 2), ("GADGET", 1)), Order("web-2", "CUST2", ("WIDGET", 3)), Order("web-3", "CUST2", ("NOSUCH", 1)));
            var task = new ImportSalesOrders { ConnectionPointer = Connection, InputFile = FileValue(Path.Combine(folder, "input.xml")), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) };

            Run("import-orders", task);

            var ok = Output<SalesOrder>(Path.Combine(folder, "ok.xml"), "SalesOrders");
            Assert.Equal(new[] { "web-1", "web-2" }, ok.Select(o => o.ExternalId));
            var orders = Query("select c.Account, i.OrderNum, i.InvNumber, i.InvTotExcl, (select count(*) from _btblInvoiceLines l where l.iInvoiceID = i.AutoIndex) Lines from InvNum i join Client c on c.DCLink = i.AccountID")
                .Rows.Cast<System.Data.DataRow>().ToDictionary(r => (string)r["OrderNum"]);
            var first = orders[ok[0].OrderNo];
            Assert.Equal("CUST1", first["Account"]);
            Assert.Equal(65.0, first["InvTotExcl"]);
            Assert.Equal(2L, first["Lines"]);
            Assert.Equal(ok[0].InvoiceNo, first["InvNumber"]);
            Assert.Equal(37.5, orders[ok[1].OrderNo]["InvTotExcl"]);
            Assert.Equal(2, orders.Count);
            var failed = Output<SalesOrder>(Path.Combine(folder, "fail.xml"), "SalesOrders").Single();
            Assert.Equal("web-3", failed.ExternalId);
            Assert.Contains(failed.Errors, e => e.Message.Contains("NOSUCH"));
        }
    }
}
