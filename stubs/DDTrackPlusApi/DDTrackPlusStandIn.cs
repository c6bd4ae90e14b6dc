// Stands in for the DD Track+ API of one supplier at https://ddtrackplus.co.uk/api/, for the calls
// the DD Track+ connector makes: logon for a token, the order lists by the status of their lines
// (new, pending, processing, despatched) and the updates that move order lines to a status. It keeps
// the orders it is given and the statuses it is sent, and answers the lists from them. It issues
// tokens for the supplier's username, password and supplier code only, and answers 401 to a missing
// or unknown token; an update naming an order line it does not hold is refused with a message. The
// sandbox answers the same calls under /api/demo/, and takes only the tokens it issued.
using System;
using System.Collections.Generic;
using System.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace DDTrackPlusApi
{
    public class DDTrackPlusStandIn : StandInServer
    {
        public const string Host = "ddtrackplus.co.uk";

        private readonly HashSet<string> _tokens = new HashSet<string>();

        public string Username { get; }
        public string Password { get; }
        public string SupplierCode { get; }

        public DDTrackPlusStandIn(string username, string password, string supplierCode)
        {
            Username = username;
            Password = password;
            SupplierCode = supplierCode;

            foreach (var root in new[] { "/api/", "/api/demo/" })
            {
                Route("POST", root + "Logon", Logon);
                foreach (var status in new[] { "New", "Pending", "Processing", "Despatched" })
                {
                    Route("POST", $"{root}Get{status}Orders", r => List(status));
                }
                foreach (var status in new[] { "Pending", "Processing", "Despatched" })
                {
                    Route("POST", $"{root}SetOrderTo{status}", r => SetStatus(r, status));
                }
            }
            Start(Host);
        }

        /// <summary>Empties the supplier's orders and forgets the requests; tokens issued stay valid.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
        }

        /// <summary>An order sent to the supplier: its lines, with their ids, start as new.</summary>
        public JObject AddOrder(string reference, string deliveryName, params (string Sku, int Quantity)[] lines)
        {
            var id = Store.NextId();
            var order = new JObject
            {
                ["OrderId"] = id.ToString(),
                ["OrderReference"] = reference,
                ["OrderDate"] = JsonStore.Now(),
                ["DeliveryName"] = deliveryName,
                ["DeliveryAddress1"] = "1 Quay St",
                ["DeliveryTown"] = "Leith",
                ["DeliveryPostcode"] = "EH6 6AA",
                ["DeliveryCountry"] = "GB",
                ["OrderLines"] = new JArray(lines.Select((l, i) => new JObject
                {
                    ["OrderLineId"] = $"{id}-{i + 1}", ["Sku"] = l.Sku, ["Description"] = l.Sku, ["Quantity"] = l.Quantity, ["Status"] = "New"
                }))
            };
            Store["orders"].Add(order);
            return order;
        }

        /// <summary>Every order line held, by its id.</summary>
        public IEnumerable<JObject> Lines => Store["orders"].SelectMany(o => o["OrderLines"]).Cast<JObject>();

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (request.Path == "/api/Logon" || request.Path == "/api/demo/Logon") return null;
            var header = request.Headers["Authorization"] ?? "";
            lock (_tokens)
            {
                return header.StartsWith("Bearer ") && _tokens.Contains(Environment(request) + header.Substring(7)) ? null : Refuse(401, "Unauthorised: the token is missing or not valid");
            }
        }

        /// <summary>"demo/" for the sandbox, served under /api/demo/, whose tokens are its own; "" for live.</summary>
        private static string Environment(StandInRequest request) => request.Path.StartsWith("/api/demo/") ? "demo/" : "";

        private StandInResponse Logon(StandInRequest request)
        {
            var body = request.Json() as JObject;
            if ((string)body?["Username"] != Username || (string)body?["Password"] != Password || (string)body?["SupplierCode"] != SupplierCode)
            {
                return Refuse(401, "The username, password or supplier code is not correct");
            }
            var token = Guid.NewGuid().ToString("N");
            lock (_tokens) _tokens.Add(Environment(request) + token);
            return StandInResponse.Json(new JObject { ["status"] = Status(200, "OK"), ["data"] = new JObject { ["Token"] = token } });
        }

        /// <summary>The orders that have lines in the status, each with those lines only.</summary>
        private StandInResponse List(string status)
        {
            var orders = new JArray();
            foreach (var order in Store["orders"])
            {
                var lines = order["OrderLines"].Where(l => (string)l["Status"] == status).ToList();
                if (lines.Any())
                {
                    var answer = (JObject)order.DeepClone();
                    answer["OrderLines"] = new JArray(lines.Select(l => l.DeepClone()));
                    orders.Add(answer);
                }
            }
            return StandInResponse.Json(new JObject { ["status"] = Status(200, "OK"), ["data"] = orders });
        }

        /// <summary>Moves every line named to the status; nothing changes when one of them is unknown.</summary>
        private StandInResponse SetStatus(StandInRequest request, string status)
        {
            var ids = (request.Json()?["OrderLineIds"] as JArray)?.Select(i => (string)i).ToList() ?? new List<string>();
            if (!ids.Any())
            {
                return Failed(new[] { "No order lines were given" });
            }
            var unknown = ids.Where(id => !Lines.Any(l => (string)l["OrderLineId"] == id)).ToList();
            if (unknown.Any())
            {
                return Failed(unknown.Select(id => $"The order line '{id}' was not found"));
            }
            foreach (var line in Lines.Where(l => ids.Contains((string)l["OrderLineId"])))
            {
                line["Status"] = status;
            }
            return StandInResponse.Json(new JObject
            {
                ["status"] = Status(200, "OK"),
                ["data"] = new JArray(ids.Select(id => new JObject { ["OrderLineId"] = id, ["success"] = true, ["message"] = $"The order line is now {status}" }))
            });
        }

        private static StandInResponse Failed(IEnumerable<string> messages) => StandInResponse.Json(new JObject
        {
            ["status"] = Status(400, "Bad Request"),
            ["data"] = new JArray(messages.Select(m => new JObject { ["success"] = false, ["message"] = m }))
        }, 400);

        private static StandInResponse Refuse(int code, string message) => StandInResponse.Json(new JObject { ["status"] = Status(code, message) }, code);

        private static JObject Status(int code, string message) => new JObject { ["code"] = code, ["message"] = message };
    }
}
