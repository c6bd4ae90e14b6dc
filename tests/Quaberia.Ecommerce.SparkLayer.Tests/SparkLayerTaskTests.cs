using System.Linq;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.SparkLayer.Model;
using Quaberia.Ecommerce.SparkLayer.Objects;
using Quaberia.Ecommerce.SparkLayer.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.Ecommerce.SparkLayer.Tests.SparkLayerSite;

namespace Quaberia.Ecommerce.SparkLayer.Tests
{
    public class SparkLayerTaskTests
    {
        [Fact]
        public void ImportPriceListsUpdatesCreatesAndReplacesAndFailsInvalidListsAndAWrongSecret()
        {
            var api = Start();
            api.Store.Add("price_lists", JObject.FromObject(new { slug = "trade", name = "Trade", currency_code = "GBP", source = "integration" }));
            api.Store.Add("price_lists", JObject.FromObject(new { slug = "retail-old", name = "Old Retail", currency_code = "GBP", source = "integration" }));
            api.Store.Add("price_lists", JObject.FromObject(new { slug = "web", name = "Web", currency_code = "GBP", source = "platform" }));
            var files = Files("price-lists", "<PriceLists>" +
                "<PriceList><ExternalId>T1</ExternalId><Slug>trade</Slug><Name>Trade Customers</Name><CurrencyCode>EUR</CurrencyCode></PriceList>" +
                "<PriceList><Slug>wholesale</Slug><Name>Wholesale</Name><CurrencyCode>USD</CurrencyCode><Source>integration</Source></PriceList>" +
                "<PriceList><Name>No slug</Name><CurrencyCode>GBP</CurrencyCode></PriceList>" +
                "<PriceList><Slug>staff</Slug><Name>Staff</Name><CurrencyCode>EURO</CurrencyCode></PriceList>" +
                "<PriceList><Slug>Black Friday</Slug><Name>Black Friday</Name><CurrencyCode>GBP</CurrencyCode></PriceList>" +
                "</PriceLists>");
            var import = new ImportPriceLists
            {
                ConnectionPointer = new ConnectionPointer<SparkLayerConnection>(Valid),
                Operation = OperationTypeEnum.Replace,
                InputFile = files.Input,
                SuccessFile = files.Success,
                FailFile = files.Fail
            };

            var run = WorkflowHost.SaveAndRun("sparklayer-import-price-lists", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "trade", "web", "wholesale" }, api.Store["price_lists"].Select(p => (string)p["slug"]));
            Assert.Equal(new[] { "Trade Customers", "GBP" }, new[] { (string)api.PriceList("trade")["name"], (string)api.PriceList("trade")["currency_code"] });
            Assert.Equal(new[] { "USD", "integration" }, new[] { (string)api.PriceList("wholesale")["currency_code"], (string)api.PriceList("wholesale")["source"] });
            Assert.Contains(run.Log.Infos, i => i.StartsWith("Deleted price list 'Old Retail' (slug: retail-old)"));
            var success = Records(files.Success);
            Assert.Equal(new[] { "trade", "wholesale" }, success.Select(r => r.Element("Slug").Value));
            Assert.Equal("T1", success[0].Element("ExternalId").Value);
            var failed = Records(files.Fail);
            Assert.Equal(new[] { "No slug", "Staff", "Black Friday" }, failed.Select(r => r.Element("Name").Value));
            var reasons = failed.Select(r => r.Element("Errors").Element("Error").Element("Description").Value).ToArray();
            Assert.StartsWith("Slug is a required field", reasons[0]);
            Assert.StartsWith("The CurrencyCode 'EURO' is invalid.", reasons[1]);
            Assert.Contains("The slug must be lower-case letters and digits", reasons[2]);

            import.ConnectionPointer = new ConnectionPointer<SparkLayerConnection>(WrongSecret);
            run = WorkflowHost.SaveAndRun("sparklayer-import-price-lists-refused", null, import);
            Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Failed to generate an access token for the SparkLayer site 'quaberia-test': The client credentials are invalid for this site."));
            Assert.Equal(3, api.Store["price_lists"].Count);
        }

        [Fact]
        public void ImportPriceListsReplaceDeletesTheIntegrationListsWhenNoRecordHasASlug()
        {
            var api = Start();
            api.Store.Add("price_lists", JObject.FromObject(new { slug = "trade", name = "Trade", currency_code = "GBP", source = "integration" }));
            api.Store.Add("price_lists", JObject.FromObject(new { slug = "web", name = "Web", currency_code = "GBP", source = "platform" }));
            var files = Files("price-lists-no-slug", "<PriceLists><PriceList><Name>No slug</Name><CurrencyCode>GBP</CurrencyCode></PriceList></PriceLists>");
            var import = new ImportPriceLists { ConnectionPointer = new ConnectionPointer<SparkLayerConnection>(Valid), Operation = OperationTypeEnum.Replace, InputFile = files.Input, SuccessFile = files.Success, FailFile = files.Fail };

            WorkflowHost.SaveAndRun("sparklayer-import-price-lists-no-slug", null, import);

            Assert.Equal(new[] { "web" }, api.Store["price_lists"].Select(p => (string)p["slug"]));
        }

