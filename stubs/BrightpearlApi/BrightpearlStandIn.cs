// Stands in for the Brightpearl REST API of one account, https://ws-eu1.brightpearl.com/2.0.0/<account>,
// for the calls the Brightpearl connector makes: the order status list, the order, contact and
// customer payment searches (results as rows of columns, filtered by the query's columns: id
// columns by id set, date columns by range), orders created with their rows, read by id set (and
// paged by OPTIONS), given custom fields and status updates, tax codes, brands, product types, price
// lists, warehouses and shipping methods, and contacts and products created, read by id set and
// given custom fields. It keeps what it is sent and seeded with, answers an unknown order or status,
// or an order without a type, an existing contact or a row without a product, with Brightpearl's
// error list, and answers 401 to a request for another account or with an app reference or account
// token it did not issue (or one that was revoked). It counts the account's requests in each throttle
// period, tells each answer how many are left and when the next period starts, and refuses those over
// the limit with 503.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace BrightpearlApi
{
    internal static class RecordExtensions
    {
        /// <summary>Sets a property from the record itself, e.g. contactId from the id the store gave.</summary>
        public static JObject With(this JObject record, string name, Func<JObject, JToken> value)
        {
            record[name] = value(record);
            return record;
        }
    }

    public class BrightpearlStandIn : StandInServer
    {
        public const string Host = "ws-eu1.brightpearl.com";

        private static readonly Dictionary<string, string[]> Columns = new Dictionary<string, string[]>
        {
            ["orders"] = new[] { "orderId", "orderTypeId", "customerRef", "orderStatusId", "createdOn", "updatedOn" },
            ["brands"] = new[] { "brandId", "brandName" },
            ["products"] = new[] { "productId", "SKU", "productName", "createdOn", "updatedOn" },
            ["contacts"] = new[] { "contactId", "primaryEmail", "firstName", "lastName", "isCustomer", "isSupplier", "isStaff", "createdOn", "updatedOn" },
            ["customer_payments"] = new[] { "paymentId", "transactionRef", "paymentMethodCode", "paymentType", "orderId", "currencyCode", "amountPaid", "paymentDate", "createdOn" }
        };

        /// <summary>The order types by their search id: 1 sales order, 2 purchase order, 3 sales credit, 4 purchase credit.</summary>
        private static readonly string[] OrderTypes = { "SO", "PO", "SC", "PC" };

        private readonly HashSet<string> _revoked = new HashSet<string>();
        private readonly object _limitLock = new object();
        private DateTime _periodStart = DateTime.UtcNow;
        private int _calls;

        /// <summary>The requests the account answers in a throttle period (200 a minute); one more is refused with 503.</summary>
        public int RequestsPerPeriod { get; set; } = 200;
        public TimeSpan ThrottlePeriod { get; set; } = TimeSpan.FromMinutes(1);

        public string Account { get; }
        public string AppReference { get; }
        public string AccountToken { get; }

        public BrightpearlStandIn(string account, string appReference, string accountToken)
        {
            Account = account;
            AppReference = appReference;
            AccountToken = accountToken;

            var root = "/2.0.0/" + account;
            Route("GET", root + "/order-service/order-status", r => Reply(new JArray(Store["order_statuses"])));
            Route("GET", root + "/order-service/order-search", r => Search(r, "orders"));
            Route("GET", root + "/contact-service/contact-search", r => Search(r, "contacts"));
            Route("GET", root + "/order-service/order/{ids}", r => Reply(new JArray(Store["orders"].Where(o => InIdSet((long)o["id"], r.Values["ids"])))));
            Route("PUT", root + "/order-service/order/{id}/status", UpdateStatus);
            Route("POST", root + "/order-service/order", AddOrder);
            Route("POST", root + "/order-service/order/{id}/row", AddOrderRow);
            Route("OPTIONS", root + "/order-service/order/{ids}", r => Pages("order", "orders", r.Values["ids"]));
            Route("PATCH", root + "/order-service/order/{id}/custom-field", r => PatchCustomFields(r, "orders"));
            Route("GET", root + "/order-service/order/{id}/custom-field", r => Reply(Store.Find("orders", long.Parse(r.Values["id"]))?["customFields"] ?? new JObject()));
            Route("GET", root + "/accounting-service/customer-payment-search", r => Search(r, "customer_payments"));
            Route("GET", root + "/product-service/price-list", r => Reply(new JArray(Store["price_lists"])));
            Route("GET", root + "/product-service/price-list/{ids}", r => ByIdSet("price_lists", r.Values["ids"]));
            Route("GET", root + "/warehouse-service/warehouse", r => Reply(new JArray(Store["warehouses"])));
            Route("GET", root + "/warehouse-service/warehouse/{ids}", r => ByIdSet("warehouses", r.Values["ids"]));
            Route("GET", root + "/warehouse-service/shipping-method", r => Reply(new JArray(Store["shipping_methods"])));
            Route("GET", root + "/warehouse-service/shipping-method/{ids}", r => ByIdSet("shipping_methods", r.Values["ids"]));
            Route("GET", root + "/accounting-service/tax-code", r => Reply(new JArray(Store["tax_codes"])));
            Route("GET", root + "/accounting-service/tax-code/{ids}", r => Reply(new JArray(Store["tax_codes"].Where(t => InIdSet((long)t["id"], r.Values["ids"])))));
            Route("POST", root + "/contact-service/contact", AddContact);
            Route("GET", root + "/product-service/brand-search", r => Search(r, "brands"));
            Route("GET", root + "/product-service/product-type", r => Reply(new JArray(Store["product_types"])));
            Route("GET", root + "/product-service/product-search", r => Search(r, "products"));
            Route("POST", root + "/product-service/product", AddProduct);
            Route("GET", root + "/product-service/product/{ids}", r => Reply(new JArray(Store["products"].Where(c => InIdSet((long)c["id"], r.Values["ids"])))));
            Route("PATCH", root + "/product-service/product/{id}/custom-field", r => PatchCustomFields(r, "products"));
            Route("GET", root + "/product-service/product/{id}/custom-field", r => Reply(Store.Find("products", long.Parse(r.Values["id"]))?["customFields"] ?? new JObject()));
            Route("GET", root + "/contact-service/contact/{ids}", r => Reply(new JArray(Store["contacts"].Where(c => InIdSet((long)c["id"], r.Values["ids"])))));
            Route("PATCH", root + "/contact-service/contact/{id}/custom-field", r => PatchCustomFields(r, "contacts"));
            Route("GET", root + "/contact-service/contact/{id}/custom-field", r => Reply(Store.Find("contacts", long.Parse(r.Values["id"]))?["customFields"] ?? new JObject()));
            Start(Host);
        }

        #region Seeding

        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
            lock (_revoked) _revoked.Clear();
            lock (_limitLock)
            {
                RequestsPerPeriod = 200;
                ThrottlePeriod = TimeSpan.FromMinutes(1);
                _periodStart = DateTime.UtcNow;
                _calls = 0;
            }
        }

        /// <summary>Withdraws the account token, as when the private app's token expires or is reset.</summary>
        public void Revoke(string token)
        {
            lock (_revoked) _revoked.Add(token);
        }

        public JObject AddOrderStatus(string name) => Store.Add("order_statuses", new JObject { ["statusId"] = Store.NextId(), ["name"] = name });

        public JObject AddOrder(string reference, JObject status) => Store.Add("orders", new JObject { ["reference"] = reference, ["orderStatus"] = new JObject { ["orderStatusId"] = status["statusId"] }, ["notes"] = new JArray() });

        public JObject AddPriceList(string code, string name) => Store.Add("price_lists", new JObject
        {
            ["code"] = code, ["name"] = new JObject { ["languageCode"] = "EN", ["text"] = name, ["format"] = "PLAINTEXT" }, ["currencyCode"] = "GBP", ["priceListTypeCode"] = "SELL", ["gross"] = false
        });

        public JObject AddWarehouse(string name) => Store.Add("warehouses", new JObject { ["name"] = name });

        public JObject AddShippingMethod(string code, string name) => Store.Add("shipping_methods", new JObject { ["code"] = code, ["name"] = name, ["methodType"] = 1 });

        public JObject AddProduct(string sku, string name, JObject taxCode) => Store.Add("products", new JObject
        {
            ["identity"] = new JObject { ["sku"] = sku }, ["salesChannels"] = new JArray(new JObject { ["productName"] = name }),
            ["financialDetails"] = new JObject { ["taxable"] = true, ["taxCode"] = new JObject { ["id"] = taxCode["id"], ["code"] = taxCode["code"] } },
            ["createdOn"] = Now(), ["updatedOn"] = Now(), ["customFields"] = new JObject()
        });

        /// <summary>A payment the customer made against a sales order.</summary>
        public JObject AddPayment(JObject order, string method, decimal amount) => Store.Add("customer_payments", new JObject
        {
            ["orderId"] = order["id"], ["paymentMethodCode"] = method, ["paymentType"] = "RECEIPT", ["currencyCode"] = "GBP",
            ["amountPaid"] = amount.ToString("0.00", CultureInfo.InvariantCulture), ["paymentDate"] = Now(), ["createdOn"] = Now()
        });

        public JObject AddContact(string firstName, string lastName, string email, DateTime createdOn, JObject taxCode = null) => Store.Add("contacts", new JObject
        {
            ["id"] = Store.NextId(), ["firstName"] = firstName, ["lastName"] = lastName,
            ["communication"] = new JObject { ["emails"] = new JObject { ["PRI"] = new JObject { ["email"] = email } } },
            ["financialDetails"] = new JObject { ["taxCodeId"] = taxCode?["id"] },
            ["createdOn"] = createdOn.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture), ["updatedOn"] = createdOn.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture),
            ["customFields"] = new JObject()
        }).With("contactId", r => r["id"]);

        public JObject AddBrand(string name) => Store.Add("brands", new JObject { ["name"] = name });

        public JObject AddProductType(string name) => Store.Add("product_types", new JObject { ["name"] = name });

        public JObject AddTaxCode(string code, double rate) => Store.Add("tax_codes", new JObject { ["id"] = Store.NextId(), ["code"] = code, ["rate"] = rate });

        #endregion

        #region Handlers

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            lock (_limitLock)
            {
                if (DateTime.UtcNow - _periodStart >= ThrottlePeriod)
                {
                    _periodStart = DateTime.UtcNow;
                    _calls = 0;
                }
                if (++_calls > RequestsPerPeriod)
                {
                    return StandInResponse.Json(new JObject { ["response"] = "You have sent too many requests. Please wait before sending another request" }, 503);
                }
            }
            var token = request.Headers["brightpearl-account-token"];
            bool revoked;
            lock (_revoked) revoked = token != null && _revoked.Contains(token);
            if (!request.Path.StartsWith("/2.0.0/" + Account + "/") || request.Headers["brightpearl-app-ref"] != AppReference || token != AccountToken || revoked)
            {
                return Errors(401, "CMNC-401", "Not authenticated");
            }
            return null;
        }

        protected override void Answering(StandInRequest request, StandInResponse response)
        {
            lock (_limitLock)
            {
                response.Headers["brightpearl-requests-remaining"] = Math.Max(0, RequestsPerPeriod - _calls).ToString();
                response.Headers["brightpearl-next-throttle-period"] = Math.Max(0, (int)(_periodStart + ThrottlePeriod - DateTime.UtcNow).TotalMilliseconds).ToString();
            }
        }

        /// <summary>The time as the account writes it, e.g. 2024-03-01T10:15:30.</summary>
        private static string Now() => DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);

        private static StandInResponse Reply(JToken response) => StandInResponse.Json(new JObject { ["response"] = response });

        private static StandInResponse Errors(int status, string code, string message) =>
            StandInResponse.Json(new JObject { ["errors"] = new JArray(new JObject { ["code"] = code, ["message"] = message }) }, status);

        private static bool InIdSet(long id, string idSet)
        {
            return idSet.Split(',').Any(part =>
            {
                var range = part.Split('-');
                return range.Length == 1 ? long.Parse(range[0]) == id : long.Parse(range[0]) <= id && id <= long.Parse(range[1]);
            });
        }

        /// <summary>The value a record shows in a search column.</summary>
        private static string Cell(JObject record, string column)
        {
            switch (column)
            {
                case "orderId": return (string)(record["orderId"] ?? record["id"]); // a payment names its order
                case "paymentId":
                case "contactId": return (string)record["id"];
                case "orderTypeId": return Array.IndexOf(OrderTypes, (string)record["orderTypeCode"]) is int type && type >= 0 ? (type + 1).ToString() : null;
                case "isSupplier":
                case "isStaff": return ((bool?)record["relationshipToAccount"]?[column] ?? false) ? "true" : "false";
                case "isCustomer": return ((bool?)record["relationshipToAccount"]?["isCustomer"] ?? !((bool?)record["relationshipToAccount"]?["isSupplier"] ?? false) && !((bool?)record["relationshipToAccount"]?["isStaff"] ?? false)) ? "true" : "false";
                case "customerRef": return (string)record["reference"];
                case "orderStatusId": return (string)record["orderStatus"]?["orderStatusId"];
                case "brandId":
                case "productId": return (string)record["id"];
                case "brandName": return (string)record["name"];
                case "SKU": return (string)record["identity"]?["sku"];
                case "productName": return (string)record.SelectToken("salesChannels[0].productName");
                case "primaryEmail": return (string)record["communication"]?["emails"]?["PRI"]?["email"];
                default: return (string)record[column];
            }
        }

        /// <summary>A date range filter "from/to", either end open, e.g. "2024-03-01T10:00:00/".</summary>
        private static bool InRange(string value, string range)
        {
            var ends = range.Split('/');
            var date = DateTime.Parse(value, CultureInfo.InvariantCulture);
            return (ends[0] == "" || date >= DateTime.Parse(ends[0], CultureInfo.InvariantCulture))
                && (ends.Length < 2 || ends[1] == "" || date <= DateTime.Parse(ends[1], CultureInfo.InvariantCulture));
        }

        /// <summary>Whether a cell passes a column filter: dates by range, ids by id set, the rest by value.</summary>
        private static bool Matches(string cell, string column, string filter)
        {
            if (cell == null) return false;
            if (column.EndsWith("On")) return InRange(cell, filter);
            if (column.EndsWith("Id")) return InIdSet(long.Parse(cell), filter);
            return string.Equals(cell, filter, StringComparison.OrdinalIgnoreCase);
        }

        private StandInResponse ByIdSet(string list, string idSet) => Reply(new JArray(Store[list].Where(r => InIdSet((long)r["id"], idSet))));

        /// <summary>The GET URIs that together cover the records of an id set, at most 200 records each.</summary>
        private StandInResponse Pages(string resource, string list, string idSet)
        {
            var ids = Store[list].Select(r => (long)r["id"]).Where(id => InIdSet(id, idSet)).OrderBy(id => id).ToList();
            var uris = new JArray();
            for (var i = 0; i < ids.Count; i += 200)
            {
                var page = ids.Skip(i).Take(200).ToList();
                uris.Add($"/{resource}/{page.First()}" + (page.Count > 1 ? $"-{page.Last()}" : ""));
            }
            return Reply(new JObject { ["getUris"] = uris });
        }

        private StandInResponse Search(StandInRequest request, string list)
        {
            var columns = Columns[list];
            var rows = Store[list].Where(record => request.Query.AllKeys.Where(k => columns.Contains(k))
                    .All(k => Matches(Cell(record, k), k, request.Query[k])))
                .Select(record => new JArray(columns.Select(c => Cell(record, c)))).ToList();
            return Reply(new JObject
            {
                ["results"] = new JArray(rows),
                ["metaData"] = new JObject
                {
                    ["resultsAvailable"] = rows.Count, ["resultsReturned"] = rows.Count, ["firstResult"] = 1, ["lastResult"] = rows.Count,
                    ["columns"] = new JArray(columns.Select(c => new JObject { ["name"] = c }))
                }
            });
        }

        private StandInResponse AddContact(StandInRequest request)
        {
            var contact = (JObject)request.Json();
            if (string.IsNullOrEmpty((string)contact["firstName"]) && string.IsNullOrEmpty((string)contact["lastName"]))
            {
                return Errors(400, "CMNC-007", "A contact needs a first name or a last name");
            }
            var taxCodeId = (long?)contact["financialDetails"]?["taxCodeId"];
            if (taxCodeId.HasValue && !Store["tax_codes"].Any(t => (long)t["id"] == taxCodeId))
            {
                return Errors(400, "CMNC-022", $"Tax code {taxCodeId} does not exist");
            }
            contact["contactId"] = Store.NextId();
            contact["id"] = contact["contactId"];
            contact["createdOn"] = contact["updatedOn"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            contact["customFields"] = new JObject();
            Store.Add("contacts", contact);
            return Reply(contact["id"]);
        }

        private StandInResponse AddProduct(StandInRequest request)
        {
            var product = (JObject)request.Json();
            var sku = (string)product["identity"]?["sku"];
            if (sku != null && Store["products"].Any(p => (string)p["identity"]?["sku"] == sku))
            {
                return Errors(400, "PRDC-011", $"A product with SKU {sku} already exists");
            }
            var brandId = (long?)product["brandId"];
            if (!brandId.HasValue || Store.Find("brands", brandId.Value) == null)
            {
                return Errors(400, "PRDC-002", "A product needs an existing brand");
            }
            product["createdOn"] = product["updatedOn"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            product["customFields"] = new JObject();
            Store.Add("products", product);
            return Reply(product["id"]);
        }

        /// <summary>Applies a JSON patch of add/replace/remove operations on /FIELD_CODE paths.</summary>
        private StandInResponse PatchCustomFields(StandInRequest request, string list)
        {
            var record = Store.Find(list, long.Parse(request.Values["id"]));
            if (record == null)
            {
                return Errors(404, "CMNC-404", $"Record {request.Values["id"]} not found");
            }
            var fields = (JObject)record["customFields"];
            foreach (JObject operation in (JArray)request.Json())
            {
                var code = ((string)operation["path"]).TrimStart('/');
                if ((string)operation["op"] == "remove") fields.Remove(code);
                else fields[code] = operation["value"];
            }
            return Reply(fields);
        }

        /// <summary>Creates an order from its header; rows are added one by one afterwards.</summary>
        private StandInResponse AddOrder(StandInRequest request)
        {
            var order = (JObject)request.Json();
            var type = (string)order["orderTypeCode"];
            if (Array.IndexOf(OrderTypes, type) < 0)
            {
                return Errors(400, "ORDB-002", "An order needs an order type code: SO, PO, SC or PC");
            }
            var party = type.StartsWith("S") ? "customer" : "supplier";
            var contactId = (long?)order["parties"]?[party]?["contactId"];
            if (!contactId.HasValue || Store.Find("contacts", contactId.Value) == null)
            {
                return Errors(400, "ORDB-005", $"The {party} contact {contactId} does not exist");
            }
            var statusId = (long?)order["orderStatus"]?["orderStatusId"];
            if (statusId.HasValue && !Store["order_statuses"].Any(s => (long)s["statusId"] == statusId))
            {
                return Errors(400, "ORDB-003", $"Order status {statusId} does not exist");
            }
            order["delivery"] = order["delivery"] ?? new JObject { ["shippingMethodId"] = 0 };
            order["orderRows"] = new JObject();
            order["notes"] = new JArray();
            order["customFields"] = new JObject();
            order["createdOn"] = order["updatedOn"] = Now();
            Store.Add("orders", order);
            return Reply(order["id"]);
        }

        private StandInResponse AddOrderRow(StandInRequest request)
        {
            var order = Store.Find("orders", long.Parse(request.Values["id"]));
            if (order == null)
            {
                return Errors(404, "ORDB-404", $"Order {request.Values["id"]} not found");
            }
            var row = (JObject)request.Json();
            var productId = (long?)row["productId"];
            if (productId.HasValue ? Store.Find("products", productId.Value) == null : string.IsNullOrEmpty((string)row["productName"]))
            {
                return Errors(400, "ORDB-011", productId.HasValue ? $"Product {productId} does not exist" : "An order row needs a product or a product name");
            }
            var rowId = Store.NextId();
            order["orderRows"][rowId.ToString()] = row;
            order["updatedOn"] = Now();
            return Reply(rowId);
        }

        private StandInResponse UpdateStatus(StandInRequest request)
        {
            var order = Store.Find("orders", long.Parse(request.Values["id"]));
            if (order == null)
            {
                return Errors(404, "ORDB-404", $"Order {request.Values["id"]} not found");
            }
            var body = (JObject)request.Json();
            var status = Store["order_statuses"].FirstOrDefault(s => (long)s["statusId"] == (long?)body["orderStatusId"]);
            if (status == null)
            {
                return Errors(400, "ORDB-003", $"Order status {body["orderStatusId"]} does not exist");
            }
            order["orderStatus"] = new JObject { ["orderStatusId"] = status["statusId"] };
            if (body["orderNote"] != null)
            {
                ((JArray)order["notes"]).Add(body["orderNote"].DeepClone());
            }
            return StandInResponse.Json(null);
        }

        #endregion
    }
}
