using System;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.Ecommerce.MagentoV2.Tests.MagentoV2Store;

namespace Quaberia.Ecommerce.MagentoV2.Tests
{
    public class MagentoV2TaskTests
    {
        [Fact]
        public void ImportCustomersUpdatesTheOneFoundByEmailCreatesTheOthersAndRejectsOneWithoutAFirstName()
        {
            var store = Start();
            var ann = store.AddCustomer(Json(new { email = "ann@shop.test", firstname = "Ann", lastname = "Old", addresses = new[] { new { postcode = "LS1 1AA", city = "Leeds", country_id = "GB", street = new[] { "1 High St" }, firstname = "Ann", lastname = "Old" } } }));
            var import = new UploadCustomers();
            Files(import,
                "<Customer><email>ann@shop.test</email><lastname>Smith</lastname><addresses><address><postcode>LS1 1AA</postcode><city>Leeds Centre</city></address></addresses></Customer>" +
                "<Customer><email>bob@shop.test</email><firstname>Bob</firstname><lastname>Jones</lastname><website_id>1</website_id><group_id>1</group_id>" +
                "<addresses><address><country_id>US</country_id><region><region>California</region></region><city>Fresno</city><postcode>93650</postcode><street><string>2 Low Rd</string></street><firstname>Bob</firstname><lastname>Jones</lastname></address></addresses></Customer>" +
                "<Customer><email>cid@shop.test</email><lastname>Nofirst</lastname><website_id>1</website_id><group_id>1</group_id></Customer>");

            var run = WorkflowHost.SaveAndRun("m2-import-customers", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "ann@shop.test", "bob@shop.test" }, store.Store["customers"].Select(c => (string)c["email"]));
            Assert.Equal("Smith", (string)ann["lastname"]);
            Assert.Equal("Leeds Centre", (string)ann["addresses"].Single()["city"]);
            var bob = store.Store["customers"][1];
            Assert.Equal(12, (int)bob["addresses"][0]["region_id"]);
            Assert.Equal(store.Store["customers"].Select(c => c["id"].ToString()), Records(import.SuccessFile).Select(c => c.Value("id")));
            Assert.Equal("firstname must be provided for new customer", Errors(import.FailFile)[0]);
            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);
        }

        [Fact]
        public void ExportCustomersTakesThoseModifiedSinceTheLastRunPageByPageAndAWrongTokenIsRefused()
        {
            var store = Start();
            store.AddCustomer(Json(new { email = "old@shop.test", firstname = "Old", lastname = "One", updated_at = "2024-01-01 09:00:00" }));
            store.AddCustomer(Json(new { email = "ann@shop.test", firstname = "Ann", lastname = "Smith", updated_at = "2024-03-01 10:00:00" }));
            store.AddCustomer(Json(new { email = "bob@shop.test", firstname = "Bob", lastname = "Jones", updated_at = "2024-03-02 11:30:00" }));
            var export = new DownloadCustomers { PageSize = 1 };
            export.DownloadSettings.DateModified = new DateTime(2024, 2, 1);
            Output(export);

            var run = WorkflowHost.SaveAndRun("m2-export-customers", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "ann@shop.test", "bob@shop.test" }, Records(export.OutputFile).Select(c => c.Value("email")));
            Assert.Equal(2, store.Requests.Count(r => r.Path == "/rest/default/V1/customers/search" && r.Query["searchCriteria[filter_groups][0][filters][0][condition_type]"] == "gt"));
            Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 0), ((DownloadCustomers)run.Workflow.Tasks[0]).DownloadSettings.DateModified);

            Output(export, WrongToken);
            run = WorkflowHost.SaveAndRun("m2-export-customers-refused", null, export);
            Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The consumer isn't authorized to access Magento_Backend::admin."));
        }
            [Fact]
        public void ImportCustomerGroupsGivesNewOnesTheDefaultTaxClassAndExportCustomerGroupsSignsInAgainWhenTheTokenHasExpired()
        {
            var store = Start();
            var import = new UploadCustomerGroups();
            Files(import,
                "<Group><code>Wholesale</code><tax_class_id>3</tax_class_id></Group>" +
                "<Group><code>Trade</code></Group>" +
                "<Group><tax_class_id>3</tax_class_id></Group>");

            var run = WorkflowHost.SaveAndRun("m2-import-customer-groups", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var trade = store.Store["groups"].Last();
            Assert.Equal(new[] { "Trade", "3", "Retail Customer" }, new[] { (string)trade["code"], (string)trade["tax_class_id"], (string)trade["tax_class_name"] });
            Assert.Equal(5, store.Store["groups"].Count);
            Assert.Equal(new[] { "2", trade["id"].ToString() }, Records(import.SuccessFile).Select(g => g.Value("id")));
            Assert.Equal(new[] { "A customer group code must be provided." }, Errors(import.FailFile));

            var expired = Save(new Objects.MagentoV2Connection { Url = store.Url, Username = User, Password = Password, Token = "expired-token" });
            var export = new DownloadCustomerGroups { PageSize = 2 };
            Output(export, expired);
            run = WorkflowHost.SaveAndRun("m2-export-customer-groups", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "NOT LOGGED IN", "General", "Wholesale", "Retailer", "Trade" }, Records(export.OutputFile).Select(g => g.Value("code")));
            Assert.Equal(2, store.Requests.Count(r => r.Path == "/rest/V1/integration/admin/token"));
            Assert.Equal(1, store.Requests.Count(r => r.Headers["Authorization"] == "Bearer expired-token"));
        }

        [Fact]
        public void ImportProductsUpdatesByskuCreatesWithANewOptionAndCategoryAndExportProductAttributesShowsTheNewOption()
        {
            var store = Start();
            store.AddAttribute(Json(new { attribute_code = "color", frontend_input = "select", default_frontend_label = "Colour", options = new[] { new { label = "Red" } } }));
            store.AddAttribute(Json(new { attribute_code = "material", frontend_input = "text", default_frontend_label = "Material" }));
            var mug = store.AddProduct(Json(new { sku = "MUG", name = "Mug", price = 5 }));
            var import = new UploadProducts();
            import.CategoryLookupSetting.Enabled = true;
            import.CategoryLookupSetting.CategoryCreateSetting.Enabled = true;
            Files(import,
                "<Product><sku>MUG</sku><price>6.5</price><custom_attributes><custom_attribute><attribute_code>material</attribute_code><value>Stoneware</value></custom_attribute></custom_attributes></Product>" +
                "<Product><sku>TEA</sku><name>Tea</name><price>10</price><custom_attributes>" +
                "<custom_attribute lookup_option_label=\"true\" create_new_option_label=\"true\"><attribute_code>color</attribute_code><value>Blue</value></custom_attribute>" +
                "<custom_attribute><attribute_code>category_structure</attribute_code><value>Default Category;Kitchen</value></custom_attribute></custom_attributes></Product>" +
                "<Product><sku>CUP</sku><name>Cup</name></Product>");

            var run = WorkflowHost.SaveAndRun("m2-import-products", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "MUG", "TEA" }, store.Store["products"].Select(p => (string)p["sku"]));
            Assert.Equal(6.5m, (decimal)mug["price"]);
            var tea = store.Store["products"][1];
            var blue = store.Store["attributes"][0]["options"].Single(o => (string)o["label"] == "Blue");
            Assert.Equal((string)blue["value"], (string)tea["custom_attributes"].Single(a => (string)a["attribute_code"] == "color")["value"]);
            var kitchen = store.Store["categories"].Single(c => (string)c["name"] == "Kitchen");
            Assert.Equal(2, (int)kitchen["parent_id"]);
            Assert.Equal(kitchen["id"].ToString(), (string)tea["extension_attributes"]["category_links"][0]["category_id"]);
            Assert.Equal(new[] { mug["id"].ToString(), tea["id"].ToString() }, Records(import.SuccessFile).Select(p => p.Element("id").Value));
            Assert.Equal("price must be provided for new product", Errors(import.FailFile)[0]);

            var export = new DownloadProductAttributes();
            export.FilterGroups.Add(new FilterGroup { filters = { new Filter { Field = "frontend_input", Value = "select", condition_type_enum = ConditionTypeEnum.Equal } } });
            Output(export);
            run = WorkflowHost.SaveAndRun("m2-export-product-attributes", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var attribute = Records(export.OutputFile).Single();
            Assert.Equal("color", attribute.Value("attribute_code"));
            Assert.Equal(new[] { "Red", "Blue" }, attribute.Descendants("label").Select(l => l.Value));

            Output(export, WrongToken);
            run = WorkflowHost.SaveAndRun("m2-export-product-attributes-refused", null, export);
            Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
        }

        [Fact]
        public void ImportProductsWithCategoryLookupUpdatesAProductThatHasNoAttributes()
        {
            var store = Start();
            var mug = store.AddProduct(Json(new { sku = "MUG", name = "Mug", price = 5 }));
            var import = new UploadProducts();
            import.CategoryLookupSetting.Enabled = true;
            Files(import, "<Product><sku>MUG</sku><price>6.5</price></Product>");

            var run = WorkflowHost.SaveAndRun("m2-import-products-no-attributes", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(6.5m, (decimal)mug["price"]);
            Assert.Equal(new[] { mug["id"].ToString() }, Records(import.SuccessFile).Select(p => p.Element("id").Value));
        }

        [Fact]
        public void ExportProductsTakesThoseOfAFilterModifiedSinceTheLastRunAndAConnectionWithoutATokenIsRefused()
        {
            var store = Start();
            store.AddProduct(Json(new { sku = "OLD", name = "Old", price = 1, updated_at = "2024-01-01 09:00:00" }));
            store.AddProduct(Json(new { sku = "MUG", name = "Mug", price = 5, updated_at = "2024-03-01 10:00:00" }));
            store.AddProduct(Json(new { sku = "KIT", name = "Kit", price = 20, type_id = "bundle", updated_at = "2024-03-01 12:00:00" }));
            store.AddProduct(Json(new { sku = "TEA", name = "Tea", price = 10, updated_at = "2024-03-02 11:30:00" }));
            var export = new DownloadProducts { PageSize = 1 };
            export.DownloadSettings.DateModified = new DateTime(2024, 2, 1);
            export.FilterGroups.Add(new FilterGroup { filters = { new Filter { Field = "type_id", Value = "simple,virtual", condition_type_enum = ConditionTypeEnum.In } } });
            Output(export);

            var run = WorkflowHost.SaveAndRun("m2-export-products", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var products = Records(export.OutputFile);
            Assert.Equal(new[] { "MUG", "TEA" }, products.Select(p => p.Element("sku").Value));
            Assert.Equal("0", products[0].Value("qty"));
            Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 0), ((DownloadProducts)run.Workflow.Tasks[0]).DownloadSettings.DateModified);

            Output(export, Save(new Objects.MagentoV2Connection { Url = store.Url }));
            run = WorkflowHost.SaveAndRun("m2-export-products-no-token", null, export);
            Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The connection to Magento is not valid."));
        }

        [Fact]
        public void UpdateInventorySetsTheStockOfTheProductsFoundBySkuAndFailsAnUnknownSku()
        {
            var store = Start();
            var mug = store.AddProduct(Json(new { sku = "MUG", name = "Mug", price = 5 }));
            var tea = store.AddProduct(Json(new { sku = "TEA", name = "Tea", price = 10 }));
            var update = new UpdateInventory();
            Files(update,
                "<StockItem><sku>MUG</sku><qty>10</qty><is_in_stock>true</is_in_stock></StockItem>" +
                "<StockItem><sku>TEA</sku><qty>5</qty><is_in_stock>true</is_in_stock></StockItem>" +
                "<StockItem><sku>NOPE</sku><qty>1</qty></StockItem>");

            var run = WorkflowHost.SaveAndRun("m2-update-inventory", null, update);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { 10m, 5m }, new[] { mug, tea }.Select(p => (decimal)p["extension_attributes"]["stock_item"]["qty"]));
            Assert.True((bool)mug["extension_attributes"]["stock_item"]["is_in_stock"]);
            Assert.Equal(new[] { mug, tea }.Select(p => p["extension_attributes"]["stock_item"]["item_id"].ToString()), Records(update.SuccessFile).Select(s => s.Value("item_id")));
            Assert.Equal(new[] { "No matching stock_item found in Magento where (sku = NOPE)" }, Errors(update.FailFile));
        }

        [Fact]
        public void UpdateInventorySetsTheStockOfAProductWhoseSkuHasASpace()
        {
            var store = Start();
            var mug = store.AddProduct(Json(new { sku = "BLUE MUG", name = "Blue Mug", price = 5 }));
            var update = new UpdateInventory();
            Files(update, "<StockItem><sku>BLUE MUG</sku><qty>4</qty><is_in_stock>true</is_in_stock></StockItem>");

            var run = WorkflowHost.SaveAndRun("m2-update-inventory-space", null, update);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(4m, (decimal)mug["extension_attributes"]["stock_item"]["qty"]);
        }

        [Fact]
        public void ImportCustomersSendsEveryValueOfAnAttributeGivenAsAList()
        {
            var store = Start();
            var import = new UploadCustomers();
            Files(import, "<Customer><email>ann@shop.test</email><firstname>Ann</firstname><lastname>Smith</lastname><website_id>1</website_id><group_id>1</group_id>" +
                "<custom_attributes><custom_attribute><attribute_code>interests</attribute_code><values><value>tea</value><value>mugs</value></values></custom_attribute></custom_attributes></Customer>");

            var run = WorkflowHost.SaveAndRun("m2-import-customers-list-value", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var interests = store.Store["customers"].Single()["custom_attributes"].Single(a => (string)a["attribute_code"] == "interests");
            Assert.Equal(new[] { "tea", "mugs" }, interests["value"].Select(v => (string)v));
        }

        [Fact]
        public void ImportSpecialPricesKeepsThePricesOfKnownSkusAndRejectsAnUnknownSkuAndADateThatIsNotOne()
        {
            var store = Start();
            store.AddProduct(Json(new { sku = "MUG", name = "Mug", price = 5 }));
            store.AddProduct(Json(new { sku = "TEA", name = "Tea", price = 10 }));
            var import = new UploadSpecialPrices();
            Files(import,
                "<SpecialPrice><sku>MUG</sku><price>4.5</price><store_id>0</store_id><price_from>2024-05-01</price_from><price_to>2024-05-31</price_to></SpecialPrice>" +
                "<SpecialPrice><sku>TEA</sku><price>8</price><store_id>0</store_id><price_from>2024-06-01</price_from></SpecialPrice>" +
                "<SpecialPrice><sku>NOPE</sku><price>1</price></SpecialPrice>" +
                "<SpecialPrice><sku>TEA</sku><price>7</price><price_to>someday</price_to></SpecialPrice>");

            var run = WorkflowHost.SaveAndRun("m2-import-special-prices", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "MUG 4.5 2024-05-01 00:00:00 2024-05-31 00:00:00", "TEA 8 2024-06-01 00:00:00 " },
                store.Store["special_prices"].Select(p => $"{p["sku"]} {p["price"]} {p["price_from"]} {p["price_to"]}"));
            Assert.Equal(new[] { "MUG", "TEA" }, Records(import.SuccessFile).Select(p => p.Value("sku")));
            Assert.Equal(new[] { "The sku could not be found in Magento v2.", "The price could not be updated because the price_to date (someday) could not be parsed." }, Errors(import.FailFile));
        }

        [Fact]
        public void ImportTierPricesAddsTiersForAGroupByNameAndForAllGroupsAndFailsAnUnknownGroup()
        {
            var store = Start();
            var mug = store.AddProduct(Json(new { sku = "MUG", name = "Mug", price = 5 }));
            var tea = store.AddProduct(Json(new { sku = "TEA", name = "Tea", price = 10 }));
            var import = new UploadTierPrices();
            Files(import,
                "<TierPrice><sku>MUG</sku><customer_group_name>Wholesale</customer_group_name><qty>10</qty><value>4</value></TierPrice>" +
                "<TierPrice><sku>TEA</sku><customer_group_name>All Groups</customer_group_name><qty>5</qty><value>9</value></TierPrice>" +
                "<TierPrice><sku>TEA</sku><customer_group_name>Nobody</customer_group_name><qty>5</qty><value>9</value></TierPrice>" +
                "<TierPrice><sku>TEA</sku><customer_group_id>1</customer_group_id><qty>2</qty><value>-1</value></TierPrice>");

            var run = WorkflowHost.SaveAndRun("m2-import-tier-prices", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "2 10 4", "32000 5 9" }, new[] { mug, tea }.Select(p => p["tier_prices"].Single()).Select(t => $"{t["customer_group_id"]} {t["qty"]} {t["value"]}"));
            Assert.Equal(2, Records(import.SuccessFile).Length);
            var errors = Errors(import.FailFile);
            Assert.Equal("The customer group 'Nobody' does not exist in Magento", errors[0]);
            Assert.StartsWith("Please provide a value greater than or equal to 0 for product 'TEA'", errors.Last());
        }

        [Fact]
        public void ImportSourceItemsSavesABatchOfKnownSkusAndSourcesAndExportSourceItemsGivesThoseOfASourceWithTheirProducts()
        {
            var store = Start();
            store.Store["sources"].Add(Json(new { source_code = "leeds", name = "Leeds Warehouse", enabled = true, country_id = "GB" }));
            store.AddProduct(Json(new { sku = "MUG", name = "Mug", price = 5 }));
            store.AddProduct(Json(new { sku = "TEA", name = "Tea", price = 10 }));
            var import = new UploadSourceItems();
            Files(import,
                "<SourceItem><sku>MUG</sku><source_code>default</source_code><quantity>7</quantity><status>1</status></SourceItem>" +
                "<SourceItem><sku>MUG</sku><source_code>leeds</source_code><quantity>3</quantity><status>1</status></SourceItem>" +
                "<SourceItem><sku>TEA</sku><source_code>leeds</source_code><quantity>2</quantity><status>1</status></SourceItem>" +
                "<SourceItem><sku>MUG</sku><source_code>paris</source_code><quantity>1</quantity></SourceItem>" +
                "<SourceItem><sku>NOPE</sku><source_code>leeds</source_code><quantity>1</quantity></SourceItem>");

            var run = WorkflowHost.SaveAndRun("m2-import-source-items", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "MUG default 7", "MUG leeds 3", "TEA leeds 2" }, store.Store["source_items"].Select(s => $"{s["sku"]} {s["source_code"]} {s["quantity"]}"));
            Assert.Equal(1, store.Requests.Count(r => r.Method == "POST" && r.Path.EndsWith("/inventory/source-items")));
            Assert.Equal(new[] { "An inventory source with code 'paris' was not found in Magento.", "The product record was not found in Magento." }, Errors(import.FailFile));

            var export = new DownloadSourceItems { ExportProducts = true };
            export.FilterGroups.Add(new FilterGroup { filters = { new Filter { Field = "source_code", Value = "leeds", condition_type_enum = ConditionTypeEnum.Equal } } });
            Output(export);
            run = WorkflowHost.SaveAndRun("m2-export-source-items", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var items = Records(export.OutputFile);
            Assert.Equal(new[] { "MUG 3", "TEA 2" }, items.Select(i => i.Element("sku").Value + " " + i.Element("quantity").Value));
            Assert.Equal(new[] { "Mug", "Tea" }, items.Select(i => i.Element("product").Element("name").Value));

            Output(export, WrongToken);
            run = WorkflowHost.SaveAndRun("m2-export-source-items-refused", null, export);
            Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
        }
            /// <summary>Two orders of a customer's: 100000001 (2 mugs, 1 tea) and 100000002 (3 teas).</summary>
        private static Newtonsoft.Json.Linq.JObject[] Orders(MagentoV2Api.MagentoV2StandIn store, int invoiced = 0)
        {
            store.AddProduct(Json(new { sku = "MUG", name = "Mug", price = 5 }));
            store.AddProduct(Json(new { sku = "TEA", name = "Tea", price = 10 }));
            var ann = store.AddCustomer(Json(new { email = "ann@shop.test", firstname = "Ann", lastname = "Smith" }));
            return new[]
            {
                store.AddOrder(Json(new { increment_id = "100000001", customer_id = ann["id"], customer_email = "ann@shop.test", updated_at = "2024-03-01 10:00:00", items = new[] { new { sku = "MUG", name = "Mug", qty_ordered = 2, price = 5, qty_invoiced = invoiced }, new { sku = "TEA", name = "Tea", qty_ordered = 1, price = 10, qty_invoiced = invoiced } } })),
                store.AddOrder(Json(new { increment_id = "100000002", customer_id = ann["id"], customer_email = "ann@shop.test", updated_at = "2024-03-02 11:30:00", items = new[] { new { sku = "TEA", name = "Tea", qty_ordered = 3, price = 10, qty_invoiced = invoiced } } }))
            };
        }

        [Fact]
        public void ExportOrdersTakesThoseModifiedSinceTheLastRunWithTheirCustomerAndProductsAfterSigningInAgain()
        {
            var store = Start();
            Orders(store);
            store.AddOrder(Json(new { increment_id = "100000000", updated_at = "2024-01-01 09:00:00", items = new[] { new { sku = "MUG", qty_ordered = 1, price = 5 } } }));
            var expired = Save(new Objects.MagentoV2Connection { Url = store.Url, Username = User, Password = Password, Token = "expired-token" });
            var export = new DownloadOrders { ExportCustomer = true, ExportProducts = true, PageSize = 1 };
            export.DownloadSettings.DateModified = new DateTime(2024, 2, 1);
            Output(export, expired);

            var run = WorkflowHost.SaveAndRun("m2-export-orders", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var orders = Records(export.OutputFile);
            Assert.Equal(new[] { "100000001", "100000002" }, orders.Select(o => o.Element("increment_id").Value));
            Assert.Equal(new[] { "Ann", "Ann" }, orders.Select(o => o.Element("customer").Element("firstname").Value));
            Assert.Equal(new[] { "Mug", "Tea" }, orders[0].Element("items").Elements("item").Select(i => i.Element("product").Element("name").Value));
            Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 0), ((DownloadOrders)run.Workflow.Tasks[0]).DownloadSettings.DateModified);
            Assert.Contains(run.Log.Infos, i => i.StartsWith("Generating a new token for the '"));
        }

        [Fact]
        public void UpdateOrderStatusesCommentsOnOrdersByIdAndNumberAndKeepsTheErrorOfAStatusTheStoreRefuses()
        {
            var store = Start();
            var orders = Orders(store);
            var update = new UpdateOrderStatuses();
            Files(update,
                $"<OrderStatusHistory><parent_id>{orders[0]["entity_id"]}</parent_id><status>processing</status><comment>Picked</comment></OrderStatusHistory>" +
                "<OrderStatusHistory><parent_increment_id>100000002</parent_increment_id><comment>Waiting for stock</comment></OrderStatusHistory>" +
                "<OrderStatusHistory><comment>No order</comment></OrderStatusHistory>" +
                "<OrderStatusHistory><parent_increment_id>100000002</parent_increment_id><status>lost</status></OrderStatusHistory>");

            var run = WorkflowHost.SaveAndRun("m2-update-order-statuses", null, update);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "processing", "pending" }, orders.Select(o => (string)o["status"]));
            Assert.Equal(new[] { "Picked", "Waiting for stock" }, orders.Select(o => (string)o["status_histories"].Single()["comment"]));
            Assert.Equal("pending", (string)orders[1]["status_histories"][0]["status"]);
            Assert.Equal(2, Records(update.SuccessFile).Length);
            Assert.Equal(new[] { "A parent_id or parent_increment_id must be provided in the status history", "The order status \"lost\" is not valid." }, Errors(update.FailFile));
        }

        [Fact]
        public void ImportInvoicesInvoicesOrdersByNumberAndRefusesTooManyAndExportInvoicesGivesThemWithTheirOrderAndCustomer()
        {
            var store = Start();
            var orders = Orders(store);
            var import = new UploadInvoices();
            Files(import,
                "<Invoice><order><increment_id>100000001</increment_id></order><items><item><sku>MUG</sku><qty>2</qty></item></items></Invoice>" +
                $"<Invoice><order><entity_id>{orders[1]["entity_id"]}</entity_id></order></Invoice>" +
                "<Invoice><order><increment_id>100000001</increment_id></order><items><item><sku>TEA</sku><qty>5</qty></item></items></Invoice>");

            var run = WorkflowHost.SaveAndRun("m2-import-invoices", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "MUG 2", "TEA 3" }, store.Store["invoices"].Select(i => $"{i["items"].Single()["sku"]} {i["items"].Single()["qty"]}"));
            Assert.Equal(new[] { 2m, 0m, 3m }, orders.SelectMany(o => o["items"]).Select(i => (decimal)i["qty_invoiced"]));
            Assert.Equal(store.Store["invoices"].Select(i => i["entity_id"].ToString()), Records(import.SuccessFile).Select(i => i.Element("entity_id").Value));
            Assert.Equal(new[] { "The qty specified for the order item with sku TEA exceeds the quantity that can be invoiced: 1" }, Errors(import.FailFile));

            var export = new DownloadInvoices { DownloadOrders = true, DownloadCustomers = true };
            export.DownloadSettings.ExportType = ExportTypeEnum.All;
            Output(export);
            run = WorkflowHost.SaveAndRun("m2-export-invoices", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var invoices = Records(export.OutputFile);
            Assert.Equal(new[] { "100000001", "100000002" }, invoices.Select(i => i.Element("order").Element("increment_id").Value));
            Assert.Equal("ann@shop.test", invoices[1].Element("customer").Element("email").Value);

            export.DownloadOrders = false;
            run = WorkflowHost.SaveAndRun("m2-export-invoices-customers-only", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Export Customers is true and Export Orders is false."));
        }

        [Fact]
        public void ImportShipmentsShipsAndInvoicesOrdersImportTrackingAddsTracksAndExportShipmentsGivesThemWithTheirOrders()
        {
            var store = Start();
            var orders = Orders(store);
            var import = new UploadShipments();
            Files(import,
                "<Shipment><order><increment_id>100000001</increment_id></order><capture>true</capture><items><item><sku>MUG</sku><qty>2</qty></item></items>" +
                "<tracks><track><track_number>TRK1</track_number><title>Royal Mail</title><carrier_code>custom</carrier_code></track></tracks></Shipment>" +
                "<Shipment><order><increment_id>100000002</increment_id></order><items><item><sku>TEA</sku><qty>2</qty></item></items></Shipment>" +
                "<Shipment><order><increment_id>100000001</increment_id></order><items><item><sku>MUG</sku><qty>1</qty></item></items></Shipment>");

            var run = WorkflowHost.SaveAndRun("m2-import-shipments", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { 2m, 0m, 2m }, orders.SelectMany(o => o["items"]).Select(i => (decimal)i["qty_shipped"]));
            Assert.Equal(new[] { 2m, 0m, 0m }, orders.SelectMany(o => o["items"]).Select(i => (decimal)i["qty_invoiced"]));
            Assert.Equal("TRK1", (string)store.Store["shipments"][0]["tracks"].Single()["track_number"]);
            var shipped = Records(import.SuccessFile);
            Assert.Equal(store.Store["shipments"].Select(s => s["entity_id"].ToString()), shipped.Select(s => s.Element("entity_id").Value));
            Assert.Equal(store.Store["invoices"].Single()["entity_id"].ToString(), shipped[0].Element("invoice").Element("entity_id").Value);
            Assert.Equal(new[] { "The qty specified for the order item with sku MUG exceeds the quantity that can be shipped: 0" }, Errors(import.FailFile));

            var shipment = store.Store["shipments"][1];
            var tracking = new ImportTracking();
            Files(tracking,
                $"<Tracking><shipment><increment_id>{shipment["increment_id"]}</increment_id></shipment><order><increment_id>100000002</increment_id></order><track_number>TRK2</track_number><title>DPD</title><carrier_code>dpd</carrier_code></Tracking>" +
                $"<Tracking><parent_id>{store.Store["shipments"][0]["entity_id"]}</parent_id><order_id>{orders[0]["entity_id"]}</order_id><track_number>TRK3</track_number><title>DPD</title><carrier_code>dpd</carrier_code></Tracking>" +
                "<Tracking><shipment><increment_id>999</increment_id></shipment><order><increment_id>100000002</increment_id></order><title>DPD</title><carrier_code>dpd</carrier_code></Tracking>");
            run = WorkflowHost.SaveAndRun("m2-import-tracking", null, tracking);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "TRK2" }, shipment["tracks"].Select(t => (string)t["track_number"]));
            Assert.Equal(new[] { "TRK1", "TRK3" }, store.Store["shipments"][0]["tracks"].Select(t => (string)t["track_number"]));
            Assert.Equal("The tracking number has been updated", (string)shipment["tracks"][0]["description"]);
            Assert.Equal(new[] { "TRK2", "TRK3" }, Records(tracking.SuccessFile).Select(t => t.Value("track_number")));
            Assert.Equal(new[] { "The shipment with increment_id = 999 does not exist in Magento.", "You must provide a track_number." }, Errors(tracking.FailFile));

            var export = new DownloadShipments { ExportOrders = true, ExportCustomers = true };
            export.DownloadSettings.ExportType = ExportTypeEnum.All;
            Output(export);
            run = WorkflowHost.SaveAndRun("m2-export-shipments", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var shipments = Records(export.OutputFile);
            Assert.Equal(new[] { "100000001", "100000002" }, shipments.Select(s => s.Element("order").Element("increment_id").Value));
            Assert.Equal(new[] { "TRK1 TRK3", "TRK2" }, shipments.Select(s => string.Join(" ", s.Element("tracks").Descendants("track_number").Select(t => t.Value))));

            Output(export, WrongToken);
            run = WorkflowHost.SaveAndRun("m2-export-shipments-refused", null, export);
            Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
        }

        [Fact]
        public void ImportCreditMemosRefundsInvoicedItemsAndRefusesMoreAndExportCreditMemosGivesThemWithTheirOrdersAndProducts()
        {
            var store = Start();
            var orders = Orders(store, invoiced: 1);
            var import = new UploadCreditMemos();
            Files(import,
                "<CreditMemo><order><increment_id>100000001</increment_id></order><items><item><sku>MUG</sku><qty>1</qty></item></items></CreditMemo>" +
                "<CreditMemo><credit_memo_type>RefundOrder</credit_memo_type><order><increment_id>100000002</increment_id></order><items><item><sku>TEA</sku><qty>1</qty></item></items></CreditMemo>" +
                "<CreditMemo><order><increment_id>100000001</increment_id></order><items><item><sku>TEA</sku><qty>2</qty></item></items></CreditMemo>");

            var run = WorkflowHost.SaveAndRun("m2-import-credit-memos", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { 1m, 0m, 1m }, orders.SelectMany(o => o["items"]).Select(i => (decimal)i["qty_refunded"]));
            Assert.Equal(new[] { "5", "10" }, store.Store["creditmemos"].Select(c => c["grand_total"].ToString()));
            Assert.Equal(store.Store["creditmemos"].Select(c => c["entity_id"].ToString()), Records(import.SuccessFile).Select(c => c.Element("entity_id").Value));
            Assert.Equal(new[] { "The qty specified for the order item with sku TEA exceeds the quantity that can be refunded: 1" }, Errors(import.FailFile));

            var export = new DownloadCreditMemos { DownloadOrders = true, ExportProducts = true };
            export.DownloadSettings.ExportType = ExportTypeEnum.All;
            Output(export);
            run = WorkflowHost.SaveAndRun("m2-export-credit-memos", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var memos = Records(export.OutputFile);
            Assert.Equal(new[] { "100000001", "100000002" }, memos.Select(c => c.Element("order").Element("increment_id").Value));
            Assert.Equal(new[] { "Mug", "Tea" }, memos.Select(c => c.Element("items").Element("item").Element("product").Element("name").Value));

            export.DownloadOrders = false;
            export.DownloadCustomers = true;
            run = WorkflowHost.SaveAndRun("m2-export-credit-memos-customers-only", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
        }

        [Fact]
        public void ImportCompaniesCreatesAndUpdatesCompaniesWithTheirCreditAndExportCompaniesGivesThemWithCreditAndAdmin()
        {
            var store = Start();
            var ann = store.AddCustomer(Json(new { email = "ann@shop.test", firstname = "Ann", lastname = "Smith" }));
            var bob = store.AddCustomer(Json(new { email = "bob@shop.test", firstname = "Bob", lastname = "Jones" }));
            var acme = store.AddCompany(Json(new { company_name = "Acme", company_email = "office@acme.test", street = new[] { "1 Mill Lane" }, city = "Leeds", postcode = "LS1 1AA", country_id = "GB", telephone = "0113", customer_group_id = 1, sales_representative_id = 1, super_user_id = ann["id"] }));
            var import = new UploadCompanies();
            Files(import,
                "<Company><company_name>Acme</company_name><telephone>0113 000</telephone></Company>" +
                "<Company><company_name>Bobco</company_name><company_email>hello@bobco.test</company_email><street><string>2 Low Rd</string></street><city>York</city><postcode>YO1 1AA</postcode><country_id>GB</country_id>" +
                "<telephone>01904</telephone><customer_group_code>Wholesale</customer_group_code><sales_representative_id>1</sales_representative_id><customer_email>bob@shop.test</customer_email>" +
                "<credit><credit_limit>500</credit_limit><exceed_limit>false</exceed_limit></credit></Company>" +
                "<Company><company_name>Nophone</company_name><company_email>x@nophone.test</company_email><street><string>3 Road</string></street><city>Hull</city><postcode>HU1</postcode><country_id>GB</country_id><customer_group_id>1</customer_group_id><sales_representative_id>1</sales_representative_id><super_user_id>1</super_user_id></Company>");

            var run = WorkflowHost.SaveAndRun("m2-import-companies", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Acme", "Bobco" }, store.Store["companies"].Select(c => (string)c["company_name"]));
            Assert.Equal(new[] { "0113 000", "1 Mill Lane" }, new[] { (string)acme["telephone"], (string)acme["street"][0] });
            var bobco = store.Store["companies"][1];
            Assert.Equal(new[] { 2, (int)bob["id"] }, new[] { (int)bobco["customer_group_id"], (int)bobco["super_user_id"] });
            Assert.Equal(500m, (decimal)store.Store["credits"][1]["credit_limit"]);
            Assert.Equal(new[] { acme["id"].ToString(), bobco["id"].ToString() }, Records(import.SuccessFile).Select(c => c.Element("id").Value));
            Assert.Equal("telephone must be specified for a new company", Errors(import.FailFile)[0]);

            var export = new DownloadCompanies { ExportCompanyCredit = true, ExportCustomer = true };
            Output(export);
            run = WorkflowHost.SaveAndRun("m2-export-companies", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var companies = Records(export.OutputFile);
            Assert.Equal(new[] { "Acme", "Bobco" }, companies.Select(c => c.Element("company_name").Value));
            Assert.Equal(new[] { "Ann", "Bob" }, companies.Select(c => c.Element("customer").Element("firstname").Value));
            Assert.Equal("500", companies[1].Element("credit").Element("credit_limit").Value);

            Output(export, WrongToken);
            run = WorkflowHost.SaveAndRun("m2-export-companies-refused", null, export);
            Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
        }
    }
}
