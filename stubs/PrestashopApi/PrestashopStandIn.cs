// Stands in for the PrestaShop shop webservice (XML over HTTP under /api): keeps the records it is
// sent per resource (orders, products, stock_availables, customers, addresses, order_states ...),
// answers list reads with the filter[field]=[value] / [from,to] filters and display=full, single
// reads by id, adds (POST, new id) and updates (PUT); a wrong key gets a 401 with an XML error.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using ApiStandIn;

namespace PrestashopApi
{
    public class PrestashopStandIn : StandInServer
    {
        private readonly string _key;
        private long _nextId = 1;

        public Dictionary<string, List<XElement>> Resources { get; } = new Dictionary<string, List<XElement>>();

        /// <summary>Fields a resource refuses to add without, as the shop's required fields.</summary>
        public Dictionary<string, string[]> Required { get; } = new Dictionary<string, string[]>
        {
            { "customers", new[] { "email", "firstname", "lastname" } },
            { "products", new[] { "price" } },
        };

        public PrestashopStandIn(string key)
        {
            _key = key;
            Route("GET", "/api/{resource}", List);
            Route("GET", "/api/{resource}/{id}", One);
            Route("POST", "/api/{resource}", Add);
            Route("PUT", "/api/{resource}/{id}", Put);
            Start();
        }

        public List<XElement> Of(string resource)
        {
            lock (Resources)
            {
                if (!Resources.TryGetValue(resource, out var list))
                    Resources[resource] = list = new List<XElement>();
                return list;
            }
        }

        /// <summary>Keeps a record as the shop would hold it and returns its new id.</summary>
        public long Seed(string resource, XElement record)
        {
            var id = _nextId++;
            record.SetElementValue("id", id);
            Of(resource).Add(record);
            return id;
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            var key = request.Query["ws_key"];
            var auth = request.Headers["Authorization"];
            if (key == null && auth != null && auth.StartsWith("Basic "))
                key = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(':')[0];
            return key == _key ? null : Error(401, 25, "Authentication key is empty or not valid");
        }

        private StandInResponse List(StandInRequest request)
        {
            var resource = request.Values["resource"];
            IEnumerable<XElement> records = Of(resource).ToList();
            foreach (var name in request.Query.AllKeys.Where(k => k != null && k.StartsWith("filter[")))
            {
                var field = name.Substring(7, name.Length - 8);
                var value = request.Query[name].Trim('[', ']');
                var range = value.Split(',');
                records = range.Length == 2
                    ? records.Where(r => string.CompareOrdinal((string)r.Element(field) ?? "", range[0]) >= 0 && string.CompareOrdinal((string)r.Element(field) ?? "", range[1]) <= 0)
                    : records.Where(r => (r.Element(field)?.Value ?? "") == value || r.Element(field)?.Elements().Any(l => l.Value == value) == true);
            }
            var full = request.Query["display"] == "full";
            var list = new XElement(resource, records.Select(r => full ? new XElement(r) : new XElement(r.Name, new XAttribute("id", (string)r.Element("id")))));
            return Xml(200, list);
        }

        private StandInResponse One(StandInRequest request)
        {
            var record = Find(request);
            return record == null ? Error(404, 87, "Id not found") : Xml(200, new XElement(record));
        }

        private StandInResponse Add(StandInRequest request)
        {
            var record = XDocument.Parse(request.Text).Root?.Elements().FirstOrDefault();
            if (record == null)
                return Error(400, 127, "XML error : no record");
            if (Required.TryGetValue(request.Values["resource"], out var fields))
            {
                var missing = fields.FirstOrDefault(f => string.IsNullOrEmpty((string)record.Element(f)));
                if (missing != null)
                    return Error(400, 41, $"parameter \"{missing}\" required");
            }
            record.Element("id")?.Remove();
            var now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            record.SetElementValue("date_add", now);
            record.SetElementValue("date_upd", now);
            record.AddFirst(new XElement("id", _nextId++));
            Of(request.Values["resource"]).Add(record);
            return Xml(201, new XElement(record));
        }

        private StandInResponse Put(StandInRequest request)
        {
            var stored = Find(request);
            if (stored == null)
                return Error(404, 87, "Id not found");
            var record = XDocument.Parse(request.Text).Root?.Elements().FirstOrDefault();
            if (record == null || (string)record.Element("id") != request.Values["id"])
                return Error(400, 90, "id is required when modifying a resource");
            record.SetElementValue("date_upd", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            var list = Of(request.Values["resource"]);
            list[list.IndexOf(stored)] = record;
            return Xml(200, new XElement(record));
        }

        private XElement Find(StandInRequest request)
        {
            return Of(request.Values["resource"]).FirstOrDefault(r => (string)r.Element("id") == request.Values["id"]);
        }

        private static StandInResponse Error(int status, int code, string message)
        {
            return Xml(status, new XElement("errors", new XElement("error", new XElement("code", code), new XElement("message", message))));
        }

        private static StandInResponse Xml(int status, XElement content)
        {
            var body = new XElement("prestashop", content);
            return new StandInResponse { Status = status, Content = Encoding.UTF8.GetBytes(body.ToString()), ContentType = "text/xml; charset=utf-8" };
        }
    }
}
