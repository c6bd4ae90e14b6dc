// Stands in for the B2B Wave REST API of one shop, served at <Url>api/ (the connection's URL setting),
// for the calls the B2B Wave connector makes: each resource (vat_groups, products, customers ...) is
// a list that GET {resource}.json answers, filtered by "<field>_eq" query parameters; POST
// {resource}.json adds the record sent (unwrapped from its root name) and PATCH {resource}/{id}.json
// changes it. A request without the shop's app code and API token (basic sign-in) is refused with a
// 401 and the API's error body.
using System;
using System.Linq;
using System.Text;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace B2BWaveApi
{
    public class B2BWaveStandIn : StandInServer
    {
        public string AppCode { get; }
        public string ApiToken { get; }

        /// <summary>The URL a connection is given, ending with /api/.</summary>
        public string ApiUrl => Url + "api/";

        public B2BWaveStandIn(string appCode, string apiToken)
        {
            AppCode = appCode;
            ApiToken = apiToken;

            Route("GET", "/api/{resource}.json", List);
            Route("GET", "/api/{resource}", List);
            Route("POST", "/api/{resource}.json", Add);
            Route("POST", "/api/{resource}", Add);
            Route("PATCH", "/api/{resource}/{id}.json", Change);
            Route("PATCH", "/api/{resource}/{id}", Change);
            Start();
        }

        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            var expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(AppCode + ":" + ApiToken));
            if (request.Headers["Authorization"] == expected) return null;
            return StandInResponse.Json(new JObject { ["status"] = "401", ["error"] = "Unauthorized" }, 401);
        }

        private StandInResponse List(StandInRequest request)
        {
            var records = Store[request.Values["resource"]].AsEnumerable();
            foreach (string key in request.Query.AllKeys.Where(k => k != null && k.EndsWith("_eq")))
            {
                var field = key.Substring(0, key.Length - 3);
                var value = request.Query[key];
                records = records.Where(r => string.Equals((string)r[field], value, StringComparison.OrdinalIgnoreCase));
            }
            return StandInResponse.Json(new JArray(records));
        }

        private static JObject Body(StandInRequest request)
        {
            var body = (JObject)request.Json();
            // A body sent under its root name, e.g. {"product": {...}}, is unwrapped.
            return body.Count == 1 && body.First is JProperty p && p.Value is JObject inner ? inner : body;
        }

        private StandInResponse Add(StandInRequest request)
        {
            var record = Body(request);
            if (record.Properties().All(p => p.Value.Type == JTokenType.Null || p.Value.Type == JTokenType.Object))
                return StandInResponse.Json(new JObject { ["status"] = "422", ["error"] = "The record is empty" }, 422);
            record["id"] = Store.NextId().ToString();
            Store.Add(request.Values["resource"], record);
            return StandInResponse.Json(record, 201);
        }

        private StandInResponse Change(StandInRequest request)
        {
            var record = Store[request.Values["resource"]].FirstOrDefault(r => (string)r["id"] == request.Values["id"]);
            if (record == null)
                return StandInResponse.Json(new JObject { ["status"] = "404", ["error"] = "Not found" }, 404);
            Store.Update(record, Body(request));
            return StandInResponse.Json(record);
        }
    }
}