        [Fact]
        public void ImportProductPricingMergesUpsertsReplacesAndFailsInvalidPricingAndAnExpiredToken()
        {
            var api = Start();
            api.Store.Add("price_lists", JObject.FromObject(new { slug = "trade", name = "Trade", currency_code = "GBP", source = "integration" }));
            api.Store.Add("price_lists", JObject.FromObject(new { slug = "retail", name = "Retail", currency_code = "GBP", source = "custom" }));
            api.Store["pricing"].Add(JObject.FromObject(new { sku = "MUG", price_list_slug = "trade", prices = new[] { new { quantity = 1, price = 5.0m }, new { quantity = 10, price = 4.0m } } }));
            string Prices(string slug, params string[] entries) => "<PriceListPricing><PriceListSlug>" + slug + "</PriceListSlug><Prices>" + string.Concat(entries.Select(e => "<PriceEntry>" + e + "</PriceEntry>")) + "</Prices></PriceListPricing>";
            var files = Files("pricing", "<ProductPricings>" +
                "<ProductPricing><Sku>MUG</Sku><Pricing>" + Prices("trade", "<Quantity>10</Quantity><Price>3.50</Price>", "<Quantity>50</Quantity><Price>3.00</Price>") + "</Pricing></ProductPricing>" +
                "<ProductPricing><Sku>TEA</Sku><Operation> replace </Operation><Pricing>" + Prices("retail", "<Price>2.00</Price>") + Prices("trade", "<Quantity>1</Quantity><Price>1.80</Price>") + "</Pricing></ProductPricing>" +
                "<ProductPricing><Pricing>" + Prices("trade", "<Quantity>1</Quantity><Price>1.00</Price>") + "</Pricing></ProductPricing>" +
                "<ProductPricing><Sku>JAM</Sku><Operation>merge</Operation><Pricing>" + Prices("trade", "<Quantity>1</Quantity><Price>2.50</Price>") + "</Pricing></ProductPricing>" +
                "<ProductPricing><Sku>CUP</Sku><Pricing>" + Prices("staff", "<Quantity>1</Quantity><Price>4.00</Price>") + "</Pricing></ProductPricing>" +
                "</ProductPricings>");
            var import = new ImportProductPricing
            {
                ConnectionPointer = new ConnectionPointer<SparkLayerConnection>(Valid),
                InputFile = files.Input,
                SuccessFile = files.Success,
                FailFile = files.Fail
            };

            var run = WorkflowHost.SaveAndRun("sparklayer-import-pricing", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            string Stored(string sku, string slug) => string.Join(" ", api.Pricing(sku).Single(p => (string)p["price_list_slug"] == slug)["prices"].Select(p => p["quantity"] + "@" + ((decimal)p["price"]).ToString("0.00")));
            Assert.Equal("1@5.00 10@3.50 50@3.00", Stored("MUG", "trade"));
            Assert.Equal("1@2.00", Stored("TEA", "retail"));
            Assert.Equal("1@1.80", Stored("TEA", "trade"));
            Assert.Empty(api.Pricing("CUP"));
            var success = Records(files.Success);
            Assert.Equal(new[] { "MUG", "TEA" }, success.Select(r => r.Element("Sku").Value));
            Assert.Equal(new[] { "Upsert", "Replace" }, success.Select(r => r.Element("Operation").Value));
            Assert.Equal(3, success[0].Descendants("PriceEntry").Count());
            var failed = Records(files.Fail);
            Assert.Equal(new[] { null, "JAM", "CUP" }, failed.Select(r => r.Element("Sku")?.Value));
            var reasons = failed.Select(r => r.Element("Errors").Element("Error").Element("Description").Value).ToArray();
            Assert.StartsWith("Sku is a required field", reasons[0]);
            Assert.Equal("The Operation 'merge' is invalid.", reasons[1]);
            Assert.Contains("No price list has the slug 'staff'. (Code: 'not_found') (Property: '[0].price_list_slug')", reasons[2]);

            // The API expires the token before the hour it announced.
            api.TokenLifetimeSeconds = 0;
            run = WorkflowHost.SaveAndRun("sparklayer-import-pricing-expired", null, import);
            Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The access token is invalid or has expired."));
            Assert.Equal("1@5.00 10@3.50 50@3.00", Stored("MUG", "trade"));
        }
    }
}
