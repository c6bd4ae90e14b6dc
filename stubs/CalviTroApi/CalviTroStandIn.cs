// Stands in for the CalviTro web services at https://webservices.calvitro.com, for the SOAP
// operations the CalviTro connector calls: the credentials service's CreateNewTicket, which issues
// a logon ticket (a GUID) for the user name and password it is started with and answers any other
// logon with the reason it is refused, and the sales ledger service's SalesTransactionGenericUpdate,
// which posts a transaction for a known customer under a valid, unexpired ticket and answers every
// other request with an error id and message. It keeps the customers, tickets and transactions in
// its store and answers from them.
using System;
using System.Linq;
using System.Xml.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace CalviTroApi
{
    public class CalviTroStandIn : StandInServer
    {
        public const string Host = "webservices.calvitro.com";

        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Tempuri = "http://tempuri.org/";
        private static readonly XNamespace Contracts = "http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService";
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        private static readonly string[] Kept = { "id", "created_at", "updated_at", "AuditNo" };

        public string UserName { get; }
        public string Password { get; }

        /// <summary>How long an issued ticket is accepted.</summary>
        public TimeSpan TicketLifetime { get; set; } = TimeSpan.FromMinutes(20);

        public CalviTroStandIn(string userName, string password)
        {
            UserName = userName;
            Password = password;
            Route("POST", "/CredentialsService.svc", r => Operation(r, "ICredentialsService", "CreateNewTicket", CreateNewTicket));
            Route("POST", "/SalesLedgerService.svc", r => Operation(r, "ISalesLedgerService", "SalesTransactionGenericUpdate", SalesTransactionGenericUpdate));
            Start(Host);
        }

        /// <summary>Empties the ledger and forgets the requests.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
        }

        public JObject AddCustomer(string code, string name) => Store.Add("customers", new JObject { ["CustomerCode"] = code, ["Name"] = name });

        private static StandInResponse Operation(StandInRequest request, string contract, string name, Func<XElement, XElement> handler)
        {
            var action = (request.Headers["SOAPAction"] ?? "").Trim('"');
            if (action != $"http://tempuri.org/{contract}/{name}")
            {
                return Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", $"The action '{action}' is not served.")), 500);
            }
            var parameter = XDocument.Parse(request.Text).Root.Element(Soap + "Body").Element(Tempuri + name).Elements().First();
            var result = handler(parameter);
            result.Name = Tempuri + (name + "Result");
            return Envelope(new XElement(Tempuri + (name + "Response"), result), 200);
        }

        private static StandInResponse Envelope(XElement body, int status)
        {
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap), new XElement(Soap + "Body", body));
            return new StandInResponse { Status = status, Body = new JRaw(envelope.ToString(SaveOptions.DisableFormatting)) };
        }

        private XElement CreateNewTicket(XElement logon)
        {
            var user = Value(logon, "UserName");
            if (user != UserName || Value(logon, "Password") != Password)
            {
                return new XElement("Result", $"Logon failed for user '{user}': the user name or password is incorrect.");
            }
            var ticket = Guid.NewGuid().ToString();
            Store.Add("tickets", new JObject { ["Ticket"] = ticket, ["UserName"] = user, ["Database"] = Value(logon, "Database"), ["Expires"] = DateTime.UtcNow.Add(TicketLifetime) });
            return new XElement("Result", ticket);
        }

        private XElement SalesTransactionGenericUpdate(XElement request)
        {
            var ticket = Value(request, "Ticket");
            var issued = Store["tickets"].FirstOrDefault(t => (string)t["Ticket"] == ticket);
            var transaction = request.Element(Contracts + "Transaction");
            if (issued == null)
            {
                return Answer(ticket, 101, $"The ticket '{ticket}' is not valid.");
            }
            if ((DateTime)issued["Expires"] < DateTime.UtcNow)
            {
                return Answer(ticket, 102, "The ticket has expired; log on again.");
            }
            if (transaction == null || string.IsNullOrWhiteSpace(Value(transaction, "Reference")))
            {
                return Answer(ticket, 201, "The transaction has no reference.");
            }
            var customer = Value(transaction, "CustomerCode");
            if (!Store["customers"].Any(c => (string)c["CustomerCode"] == customer))
            {
                return Answer(ticket, 202, $"The customer '{customer}' does not exist.");
            }
            var record = new JObject(transaction.Elements().Select(e => new JProperty(e.Name.LocalName, e.Attribute(Xsi + "nil") != null ? null : e.Value)));
            record["AuditNo"] = Store["transactions"].Count + 1;
            Store.Add("transactions", record);
            return Answer(ticket, 0, null, Transaction(record));
        }

        /// <summary>The transaction's members as it was sent, in the order the contract writes them.</summary>
        private static XElement Transaction(JObject record)
        {
            return new XElement(Contracts + "Transaction", record.Properties().Where(p => !Kept.Contains(p.Name))
                .Select(p => p.Value.Type == JTokenType.Null ? new XElement(Contracts + p.Name, new XAttribute(Xsi + "nil", true)) : new XElement(Contracts + p.Name, (string)p.Value)));
        }

        /// <summary>A response: the members of the service's base response, then the transaction.</summary>
        private static XElement Answer(string ticket, int errorId, string errorMessage, XElement transaction = null)
        {
            return new XElement("Result", new XAttribute(XNamespace.Xmlns + "a", Contracts), new XAttribute(XNamespace.Xmlns + "i", Xsi),
                new XElement(Contracts + "ErrorID", errorId),
                new XElement(Contracts + "ErrorMessage", errorMessage == null ? (object)new XAttribute(Xsi + "nil", true) : errorMessage),
                new XElement(Contracts + "Ticket", ticket),
                new XElement(Contracts + "VersionNo", "1.0"),
                transaction);
        }

        private static string Value(XElement parent, string name) => (string)parent.Elements().FirstOrDefault(e => e.Name.LocalName == name && e.Attribute(Xsi + "nil") == null);
    }
}
