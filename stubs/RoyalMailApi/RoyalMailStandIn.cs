// Stands in for the Royal Mail tracking API (v2) of one client at https://api.royalmail.net, for the
// call the Royal Mail connector makes: the summaries of up to 30 mail pieces named in one
// comma-separated mailPieceId. It keeps the mail pieces it is given with their tracking events, and
// answers each summary from the piece's latest event. Pieces it does not hold are left out of the
// answer; when it holds none of those asked it answers 404 with an error per number. It answers 401
// to a wrong client id or secret, and 400 when the terms header is missing or more than 30 numbers
// are asked for.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace RoyalMailApi
{
    public class RoyalMailStandIn : StandInServer
    {
        public const string Host = "api.royalmail.net";

        public string ClientId { get; }
        public string ClientSecret { get; }

        public RoyalMailStandIn(string clientId, string clientSecret)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;

            Route("GET", "/mailpieces/v2/summary", Summaries);
            Start(Host);
        }

        /// <summary>Forgets the mail pieces and the requests.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
        }

        /// <summary>A mail piece posted with a product, from one country to another.</summary>
        public JObject AddMailPiece(string id, string productName, string origin = "GB", string destination = "GB")
        {
            var piece = new JObject
            {
                ["mailPieceId"] = id,
                ["productId"] = productName.Replace(" ", "").ToUpperInvariant(),
                ["productName"] = productName,
                ["originCountryCode"] = origin,
                ["destinationCountryCode"] = destination,
                ["events"] = new JArray()
            };
            Store["mailpieces"].Add(piece);
            return piece;
        }

        /// <summary>A tracking event of a mail piece it holds.</summary>
        public void AddEvent(string id, string code, string name, string location, DateTime time, string statusCategory)
        {
            var piece = Store["mailpieces"].Single(p => (string)p["mailPieceId"] == id);
            ((JArray)piece["events"]).Add(new JObject
            {
                ["eventCode"] = code, ["eventName"] = name, ["locationName"] = location, ["statusCategory"] = statusCategory,
                ["eventDateTime"] = time.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)
            });
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (request.Headers["X-IBM-Client-Id"] != ClientId || request.Headers["X-IBM-Client-Secret"] != ClientSecret)
            {
                return StandInResponse.Json(new JObject { ["httpCode"] = "401", ["httpMessage"] = "Unauthorized", ["moreInformation"] = "Client id not registered or secret not valid." }, 401);
            }
            return null;
        }

        private StandInResponse Summaries(StandInRequest request)
        {
            if (request.Headers["X-Accept-RMG-Terms"] != "yes")
            {
                return Errors(400, new[] { ("E0004", "The terms and conditions have not been accepted", "Send the header X-Accept-RMG-Terms: yes") });
            }
            var ids = (request.Query["mailPieceId"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(i => i.Trim()).ToList();
            if (ids.Count == 0 || ids.Count > 30)
            {
                return Errors(400, new[] { ("E1143", "Between 1 and 30 mail piece ids must be given", "Check the mailPieceId parameter") });
            }
            var pieces = ids.Select(id => Store["mailpieces"].FirstOrDefault(p => (string)p["mailPieceId"] == id)).Where(p => p != null).ToList();
            if (pieces.Count == 0)
            {
                return Errors(404, ids.Select(id => ("E1142", $"Barcode reference {id} isn't recognised", "Please check the barcode reference and try again")));
            }
            return StandInResponse.Json(new JObject { ["mailPieces"] = new JArray(pieces.Select(Answer)) });
        }

        /// <summary>A mail piece as the summary answers it, its status from the latest event.</summary>
        private JObject Answer(JObject piece)
        {
            var id = (string)piece["mailPieceId"];
            var latest = piece["events"].OrderBy(e => (string)e["eventDateTime"]).LastOrDefault();
            var summary = new JObject
            {
                ["uniqueItemId"] = id,
                ["oneDBarcode"] = id,
                ["productId"] = piece["productId"],
                ["productName"] = piece["productName"],
                ["originCountryCode"] = piece["originCountryCode"],
                ["originCountryName"] = new RegionInfo((string)piece["originCountryCode"]).EnglishName,
                ["destinationCountryCode"] = piece["destinationCountryCode"],
                ["destinationCountryName"] = new RegionInfo((string)piece["destinationCountryCode"]).EnglishName
            };
            if (latest != null)
            {
                summary["lastEventCode"] = latest["eventCode"];
                summary["lastEventName"] = latest["eventName"];
                summary["lastEventDateTime"] = latest["eventDateTime"];
                summary["lastEventLocationName"] = latest["locationName"];
                summary["statusCategory"] = latest["statusCategory"];
                summary["statusDescription"] = latest["eventName"];
                summary["summaryLine"] = $"{latest["eventName"]} at {latest["locationName"]}";
            }
            return new JObject
            {
                ["mailPieceId"] = id,
                ["status"] = "200",
                ["carrierShortName"] = "RM",
                ["carrierFullName"] = "Royal Mail Group Ltd",
                ["summary"] = summary,
                ["links"] = new JObject
                {
                    ["events"] = new JObject { ["href"] = $"/mailpieces/v2/{id}/events", ["title"] = "Events", ["description"] = "Get events" }
                }
            };
        }

        private static StandInResponse Errors(int status, IEnumerable<(string Code, string Description, string Resolution)> errors) => StandInResponse.Json(new JObject
        {
            ["httpCode"] = status.ToString(),
            ["httpMessage"] = status == 404 ? "Not Found" : "Bad Request",
            ["errors"] = new JArray(errors.Select(e => new JObject { ["errorCode"] = e.Code, ["errorDescription"] = e.Description, ["errorResolution"] = e.Resolution }))
        }, status);
    }
}
