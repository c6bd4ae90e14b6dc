using System;
using System.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Eskimo.Objects;
using Quaberia.SAAS.Eskimo.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.SAAS.Eskimo.Tests.EskimoAccount;

namespace Quaberia.SAAS.Eskimo.Tests
{
    public class EskimoTaskTests
    {
        [Fact]
        public void ExportCustomersAndProductsListThoseChangedSinceTheExportDateAndAWrongPasswordIsRefused()
        {
            var api = Start();
            api.Store["customers"].Add(Json(new { ID = "C1", Forename = "Ann", Surname = "Lee", EmailAddress = "ann@x.test", LastUpdated = "2024-03-01T10:00:00Z" }));
            api.Store["customers"].Add(Json(new { ID = "C2", Forename = "Bob", Surname = "Hay", EmailAddress = "bob@x.test", LastUpdated = "2024-03-02T10:00:00Z" }));
            api.Store["customers"].Add(Json(new { ID = "C0", Forename = "Old", Surname = "One", LastUpdated = "2023-01-01T10:00:00Z" }));
            api.Store["products"].Add(Json(new { Sku = "MUG", Description = "Mug", SellingPrice = 5.5, LastUpdated = "2024-03-01T10:00:00Z" }));
            api.Store["products"].Add(Json(new { Sku = "TEA", Description = "Tea", SellingPrice = 2.0, LastUpdated = "2024-03-03T10:00:00Z" }));
            api.Store["products"].Add(Json(new { Sku = "OLD", Description = "Old", LastUpdated = "2023-01-01T10:00:00Z" }));
            var since = new DateTime(2024, 2, 1);

            var customers = new ExportCustomers { ConnectionPointer = new ConnectionPointer<EskimoConnection>(Valid), ExportDate = since, OutputFile = File(WorkflowHost.NewFolder("customers"), "customers.xml") };
            var run = WorkflowHost.SaveAndRun("eskimo-export-customers", null, customers);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "C1", "C2" }, Records(customers.OutputFile).Select(r => r.Value("ID")));
            Assert.True(((ExportCustomers)run.Workflow.Tasks[0]).ExportDate > since);

