// Stands in for the Job Adder API v2 (https://api.jobadder.com/v2/) of one account and its token
// endpoint (https://id.jobadder.com/connect/token), for the calls the Job Adder connector makes:
// placements (a page at a time, filtered by approval, update time and the periods of their
// timesheets), one placement, its timesheets by period, one company and one candidate. Date
// filters are ">date" (from that date) and "<date" (up to that date), the date itself included.
// Its sign-in page (https://id.jobadder.com/connect/authorize) sends the browser back with a code
// that the token endpoint exchanges once, for the same redirect address; access tokens are handed
// out as a finished sign-in would and renewed with the refresh token (a new refresh token each
// time); a request without a known, unexpired token gets 401, and a renewal or exchange with a
// wrong client, refresh token or code is refused.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace JobAdderApi
{
    public class JobAdderStandIn : StandInServer
    {
        public const string ApiHost = "api.jobadder.com";
        public const string IdHost = "id.jobadder.com";
        private const string Api = "/v2/";

        private readonly Dictionary<string, DateTime> _accessTokens = new Dictionary<string, DateTime>();
        private readonly HashSet<string> _refreshTokens = new HashSet<string>();

        public string ClientId { get; }
        public string ClientSecret { get; }

        public JobAdderStandIn(string clientId, string clientSecret)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;

            SignInPage("/connect/authorize");
            Route("POST", "/connect/token", Token);
            Route("GET", Api + "placements", Placements);
            Route("GET", Api + "placements/{id}", r => Record("placements", "placementId", r.Values["id"]));
            Route("GET", Api + "placements/{id}/timesheets", Timesheets);
            Route("GET", Api + "companies/{id}", r => Record("companies", "companyId", r.Values["id"]));
            Route("GET", Api + "candidates/{id}", r => Record("candidates", "candidateId", r.Values["id"]));

            Start(ApiHost, IdHost);
        }

        #region Sign-in and seeding

        /// <summary>Empties the account and forgets every token.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
            lock (_accessTokens)
            {
                _accessTokens.Clear();
                _refreshTokens.Clear();
            }
        }

        /// <summary>
        /// The tokens a finished sign-in gives: an access token that lasts the given time (a
        /// negative time gives one that has already expired) and a refresh token.
        /// </summary>
        public (string AccessToken, DateTime Expiry, string RefreshToken) SignIn(TimeSpan lifetime)
        {
            var access = "ja-at-" + Guid.NewGuid().ToString("N");
            var refresh = "ja-rt-" + Guid.NewGuid().ToString("N");
            var expiry = DateTime.Now.Add(lifetime);
            lock (_accessTokens)
            {
                _accessTokens[access] = expiry;
                _refreshTokens.Add(refresh);
            }
            return (access, expiry, refresh);
        }

        #endregion

        #region Authentication

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (!request.Path.StartsWith(Api))
            {
                return null;
            }
            var header = request.Headers["Authorization"] ?? "";
            var token = header.StartsWith("Bearer ") ? header.Substring(7) : null;
            lock (_accessTokens)
            {
                if (token == null || !_accessTokens.TryGetValue(token, out var expiry))
                {
                    return StandInResponse.Json(new JObject { ["message"] = "The access token is missing or not valid" }, 401);
                }
                if (expiry <= DateTime.Now)
                {
                    return StandInResponse.Json(new JObject { ["message"] = "The access token has expired" }, 401);
                }
            }
            return null;
        }

        private StandInResponse Token(StandInRequest request)
        {
            var form = HttpUtility.ParseQueryString(request.Text);
            if (form["client_id"] != ClientId || form["client_secret"] != ClientSecret)
            {
                return StandInResponse.Json(new JObject { ["error"] = "invalid_client" }, 400);
            }
            if (form["grant_type"] != "refresh_token" && form["grant_type"] != "authorization_code")
            {
                return StandInResponse.Json(new JObject { ["error"] = "unsupported_grant_type" }, 400);
            }
            lock (_accessTokens)
            {
                if (form["grant_type"] == "authorization_code" ? !RedeemSignInCode(form["code"], form["redirect_uri"]) : !_refreshTokens.Remove(form["refresh_token"] ?? ""))
                {
                    return StandInResponse.Json(new JObject { ["error"] = "invalid_grant" }, 400);
                }
            }
            var tokens = SignIn(TimeSpan.FromHours(1));
            return StandInResponse.Json(new JObject
            {
                ["access_token"] = tokens.AccessToken,
                ["expires_in"] = 3600,
                ["token_type"] = "Bearer",
                ["refresh_token"] = tokens.RefreshToken,
                ["api"] = "https://" + ApiHost + "/v2"
            });
        }

        #endregion

        #region Records

        private StandInResponse Placements(StandInRequest request)
        {
            IEnumerable<JObject> placements = Store["placements"];
            var approved = request.Query["approved"];
            if (approved != null)
            {
                placements = placements.Where(p => (bool?)p["approved"] == bool.Parse(approved));
            }
            var updated = Range(request, "updatedAt");
            placements = placements.Where(p => updated((string)p["updatedAt"]));
            if (request.Query["timesheet.period"] != null)
            {
                var period = Range(request, "timesheet.period");
                placements = placements.Where(p => Store["timesheets"].Any(t => (int)t["placementId"] == (int)p["placementId"] && period((string)t["period"])));
            }
            return Page(request, placements.ToList());
        }

        private StandInResponse Timesheets(StandInRequest request)
        {
            if (!Store["placements"].Any(p => (string)p["placementId"] == request.Values["id"]))
            {
                return StandInResponse.Json(new JObject { ["message"] = "Placement not found" }, 404);
            }
            var period = Range(request, "period");
            return Page(request, Store["timesheets"].Where(t => (string)t["placementId"] == request.Values["id"] && period((string)t["period"])).ToList());
        }

        private StandInResponse Record(string list, string key, string id)
        {
            var record = Store[list].FirstOrDefault(r => (string)r[key] == id);
            return record == null ? StandInResponse.Json(new JObject { ["message"] = "Not found" }, 404) : StandInResponse.Json(record);
        }

        /// <summary>A page of the list (limit and offset), with the link to the next page when there is one.</summary>
        private StandInResponse Page(StandInRequest request, List<JObject> records)
        {
            var limit = int.Parse(request.Query["limit"] ?? "100");
            var offset = int.Parse(request.Query["offset"] ?? "0");
            if (limit < 1 || limit > 1000 || offset < 0)
            {
                return StandInResponse.Json(new JObject { ["message"] = "limit must be 1 to 1000 and offset 0 or more" }, 400);
            }
            var links = new JObject { ["self"] = ExternalUrl(request).TrimEnd('/') + request.Path + "?offset=" + offset };
            if (offset + limit < records.Count)
            {
                links["next"] = ExternalUrl(request).TrimEnd('/') + request.Path + "?offset=" + (offset + limit);
            }
            return StandInResponse.Json(new JObject
            {
                ["items"] = new JArray(records.Skip(offset).Take(limit)),
                ["totalCount"] = records.Count,
                ["links"] = links
            });
        }

        /// <summary>Whether a date falls within the query's ">from" and "<to" values of that name (each included).</summary>
        private static Func<string, bool> Range(StandInRequest request, string name)
        {
            var bounds = (request.Query.GetValues(name) ?? new string[0]).ToList();
            if (bounds.Any(b => b.Length < 2 || (b[0] != '>' && b[0] != '<')))
            {
                throw new ArgumentException($"{name} must be >date or <date");
            }
            var from = bounds.Where(b => b[0] == '>').Select(b => Parse(b.Substring(1))).DefaultIfEmpty(DateTime.MinValue).Max();
            var to = bounds.Where(b => b[0] == '<').Select(b => Parse(b.Substring(1))).DefaultIfEmpty(DateTime.MaxValue).Min();
            return value => value != null && Parse(value) >= from && Parse(value) <= to;
        }

        private static DateTime Parse(string value) => DateTime.Parse(value, CultureInfo.InvariantCulture);

        #endregion
    }
}
