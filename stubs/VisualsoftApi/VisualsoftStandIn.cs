// Stands in for the Visualsoft e-commerce SOAP web service (api/soap/service/6). Checks the VSAuth
// header against its one client, keeps the products, stock levels, orders and customers it is sent
// or seeded with, and answers the operations the connector calls from them, in the envelope form the
// client reads (an ns1-declared <Method>Response holding a <return> with Errors and Result).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using ApiStandIn;

namespace VisualsoftApi
{
    public class VisualsoftStandIn : StandInServer
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        public string ClientId { get; }
        public string Username { get; }
        public string Password { get; }

        /// <summary>Products by REFERENCE, as they were submitted.</summary>
        public Dictionary<string, XElement> Products { get; } = new Dictionary<string, XElement>();
        public Dictionary<string, DateTime> Modified { get; } = new Dictionary<string, DateTime>();
        public Dictionary<string, int> Stock { get; } = new Dictionary<string, int>();
        /// <summary>WEB_ORDER elements by order id, and the ids marked as downloaded.</summary>
        public Dictionary<int, XElement> Orders { get; } = new Dictionary<int, XElement>();
        public HashSet<int> Downloaded { get; } = new HashSet<int>();
        public Dictionary<int, XElement> Customers { get; } = new Dictionary<int, XElement>();

        public VisualsoftStandIn(string clientId, string username, string password)
        {
            ClientId = clientId;
            Username = username;
            Password = password;
            Route("POST", "/api/soap/service/6", Handle);
            Start();
        }

        private StandInResponse Handle(StandInRequest request)
        {
            var envelope = XDocument.Parse(request.Text.TrimStart('\uFEFF'));
            var auth = envelope.Descendants().FirstOrDefault(e => e.Name.LocalName == "VSAuth");
            if (auth == null || (string)auth.Element("ClientID") != ClientId || (string)auth.Element("Username") != Username || (string)auth.Element("Password") != Password)
            {
                return Fault("Authentication Failed", "Invalid client, username or password");
            }
            var call = envelope.Root.Element(Soap + "Body").Elements().First();
            var ns = call.Name.Namespace;
            var method = call.Name.LocalName;
            var errors = new List<string>();
            object result;
            lock (Products)
            {
                switch (method)
                {
                    case "SubmitProducts":
                        foreach (var product in call.Element("PRODUCTS").Elements())
                        {
                            var reference = (string)product.Element("REFERENCE");
                            if (String.IsNullOrEmpty(reference)) { errors.Add("Product REFERENCE is required"); continue; }
                            Products[reference] = new XElement(product);
                            Modified[reference] = DateTime.Now;
                        }
                        result = new XElement("Success", errors.Count == 0 ? "true" : "false");
                        break;
                    case "GetProducts":
                    case "GetUpdatedProducts":
                        var references = call.Element("product_references")?.Elements("item").Select(i => i.Value).ToList();
                        var changedSince = (DateTime?)call.Element("date_time");
                        var products = Products.Where(p => (references == null || references.Contains(p.Key)) && (changedSince == null || Modified[p.Key] >= changedSince.Value)).Select(p => p.Value);
                        result = new XElement("PRODUCTS", Page(call, products));
                        break;
                    case "SetStock":
                        var stockReference = (string)call.Element("product_reference");
                        if (!Products.ContainsKey(stockReference))
                        {
                            errors.Add($"Product '{stockReference}' not found");
                            result = null;
                            break;
                        }
                        Stock.TryGetValue(stockReference, out var old);
                        Stock[stockReference] = (int)call.Element("stock_level");
                        result = new[] { new XElement("OLD_STOCK_LEVEL", old), new XElement("NEW_STOCK_LEVEL", Stock[stockReference]), new XElement("REFERENCE", stockReference) };
                        break;
                    case "GetNewOrders":
                        var newOrders = Orders.Where(o => !Downloaded.Contains(o.Key)).Select(o => o.Value).ToList();
                        if ((string)call.Element("auto_update") == "true")
                            foreach (var o in newOrders) Downloaded.Add((int)o.Element("ORDER").Element("ORDER_ID"));
                        result = new XElement("WEB_ORDERS", Page(call, newOrders));
                        break;
                    case "GetOrders":
                        var ids = call.Descendants("item").Select(i => (int)i).ToList();
                        result = new XElement("WEB_ORDERS", ids.Where(Orders.ContainsKey).Select(i => Orders[i]));
                        break;
                    case "MarkOrdersAsDownloaded":
                        var marked = call.Element("order_ids").Elements("item").Select(i => (int)i).ToList();
                        errors.AddRange(marked.Where(id => !Orders.ContainsKey(id)).Select(id => $"Order {id} not found"));
                        if (errors.Count == 0) Downloaded.UnionWith(marked);
                        result = errors.Count == 0 ? "Success" : "Failed";
                        break;
                    case "GetUpdatedCustomers":
                        var since = call.Element("timestamp") != null ? (DateTime?)DateTime.Parse(call.Element("timestamp").Value) : null;
                        var field = new Dictionary<string, string> { ["email"] = "EMAIL_ADDRESS", ["account_number"] = "CUSTOMER_ACCOUNT_NUMBER", ["name"] = "NAME" }[(string)call.Element("match_mode") ?? "email"];
                        var lookup = (string)call.Element("lookup");
                        var customers = Customers.Values.Where(c => (since == null || DateTime.Parse(c.Element("DATES").Element("DATE_LAST_MODIFIED").Value) >= since.Value)
                            && (lookup == null || (string)c.Element(field) == lookup));
                        result = new XElement("CUSTOMERS", Page(call, customers));
                        break;
                    case "GetCustomer":
                        var customerId = (int)call.Element("customer_id");
                        if (!Customers.ContainsKey(customerId)) return Fault("Client", $"Customer {customerId} not found");
                        result = Customers[customerId];
                        break;
                    default:
                        return Fault("Client", $"Unknown method {method}");
                }
            }
            var answer = new XElement("return",
                new XElement("ServiceVersion", 6),
                new XElement("DateTime", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                new XElement("Errors", errors.Select(e => new XElement("Error", e))),
                new XElement("Result", result));
            var body = new XDocument(new XElement(Soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "SOAP-ENV", Soap.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "ns1", ns.NamespaceName),
                new XElement(Soap + "Body", new XElement(ns + (method + "Response"), answer))));
            return Xml(body, 200);
        }

        private static IEnumerable<XElement> Page(XElement call, IEnumerable<XElement> records)
        {
            // Parameters left null arrive as empty xsi:nil elements.
            var offset = String.IsNullOrEmpty((string)call.Element("offset")) ? 0 : (int)call.Element("offset");
            var limit = String.IsNullOrEmpty((string)call.Element("limit")) ? Int32.MaxValue : (int)call.Element("limit");
            return records.Skip(offset).Take(limit).ToList();
        }

        private static StandInResponse Fault(string code, string message)
        {
            var body = new XDocument(new XElement(Soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "SOAP-ENV", Soap.NamespaceName),
                new XElement(Soap + "Body", new XElement(Soap + "Fault", new XElement("faultcode", code), new XElement("faultstring", message)))));
            return Xml(body, 500);
        }

        private static StandInResponse Xml(XDocument body, int status)
        {
            return new StandInResponse { Status = status, Content = Encoding.UTF8.GetBytes(body.ToString()), ContentType = "text/xml; charset=utf-8" };
        }
    }
}