            var products = new ExportProducts { ConnectionPointer = new ConnectionPointer<EskimoConnection>(Valid), ExportDate = since, OutputFile = File(WorkflowHost.NewFolder("products"), "products.xml") };
            run = WorkflowHost.SaveAndRun("eskimo-export-products", null, products);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "MUG", "TEA" }, Records(products.OutputFile).Select(r => r.Value("Sku")));
            Assert.Contains(api.Requests, r => r.Path == "/api/Products/Search" && r.Query["StartPosition"] == "1" && r.Query["DateFrom"] == "2024-02-01T00:00:00");

            customers.ConnectionPointer = new ConnectionPointer<EskimoConnection>(WrongPassword);
            run = WorkflowHost.SaveAndRun("eskimo-export-customers-refused", null, customers);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The connection to Eskimo was unsuccessful"));

            // A start position the API refuses ends the run with its message.
            products.StartPosition = 0;
            run = WorkflowHost.SaveAndRun("eskimo-export-products-refused", null, products);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("StartPosition must be 1 or more."));
        }

        [Fact]
        public void ExportSalesAndPaymentsListThoseInTheDateRangeMoveTheStartOnAndEndAtAReversedRange()
        {
            var api = Start();
            api.Store["sales"].Add(Json(new { ReceiptNumber = 1, TillNumber = 1, StoreID = "001", DatePlaced = "2024-03-01T10:00:00Z", TotalOrder = 10.0 }));
            api.Store["sales"].Add(Json(new { ReceiptNumber = 2, TillNumber = 2, StoreID = "001", DatePlaced = "2024-03-01T15:00:00Z", TotalOrder = 12.5 }));
            api.Store["sales"].Add(Json(new { ReceiptNumber = 3, TillNumber = 1, StoreID = "001", DatePlaced = "2023-01-01T10:00:00Z", TotalOrder = 1.0 }));
            api.Store["sales"].Add(Json(new { ReceiptNumber = 2, TillNumber = 1, StoreID = "002", DatePlaced = "2024-03-01T12:00:00Z", TotalOrder = 7.0 }));
            api.Store["account_payments"].Add(Json(new { ID = 1, CustomerID = "C1", Amount = 20.0, PaymentDate = "2024-03-01T09:00:00Z" }));
            api.Store["account_payments"].Add(Json(new { ID = 2, CustomerID = "C2", Amount = 30.0, PaymentDate = "2024-03-02T09:00:00Z" }));
            api.Store["invoice_payments"].Add(Json(new { ID = 5, InvoiceID = 50, CustomerID = "C1", Amount = 20.0, PaymentDate = "2024-03-01T09:00:00Z" }));
            api.Store["invoice_payments"].Add(Json(new { ID = 6, InvoiceID = 51, CustomerID = "C1", Amount = 8.0, PaymentDate = "2024-03-02T09:00:00Z" }));
            api.Store["invoice_payments"].Add(Json(new { ID = 7, InvoiceID = 52, CustomerID = "C2", Amount = 9.0, PaymentDate = "2024-03-02T10:00:00Z" }));
            var from = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();

            var sales = new ExportSales { ConnectionPointer = new ConnectionPointer<EskimoConnection>(Valid), FromDate = from, StoreNumber = "001", MaxHoursBetweenApiRequest = 24 * 20, OutputFile = File(WorkflowHost.NewFolder("sales"), "sales.xml") };
            var run = WorkflowHost.SaveAndRun("eskimo-export-sales", null, sales);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "1", "2" }, Records(sales.OutputFile).Select(r => r.Value("ReceiptNumber")));
            Assert.Equal(new DateTime(2024, 3, 1, 15, 0, 1), ((ExportSales)run.Workflow.Tasks[0]).FromDate.ToUniversalTime());
            sales.TillNumber = 1;
            run = WorkflowHost.SaveAndRun("eskimo-export-sales-till", null, sales);
            Assert.Equal(new[] { "1" }, Records(sales.OutputFile).Select(r => r.Value("ReceiptNumber")));
            sales.TillNumber = null;
            sales.ReceiptNumber = 2;
            run = WorkflowHost.SaveAndRun("eskimo-export-sales-receipt", null, sales);
            Assert.Equal(new[] { "2" }, Records(sales.OutputFile).Select(r => r.Value("ReceiptNumber")));

            var account = new ExportAccountPayments { ConnectionPointer = new ConnectionPointer<EskimoConnection>(Valid), DateFrom = from, OutputFile = File(WorkflowHost.NewFolder("account"), "account.xml") };
            run = WorkflowHost.SaveAndRun("eskimo-export-account-payments", null, account);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "C1", "C2" }, Records(account.OutputFile).Select(r => r.Value("CustomerID")));
            Assert.Equal(new DateTime(2024, 3, 2, 9, 0, 1), ((ExportAccountPayments)run.Workflow.Tasks[0]).DateFrom.ToUniversalTime());

            var invoice = new ExportInvoicePayments { ConnectionPointer = new ConnectionPointer<EskimoConnection>(Valid), DateFrom = from, CustomerID = "C1", OutputFile = File(WorkflowHost.NewFolder("invoice"), "invoice.xml") };
            run = WorkflowHost.SaveAndRun("eskimo-export-invoice-payments", null, invoice);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "50", "51" }, Records(invoice.OutputFile).Select(r => r.Value("InvoiceID")));

            // An end before the start is refused by the API and ends the run with its message.
            account.DateFrom = from;
            account.DateTo = from.AddDays(-1);
            run = WorkflowHost.SaveAndRun("eskimo-export-account-payments-refused", null, account);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("DateFrom must be before DateTo."));
            sales.ConnectionPointer = new ConnectionPointer<EskimoConnection>(WrongPassword);
            run = WorkflowHost.SaveAndRun("eskimo-export-sales-refused", null, sales);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The connection to Eskimo was unsuccessful"));
        }

        [Fact]
        public void ExportTendersListsTheActiveCreditCardTendersAndAWrongPasswordIsRefused()
        {
            var api = Start();
            api.Store["tenders"].Add(Json(new { ID = 1, Description = "Visa", CreditCard = true, Active = true }));
            api.Store["tenders"].Add(Json(new { ID = 2, Description = "Amex", CreditCard = true, Active = true }));
            api.Store["tenders"].Add(Json(new { ID = 3, Description = "Cash", CreditCard = false, Active = true }));
            api.Store["tenders"].Add(Json(new { ID = 4, Description = "Diners", CreditCard = true, Active = false }));

            var tenders = new ExportTenders { ConnectionPointer = new ConnectionPointer<EskimoConnection>(Valid), CreditCardTenders = FilterEnum.OnlyTrue, ActiveTenders = FilterEnum.OnlyTrue, OutputFile = File(WorkflowHost.NewFolder("tenders"), "tenders.xml") };
            var run = WorkflowHost.SaveAndRun("eskimo-export-tenders", null, tenders);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Visa", "Amex" }, Records(tenders.OutputFile).Select(r => r.Value("Description")));

            tenders.ConnectionPointer = new ConnectionPointer<EskimoConnection>(WrongPassword);
            run = WorkflowHost.SaveAndRun("eskimo-export-tenders-refused", null, tenders);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The connection to Eskimo was unsuccessful"));

            // A token that has expired by the time it is used is refused.
            tenders.ConnectionPointer = new ConnectionPointer<EskimoConnection>(Valid);
            api.TokenLifetimeSeconds = -60;
            run = WorkflowHost.SaveAndRun("eskimo-export-tenders-expired", null, tenders);
            api.TokenLifetimeSeconds = 3600;
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Authorization has been denied for this request."));
        }
    }
}
