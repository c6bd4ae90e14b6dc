// Stands in for PayPal's SOAP API at https://api-3t.paypal.com/2.0/ (and the sandbox's
// https://api-3t.sandbox.paypal.com/2.0/), for the operations the PayPal connector calls:
// TransactionSearch, which answers the transactions it keeps that match the transaction id, or the
// class and the dates (on or after the start, before the end), newest first, a page at a time (a
// page cut short carries error 11002), and GetTransactionDetails, which answers one transaction by
// id (error 10004 for an id it does not keep). A request whose RequesterCredentials are not those of
// its one account is answered with error 10002.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace PayPalApi
{
    public class PayPalStandIn : StandInServer
    {
        public const string LiveHost = "api-3t.paypal.com";
        public const string SandboxHost = "api-3t.sandbox.paypal.com";

        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Api = "urn:ebay:api:PayPalAPI";

        public string UserName { get; }
        public string Password { get; }
        public string Signature { get; }

        /// <summary>The most transactions one search answers.</summary>
        public int PageSize { get; set; } = 100;

        public PayPalStandIn(string userName, string password, string signature)
        {
            UserName = userName;
            Password = password;
            Signature = signature;
            Route("POST", "/2.0/", Call);
            Start(LiveHost, SandboxHost);
        }

        /// <summary>Forgets the transactions and the requests.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
        }

        public JObject AddTransaction(string id, DateTime timestamp, string transactionClass, string payer, decimal gross, decimal fee, string currency = "GBP") =>
            Store.Add("transactions", new JObject { ["TransactionID"] = id, ["Timestamp"] = timestamp.ToUniversalTime(), ["Class"] = transactionClass, ["Payer"] = payer, ["Gross"] = gross, ["Fee"] = fee, ["Currency"] = currency, ["Status"] = "Completed" });

        private StandInResponse Call(StandInRequest request)
        {
            var envelope = XDocument.Parse(request.Text).Root;
            var call = envelope.Element(Soap + "Body").Elements().First();
            var operation = call.Name.LocalName.EndsWith("Req") ? call.Name.LocalName.Substring(0, call.Name.LocalName.Length - 3) : call.Name.LocalName;
            var parameters = call.Element(Api + (operation + "Request"));
            var credentials = envelope.Element(Soap + "Header")?.Element(Api + "RequesterCredentials")?.Element(Api + "Credentials");
            if (Value(credentials, "Username") != UserName || Value(credentials, "Password") != Password || Value(credentials, "Signature") != Signature)
            {
                return Answer(operation, Error("10002", "Security error", "Security header is not valid"));
            }
            switch (operation)
            {
                case "TransactionSearch": return TransactionSearch(parameters);
                case "GetTransactionDetails": return GetTransactionDetails(parameters);
                default: return Answer(operation, Error("81002", "Unspecified Method", "Method Specified is not Supported"));
            }
        }

        private StandInResponse TransactionSearch(XElement request)
        {
            IEnumerable<JObject> found = Store["transactions"];
            var id = Value(request, "TransactionID");
            if (!string.IsNullOrEmpty(id))
            {
                found = found.Where(t => (string)t["TransactionID"] == id);
            }
            else
            {
                var start = Date(Value(request, "StartDate"));
                var end = Value(request, "EndDate");
                found = found.Where(t => (DateTime)t["Timestamp"] >= start && (end == null || (DateTime)t["Timestamp"] < Date(end)));
            }
            var transactionClass = Value(request, "TransactionClass");
            if (transactionClass != null && transactionClass != "All")
            {
                found = found.Where(t => (string)t["Class"] == transactionClass);
            }
            var all = found.OrderByDescending(t => (DateTime)t["Timestamp"]).ToList();
            var page = all.Take(PageSize).Select(t => new XElement(Api + "PaymentTransactions",
                new XElement(Api + "Timestamp", Xml((DateTime)t["Timestamp"])),
                new XElement(Api + "Type", (string)t["Class"] == "Sent" ? "Payment" : "Payment Received"),
                new XElement(Api + "Payer", (string)t["Payer"]),
                new XElement(Api + "TransactionID", (string)t["TransactionID"]),
                new XElement(Api + "Status", (string)t["Status"]),
                Amount("GrossAmount", t, (decimal)t["Gross"]),
                Amount("FeeAmount", t, (decimal)t["Fee"]),
                Amount("NetAmount", t, (decimal)t["Gross"] - (decimal)t["Fee"])));
            var more = all.Count > PageSize ? Error("11002", "Search warning", $"The number of results were truncated. Add additional search parameters to narrow the results to {PageSize} or fewer.") : null;
            return Answer("TransactionSearch", more, page.ToArray());
        }

        private StandInResponse GetTransactionDetails(XElement request)
        {
            var id = Value(request, "TransactionID");
            var t = Store["transactions"].FirstOrDefault(r => (string)r["TransactionID"] == id);
            if (t == null)
            {
                return Answer("GetTransactionDetails", Error("10004", "Transaction refused because of an invalid argument.", $"The transaction id '{id}' is not valid"));
            }
            return Answer("GetTransactionDetails", null, new XElement(Api + "PaymentTransactionDetails", new XElement(Api + "PaymentInfo",
                new XElement(Api + "TransactionID", id),
                new XElement(Api + "TransactionType", "web-accept"),
                new XElement(Api + "PaymentDate", Xml((DateTime)t["Timestamp"])),
                Amount("GrossAmount", t, (decimal)t["Gross"]),
                Amount("FeeAmount", t, (decimal)t["Fee"]),
                new XElement(Api + "PaymentStatus", (string)t["Status"]))));
        }

        private static XElement Amount(string name, JObject t, decimal value) =>
            new XElement(Api + name, new XAttribute("currencyID", (string)t["Currency"]), value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));

        private static XElement Error(string code, string shortMessage, string longMessage) =>
            new XElement(Api + "Errors", new XElement(Api + "ShortMessage", shortMessage), new XElement(Api + "LongMessage", longMessage),
                new XElement(Api + "ErrorCode", code), new XElement(Api + "SeverityCode", code == "11002" ? "Warning" : "Error"));

        /// <summary>The operation's response: the members of the base response, then the operation's own.</summary>
        private static StandInResponse Answer(string operation, XElement error, params XElement[] content)
        {
            var ack = error == null ? "Success" : (string)error.Element(Api + "SeverityCode") == "Warning" ? "SuccessWithWarning" : "Failure";
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "SOAP-ENV", Soap), new XElement(Soap + "Body",
                new XElement(Api + (operation + "Response"), new XElement(Api + "Timestamp", Xml(DateTime.UtcNow)), new XElement(Api + "Ack", ack), error,
                    new XElement(Api + "Version", "63.0"), content)));
            return new StandInResponse { Content = System.Text.Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting)), ContentType = "text/xml; charset=utf-8" };
        }

        private static string Xml(DateTime value) => XmlConvert.ToString(value.ToUniversalTime(), XmlDateTimeSerializationMode.Utc);

        private static DateTime Date(string value) => XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Utc);

        private static string Value(XElement parent, string name) => (string)parent?.Elements().FirstOrDefault(e => e.Name.LocalName == name);
    }
}
