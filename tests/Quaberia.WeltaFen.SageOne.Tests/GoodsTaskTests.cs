using System.Linq;
using Quaberia.Core.Objects;
using WeltaFen.SageOne.Tasks;
using Xunit;
using static Quaberia.WeltaFen.SageOne.Tests.SageOneBusiness;

namespace Quaberia.WeltaFen.SageOne.Tests
{
    public class GoodsTaskTests
    {
        [Fact]
        public void ImportProductsServicesAndStockItemsUpdateByItemCodeResolveAccountsRatesAndPriceTypesAndRejectWhatIsUnknownOrRefused()
        {
            var business = Start();
            var sales = business.Add("ledger_accounts", new { name = "Sales", nominal_code = 4000 });
            var purchases = business.Add("ledger_accounts", new { name = "Purchases", nominal_code = 5000 });
            var standard = business.Add("tax_rates", new { name = "Standard 20.00%", percentage = 20.0 });
            var trade = business.Add("product_sales_price_types", new { name = "Trade", active = true });
            var hourly = business.Add("service_rate_types", new { name = "Hourly" });
            var mug = business.Add("products", new { item_code = "MUG", description = "Mug", cost_price = 1.0 });
            var connection = business.SignedIn();

            var products = new ImportProducts
            {
                ConnectionPointer = connection.Pointer(),
                InputFile = NewFile("ImportProducts", "products.xml", "<sage_one_company><products>" +
                    "<product><item_code>MUG</item_code><description>Blue mug</description><cost_price>1.5</cost_price></product>" +
                    "<product><item_code>POT</item_code><description>Tea pot</description><sales_ledger_account><nominal_code>4000</nominal_code></sales_ledger_account>" +
                    "<purchase_ledger_account><name>Purchases</name></purchase_ledger_account><sales_tax_rate><name>Standard 20.00%</name></sales_tax_rate>" +
                    "<sales_prices><sales_price><price>12</price><price_name>Trade</price_name><product_sales_price_type><name>Trade</name></product_sales_price_type></sales_price></sales_prices></product>" +
                    "<product><item_code>CUP</item_code><description>Cup</description><sales_tax_rate><name>Zero</name></sales_tax_rate></product>" +
                    "</products></sage_one_company>"),
                SuccessFile = NewFile("ImportProducts", "success.xml"),
                FailFile = NewFile("ImportProducts", "fail.xml")
            };
            var run = Run("sageone-import-products", products);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "MUG", "POT" }, business.Store["products"].Select(p => p.Value("item_code")));
            Assert.Equal("Blue mug", mug.Value("description"));
            var pot = business.Store["products"][1];
            Assert.Equal((string)sales["id"], pot.Value("sales_ledger_account.id"));
            Assert.Equal((string)purchases["id"], pot.Value("purchase_ledger_account.id"));
            Assert.Equal((string)standard["id"], pot.Value("sales_tax_rate.id"));
            Assert.Equal((string)trade["id"], pot.Value("sales_prices[0].product_sales_price_type.id"));
            Assert.Equal(new[] { mug.Value("id"), pot.Value("id") }, Records(products.SuccessFile, "products").Select(p => p.Value("id")));
            Assert.Equal("No matching tax rate was found in Sage Business Cloud Accounting with name 'Zero'.", Records(products.FailFile, "products").Single().Errors());

            var services = new ImportServices
            {
                ConnectionPointer = connection.Pointer(),
                InputFile = NewFile("ImportServices", "services.xml", "<sage_one_company><services>" +
                    "<service><item_code>FIT</item_code><description>Fitting</description><sales_rates><sales_rate><rate>30</rate><rate_name>Hourly</rate_name><service_rate_type><name>Hourly</name></service_rate_type></sales_rate></sales_rates></service>" +
                    "<service><item_code>DEL</item_code><description>Delivery</description></service>" +
                    "<service><item_code>NIGHT</item_code><description>Night work</description><sales_rates><sales_rate><rate>50</rate><service_rate_type><name>Nightly</name></service_rate_type></sales_rate></sales_rates></service>" +
                    "</services></sage_one_company>"),
                SuccessFile = NewFile("ImportServices", "success.xml"),
                FailFile = NewFile("ImportServices", "fail.xml")
            };
            run = Run("sageone-import-services", services);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "FIT", "DEL" }, business.Store["services"].Select(p => p.Value("item_code")));
            Assert.Equal((string)hourly["id"], business.Store["services"][0].Value("sales_rates[0].service_rate_type.id"));
            Assert.Equal(2, Records(services.SuccessFile, "services").Length);
            Assert.Equal("No matching service rate type was found in Sage Business Cloud Accounting with name 'Nightly'.", Records(services.FailFile, "services").Single().Errors());

            var stock = new ImportStockItems
            {
                ConnectionPointer = connection.Pointer(),
                InputFile = NewFile("ImportStockItems", "stock.xml", "<sage_one_company><stock_items>" +
                    "<stock_item><item_code>TEA-1</item_code><description>Green tea</description><sales_ledger_account><nominal_code>4000</nominal_code></sales_ledger_account></stock_item>" +
                    "<stock_item><item_code>TEA-2</item_code><description>Black tea</description><purchase_tax_rate><name>Standard 20.00%</name></purchase_tax_rate></stock_item>" +
                    "<stock_item><item_code>TEA-3</item_code></stock_item>" +
                    "</stock_items></sage_one_company>"),
                SuccessFile = NewFile("ImportStockItems", "success.xml"),
                FailFile = NewFile("ImportStockItems", "fail.xml")
            };
            run = Run("sageone-import-stock-items", stock);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "TEA-1", "TEA-2" }, business.Store["stock_items"].Select(p => p.Value("item_code")));
            Assert.Equal((string)standard["id"], business.Store["stock_items"][1].Value("purchase_tax_rate.id"));
            Assert.Equal(2, Records(stock.SuccessFile, "stock_items").Length);
            Assert.Equal("RecordInvalid - description - can't be blank", Records(stock.FailFile, "stock_items").Single().Errors());
        }
    }
}
