using System;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage200Online.Tasks;
using Quaberia.Tests.Shared;
using Sage200Api;
using Xunit;
using static Quaberia.ERP.Sage200Online.Tests.Sage200Company;

namespace Quaberia.ERP.Sage200Online.Tests
{
    public class ExportTests
    {
        static readonly DateTime Since = new DateTime(2024, 3, 2, 5, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Runs the export of records modified since 05:00 UTC on 2 March: of the three records of the
        /// resource (with what each refers to) the two changed after it are written, and the next run
        /// starts after the newest. A filter the API cannot read fails the run with its answer.
        /// </summary>
        public static System.Xml.Linq.XElement[] ExportModified(BaseSage200OnlineTask task, string resource, Func<Sage200StandIn, int, object> record)
        {
            var company = Start();
            var dates = new[] { "2024-01-10T09:00:00.000Z", "2024-03-02T10:00:00.000Z", "2024-03-02T11:30:00.000Z" };
            for (var i = 0; i < 3; i++)
            {
                var added = company.Add(resource, record(company, i));
                added["date_time_updated"] = dates[i];
            }
            Task(task);
            Settings(task).DateTimeModified = Since.ToLocalTime();

            var run = WorkflowHost.SaveAndRun("sage200-" + resource, null, task);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 0), Settings(run.Workflow.Tasks[0]).DateTimeModified.ToUniversalTime());
            Assert.Contains(company.Requests, r => r.Path.EndsWith("/" + resource) && r.Query["$filter"] == "date_time_updated gt 2024-03-02T05:00:00.000Z");
            var records = task.Records("OutputFile");

            task.GetType().GetProperty("Filter").SetValue(task, new QuaberiaObject(QuaberiaObjectType.StaticValue, "name like 'A%'"));
            run = WorkflowHost.SaveAndRun("sage200-" + resource + "-refused", null, task);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The $filter operator like is not supported."));
            return records;
        }

        static Objects.ExportSettings Settings(Core.Task task) => (Objects.ExportSettings)task.GetType().GetProperty("ExportSettings").GetValue(task);

        [Fact]
        public void ReferenceListsExportTheRecordsModifiedSinceTheLastRun()
        {
            Start();
            var codes = ExportModified(new DownloadCostCentres(), "cost_centres", (c, i) => new { code = "C" + i, name = "Centre " + i });
            Assert.Equal(new[] { "C1", "C2" }, codes.Select(r => r.Value("code")));
            codes = ExportModified(new DownloadDepartments(), "departments", (c, i) => new { code = "D" + i, name = "Department " + i });
            Assert.Equal(new[] { "Department 1", "Department 2" }, codes.Select(r => r.Value("name")));
            codes = ExportModified(new DownloadCountryCodes(), "country_codes", (c, i) => new { code = "C" + i, name = "Country " + i });
            Assert.Equal(new[] { "C1", "C2" }, codes.Select(r => r.Value("code")));

            var currencies = ExportModified(new DownloadCurrencies(), "currencies", (c, i) => new { symbol = "£", name = "Currency " + i, currency_iso_code_id = c.Add("currency_iso_codes", new { code = "IS" + i })["id"] });
            Assert.Equal(new[] { "IS1", "IS2" }, currencies.Select(r => r.Value("currency_iso_code/code")));

            var nominals = ExportModified(new DownloadNominalCodes(), "nominal_codes", (c, i) => new { reference = "400" + i, name = "Sales " + i, cost_centre_id = c.Add("cost_centres", new { code = "CC" + i })["id"], department_id = c.Add("departments", new { code = "DP" + i })["id"] });
            Assert.Equal(new[] { "4001", "4002" }, nominals.Select(r => r.Value("reference")));
            Assert.Equal(new[] { "CC1", "DP2" }, new[] { nominals[0].Value("cost_centre/code"), nominals[1].Value("department/code") });
        }

