// Stands in for the Channel Advisor inventory web service at
// https://api.channeladvisor.com/webservices/InventoryService.asmx, for the SOAP operation the
// Channel Advisor connector calls: UpdateInventoryItemQuantityAndPriceList. It checks the developer
// key and password of the APICredentials header (a wrong one is answered with a SOAP fault) and the
// account ID (an unknown account gets a Failure result with its message), then updates each item of
// the list that it keeps: the quantity set (Absolute) or added to (Relative) and the prices given.
// An unknown SKU, another update type or a quantity that would fall below zero is answered with a
// false result for that item and leaves it as it was. It reads the operation as the client sends it
// and answers in the same form.
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace ChannelAdvisorApi
{
    public class ChannelAdvisorStandIn : StandInServer
    {
        public const string Host = "api.channeladvisor.com";

        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Ca = "http://api.channeladvisor.com/webservices/";
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        private static readonly string[] Prices = { "Cost", "RetailPrice", "StorePrice" };

        /// <summary>The developer key and password whose calls are accepted.</summary>
        public string DeveloperKey { get; set; }
        public string Password { get; set; }

        /// <summary>The account whose inventory this is.</summary>
        public string AccountId { get; }

        public ChannelAdvisorStandIn(string developerKey, string password, string accountId)
        {
            DeveloperKey = developerKey;
            Password = password;
            AccountId = accountId;
            Route("POST", "/webservices/InventoryService.asmx", Operation);
            Start(Host);
        }

        /// <summary>Empties the inventory and forgets the requests.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
        }

        public JObject AddItem(string sku, int quantity, decimal retailPrice) => Store.Add("items", new JObject { ["Sku"] = sku, ["Quantity"] = quantity, ["RetailPrice"] = retailPrice });

        public JObject Item(string sku) => Store["items"].FirstOrDefault(i => (string)i["Sku"] == sku);

        private StandInResponse Operation(StandInRequest request)
        {
            var envelope = XDocument.Parse(request.Text).Root;
            var credentials = envelope.Element(Soap + "Header")?.Element(Ca + "APICredentials");
            if (credentials == null || (string)credentials.Element(Ca + "DeveloperKey") != DeveloperKey || (string)credentials.Element(Ca + "Password") != Password)
            {
                return Fault("Authentication failed: the developer key or password is not valid.");
            }
            var call = envelope.Element(Soap + "Body").Elements().First();
            var action = (request.Headers["SOAPAction"] ?? "").Trim('"');
            if (call.Name != Ca + "UpdateInventoryItemQuantityAndPriceList" || action != Ca.NamespaceName + call.Name.LocalName)
            {
                return Fault($"The operation '{call.Name.LocalName}' is not served.");
            }
            XElement result;
            var account = (string)call.Element(Ca + "accountID");
            if (account != AccountId)
            {
                result = Result("Failure", 1001, $"The account '{account}' is not accessible with these credentials.", null);
            }
            else
            {
                var items = call.Element(Ca + "itemQuantityAndPriceList")?.Elements(Ca + "InventoryItemQuantityAndPrice") ?? Enumerable.Empty<XElement>();
                result = Result("Success", 0, null, new XElement(Ca + "ResultData", items.Select(Update)));
            }
            result.Name = Ca + "UpdateInventoryItemQuantityAndPriceListResult";
            return Envelope(new XElement(Ca + "UpdateInventoryItemQuantityAndPriceListResponse", result), 200);
        }

        private XElement Update(XElement update)
        {
            var sku = (string)update.Element(Ca + "Sku");
            var item = Item(sku);
            var quantity = (int?)update.Element(Ca + "Quantity") ?? 0;
            var type = (string)update.Element(Ca + "UpdateType");
            var applied = item != null && (type == "Absolute" || type == "Relative");
            if (applied)
            {
                var newQuantity = type == "Absolute" ? quantity : (int)item["Quantity"] + quantity;
                applied = newQuantity >= 0;
                if (applied)
                {
                    item["Quantity"] = newQuantity;
                    var prices = update.Element(Ca + "PriceInfo");
                    foreach (var price in Prices.Select(p => prices?.Element(Ca + p)).Where(p => p != null && p.Attribute(Xsi + "nil") == null))
                    {
                        item[price.Name.LocalName] = decimal.Parse(price.Value, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    var centre = (string)update.Element(Ca + "DistributionCenterCode");
                    if (!string.IsNullOrEmpty(centre)) item["DistributionCenterCode"] = centre;
                    item["updated_at"] = JsonStore.Now();
                }
            }
            return new XElement(Ca + "UpdateInventoryItemResponse", new XElement(Ca + "Sku", sku), new XElement(Ca + "Result", applied ? "true" : "false"));
        }

        private static XElement Result(string status, int code, string message, XElement data)
        {
            return new XElement(Ca + "Result", new XElement(Ca + "Status", status), new XElement(Ca + "MessageCode", code),
                message == null ? null : new XElement(Ca + "Message", message), data);
        }

        private static StandInResponse Fault(string message)
        {
            return Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", message)), 500);
        }

        private static StandInResponse Envelope(XElement body, int status)
        {
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", body));
            return new StandInResponse { Status = status, ContentType = "text/xml; charset=utf-8", Content = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting)) };
        }
    }
}
