// Stands in for the Brightpearl REST API of one account, https://ws-eu1.brightpearl.com/2.0.0/<account>,
// for the calls the Brightpearl connector makes: the order status list, the order and contact
// searches (results as rows of columns, filtered by the query's columns), the orders by id set and
// order status updates, tax codes, brands, product types, and contacts and products created, read by id set and given custom fields. It keeps what it is sent and seeded with, answers an unknown order or status
// with Brightpearl's error list, and answers 401 to a request for another account or with an app
// reference or account token it did not issue (or one that was revoked).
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
            ["orders"] = new[] { "orderId", "customerRef", "orderStatusId" },
            ["brands"] = new[] { "brandId", "brandName" },
            ["products"] = new[] { "productId", "SKU", "productName", "createdOn", "updatedOn" },
            ["contacts"] = new[] { "contactId", "primaryEmail", "firstName", "lastName", "createdOn", "updatedOn" }
        };

        private readonly HashSet<string> _revoked = new HashSet<string>();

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
        }

        /// <summary>Withdraws the account token, as when the private app's token expires or is reset.</summary>
        public void Revoke(string token)
        {
            lock (_revoked) _revoked.Add(token);
        }

        public JObject AddOrderStatus(string name) => Store.Add("order_statuses", new JObject { ["statusId"] = Store.NextId(), ["name"] = name });

        public JObject AddOrder(string reference, JObject status) => Store.Add("orders", new JObject { ["reference"] = reference, ["orderStatus"] = new JObject { ["orderStatusId"] = status["statusId"] }, ["notes"] = new JArray() });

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
            response.Headers["brightpearl-requests-remaining"] = "199";
            response.Headers["brightpearl-next-throttle-period"] = "60000";
        }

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
                case "orderId":
                case "contactId": return (string)record["id"];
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

        private StandInResponse Search(StandInRequest request, string list)
        {
            var columns = Columns[list];
            var rows = Store[list].Where(record => request.Query.AllKeys.Where(k => columns.Contains(k))
                    .All(k => k.EndsWith("On") ? InRange(Cell(record, k), request.Query[k]) : string.Equals(Cell(record, k), request.Query[k], StringComparison.OrdinalIgnoreCase)))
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
