// Stands in for the EKM Powershop public API of one shop: a SOAP 1.2 service (namespace
// http://publicapi.ekmpowershop.com/) on 127.0.0.1, reached through the connection's API Endpoint,
// for the operations the Powershop connector posts. GetOrders lists the orders changed since the
// FromDate sent (UTC; all orders without one), at the Status sent; GetOrder reads one by its order
// number (the number the shop gave it); GetCustomers lists the customers and GetCustomer reads one
// by its id; GetProductStock gives the stock of the product with the code sent. Lists carry each
// record's own fields, a single read also its lines and addresses. Every answer has its Status
// (Success or Failure), its Errors and the shop's Date (UTC); a wrong API key is refused ("Invalid
// API Key"), a read that finds nothing answers "No data returned", an unknown product code "Product
// Not Found", and an operation it does not serve is refused.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace EkmPowershopApi
{
    public class EkmPowershopStandIn : StandInServer
    {
        public const string Path = "/publicapi.asmx";
        private static readonly XNamespace Soap = "http://www.w3.org/2003/05/soap-envelope";
        private static readonly XNamespace Ekm = "http://publicapi.ekmpowershop.com/";

        public string ApiKey { get; }

        /// <summary>The address a connection gives as its API Endpoint.</summary>
        public string Endpoint => Url + Path.Substring(1);

        public EkmPowershopStandIn(string apiKey)
        {
            ApiKey = apiKey;
            Route("POST", Path, Call);
            Start();
        }

        #region Seeding

        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
        }

        /// <summary>Adds an order under the next number; it counts as changed now unless it has its LastModified (UTC).</summary>
        public JObject AddOrder(JObject order)
        {
            order["OrderID"] = order["OrderNumber"] = Store.NextId().ToString(CultureInfo.InvariantCulture);
            order["LastModified"] = order["LastModified"] ?? JsonStore.Now();
            Store["orders"].Add(order);
            return order;
        }

        public JObject AddCustomer(JObject customer)
        {
            customer["CustomerID"] = Store.NextId().ToString(CultureInfo.InvariantCulture);
            Store["customers"].Add(customer);
            return customer;
        }

        /// <summary>Adds a product, with its ProductCode and ProductStock.</summary>
        public JObject AddProduct(JObject product)
        {
            Store["products"].Add(product);
            return product;
        }

        #endregion

        private StandInResponse Call(StandInRequest request)
        {
            var operation = XDocument.Parse(request.Text).Root.Element(Soap + "Body").Elements().First();
            var name = operation.Name.LocalName;
            var fields = operation.Element(Ekm + name + "Request");
            string Field(string field) => (string)fields?.Element(Ekm + field);

            var errors = new List<string>();
            var data = new List<XElement>();
            if (Field("APIKey") != ApiKey)
            {
                errors.Add("Invalid API Key");
            }
            else
            {
                switch (name)
                {
                    case "GetOrders":
                        var from = Field("FromDate");
                        var status = Field("Status");
                        var orders = Store["orders"]
                            .Where(o => from == null || Date((string)o["LastModified"]) >= Date(from))
                            .Where(o => string.IsNullOrEmpty(status) || string.Equals((string)o["Status"], status, StringComparison.OrdinalIgnoreCase))
                            .ToList();
                        data.Add(new XElement(Ekm + "TotalOrders", orders.Count));
                        data.Add(new XElement(Ekm + "Orders", orders.Select(o => Element("Order", o, false))));
                        if (orders.Count == 0) errors.Add("No data returned");
                        break;
                    case "GetOrder":
                        data.Add(One("Order", Store["orders"].FirstOrDefault(o => (string)o["OrderNumber"] == Field("OrderNumber")), errors));
                        break;
                    case "GetCustomers":
                        var customers = Store["customers"];
                        data.Add(new XElement(Ekm + "TotalCustomers", customers.Count));
                        data.Add(new XElement(Ekm + "Customers", customers.Select(c => Element("Customer", c, false))));
                        if (customers.Count == 0) errors.Add("No data returned");
                        break;
                    case "GetCustomer":
                        data.Add(One("Customer", Store["customers"].FirstOrDefault(c => (string)c["CustomerID"] == Field("CustomerID")), errors));
                        break;
                    case "GetProductStock":
                        var product = Store["products"].FirstOrDefault(p => (string)p["ProductCode"] == Field("ProductCode"));
                        if (product == null)
                        {
                            errors.Add("Product Not Found");
                        }
                        else
                        {
                            data.Add(new XElement(Ekm + "ProductCode", (string)product["ProductCode"]));
                            data.Add(new XElement(Ekm + "ProductStock", (int)product["ProductStock"]));
                        }
                        break;
                    default:
                        throw new InvalidOperationException($"The operation {name} is not served.");
                }
            }

            var result = new XElement(Ekm + name + "Result",
                new XElement(Ekm + "Status", errors.Count == 0 ? "Success" : "Failure"),
                new XElement(Ekm + "Errors", errors.Select(e => new XElement(Ekm + "string", e))),
                new XElement(Ekm + "Date", JsonStore.Now()),
                errors.Count == 0 ? data : null);
            var envelope = new XDocument(new XDeclaration("1.0", "utf-8", null),
                new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                    new XElement(Soap + "Body", new XElement(Ekm + name + "Response", new XAttribute("xmlns", Ekm), result))));
            return new StandInResponse
            {
                Content = Encoding.UTF8.GetBytes(envelope.Declaration + envelope.ToString(SaveOptions.DisableFormatting)),
                ContentType = "application/soap+xml; charset=utf-8"
            };
        }

        private static XElement One(string name, JObject record, List<string> errors)
        {
            if (record == null) errors.Add("No data returned");
            return record == null ? null : Element(name, record, true);
        }

        /// <summary>A record as XML; its lists (e.g. Items, each an Item; Addresses, each an Address) only with the details.</summary>
        private static XElement Element(string name, JObject record, bool details)
        {
            return new XElement(Ekm + name, record.Properties()
                .Where(p => details || !(p.Value is JArray))
                .Select(p => p.Value is JArray list
                    ? new XElement(Ekm + p.Name, list.OfType<JObject>().Select(o => Element(Singular(p.Name), o, true)))
                    : new XElement(Ekm + p.Name, (string)p.Value)));
        }

        private static string Singular(string name) => name.Substring(0, name.Length - (name.EndsWith("sses") ? 2 : 1));

        private static DateTime Date(string value) => DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
    }
}