        [Fact]
        public void LedgerOrderAndStockExportsTakeWhatEachRecordRefersTo()
        {
            Start();
            var sales = ExportModified(new DownloadSalesTransactions(), "sales_posted_transactions", (c, i) => new { reference = "INV" + i, trader_transaction_type = "TradingAccountEntryTypeInvoice", document_goods_value = 100 + i, customer_id = c.Add("customers", new { reference = "CUST" + i, name = "Customer " + i })["id"] });
            Assert.Equal(new[] { "INV1", "INV2" }, sales.Select(r => r.Value("reference")));
            Assert.Equal(new[] { "CUST1", "CUST2" }, sales.Select(r => r.Value("customer/reference")));
            Assert.Equal("TradingAccountEntryTypeInvoice", sales[0].Value("trader_transaction_type"));

            var purchases = ExportModified(new DownloadPurchaseTransactions(), "purchase_posted_transactions", (c, i) => new { reference = "PI" + i, document_goods_value = 50 + i, supplier_id = c.Add("suppliers", new { reference = "SUPP" + i, name = "Supplier " + i })["id"] });
            Assert.Equal(new[] { "SUPP1", "SUPP2" }, purchases.Select(r => r.Value("supplier/reference")));

            var banked = ExportModified(new DownloadBankPostedTransactions(), "bank_posted_transactions", (c, i) => new { reference = "BP" + i, bank_transaction_type = "Payment", cheque_value = -10 * i, bank_id = c.Add("banks", new { code = "120" + i })["id"] });
            Assert.Equal(new[] { "1201", "1202" }, banked.Select(r => r.Value("bank/code")));
            Assert.Equal("-20", banked[1].Value("cheque_value"));

            var orders = ExportModified(new DownloadSalesOrders(), "sop_orders", (c, i) => new { document_no = "SO" + i, customer_id = c.Add("customers", new { reference = "C" + i, name = "Customer " + i })["id"], lines = new[] { new { code = "MUG", line_quantity = i } } });
            Assert.Equal(new[] { "SO1", "SO2" }, orders.Select(r => r.Value("document_no")));
            Assert.Equal(new[] { "C1", "C2" }, orders.Select(r => r.Value("customer/reference")));
            Assert.Equal("MUG", orders[0].Value("lines/line/code"));

            var purchaseOrders = ExportModified(new DownloadPurchaseOrders(), "pop_orders", (c, i) => new { document_no = "PO" + i, supplier_id = c.Add("suppliers", new { reference = "S" + i, name = "Supplier " + i })["id"] });
            Assert.Equal(new[] { "S1", "S2" }, purchaseOrders.Select(r => r.Value("supplier/reference")));

            var levels = ExportModified(new DownloadStockLevels(), "warehouse_holdings", (c, i) => new { quantity_in_stock = 5 * i, warehouse_id = c.Add("warehouses", new { name = "HOME" + i })["id"], product_id = c.Add("products", new { code = "P" + i, name = "Product " + i })["id"] });
            Assert.Equal(new[] { "HOME1", "HOME2" }, levels.Select(r => r.Value("warehouse/name")));
            Assert.Equal(new[] { "P1", "P2" }, levels.Select(r => r.Value("product/code")));

            var products = ExportModified(new DownloadStockRecords(), "products", (c, i) => new { code = "P" + i, name = "Product " + i, product_group_id = c.Add("product_groups", new { code = "G" + i })["id"], tax_code_id = c.Add("tax_codes", new { code = i, tax_rate = 20 })["id"] });
            Assert.Equal(new[] { "G1", "G2" }, products.Select(r => r.Value("product_group/code")));
            Assert.Equal(new[] { "1", "2" }, products.Select(r => r.Value("tax_code/code")));
        }

