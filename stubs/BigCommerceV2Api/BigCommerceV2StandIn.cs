// Stands in for the BigCommerce API v2 of one store, in its XML form, under http://127.0.0.1:port/api/v2/
// (the connection's API URL), for the calls the v2 connector makes: counts of customers, products and
// orders (orders counted by status), their lists a page at a time, filtered by If-Modified-Since
// (304 when nothing changed since) and by field (status_id, sku); the sub-resources each record links
// to (an order's products and shipping addresses, a customer's addresses, a product's option skus);
// option skus across products; an order's status and the stock levels of products and option skus
// updated by PUT. It keeps what it is sent, dates each change, answers an empty list with 204, refuses
// a wrong username or API token (401), an unknown record (404) and bad values (400) with XML errors.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace BigCommerceV2Api
{
    public class BigCommerceV2StandIn : StandInServer
    {
        private const string Root = "/api/v2/";
        private const string DateFormat = "ddd, dd MMM yyyy HH:mm:ss '+0000'";

        /// <summary>The order statuses of the API, by status_id.</summary>
        public static readonly string[] Statuses =
        {
            "Incomplete", "Pending", "Shipped", "Partially Shipped", "Refunded", "Cancelled", "Declined", "Awaiting Payment",
            "Awaiting Pickup", "Awaiting Shipment", "Completed", "Awaiting Fulfillment", "Manual Verification Required", "Disputed", "Partially Refunded"
        };

        /// <summary>The sub-resources each list's records link to: list name, path under the record, list it is kept in, key to the record.</summary>
        private static readonly Dictionary<string, string[][]> Links = new Dictionary<string, string[][]>
        {
            ["orders"] = new[] { new[] { "products", "order_products", "order_id" }, new[] { "shipping_addresses", "order_shipping_addresses", "order_id" } },
            ["customers"] = new[] { new[] { "addresses", "customer_addresses", "customer_id" } },
            ["products"] = new[] { new[] { "skus", "skus", "product_id" } }
        };

        private static readonly Dictionary<string, string> Singles = new Dictionary<string, string>
        {
            ["orders"] = "order", ["customers"] = "customer", ["products"] = "product", ["addresses"] = "address", ["shipping_addresses"] = "shipping_address", ["skus"] = "sku"
        };

        public string Username { get; }
        public string ApiToken { get; }

        /// <summary>The API URL a connection is given.</summary>
        public string ApiUrl => Url + Root.Substring(1);

        public BigCommerceV2StandIn(string username, string apiToken)
        {
            Username = username;
            ApiToken = apiToken;

            Route("GET", Root + "products/skus.xml", r => List(r, "skus", "skus"));
            foreach (var entity in Links.Keys)
            {
                Route("GET", Root + entity + "/count", r => Count(r, entity));
                Route("GET", Root + entity + ".xml", r => List(r, entity, entity));
                foreach (var link in Links[entity])
                {
                    Route("GET", Root + entity + "/{id}/" + link[0], r => SubList(r, link));
                }
            }
            Route("PUT", Root + "orders/{id}.xml", r => UpdateOrder(r));
            Route("PUT", Root + "products/{id}.xml", r => UpdateStock(r, Find("products", r.Values["id"]), "product"));
            Route("PUT", Root + "products/{product}/skus/{id}.xml", r => UpdateStock(r, Store["skus"].FirstOrDefault(s => (string)s["id"] == r.Values["id"] && (string)s["product_id"] == r.Values["product"]), "sku"));
            Start();
        }

        #region Seeding

        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
        }

        /// <summary>The time as the API writes it, e.g. Tue, 20 Nov 2012 00:00:00 +0000.</summary>
        public static string Date(DateTime utc) => utc.ToString(DateFormat, CultureInfo.InvariantCulture);

        /// <summary>Adds a record to a list as the store's screens would, with an id and its dates (now unless given).</summary>
        public JObject Add(string list, object record, DateTime? modified = null)
        {
            var added = JObject.FromObject(record);
            added.AddFirst(new JProperty("id", Store.NextId()));
            var date = Date(modified ?? DateTime.UtcNow);
            if (Links.ContainsKey(list))
            {
                added["date_created"] = added["date_created"] ?? date;
                added["date_modified"] = date;
            }
            if (list == "orders")
            {
                added["status"] = Statuses[(int)added["status_id"]];
            }
            Store[list].Add(added);
            return added;
        }

        public JObject Find(string list, string id) => Store[list].FirstOrDefault(r => (string)r["id"] == id);

        #endregion

        #region Endpoints

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            var expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(Username + ":" + ApiToken));
            return request.Headers["Authorization"] == expected ? null : Error(401, "You are not authorized to access this resource.");
        }

        private StandInResponse Count(StandInRequest request, string entity)
        {
            var records = Modified(request, Store[entity]);
            if (records == null)
            {
                return new StandInResponse { Status = 304, Content = new byte[0] };
            }
            var count = new XElement(entity);
            if (entity == "orders")
            {
                count.Add(new XElement("statuses", Statuses.Select((name, id) => new XElement("statuses",
                    new XElement("id", id), new XElement("name", name), new XElement("count", records.Count(o => (int)o["status_id"] == id))))));
            }
            count.Add(new XElement("count", records.Count));
            return Xml(count);
        }

        private StandInResponse List(StandInRequest request, string list, string entity)
        {
            var records = Modified(request, Store[list]);
            if (records == null)
            {
                return new StandInResponse { Status = 304, Content = new byte[0] };
            }
            foreach (var field in request.Query.AllKeys.Where(k => k != "limit" && k != "page"))
            {
                records = records.Where(r => (string)r[field] == request.Query[field]).ToList();
            }
            return Page(request, records, entity, Links.ContainsKey(list) ? list : null);
        }

        private StandInResponse SubList(StandInRequest request, string[] link)
        {
            return Page(request, Store[link[1]].Where(r => (string)r[link[2]] == request.Values["id"]).ToList(), link[0], null);
        }

        private StandInResponse UpdateOrder(StandInRequest request)
        {
            var order = Find("orders", request.Values["id"]);
            if (order == null)
            {
                return Error(404, "The requested resource was not found.");
            }
            var sent = XElement.Load(new MemoryStream(request.Body));
            var statusId = (string)sent.Element("status_id");
            if (statusId != null)
            {
                if (!int.TryParse(statusId, out var id) || id < 0 || id >= Statuses.Length)
                {
                    return Error(400, "The field 'status_id' is invalid.");
                }
                order["status_id"] = id;
                order["status"] = Statuses[id];
            }
            order["date_modified"] = Date(DateTime.UtcNow);
            return Xml(Element("order", order, request, "orders"));
        }

        private StandInResponse UpdateStock(StandInRequest request, JObject record, string single)
        {
            if (record == null)
            {
                return Error(404, "The requested resource was not found.");
            }
            var sent = XElement.Load(new MemoryStream(request.Body));
            var changes = new JObject();
            foreach (var field in new[] { "inventory_level", "inventory_warning_level" })
            {
                var value = (string)sent.Element(field);
                if (value == null) continue;
                if (!int.TryParse(value, out var level) || level < 0)
                {
                    return Error(400, $"The field '{field}' is invalid: '{value}' is not a whole number of 0 or more.");
                }
                changes[field] = level;
            }
            foreach (var change in changes.Properties())
            {
                record[change.Name] = change.Value;
            }
            if (record["date_modified"] != null)
            {
                record["date_modified"] = Date(DateTime.UtcNow);
            }
            return Xml(Element(single, record, request, single == "product" ? "products" : null));
        }

        #endregion

        #region XML

        /// <summary>The records changed after If-Modified-Since (all without it), or null when it is given and none has.</summary>
        private static List<JObject> Modified(StandInRequest request, List<JObject> records)
        {
            var header = request.Headers["If-Modified-Since"];
            if (header == null)
            {
                return records.ToList();
            }
            var since = DateTime.ParseExact(header, "r", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
            var changed = records.Where(r => DateTime.ParseExact((string)r["date_modified"], DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal) > since).ToList();
            return changed.Count == 0 ? null : changed;
        }

        private StandInResponse Page(StandInRequest request, List<JObject> records, string entity, string linksOf)
        {
            int limit = int.TryParse(request.Query["limit"], out var l) ? Math.Min(l, 250) : 50;
            int page = int.TryParse(request.Query["page"], out var p) ? p : 1;
            var slice = records.Skip((page - 1) * limit).Take(limit).ToList();
            if (slice.Count == 0)
            {
                return new StandInResponse { Status = 204, Content = new byte[0] };
            }
            return Xml(new XElement(entity, slice.Select(r => Element(Singles[entity], r, request, linksOf))));
        }

        /// <summary>A record as XML, with a link element for each of its sub-resources.</summary>
        private XElement Element(string name, JObject record, StandInRequest request, string linksOf)
        {
            var element = new XElement(name, record.Properties().Select(p => Value(p.Name, p.Value)));
            if (linksOf != null)
            {
                foreach (var link in Links[linksOf])
                {
                    var path = $"{Root}{linksOf}/{record["id"]}/{link[0]}";
                    element.Add(new XElement(link[0], new XElement("link", new XAttribute("rel", "resource"), new XAttribute("href", ExternalUrl(request).TrimEnd('/') + path), path)));
                }
            }
            return element;
        }

        private static XElement Value(string name, JToken value)
        {
            return value is JObject inner ? new XElement(name, inner.Properties().Select(p => Value(p.Name, p.Value))) : new XElement(name, (string)value);
        }

        private static StandInResponse Xml(XElement root)
        {
            return new StandInResponse { Content = Encoding.UTF8.GetBytes(new XDocument(new XDeclaration("1.0", "UTF-8", null), root).Declaration + root.ToString()), ContentType = "application/xml; charset=utf-8" };
        }

        private static StandInResponse Error(int status, string message)
        {
            var response = Xml(new XElement("errors", new XElement("error", new XElement("status", status), new XElement("message", message))));
            response.Status = status;
            return response;
        }

        #endregion
    }
}
