// Stands in for the DPD API of one account at https://api.dpd.co.uk/, for the calls the DPD
// connector makes: login for a session (Basic username and password, the account in GeoClient), a
// country by its code, shipments checked (test=true) or inserted, and the labels of the shipments
// it holds, printed in the format the Accept header asks for (HTML, Citizen CLP or Eltron EPL). It
// keeps the shipments it inserts and the labels it prints; it answers 401 to a wrong login, account
// or session, and a shipment it does not accept with the list of its errors.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace DPDApi
{
    public class DPDStandIn : StandInServer
    {
        public const string Host = "api.dpd.co.uk";

        private static readonly string[] LabelTypes = { "text/html", "text/vnd.citizen-clp", "text/vnd.eltron-epl" };

        private readonly Dictionary<string, DateTime> _sessions = new Dictionary<string, DateTime>();
        private readonly Dictionary<string, string> _networks = new Dictionary<string, string>();
        private long _lastParcel;

        public string AccountNumber { get; }
        public string Username { get; }
        public string Password { get; }

        /// <summary>How long a session it issues is accepted.</summary>
        public TimeSpan SessionLifetime { get; set; } = TimeSpan.FromHours(1);

        public DPDStandIn(string accountNumber, string username, string password)
        {
            AccountNumber = accountNumber;
            Username = username;
            Password = password;

            Route("POST", "/user/", Login);
            Route("GET", "/shipping/country/{code}", Country);
            Route("POST", "/shipping/shipment", Shipment);
            Route("GET", "/shipping/shipment/{id}/label", Label);
            Start(Host);
        }

        #region Seeding

        /// <summary>Empties the account and forgets the requests, sessions and networks.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (_sessions) _sessions.Clear();
            lock (Requests) Requests.Clear();
            _networks.Clear();
            SessionLifetime = TimeSpan.FromHours(1);
        }

        /// <summary>A network (service) the account may ship with.</summary>
        public void AddNetwork(string code, string description)
        {
            _networks[code] = description;
        }

        /// <summary>Inserts a shipment as the account's own screens would.</summary>
        public JObject AddShipment(JObject shipment)
        {
            var errors = Check(shipment);
            if (errors.Count > 0) throw new ArgumentException((string)errors[0]["errorMessage"]);
            return Keep(shipment);
        }

        #endregion

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (request.Headers["GeoClient"] != "account/" + AccountNumber)
            {
                return Refuse(401, "1008", "Authentication", "The account in GeoClient is not known", "GeoClient");
            }
            if (request.Path == "/user/") return null;
            var session = request.Headers["GeoSession"];
            lock (_sessions)
            {
                if (session == null || !_sessions.TryGetValue(session, out var expiry))
                {
                    return Refuse(401, "1008", "Authentication", "No valid session was sent", "GeoSession");
                }
                return expiry > DateTime.UtcNow ? null : Refuse(401, "1008", "Authentication", "The session has expired", "GeoSession");
            }
        }

        private StandInResponse Login(StandInRequest request)
        {
            if (request.Query["action"] != "login") return Refuse(404, "1005", "Request", "Unknown action", "action");
            var header = request.Headers["Authorization"] ?? "";
            var credentials = header.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))) : null;
            if (credentials != Username + ":" + Password)
            {
                return Refuse(401, "1008", "Authentication", "Authentication failed: wrong username or password", "Authorization");
            }
            var session = Guid.NewGuid().ToString();
            lock (_sessions) _sessions[session] = DateTime.UtcNow + SessionLifetime;
            return Data(new JObject { ["geoSession"] = session });
        }

        private StandInResponse Country(StandInRequest request)
        {
            var region = Region(request.Values["code"]);
            if (region == null) return Refuse(404, "1005", "Request", $"The country '{request.Values["code"]}' is not known", "countryCode");
            return Data(new JObject
            {
                ["country"] = new JObject
                {
                    ["countryCode"] = region.TwoLetterISORegionName, ["countryName"] = region.EnglishName, ["isoCode"] = region.ThreeLetterISORegionName,
                    ["isPostcodeRequired"] = true, ["isLiabilityAllowed"] = true, ["liabilityMax"] = 5000
                }
            });
        }

        /// <summary>Checks a shipment; with test=true only answers, otherwise inserts it.</summary>
        private StandInResponse Shipment(StandInRequest request)
        {
            var shipment = request.Json() as JObject;
            var errors = shipment == null ? new JArray(Error("1005", "Validation", "The request body must be a shipment", "shipment")) : Check(shipment);
            if (errors.Count > 0)
            {
                return StandInResponse.Json(new JObject { ["error"] = errors, ["data"] = null });
            }
            if (request.Query["test"] == "true")
            {
                return Data(new JObject { ["shipmentId"] = null, ["consolidated"] = false, ["consignmentDetail"] = new JArray() });
            }
            var kept = Keep(shipment);
            return Data(new JObject { ["shipmentId"] = kept["shipmentId"], ["consolidated"] = kept["consolidated"], ["consignmentDetail"] = kept["consignmentDetail"] });
        }

        /// <summary>The reasons the shipment is refused; empty when it is accepted.</summary>
        private JArray Check(JObject shipment)
        {
            var errors = new JArray();
            void Require(bool ok, string message, string obj)
            {
                if (!ok) errors.Add(Error("1002", "Validation", message, obj));
            }

            var collectionDate = (string)shipment["collectionDate"];
            Require(DateTime.TryParse(collectionDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) && date.Date >= DateTime.Today,
                "The collection date must be today or later", "collectionDate");
            var consignments = shipment["consignment"] as JArray ?? new JArray();
            Require(consignments.Count > 0, "At least one consignment is required", "consignment");
            for (int i = 0; i < consignments.Count; i++)
            {
                var consignment = consignments[i];
                var at = $"consignment[{i}].";
                var network = (string)consignment["networkCode"];
                Require(network != null && _networks.ContainsKey(network), $"The network '{network}' is not available to this account", at + "networkCode");
                Require(((int?)consignment["numberOfParcels"] ?? 0) >= 1, "At least one parcel is required", at + "numberOfParcels");
                Require(((double?)consignment["totalWeight"] ?? 0) > 0, "The total weight must be more than 0", at + "totalWeight");
                Require((bool?)consignment["liability"] != true || ((int?)consignment["liabilityValue"] ?? 0) > 0, "A liability value is required for liability cover", at + "liabilityValue");
                foreach (var party in new[] { "deliveryDetails", "collectionDetails" })
                {
                    var address = consignment[party]?["address"];
                    foreach (var field in new[] { "street", "town", "postcode" })
                    {
                        Require(!string.IsNullOrWhiteSpace((string)address?[field]), $"The {field} of the {party} is required", $"{at}{party}.address.{field}");
                    }
                    Require(Region((string)address?["countryCode"]) != null, $"'{address?["countryCode"]}' is not a country code", $"{at}{party}.address.countryCode");
                }
                Require(!string.IsNullOrWhiteSpace((string)consignment["deliveryDetails"]?["contactDetails"]?["contactName"]), "The delivery contact name is required", at + "deliveryDetails.contactDetails.contactName");
            }
            return errors;
        }

        /// <summary>Keeps an accepted shipment, numbered, with a consignment number for each consignment and a number for each parcel.</summary>
        private JObject Keep(JObject shipment)
        {
            var kept = (JObject)shipment.DeepClone();
            var id = Store.NextId();
            kept["shipmentId"] = id;
            kept["consolidated"] = false;
            var details = new JArray();
            foreach (var consignment in kept["consignment"])
            {
                var parcels = Enumerable.Range(0, (int)consignment["numberOfParcels"])
                    .Select(p => "1550" + System.Threading.Interlocked.Increment(ref _lastParcel).ToString("D10")).ToArray();
                consignment["consignmentNumber"] = parcels[0].Substring(4);
                details.Add(new JObject { ["consignmentNumber"] = consignment["consignmentNumber"], ["parcelNumber"] = new JArray(parcels) });
            }
            kept["consignmentDetail"] = details;
            Store["shipments"].Add(kept);
            return kept;
        }

        /// <summary>The shipment's labels, one per parcel, in the first label format the Accept header names.</summary>
        private StandInResponse Label(StandInRequest request)
        {
            var shipment = Store["shipments"].FirstOrDefault(s => (string)s["shipmentId"] == request.Values["id"]);
            if (shipment == null) return Refuse(404, "1005", "Request", $"Shipment {request.Values["id"]} was not found", "shipmentId");
            var accepted = (request.Headers["Accept"] ?? "").Split(',').Select(a => a.Split(';')[0].Trim());
            var type = accepted.FirstOrDefault(LabelTypes.Contains);
            if (type == null) return Refuse(406, "1005", "Request", "A label can be printed as text/html, text/vnd.citizen-clp or text/vnd.eltron-epl", "Accept");

            var text = new StringBuilder(type == "text/html" ? "<html><head><title>DPD labels</title></head><body>" : "");
            foreach (var consignment in shipment["consignment"])
            {
                var parcels = shipment["consignmentDetail"].First(d => (string)d["consignmentNumber"] == (string)consignment["consignmentNumber"])["parcelNumber"].Select(p => (string)p).ToArray();
                var delivery = consignment["deliveryDetails"];
                var address = delivery["address"];
                var lines = new[] { (string)delivery["contactDetails"]["contactName"], (string)address["organisation"], (string)address["property"], (string)address["street"], (string)address["locality"], (string)address["town"], (string)address["postcode"], (string)address["countryCode"] }
                    .Where(l => !string.IsNullOrWhiteSpace(l)).ToArray();
                var service = $"{_networks[(string)consignment["networkCode"]]} ({consignment["networkCode"]})";
                for (int p = 0; p < parcels.Length; p++)
                {
                    var parcel = $"Parcel {p + 1} of {parcels.Length}";
                    var reference = (string)consignment["shippingRef1"] ?? "";
                    switch (type)
                    {
                        case "text/html":
                            text.Append($"<div class=\"label\"><h1>{service}</h1><p>Consignment {consignment["consignmentNumber"]} {parcel}</p><p>{parcels[p]}</p>");
                            text.Append(string.Concat(lines.Select(l => $"<p>{WebUtility.HtmlEncode(l)}</p>")));
                            text.Append($"<p>Ref: {WebUtility.HtmlEncode(reference)}</p></div>");
                            break;
                        case "text/vnd.eltron-epl":
                            text.Append("N\nq812\n").Append($"A40,30,0,4,1,1,N,\"{service}\"\nA40,80,0,3,1,1,N,\"{parcel}\"\n");
                            text.Append(string.Concat(lines.Select((l, n) => $"A40,{130 + n * 35},0,3,1,1,N,\"{l.Replace("\"", "'")}\"\n")));
                            text.Append($"A40,440,0,3,1,1,N,\"Ref: {reference}\"\nB40,490,0,1,3,7,140,B,\"{parcels[p]}\"\nP1\n");
                            break;
                        default:
                            text.Append("\u0002L\nD11\n").Append($"1911A1805200040{service}\n1911A1204800040{parcel}\n");
                            text.Append(string.Concat(lines.Select((l, n) => $"1911A12{440 - n * 35:D4}0040{l}\n")));
                            text.Append($"1911A1201400040Ref: {reference}\n1e6210000200040{parcels[p]}\nE\n");
                            break;
                    }
                }
            }
            if (type == "text/html") text.Append("</body></html>");
            Store["labels"].Add(new JObject { ["shipmentId"] = shipment["shipmentId"], ["contentType"] = type, ["content"] = text.ToString() });
            return new StandInResponse { Content = Encoding.UTF8.GetBytes(text.ToString()), ContentType = type + "; charset=utf-8" };
        }

        private static StandInResponse Data(JObject data) => StandInResponse.Json(new JObject { ["data"] = data });

        private static JObject Error(string code, string type, string message, string obj) =>
            new JObject { ["errorCode"] = code, ["errorType"] = type, ["errorMessage"] = message, ["errorObj"] = obj, ["errorAction"] = "Check the request" };

        private static StandInResponse Refuse(int status, string code, string type, string message, string obj) =>
            StandInResponse.Json(new JObject { ["error"] = new JArray(Error(code, type, message, obj)), ["data"] = null }, status);

        private static RegionInfo Region(string iso2)
        {
            try { return iso2 != null && iso2.Length == 2 ? new RegionInfo(iso2) : null; } catch (ArgumentException) { return null; }
        }
    }
}