        [Fact]
        public void CustomerAndSupplierExportsFillInTheirCurrencyCountryAndContactSalutations()
        {
            Start();
            foreach (var (task, trader) in new (BaseSage200OnlineTask, string)[] { (new DownloadCustomers(), "customer"), (new DownloadSuppliers(), "supplier") })
            {
                var records = ExportModified(task, trader + "s", (c, i) => new
                {
                    reference = "ACC" + i, name = "Account " + i,
                    currency_id = c.Add("currencies", new { name = "Pound", currency_iso_code_id = c.Add("currency_iso_codes", new { code = "GBP" })["id"] })["id"],
                    main_address = new { address_1 = i + " High Street", address_country_code_id = c.Add("country_codes", new { code = "GB" + i })["id"] },
                    contacts = new[] { new { name = "Ann " + i, is_default = true, salutation_id = c.Add("salutations", new { code = "Ms" })["id"] } }
                });
                Assert.Equal(new[] { "ACC1", "ACC2" }, records.Select(r => r.Value("reference")));
                Assert.Equal(new[] { "GBP", "GBP" }, records.Select(r => r.Value("currency/currency_iso_code/code")));
                Assert.Equal(new[] { "GB1", "GB2" }, records.Select(r => r.Value("main_address/address_country_code/code")));
                Assert.Equal(new[] { "Ann 1", "Ann 2" }, records.Select(r => r.Element("contacts").Elements().Single().Value("name")));
                Assert.Equal("Ms", records[1].Element("contacts").Elements().Single().Value("salutation/code"));
            }
        }

        [Fact]
        public void PriceBandsExportPageByPageAndDespatchesOnlyTheLinesDespatchedSinceTheLastRun()
        {
            var company = Start();
            foreach (var id in new[] { 3, 1, 2 })
            {
                company.Add("product_price_views", new { product_price_id = id, product_code = "MUG", price_band_name = "Band " + id, product_price_price = 2.5m * id });
            }
            var prices = Task(new DownloadPriceBands { PageSize = 2 });
            var run = WorkflowHost.SaveAndRun("sage200-price-bands", null, prices);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Band 1", "Band 2", "Band 3" }, prices.Records("OutputFile").Select(r => r.Value("price_band_name")));
            Assert.Contains(company.Requests, r => r.Query["$skip"] == "2" && r.Query["$top"] == "2" && r.Query["$orderby"] == "product_price_id asc");
            prices.Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue, "price_band_name eq");
            Assert.Equal(ResultCode.Fail, WorkflowHost.SaveAndRun("sage200-price-bands-refused", null, prices).Workflow.Tasks[0].LastResult);

            var dates = new[] { "2024-01-10T09:00:00.000Z", "2024-03-02T10:00:00.000Z", "2024-03-02T11:00:00.000Z", "2024-03-02T11:30:00.000Z" };
            for (var i = 0; i < 4; i++)
            {
                company.Add("sop_order_despatch_line_views", new { sop_despatch_document_no = "DN" + i, sop_order_document_no = "SO" + i, product_code = "MUG", sop_despatch_line_quantity = i + 1, date_time_updated = dates[i] });
            }
            var despatches = Task(new DownloadDespatches { PageSize = 2 });
            despatches.ExportSettings.DateTimeModified = Since.ToLocalTime();
            run = WorkflowHost.SaveAndRun("sage200-despatches", null, despatches);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "DN1", "DN2", "DN3" }, despatches.Records("OutputFile").Select(r => r.Value("sop_despatch_document_no")));
            Assert.Contains(company.Requests, r => r.Path.EndsWith("/sop_order_despatch_line_views") && r.Query["$filter"] == "date_time_updated gt 2024-03-02T05:00:00.000Z");
            Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 0), ((DownloadDespatches)run.Workflow.Tasks[0]).ExportSettings.DateTimeModified.ToUniversalTime());
            // The next run finds nothing newer.
            run = WorkflowHost.Run(WorkflowHost.Save("sage200-despatches-again", run.Workflow.Tasks[0]));
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Empty(despatches.Records("OutputFile"));
            despatches.Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue, "sop_order_document_no in ('SO1')");
            run = WorkflowHost.SaveAndRun("sage200-despatches-refused", null, despatches);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The $filter operator in is not supported."));
        }
    }
}
