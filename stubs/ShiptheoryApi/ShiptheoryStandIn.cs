// Stands in for the Shiptheory API of one account at https://api.shiptheory.com/v1/, for the calls
// the Shiptheory connector makes: sign-in for a token, the outgoing delivery services (carriers,
// their services and enhancements), package sizes, shipment booking and the shipment list with its
// filters and paging. It keeps the shipments it books and answers reads from what it holds. It
// issues tokens for the account's email and password only, and answers 401 to a missing, unknown or
// expired token. A booking is checked as the platform does (reference, recipient address, delivery
// service, enhancement, package sizes) and refused with a message.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace ShiptheoryApi
{
    public class ShiptheoryStandIn : StandInServer
    {
        public const string Host = "api.shiptheory.com";

        private readonly Dictionary<string, DateTime> _tokens = new Dictionary<string, DateTime>();

        public string Email { get; }
        public string Password { get; }

        /// <summary>How long a token it issues is accepted.</summary>
        public TimeSpan TokenLifetime { get; set; } = TimeSpan.FromHours(1);

        public ShiptheoryStandIn(string email, string password)
        {
            Email = email;
            Password = password;

            Route("POST", "/v1/token", Token);
            Route("GET", "/v1/services", r => StandInResponse.Json(new JObject { ["delivery_services"] = DeliveryServices() }));
            Route("GET", "/v1/packages/sizes", r => Page("package_sizes", Store["package_sizes"], r));
            Route("GET", "/v1/shipments/list", ListShipments);
            Route("POST", "/v1/shipments", Book);
            Start(Host);
        }

        #region Seeding

        /// <summary>Empties the account and forgets the requests and tokens.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (_tokens) _tokens.Clear();
            lock (Requests) Requests.Clear();
            TokenLifetime = TimeSpan.FromHours(1);
        }

        /// <summary>A carrier's service with its enhancements, as the account has set it up.</summary>
        public JObject AddService(string carrier, string name, params string[] enhancements)
        {
            var service = new JObject
            {
                ["id"] = Store.NextId(),
                ["carrier"] = carrier,
                ["name"] = name,
                ["enhancements"] = new JArray(enhancements.Select(e => new JObject { ["id"] = Store.NextId(), ["name"] = e }))
            };
            Store["services"].Add(service);
            return service;
        }

        public JObject AddPackageSize(string name, double length, double width, double height)
        {
            var size = new JObject
            {
                ["id"] = Store.NextId(), ["name"] = name, ["length"] = length, ["width"] = width, ["height"] = height, ["active"] = true,
                ["created"] = Time(DateTime.UtcNow), ["modified"] = Time(DateTime.UtcNow)
            };
            Store["package_sizes"].Add(size);
            return size;
        }

        /// <summary>Books a shipment as the platform's own screens would, then dates it.</summary>
        public JObject AddShipment(JObject shipment, DateTime createdUtc, DateTime modifiedUtc)
        {
            var refused = Check(shipment);
            if (refused != null) throw new ArgumentException(refused);
            var booked = Keep(shipment);
            booked["created"] = Time(createdUtc);
            booked["modified"] = Time(modifiedUtc);
            return booked;
        }

        #endregion

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (request.Path == "/v1/token") return null;
            var header = request.Headers["Authorization"] ?? "";
            var token = header.StartsWith("Bearer ") ? header.Substring(7) : null;
            lock (_tokens)
            {
                if (token == null || !_tokens.TryGetValue(token, out var expiry))
                {
                    return Refuse(401, "Invalid authentication token");
                }
                return expiry > DateTime.UtcNow ? null : Refuse(401, "Authentication token has expired");
            }
        }

        private StandInResponse Token(StandInRequest request)
        {
            var body = request.Json() as JObject;
            if ((string)body?["email"] != Email || (string)body?["password"] != Password)
            {
                return Refuse(401, "Invalid email or password");
            }
            var token = Guid.NewGuid().ToString("N");
            lock (_tokens) _tokens[token] = DateTime.UtcNow + TokenLifetime;
            return StandInResponse.Json(new JObject { ["success"] = true, ["data"] = new JObject { ["token"] = token } });
        }

        /// <summary>Carriers keyed by name, their services by name, enhancements by id.</summary>
        private JObject DeliveryServices()
        {
            var carriers = new JObject();
            foreach (var service in Store["services"])
            {
                var carrier = (JObject)(carriers[(string)service["carrier"]] ?? (carriers[(string)service["carrier"]] = new JObject()));
                var enhancements = new JObject();
                foreach (var enhancement in service["enhancements"])
                {
                    enhancements[(string)enhancement["id"]] = new JObject { ["id"] = (string)enhancement["id"], ["name"] = enhancement["name"] };
                }
                carrier[(string)service["name"]] = new JObject { ["id"] = (string)service["id"], ["enhancements"] = enhancements };
            }
            return carriers;
        }

        private StandInResponse Book(StandInRequest request)
        {
            var shipment = request.Json() as JObject;
            var refused = shipment == null ? "The request body must be a shipment" : Check(shipment);
            if (refused != null)
            {
                return Refuse(400, refused);
            }
            var booked = Keep(shipment);
            return StandInResponse.Json(new JObject
            {
                ["success"] = true,
                ["carrier_result"] = new JObject
                {
                    ["status"] = booked["status"],
                    ["tracking"] = booked["shipment_detail"]["tracking_number"],
                    ["carrier"] = booked["courier"]["couriername"]
                }
            });
        }

        /// <summary>The reason the platform refuses the shipment, or null.</summary>
        private string Check(JObject shipment)
        {
            var reference = (string)shipment["reference"];
            if (string.IsNullOrEmpty(reference)) return "A reference is required";
            if (Store["shipments"].Any(s => (string)s["reference"] == reference)) return $"A shipment with the reference '{reference}' already exists";

            var recipient = shipment["recipient"] as JObject;
            foreach (var field in new[] { "address_line_1", "city", "postcode", "country" })
            {
                if (string.IsNullOrEmpty((string)recipient?[field])) return $"The recipient's {field} is required";
            }
            if (string.IsNullOrEmpty((string)recipient["company"]) && string.IsNullOrEmpty((string)recipient["lastname"])) return "The recipient's company or lastname is required";
            if (Region((string)recipient["country"]) == null) return $"'{recipient["country"]}' is not a country code";

            var service = Store["services"].FirstOrDefault(s => (string)s["id"] == (string)shipment["delivery_service"]);
            if (service == null) return shipment["delivery_service"] == null ? "A delivery service is required" : $"The delivery service {shipment["delivery_service"]} does not exist";

            var enhancement = shipment["shipment_detail"]?["enhancement_id"];
            if (enhancement != null && !service["enhancements"].Any(e => (string)e["id"] == (string)enhancement))
            {
                return $"The enhancement {enhancement} is not available for {service["carrier"]} {service["name"]}";
            }
            foreach (var package in (shipment["packages"] as JArray ?? new JArray()))
            {
                if (!Store["package_sizes"].Any(p => (string)p["id"] == (string)package["id"])) return $"The package size {package["id"]} does not exist";
            }
            return null;
        }

        /// <summary>Keeps a shipment that passed the checks: numbered, dated, booked with its carrier and tracked.</summary>
        private JObject Keep(JObject shipment)
        {
            var booked = (JObject)shipment.DeepClone();
            var service = Store["services"].First(s => (string)s["id"] == (string)shipment["delivery_service"]);
            booked["id"] = Store.NextId();
            booked["status"] = "Complete";
            booked["created"] = booked["modified"] = Time(DateTime.UtcNow);
            booked["courier"] = new JObject { ["couriername"] = service["carrier"] };
            var detail = (JObject)(booked["shipment_detail"] ?? (booked["shipment_detail"] = new JObject()));
            detail["tracking_number"] = $"ST{booked["id"]}{Region((string)shipment["recipient"]["country"]).TwoLetterISORegionName}";
            Store["shipments"].Add(booked);
            return booked;
        }

        private StandInResponse ListShipments(StandInRequest request)
        {
            var query = request.Query;
            IEnumerable<JObject> shipments = Store["shipments"];
            if (query["created"] != null) shipments = shipments.Where(s => Day(s["created"]) == query["created"]);
            if (query["modified"] != null) shipments = shipments.Where(s => Day(s["modified"]) == query["modified"]);
            if (query["status"] != null) shipments = shipments.Where(s => (string)s["status"] == query["status"]);
            if (query["channel_name"] != null) shipments = shipments.Where(s => (string)s["channel_name"] == query["channel_name"]);
            if (query["courier"] != null) shipments = shipments.Where(s => (string)s["courier"]["couriername"] == query["courier"]);
            return Page("shipments", shipments.Select(Answer).ToList(), request);
        }

        /// <summary>A shipment as the list answers it: the parties' countries as objects with their three-letter code.</summary>
        private static JObject Answer(JObject shipment)
        {
            var answer = (JObject)shipment.DeepClone();
            foreach (var party in new[] { "recipient", "sender" }.Select(p => answer[p] as JObject).Where(p => p?["country"] != null))
            {
                var region = Region((string)party["country"]);
                party["country"] = new JObject { ["code"] = region.ThreeLetterISORegionName, ["name"] = region.EnglishName };
            }
            return answer;
        }

        /// <summary>One page of a list, 25 records unless a limit (at most 100) is asked for.</summary>
        private static StandInResponse Page(string name, List<JObject> records, StandInRequest request)
        {
            int.TryParse(request.Query["page"], out var page);
            int.TryParse(request.Query["limit"], out var limit);
            page = Math.Max(page, 1);
            limit = limit < 1 ? 25 : Math.Min(limit, 100);
            return StandInResponse.Json(new JObject
            {
                [name] = new JArray(records.Skip((page - 1) * limit).Take(limit)),
                ["pagination"] = new JObject
                {
                    ["page"] = page, ["pages"] = (records.Count + limit - 1) / limit, ["results"] = records.Count, ["results_per_page"] = limit, ["limit"] = limit
                }
            });
        }

        private static StandInResponse Refuse(int status, string message) => StandInResponse.Json(new JObject { ["success"] = false, ["message"] = message }, status);

        private static RegionInfo Region(string iso2)
        {
            try { return iso2 != null && iso2.Length == 2 ? new RegionInfo(iso2) : null; } catch (ArgumentException) { return null; }
        }

        private static string Time(DateTime utc) => utc.ToString("yyyy-MM-ddTHH:mm:ss+00:00", CultureInfo.InvariantCulture);

        private static string Day(JToken time) => DateTime.Parse((string)time, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal).ToString("yyyy-MM-dd");
    }
}
