// Stands in for the MagneticHQ REST API of one account, https://app.magnetichq.com/Magnetic/rest/,
// for the calls the MagneticHQ connector makes: the login check of an API token, the v2 lists of
// client companies, purchase orders and tax invoices with their searchField[]/searchOperator[]/
// searchValue[] filters, reads by id (an unknown id is answered 500, as the API does), and company,
// purchase order and tax invoice writes (POST creates or, with an id, replaces; PUT replaces). It
// keeps what it is sent, stamps ids and modified dates, refuses a company without a name and an
// account without a reference code (400), and answers 401 to a wrong or expired token.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace MagneticHQApi
{
    public class MagneticHQStandIn : StandInServer
    {
        public const string Host = "app.magnetichq.com";
        private const string Rest = "/Magnetic/rest";

        private readonly HashSet<string> _expired = new HashSet<string>();

        public string Token { get; }

        public MagneticHQStandIn(string token)
        {
            Token = token;
            Route("GET", Rest + "/coreAPI/login", r => StandInResponse.Json(new JObject { ["id"] = 7, ["email"] = "user@quaberia.test", ["firstName"] = "Test" }));
            Route("GET", Rest + "/v2/clients/contactCompanies", r => List(r, "companies", c => c));
            Route("GET", Rest + "/v2/accounts/purchaseOrders", r => List(r, "purchaseOrders", o => (JObject)o["account"]));
            Route("GET", Rest + "/v2/accounts/taxInvoices", r => List(r, "taxInvoices", o => (JObject)o["account"]));
            Route("GET", Rest + "/clientsAPI/company", r => Read(r, "companies", c => c));
            Route("GET", Rest + "/accountsAPI/purchaseOrder", r => Read(r, "purchaseOrders", o => (JObject)o["account"]));
            Route("GET", Rest + "/accountsAPI/taxInvoice", r => Read(r, "taxInvoices", o => (JObject)o["account"]));
            Route("POST", Rest + "/clientsAPI/company", r => Write(r, "companies", c => c, "name"));
            foreach (var method in new[] { "POST", "PUT" })
            {
                Route(method, Rest + "/accountsAPI/purchaseOrder", r => Write(r, "purchaseOrders", o => (JObject)o["account"], "refCode"));
                Route(method, Rest + "/accountsAPI/taxInvoice", r => Write(r, "taxInvoices", o => (JObject)o["account"], "refCode"));
            }
            Start(Host);
        }

        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
        }

        /// <summary>A token that the account once had and that has since expired.</summary>
        public string ExpiredToken()
        {
            var token = Guid.NewGuid().ToString("N");
            lock (_expired) _expired.Add(token);
            return token;
        }

        /// <summary>Adds a record as the account's own users would have entered it.</summary>
        public JObject Seed(string name, JObject record)
        {
            var main = name == "companies" ? record : (JObject)record["account"];
            Stamp(main);
            Store[name].Add(record);
            return record;
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            var token = request.Query["token"];
            bool expired;
            lock (_expired) expired = token != null && _expired.Contains(token);
            if (expired) return StandInResponse.Json(new JObject { ["error"] = "Token has expired" }, 401);
            return token == Token ? null : StandInResponse.Json(new JObject { ["error"] = "Invalid token" }, 401);
        }

        private static long NowMs() => (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;

        private void Stamp(JObject main)
        {
            if (main["id"] == null || main["id"].Type == JTokenType.Null) { main["id"] = Store.NextId(); main["createdDate"] = NowMs(); }
            main["version"] = ((long?)main["version"] ?? 0) + 1;
            if (main["modifiedDate"] == null) main["modifiedDate"] = NowMs();
        }

        private StandInResponse List(StandInRequest request, string name, Func<JObject, JObject> main)
        {
            var fields = request.Query.GetValues("searchField[]") ?? new string[0];
            var operators = request.Query.GetValues("searchOperator[]") ?? new string[0];
            var values = request.Query.GetValues("searchValue[]") ?? new string[0];
            IEnumerable<JObject> records = Store[name];
            for (int i = 0; i < fields.Length; i++)
            {
                string field = fields[i], op = operators[i], value = values[i].Trim('\'');
                records = records.Where(r => Matches(main(r)[field], op, value)).ToList();
            }
            return StandInResponse.Json(new JArray(records));
        }

        private static bool Matches(JToken token, string op, string value)
        {
            if (token == null || token.Type == JTokenType.Null) return false;
            int compare;
            if (token.Type == JTokenType.Integer && DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                compare = ((long)token).CompareTo((long)(date - new DateTime(1970, 1, 1)).TotalMilliseconds);
            else if (token.Type == JTokenType.Boolean)
                compare = string.Compare(((bool)token).ToString().ToLowerInvariant(), value, StringComparison.Ordinal);
            else
                compare = string.Compare((string)token, value, StringComparison.OrdinalIgnoreCase);
            switch (op)
            {
                case "=": return compare == 0;
                case ">": return compare > 0;
                case "<": return compare < 0;
                case ">=": return compare >= 0;
                case "<=": return compare <= 0;
                default: throw new ArgumentException($"Unknown search operator '{op}'");
            }
        }

        private StandInResponse Read(StandInRequest request, string name, Func<JObject, JObject> main)
        {
            long.TryParse(request.Query["id"], out var id);
            var record = Store[name].FirstOrDefault(r => (long?)main(r)["id"] == id);
            return record == null
                ? StandInResponse.Json(new JObject { ["error"] = $"No record with id {request.Query["id"]}" }, 500)
                : StandInResponse.Json(record);
        }

        private StandInResponse Write(StandInRequest request, string name, Func<JObject, JObject> main, string required)
        {
            var sent = (JObject)request.Json();
            var fields = main(sent);
            if (fields == null || string.IsNullOrEmpty((string)fields[required]))
                return StandInResponse.Json(new JObject { ["error"] = $"The field '{required}' is required" }, 400);
            var id = (long?)fields["id"];
            var list = Store[name];
            var index = id == null ? -1 : list.FindIndex(r => (long?)main(r)["id"] == id);
            if (id != null && index < 0)
                return StandInResponse.Json(new JObject { ["error"] = $"No record with id {id}" }, 500);
            if (index >= 0) fields["version"] = main(list[index])["version"];
            fields.Remove("modifiedDate");
            Stamp(fields);
            if (index >= 0) list[index] = sent; else list.Add(sent);
            return StandInResponse.Json(sent);
        }
    }
}
