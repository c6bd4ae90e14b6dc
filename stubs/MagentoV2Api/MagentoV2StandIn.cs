// Stands in for the Magento 2 REST API of one store (/rest/V1/... and /rest/{store code}/V1/...):
// admin tokens for its admin user, customers, customer groups and tax classes, products with their
// attributes, categories, stock items, special and tier prices, inventory sources and source items,
// orders with their comments, invoices, shipments and tracks, credit memos and refunds, and B2B
// companies with their credit. Lists answer searchCriteria filters, groups and pages. What it is
// sent is kept in Store and read back from there; a wrong token or sign-in is refused with 401.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace MagentoV2Api
{
    public class MagentoV2StandIn : StandInServer
    {
        public string Username { get; }
        public string Password { get; }

        /// <summary>The admin tokens issued and still valid.</summary>
        public HashSet<string> Tokens { get; } = new HashSet<string>();

        private static readonly Dictionary<string, string> IdFields = new Dictionary<string, string>
        {
            ["orders"] = "entity_id", ["invoices"] = "entity_id", ["shipments"] = "entity_id", ["creditmemos"] = "entity_id",
            ["tracks"] = "entity_id", ["attributes"] = "attribute_id", ["tax_classes"] = "class_id", ["order_items"] = "item_id"
        };

        public MagentoV2StandIn(string username, string password)
        {
            Username = username;
            Password = password;
            Reset();

            On("POST", "integration/admin/token", IssueToken);
            On("GET", "directory/countries", r => StandInResponse.Json(new JArray(Store["countries"])));

            On("GET", "customers/search", r => Search(r, Store["customers"]));
            On("GET", "customers/{id}", r => Found(Get("customers", r.Values["id"]), "customerId", r.Values["id"]));
            On("POST", "customers", r => SaveCustomer(null, Body(r, "customer")));
            On("PUT", "customers/{id}", r => Get("customers", r.Values["id"]) is JObject c ? SaveCustomer(c, Body(r, "customer")) : NoEntity("customerId", r.Values["id"]));

            On("GET", "customerGroups/search", r => Search(r, Store["groups"]));
            On("GET", "customerGroups/{id}", r => Found(Get("groups", r.Values["id"]), "id", r.Values["id"]));
            On("POST", "customerGroups", r => SaveGroup(null, Body(r, "group")));
            On("PUT", "customerGroups/{id}", r => Get("groups", r.Values["id"]) is JObject g ? SaveGroup(g, Body(r, "group")) : NoEntity("id", r.Values["id"]));
            On("GET", "taxClasses/search", r => Search(r, Store["tax_classes"]));

            On("GET", "products/attributes", r => Search(r, Store["attributes"]));
            On("GET", "products/attributes/{code}/options", r => Attribute(r) is JObject a ? StandInResponse.Json(a["options"]) : NoEntity("attributeCode", r.Values["code"]));
            On("POST", "products/attributes/{code}/options", AddOption);
            On("POST", "products/special-price", SpecialPrices);
            On("GET", "products", r => Search(r, Store["products"]));
            On("GET", "products/{sku}", r => Product(r) is JObject p ? StandInResponse.Json(p) : NoProduct());
            On("GET", "products/{sku}/options", r => Product(r) is JObject p ? StandInResponse.Json(p["options"] ?? new JArray()) : NoProduct());
            On("POST", "products", r => SaveProduct(Product((string)Body(r, "product")["sku"]), Body(r, "product")));
            On("PUT", "products/{sku}", r => SaveProduct(Product(r), Body(r, "product"), r.Values["sku"]));
            On("PUT", "products/{sku}/stockItems/{item}", UpdateStock);
            On("POST", "products/{sku}/group-prices/{group}/tiers/{qty}/price/{price}", AddTierPrice);

            On("GET", "categories", r => StandInResponse.Json(Tree(Get("categories", r.Query["rootCategoryId"] ?? "1"))));
            On("POST", "categories", r => SaveCategory(Body(r, "category")));
            On("PUT", "categories/{id}/products", AssignProduct);

            On("GET", "inventory/sources", r => Search(r, Store["sources"]));
            On("GET", "inventory/source-items", r => Search(r, Store["source_items"]));
            On("POST", "inventory/source-items", SaveSourceItems);

            On("GET", "orders", r => Search(r, Store["orders"]));
            On("GET", "orders/items", r => Search(r, Store["orders"].SelectMany(o => o["items"].Children<JObject>())));
            On("GET", "orders/{id}", r => Found(Get("orders", r.Values["id"])));
            On("POST", "orders/{id}/comments", AddComment);

            On("POST", "order/{id}/invoice", r => Get("orders", r.Values["id"]) is JObject o ? Invoice(o, (JObject)r.Json()) : Found(null));
            On("GET", "invoices", r => Search(r, Store["invoices"]));
            On("GET", "invoices/{id}", r => Found(Get("invoices", r.Values["id"])));

            On("POST", "order/{id}/ship", r => Get("orders", r.Values["id"]) is JObject o ? Ship(o, (JObject)r.Json()) : Found(null));
            On("GET", "shipments", r => Search(r, Store["shipments"]));
            On("POST", "shipment/track", r => AddTrack(Body(r, "entity")));

            On("POST", "order/{id}/refund", r => Get("orders", r.Values["id"]) is JObject o ? Refund(o, null, (JObject)r.Json(), true) : Found(null));
            On("POST", "invoice/{id}/refund", r => Get("invoices", r.Values["id"]) is JObject i ? Refund(Get("orders", (string)i["order_id"]), i, (JObject)r.Json(), true) : Found(null));
            On("POST", "creditmemo/refund", r => Get("orders", (string)r.Json()["creditmemo"]?["order_id"]) is JObject o ? Refund(o, null, (JObject)r.Json()["creditmemo"], false) : Found(null));
            On("GET", "creditmemos", r => Search(r, Store["creditmemos"]));

            On("GET", "company", r => Search(r, Store["companies"]));
            On("GET", "company/{id}", r => Found(Get("companies", r.Values["id"]), "id", r.Values["id"]));
            On("POST", "company", r => SaveCompany(null, Body(r, "company")));
            On("PUT", "company/{id}", r => Get("companies", r.Values["id"]) is JObject c ? SaveCompany(c, Body(r, "company")) : NoEntity("id", r.Values["id"]));
            On("GET", "companyCredits", r => Search(r, Store["credits"]));
            On("PUT", "companyCredits/{id}", SaveCredit);

            Start();
        }

        /// <summary>The route under /rest/V1/ and under a store view code, /rest/{store}/V1/.</summary>
        private void On(string method, string path, Func<StandInRequest, StandInResponse> handler)
        {
            Route(method, "/rest/V1/" + path, handler);
            Route(method, "/rest/{store}/V1/" + path, handler);
        }

        #region Seeding

        /// <summary>
        /// Empties the store, leaving what every store has: the root categories, the default
        /// customer groups and tax classes, the default inventory source, the order statuses and
        /// the countries (the United States with its regions); forgets the requests and tokens.
        /// </summary>
        public void Reset()
        {
            Store.Clear();
            Tokens.Clear();
            lock (Requests) Requests.Clear();
            Store["tax_classes"].Add(new JObject { ["class_id"] = 2, ["class_name"] = "Taxable Goods", ["class_type"] = "PRODUCT" });
            Store["tax_classes"].Add(new JObject { ["class_id"] = 3, ["class_name"] = "Retail Customer", ["class_type"] = "CUSTOMER" });
            foreach (var group in new[] { "NOT LOGGED IN", "General", "Wholesale", "Retailer" })
            {
                Store["groups"].Add(new JObject { ["id"] = Store["groups"].Count, ["code"] = group, ["tax_class_id"] = 3, ["tax_class_name"] = "Retail Customer" });
            }
            Store["categories"].Add(new JObject { ["id"] = 1, ["parent_id"] = 0, ["name"] = "Root Catalog", ["is_active"] = true, ["level"] = 0 });
            Store["categories"].Add(new JObject { ["id"] = 2, ["parent_id"] = 1, ["name"] = "Default Category", ["is_active"] = true, ["level"] = 1 });
            Store["sources"].Add(new JObject { ["source_code"] = "default", ["name"] = "Default Source", ["enabled"] = true, ["country_id"] = "US" });
            Store["statuses"].Add(new JObject { ["names"] = new JArray("pending", "processing", "complete", "closed", "canceled", "holded") });
            Store["countries"].Add(new JObject { ["id"] = "GB", ["two_letter_abbreviation"] = "GB", ["full_name_english"] = "United Kingdom" });
            Store["countries"].Add(new JObject
            {
                ["id"] = "US", ["two_letter_abbreviation"] = "US", ["full_name_english"] = "United States",
                ["available_regions"] = new JArray(new JObject { ["id"] = 12, ["code"] = "CA", ["name"] = "California" }, new JObject { ["id"] = 43, ["code"] = "NY", ["name"] = "New York" })
            });
        }

        public JObject AddCustomer(JObject customer) => (JObject)SaveCustomer(null, customer).Body;

        public JObject AddProduct(JObject product) => (JObject)SaveProduct(null, product).Body;

        public JObject AddAttribute(JObject attribute)
        {
            int value = 100;
            foreach (JObject option in attribute["options"] ?? new JArray()) option["value"] = option["value"] ?? (value++).ToString();
            return Add("attributes", attribute);
        }

        public JObject AddCompany(JObject company) => (JObject)SaveCompany(null, company).Body;

        /// <summary>
        /// Places an order as the storefront's checkout does: a number, status pending, and its
        /// items with ids and (unless given) nothing yet invoiced, shipped or refunded.
        /// </summary>
        public JObject AddOrder(JObject order)
        {
            order["status"] = order["status"] ?? "pending";
            order["state"] = order["state"] ?? "new";
            order["customer_is_guest"] = order["customer_is_guest"] ?? (order["customer_id"] == null ? 1 : 0);
            order["status_histories"] = new JArray();
            Add("orders", order);
            order["increment_id"] = order["increment_id"] ?? ((long)order["entity_id"]).ToString("000000000");
            decimal total = 0;
            foreach (JObject item in order["items"] ?? new JArray())
            {
                item["item_id"] = Store.NextId();
                item["order_id"] = order["entity_id"];
                item["product_id"] = item["product_id"] ?? Product((string)item["sku"])?["id"];
                foreach (var qty in new[] { "qty_invoiced", "qty_shipped", "qty_refunded", "qty_canceled" }) item[qty] = item[qty] ?? 0;
                total += (decimal)item["qty_ordered"] * ((decimal?)item["price"] ?? 0);
            }
            order["grand_total"] = order["grand_total"] ?? total;
            return order;
        }

        /// <summary>Signs the admin out everywhere, as when a token expires.</summary>
        public void ExpireTokens() => Tokens.Clear();

        #endregion

        #region Credentials

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (request.Path.EndsWith("/V1/integration/admin/token")) return null;
            var header = request.Headers["Authorization"] ?? "";
            if (header.StartsWith("Bearer ") && Tokens.Contains(header.Substring(7))) return null;
            return Error(401, "The consumer isn't authorized to access %resources.", new JObject { ["resources"] = "Magento_Backend::admin" });
        }

        private StandInResponse IssueToken(StandInRequest r)
        {
            var sent = (JObject)r.Json();
            if ((string)sent?["username"] != Username || (string)sent?["password"] != Password)
            {
                return Error(401, "The account sign-in was incorrect or your account is disabled temporarily. Please wait and try again later.");
            }
            var token = Guid.NewGuid().ToString("N");
            Tokens.Add(token);
            return StandInResponse.Json(token);
        }

        #endregion

        #region Searches and records

        /// <summary>
        /// Answers searchCriteria as Magento reads it: the filters of one group are joined by OR,
        /// the groups by AND; then the page of pageSize records numbered currentPage.
        /// </summary>
        private StandInResponse Search(StandInRequest r, IEnumerable<JObject> records)
        {
            var groups = new SortedDictionary<int, List<string[]>>();
            foreach (var key in r.Query.AllKeys.Where(k => k != null))
            {
                var m = Regex.Match(key, @"^searchCriteria\[filter_groups\]\[(\d+)\]\[filters\]\[\d+\]\[field\]$");
                if (!m.Success) continue;
                var prefix = key.Substring(0, key.Length - "[field]".Length);
                var group = int.Parse(m.Groups[1].Value);
                if (!groups.ContainsKey(group)) groups[group] = new List<string[]>();
                groups[group].Add(new[] { r.Query[key], r.Query[prefix + "[value]"] ?? "", r.Query[prefix + "[condition_type]"] ?? "eq" });
            }
            // Products are also searched by entity_id, the name of their id column.
            var matched = records.Where(record => groups.Values.All(g => g.Any(f => Matches(record[f[0]] ?? (f[0] == "entity_id" ? record["id"] : null), f[1], f[2])))).ToList();
            int.TryParse(r.Query["searchCriteria[pageSize]"], out var size);
            if (!int.TryParse(r.Query["searchCriteria[currentPage]"], out var page) || page < 1) page = 1;
            var items = size > 0 ? matched.Skip((page - 1) * size).Take(size) : matched;
            var criteria = new JObject
            {
                ["filter_groups"] = new JArray(groups.Values.Select(g => new JObject { ["filters"] = new JArray(g.Select(f => new JObject { ["field"] = f[0], ["value"] = f[1], ["condition_type"] = f[2] })) })),
                ["current_page"] = page
            };
            if (size > 0) criteria["page_size"] = size;
            return StandInResponse.Json(new JObject { ["items"] = new JArray(items.Select(i => i.DeepClone())), ["search_criteria"] = criteria, ["total_count"] = matched.Count });
        }

        private static bool Matches(JToken token, string value, string condition)
        {
            var text = token == null || token.Type == JTokenType.Null ? null : token.Type == JTokenType.Boolean ? ((bool)token ? "1" : "0") : Convert.ToString(((JValue)token).Value, CultureInfo.InvariantCulture);
            switch (condition)
            {
                case "null": return text == null;
                case "notnull": return text != null;
                case "in": return text != null && value.Split(',').Any(v => Compare(text, v.Trim()) == 0);
                case "nin": return text == null || !value.Split(',').Any(v => Compare(text, v.Trim()) == 0);
                case "like": return text != null && Regex.IsMatch(text, "^" + Regex.Escape(value).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }
            if (text == null) return condition == "neq";
            var compared = Compare(text, value);
            switch (condition)
            {
                case "eq": return compared == 0;
                case "neq": return compared != 0;
                case "gt": return compared > 0;
                case "gteq": return compared >= 0;
                case "lt": return compared < 0;
                case "lteq": return compared <= 0;
                default: throw new ArgumentException($"Invalid condition type \"{condition}\".");
            }
        }

        /// <summary>Numbers as numbers, other values as text without regard to case (dates are written so that they sort).</summary>
        private static int Compare(string a, string b)
        {
            if (decimal.TryParse(a, NumberStyles.Any, CultureInfo.InvariantCulture, out var x) && decimal.TryParse(b, NumberStyles.Any, CultureInfo.InvariantCulture, out var y)) return x.CompareTo(y);
            return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
        }

        public static string Now() => DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");

        private static string IdField(string list) => IdFields.TryGetValue(list, out var field) ? field : "id";

        /// <summary>Adds a record with the next id of the store and its created and updated times, unless it has them.</summary>
        private JObject Add(string list, JObject record)
        {
            var id = IdField(list);
            if (record[id] == null) record[id] = Store.NextId();
            if (record["created_at"] == null) record["created_at"] = Now();
            if (record["updated_at"] == null) record["updated_at"] = record["created_at"];
            Store[list].Add(record);
            return record;
        }

        private JObject Get(string list, string id) => Store[list].FirstOrDefault(r => id != null && (string)r[IdField(list)] == id);

        private static JObject Body(StandInRequest r, string root)
        {
            var body = (JObject)r.Json();
            return (JObject)(body?[root] ?? body?[Regex.Replace(root, "_([a-z])", m => m.Groups[1].Value.ToUpper())]) ?? new JObject();
        }

        private static void Merge(JObject record, JObject sent, params string[] except)
        {
            foreach (var property in sent.Properties().Where(p => !except.Contains(p.Name)))
            {
                record[property.Name] = property.Value.DeepClone();
            }
        }

        private static StandInResponse Error(int status, string message, JObject parameters = null)
        {
            var body = new JObject { ["message"] = message };
            if (parameters != null) body["parameters"] = parameters;
            return StandInResponse.Json(body, status);
        }

        private static StandInResponse NoEntity(string field, string value) =>
            Error(404, "No such entity with %fieldName = %fieldValue", new JObject { ["fieldName"] = field, ["fieldValue"] = value });

        private static StandInResponse Found(JObject record, string field = null, string value = null) =>
            record != null ? StandInResponse.Json(record) : field != null ? NoEntity(field, value) : Error(404, "The entity that was requested doesn't exist. Verify the entity and try again.");

        private static StandInResponse Required(string field) =>
            Error(400, "\"%fieldName\" is required. Enter and try again.", new JObject { ["fieldName"] = field });

        private static string Missing(JObject sent, params string[] fields) =>
            fields.FirstOrDefault(f => sent[f] == null || sent[f].Type == JTokenType.Null || (sent[f].Type == JTokenType.String && (string)sent[f] == ""));

        #endregion

        #region Customers, groups and companies

        private StandInResponse SaveCustomer(JObject customer, JObject sent)
        {
            var missing = Missing(customer == null ? sent : Merged(customer, sent), "email", "firstname", "lastname");
            if (missing != null) return Required(missing);
            var email = (string)sent["email"] ?? (string)customer["email"];
            var website = (string)sent["website_id"] ?? (string)customer?["website_id"] ?? "1";
            if (Store["customers"].Any(c => c != customer && string.Equals((string)c["email"], email, StringComparison.OrdinalIgnoreCase) && (string)c["website_id"] == website))
            {
                return Error(400, "A customer with the same email address already exists in an associated website.");
            }
            if (sent["group_id"] != null && Get("groups", (string)sent["group_id"]) == null) return NoEntity("id", (string)sent["group_id"]);
            var addresses = sent["addresses"] as JArray;
            sent.Remove("addresses");
            if (customer == null)
            {
                customer = Add("customers", new JObject { ["group_id"] = 1, ["website_id"] = 1, ["store_id"] = 1, ["addresses"] = new JArray() });
            }
            Merge(customer, sent, "id", "created_at");
            customer["updated_at"] = sent["updated_at"] ?? Now();
            if (addresses != null)
            {
                // The addresses sent replace the customer's: those with a known id are changed, the others added.
                var kept = new JArray();
                foreach (JObject address in addresses)
                {
                    var existing = customer["addresses"].Children<JObject>().FirstOrDefault(a => address["id"] != null && (string)a["id"] == (string)address["id"]);
                    if (existing == null)
                    {
                        existing = new JObject { ["id"] = Store.NextId() };
                    }
                    Merge(existing, address, "id");
                    existing["customer_id"] = customer["id"];
                    kept.Add(existing);
                }
                customer["addresses"] = kept;
            }
            return StandInResponse.Json(customer);
        }

        private static JObject Merged(JObject record, JObject sent)
        {
            var copy = (JObject)record.DeepClone();
            Merge(copy, sent);
            return copy;
        }

        private StandInResponse SaveGroup(JObject group, JObject sent)
        {
            if (Missing(sent, "code") != null && group == null) return Required("code");
            var code = (string)sent["code"] ?? (string)group["code"];
            if (Store["groups"].Any(g => g != group && string.Equals((string)g["code"], code, StringComparison.OrdinalIgnoreCase)))
            {
                return Error(400, "Customer Group already exists.");
            }
            var taxClass = Store["tax_classes"].FirstOrDefault(t => (string)t["class_id"] == (string)(sent["tax_class_id"] ?? group?["tax_class_id"]) && (string)t["class_type"] == "CUSTOMER");
            if (taxClass == null)
            {
                return Error(400, "Invalid value of \"%value\" provided for the %fieldName field.", new JObject { ["fieldName"] = "taxClassId", ["value"] = sent["tax_class_id"] });
            }
            if (group == null) group = Add("groups", new JObject());
            Merge(group, sent, "id", "created_at");
            group["tax_class_name"] = taxClass["class_name"];
            return StandInResponse.Json(group);
        }

        private StandInResponse SaveCompany(JObject company, JObject sent)
        {
            var all = company == null ? sent : Merged(company, sent);
            var missing = Missing(all, "company_name", "company_email", "street", "city", "postcode", "country_id", "telephone", "customer_group_id", "super_user_id");
            if (missing != null) return Required(missing);
            if (Get("customers", (string)all["super_user_id"]) == null) return NoEntity("customerId", (string)all["super_user_id"]);
            if (Store["companies"].Any(c => c != company && string.Equals((string)c["company_email"], (string)all["company_email"], StringComparison.OrdinalIgnoreCase)))
            {
                return Error(400, "Company with this email address already exists in the system. Enter a different email address to continue.");
            }
            if (company == null)
            {
                company = Add("companies", new JObject { ["status"] = 1 });
                Add("credits", new JObject { ["id"] = company["id"], ["company_id"] = company["id"], ["credit_limit"] = null, ["balance"] = 0, ["currency_code"] = "USD", ["exceed_limit"] = false, ["available_limit"] = 0 });
            }
            Merge(company, sent, "id", "created_at");
            return StandInResponse.Json(company);
        }

        private StandInResponse SaveCredit(StandInRequest r)
        {
            var credit = Get("credits", r.Values["id"]);
            if (credit == null) return NoEntity("id", r.Values["id"]);
            var sent = Body(r, "creditLimit");
            if (sent["credit_limit"] != null && sent["credit_limit"].Type != JTokenType.Null && (decimal)sent["credit_limit"] < 0)
            {
                return Error(400, "Invalid attribute value. Credit limit must be a positive number or zero.");
            }
            Merge(credit, sent, "id", "company_id", "balance", "available_limit");
            credit["available_limit"] = ((decimal?)credit["credit_limit"] ?? 0) + (decimal)credit["balance"];
            return StandInResponse.Json(credit);
        }

        #endregion

        #region Catalog

        private JObject Product(string sku) => Store["products"].FirstOrDefault(p => sku != null && (string)p["sku"] == sku);

        private JObject Product(StandInRequest r) => Product(r.Values["sku"]);

        private static StandInResponse NoProduct() => Error(404, "The product that was requested doesn't exist. Verify the product and try again.");

        private JObject Attribute(StandInRequest r) => Store["attributes"].FirstOrDefault(a => (string)a["attribute_code"] == r.Values["code"]);

        private StandInResponse SaveProduct(JObject product, JObject sent, string skuInPath = null)
        {
            if (product == null)
            {
                var missing = Missing(sent, "sku", "name", "price");
                if (missing != null) return Required(missing);
            }
            if (sent["price"] != null && sent["price"].Type != JTokenType.Null && (decimal)sent["price"] < 0)
            {
                return Error(400, "The \"%1\" value is invalid. Enter a number greater than or equal to zero and try again.", new JObject { ["1"] = "price" });
            }
            var attributes = sent["custom_attributes"] as JArray;
            var extension = sent["extension_attributes"] as JObject;
            sent.Remove("custom_attributes");
            sent.Remove("extension_attributes");
            if (product == null)
            {
                product = Add("products", new JObject
                {
                    ["sku"] = skuInPath, ["attribute_set_id"] = 4, ["status"] = 1, ["visibility"] = 4, ["type_id"] = "simple",
                    ["custom_attributes"] = new JArray(), ["tier_prices"] = new JArray(), ["extension_attributes"] = new JObject()
                });
                product["extension_attributes"]["stock_item"] = new JObject { ["item_id"] = Store.NextId(), ["product_id"] = product["id"], ["stock_id"] = 1, ["qty"] = 0, ["is_in_stock"] = false };
            }
            Merge(product, sent, "id", "created_at");
            product["updated_at"] = sent["updated_at"] ?? Now();
            foreach (JObject attribute in attributes ?? new JArray())
            {
                var list = (JArray)product["custom_attributes"];
                list.Children<JObject>().FirstOrDefault(a => (string)a["attribute_code"] == (string)attribute["attribute_code"])?.Remove();
                list.Add(new JObject { ["attribute_code"] = attribute["attribute_code"], ["value"] = attribute["value"] });
            }
            if (extension?["stock_item"] is JObject stock) Merge((JObject)product["extension_attributes"]["stock_item"], stock, "item_id", "product_id");
            return StandInResponse.Json(product);
        }

        private StandInResponse UpdateStock(StandInRequest r)
        {
            var product = Product(r);
            if (product == null) return NoProduct();
            var sent = Body(r, "stock_item");
            if (sent["qty"] != null && sent["qty"].Type != JTokenType.Null && (decimal)sent["qty"] < 0 && (int?)sent["backorders"] != 1)
            {
                return Error(400, "The stock item was unable to be saved. Please try again.");
            }
            var stock = (JObject)product["extension_attributes"]["stock_item"];
            Merge(stock, sent, "item_id", "product_id", "sku");
            product["updated_at"] = Now();
            return StandInResponse.Json(stock["item_id"]);
        }

        private StandInResponse AddOption(StandInRequest r)
        {
            var attribute = Attribute(r);
            if (attribute == null) return NoEntity("attributeCode", r.Values["code"]);
            var option = Body(r, "option");
            if (Missing(option, "label") != null) return Required("label");
            var options = (JArray)(attribute["options"] ?? (attribute["options"] = new JArray()));
            if (options.Any(o => string.Equals((string)o["label"], (string)option["label"], StringComparison.OrdinalIgnoreCase)))
            {
                return Error(400, "Admin store attribute option label \"%1\" is already exists.", new JObject { ["1"] = option["label"] });
            }
            options.Add(new JObject { ["label"] = option["label"], ["value"] = Store.NextId().ToString() });
            return StandInResponse.Json(true);
        }

        /// <summary>Keeps each price of a known sku; answers the prices it could not keep, each with its reason.</summary>
        private StandInResponse SpecialPrices(StandInRequest r)
        {
            var failed = new JArray();
            foreach (JObject price in (JArray)((JObject)r.Json())["prices"])
            {
                if (Product((string)price["sku"]) == null)
                {
                    failed.Add(new JObject { ["message"] = "The SKU \"%SKU\" doesn't exist. Enter the correct SKU and try again.", ["parameters"] = new JArray(price["sku"]) });
                }
                else if (price["price_from"] != null && price["price_to"] != null && string.CompareOrdinal((string)price["price_from"], (string)price["price_to"]) > 0)
                {
                    failed.Add(new JObject { ["message"] = "Invalid attribute %fieldName = %fieldValue.", ["parameters"] = new JArray("Price_from", price["price_from"]) });
                }
                else
                {
                    Store["special_prices"].RemoveAll(p => (string)p["sku"] == (string)price["sku"] && (string)p["store_id"] == (string)price["store_id"]);
                    Store["special_prices"].Add(price);
                }
            }
            return StandInResponse.Json(failed);
        }

        private StandInResponse AddTierPrice(StandInRequest r)
        {
            var product = Product(r);
            if (product == null) return NoProduct();
            var group = r.Values["group"];
            if (group != "all" && Get("groups", group) == null) return NoEntity("customerGroupId", group);
            if (!decimal.TryParse(r.Values["qty"], NumberStyles.Any, CultureInfo.InvariantCulture, out var qty) || qty <= 0)
            {
                return Error(400, "The data was invalid. Verify the data and try again.");
            }
            var tiers = (JArray)product["tier_prices"];
            tiers.Children<JObject>().FirstOrDefault(t => (string)t["customer_group_id"] == group && (decimal)t["qty"] == qty)?.Remove();
            tiers.Add(new JObject { ["customer_group_id"] = group == "all" ? (JToken)32000 : int.Parse(group), ["qty"] = qty, ["value"] = decimal.Parse(r.Values["price"], CultureInfo.InvariantCulture) });
            return StandInResponse.Json(true);
        }

        /// <summary>The category with its children, and theirs, as children_data.</summary>
        private JObject Tree(JObject category)
        {
            var copy = (JObject)category.DeepClone();
            copy["children_data"] = new JArray(Store["categories"].Where(c => (string)c["parent_id"] == (string)category["id"]).Select(Tree));
            return copy;
        }

        private StandInResponse SaveCategory(JObject sent)
        {
            var parent = Get("categories", (string)sent["parent_id"] ?? "2");
            if (parent == null) return NoEntity("id", (string)sent["parent_id"]);
            if (Missing(sent, "name") != null) return Required("name");
            sent["parent_id"] = parent["id"];
            sent["level"] = (int)parent["level"] + 1;
            return StandInResponse.Json(Add("categories", sent));
        }

        private StandInResponse AssignProduct(StandInRequest r)
        {
            var category = Get("categories", r.Values["id"]);
            if (category == null) return NoEntity("id", r.Values["id"]);
            var product = Product((string)Body(r, "productLink")["sku"]);
            if (product == null) return NoProduct();
            var links = (JArray)(product["extension_attributes"]["category_links"] ?? (product["extension_attributes"]["category_links"] = new JArray()));
            if (!links.Any(l => (string)l["category_id"] == r.Values["id"])) links.Add(new JObject { ["position"] = 0, ["category_id"] = r.Values["id"] });
            return StandInResponse.Json(true);
        }

        /// <summary>Saves all the items sent, or none of them when one names an unknown product or source.</summary>
        private StandInResponse SaveSourceItems(StandInRequest r)
        {
            var items = (JArray)((JObject)r.Json())["sourceItems"];
            var errors = new JArray();
            foreach (JObject item in items)
            {
                if (Product((string)item["sku"]) == null) errors.Add(new JObject { ["message"] = "Product with SKU \"%sku\" does not exist.", ["parameters"] = new JObject { ["sku"] = item["sku"] } });
                if (!Store["sources"].Any(s => (string)s["source_code"] == (string)item["source_code"])) errors.Add(new JObject { ["message"] = "Source with code \"%code\" does not exist.", ["parameters"] = new JObject { ["code"] = item["source_code"] } });
            }
            if (errors.Count > 0) return StandInResponse.Json(new JObject { ["message"] = "Validation Failed", ["errors"] = errors }, 400);
            foreach (JObject item in items)
            {
                Store["source_items"].RemoveAll(s => (string)s["sku"] == (string)item["sku"] && (string)s["source_code"] == (string)item["source_code"]);
                Store["source_items"].Add(new JObject { ["sku"] = item["sku"], ["source_code"] = item["source_code"], ["quantity"] = item["quantity"], ["status"] = item["status"] ?? 1 });
            }
            return StandInResponse.Json(new JArray());
        }

        #endregion

        #region Sales

        private StandInResponse AddComment(StandInRequest r)
        {
            var order = Get("orders", r.Values["id"]);
            if (order == null) return Found(null);
            var sent = Body(r, "statusHistory");
            var status = (string)sent["status"];
            if (!string.IsNullOrEmpty(status) && !Store["statuses"][0]["names"].Any(s => (string)s == status))
            {
                return Error(400, "The order status \"%1\" is not valid.", new JObject { ["1"] = status });
            }
            var entry = new JObject { ["entity_id"] = Store.NextId(), ["parent_id"] = order["entity_id"], ["created_at"] = Now(), ["entity_name"] = "order" };
            Merge(entry, sent, "entity_id", "parent_id", "created_at");
            ((JArray)order["status_histories"]).Add(entry);
            if (!string.IsNullOrEmpty(status)) order["status"] = status;
            order["updated_at"] = Now();
            return StandInResponse.Json(true);
        }

        /// <summary>The order items named by the items sent (order_item_id, qty), checked against what the field still allows.</summary>
        private static List<Tuple<JObject, decimal>> Lines(JObject order, JArray sent, Func<JObject, decimal> open)
        {
            var lines = new List<Tuple<JObject, decimal>>();
            if (sent == null || sent.Count == 0)
            {
                return order["items"].Children<JObject>().Where(i => open(i) > 0).Select(i => Tuple.Create(i, open(i))).ToList();
            }
            foreach (JObject item in sent)
            {
                var line = order["items"].Children<JObject>().FirstOrDefault(i => (string)i["item_id"] == (string)item["order_item_id"]);
                var qty = (decimal?)item["qty"] ?? 0;
                if (line == null || qty <= 0 || qty > open(line)) return null;
                lines.Add(Tuple.Create(line, qty));
            }
            return lines;
        }

        private JArray Record(List<Tuple<JObject, decimal>> lines, string field, long parent)
        {
            var items = new JArray();
            foreach (var line in lines)
            {
                line.Item1[field] = (decimal)line.Item1[field] + line.Item2;
                items.Add(new JObject { ["entity_id"] = Store.NextId(), ["parent_id"] = parent, ["order_item_id"] = line.Item1["item_id"], ["product_id"] = line.Item1["product_id"], ["sku"] = line.Item1["sku"], ["name"] = line.Item1["name"], ["price"] = line.Item1["price"], ["qty"] = line.Item2 });
            }
            return items;
        }

        private StandInResponse Invoice(JObject order, JObject sent)
        {
            var lines = Lines(order, sent?["items"] as JArray, i => (decimal)i["qty_ordered"] - (decimal)i["qty_invoiced"] - (decimal)i["qty_canceled"]);
            if (lines == null || lines.Count == 0) return Error(400, "The invoice can't be created without products. Add products and try again.");
            var invoice = Add("invoices", new JObject { ["order_id"] = order["entity_id"], ["state"] = 2, ["store_id"] = 1 });
            invoice["increment_id"] = ((long)invoice["entity_id"]).ToString("000000000");
            invoice["items"] = Record(lines, "qty_invoiced", (long)invoice["entity_id"]);
            invoice["grand_total"] = lines.Sum(l => l.Item2 * ((decimal?)l.Item1["price"] ?? 0));
            invoice["total_qty"] = lines.Sum(l => l.Item2);
            order["status"] = order["state"] = "processing";
            order["updated_at"] = Now();
            return StandInResponse.Json(invoice["entity_id"].ToString());
        }

        private StandInResponse Ship(JObject order, JObject sent)
        {
            var lines = Lines(order, sent?["items"] as JArray, i => (decimal)i["qty_ordered"] - (decimal)i["qty_shipped"] - (decimal)i["qty_canceled"]);
            if (lines == null || lines.Count == 0) return Error(400, "Shipment Document Validation Error(s):\nThe order does not allow a shipment to be created.");
            var shipment = Add("shipments", new JObject { ["order_id"] = order["entity_id"], ["customer_id"] = order["customer_id"], ["store_id"] = 1 });
            shipment["increment_id"] = ((long)shipment["entity_id"]).ToString("000000000");
            shipment["items"] = Record(lines, "qty_shipped", (long)shipment["entity_id"]);
            shipment["total_qty"] = lines.Sum(l => l.Item2);
            shipment["tracks"] = new JArray();
            foreach (JObject track in sent?["tracks"] as JArray ?? new JArray())
            {
                track["order_id"] = order["entity_id"];
                track["parent_id"] = shipment["entity_id"];
                ((JArray)shipment["tracks"]).Add(SaveTrack(track));
            }
            order["status"] = order["state"] = order["items"].All(i => (decimal)i["qty_shipped"] >= (decimal)i["qty_ordered"]) && order["items"].All(i => (decimal)i["qty_invoiced"] >= (decimal)i["qty_ordered"]) ? "complete" : "processing";
            order["updated_at"] = Now();
            return StandInResponse.Json(shipment["entity_id"].ToString());
        }

        private JObject SaveTrack(JObject track)
        {
            var kept = new JObject();
            Merge(kept, track, "entity_id");
            return Add("tracks", kept);
        }

        private StandInResponse AddTrack(JObject sent)
        {
            var shipment = Get("shipments", (string)sent["parent_id"]);
            if (shipment == null || (string)shipment["order_id"] != (string)sent["order_id"]) return Error(400, "Could not save the shipment tracking.");
            var missing = Missing(sent, "track_number", "carrier_code");
            if (missing != null) return Required(missing);
            var track = SaveTrack(sent);
            ((JArray)shipment["tracks"]).Add(track.DeepClone());
            shipment["updated_at"] = Now();
            return StandInResponse.Json(track);
        }

        /// <summary>
        /// A credit memo of the items sent (none: all that was invoiced and not yet refunded), the
        /// order's items refunded; its id (order or invoice refund) or the credit memo itself.
        /// </summary>
        private StandInResponse Refund(JObject order, JObject invoice, JObject sent, bool answerId)
        {
            if (order == null) return Found(null);
            var lines = Lines(order, sent?["items"] as JArray, i => (decimal)i["qty_invoiced"] - (decimal)i["qty_refunded"]);
            if (lines == null || lines.Count == 0) return Error(400, "The most money available to refund is %1.", new JObject { ["1"] = order["items"].Sum(i => ((decimal)i["qty_invoiced"] - (decimal)i["qty_refunded"]) * ((decimal?)i["price"] ?? 0)) });
            var arguments = sent?["arguments"] as JObject ?? sent ?? new JObject();
            var memo = Add("creditmemos", new JObject { ["order_id"] = order["entity_id"], ["invoice_id"] = invoice?["entity_id"] ?? sent?["invoice_id"], ["state"] = 2, ["store_id"] = 1 });
            memo["increment_id"] = ((long)memo["entity_id"]).ToString("000000000");
            memo["items"] = Record(lines, "qty_refunded", (long)memo["entity_id"]);
            memo["shipping_amount"] = arguments["shipping_amount"] ?? 0;
            memo["adjustment_positive"] = arguments["adjustment_positive"] ?? 0;
            memo["adjustment_negative"] = arguments["adjustment_negative"] ?? 0;
            memo["grand_total"] = lines.Sum(l => l.Item2 * ((decimal?)l.Item1["price"] ?? 0)) + (decimal)memo["shipping_amount"] + (decimal)memo["adjustment_positive"] - (decimal)memo["adjustment_negative"];
            if (sent?["comment"] is JObject comment) memo["comments"] = new JArray(comment.DeepClone());
            if (order["items"].All(i => (decimal)i["qty_refunded"] >= (decimal)i["qty_ordered"])) order["status"] = order["state"] = "closed";
            order["updated_at"] = Now();
            return answerId ? StandInResponse.Json(memo["entity_id"].ToString()) : StandInResponse.Json(memo);
        }

        #endregion
    }
}
