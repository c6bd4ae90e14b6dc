// Stands in for the Campaign Monitor API (https://api.createsend.com/api/v3.3/) of one account, for
// the calls the Campaign Monitor connector makes: a client's lists, a list's custom fields, its
// subscribers by state (Active, Unconfirmed, Unsubscribed, Bounced, Deleted) a page at a time from
// a date on, and one subscriber read, added, updated (a new address, name, custom fields,
// resubscribed), unsubscribed, deleted or imported in bulk, and the subscriber's actions on the
// account's campaigns. It keeps what it is sent and answers from it. A request without the
// account's API key as its Basic user name gets 401; an unknown client, list or subscriber, an
// invalid address, an address already in the list and a custom field value that does not fit the
// field's type are answered with the API's error code and message (400).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace CampaignMonitorApi
{
    public class CampaignMonitorStandIn : StandInServer
    {
        public const string Host = "api.createsend.com";
        private const string Api = "/api/v3.3/";
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";
        private const string NotInList = "Subscriber not in list or has already been removed.";
        private static readonly string[] States = { "Active", "Unconfirmed", "Unsubscribed", "Bounced", "Deleted" };

        public string ApiKey { get; }

        public CampaignMonitorStandIn(string apiKey)
        {
            ApiKey = apiKey;

            Route("GET", Api + "clients/{client}/lists.json", r => Client(r) == null ? Error(102, "Invalid ClientID")
                : Answer(new JArray(Store["lists"].Where(l => (string)l["ClientID"] == r.Values["client"]).Select(l => new JObject { ["ListID"] = l["ListID"], ["Name"] = l["Name"] }))));
            Route("GET", Api + "lists/{list}/customfields.json", r => List(r) == null ? Error(101, "Invalid ListID")
                : Answer(new JArray(Fields(r.Values["list"]).Select(f => new JObject { ["FieldName"] = f["FieldName"], ["Key"] = f["Key"], ["DataType"] = f["DataType"] }))));
            Route("GET", Api + "lists/{list}/{state}.json", SubscribersPage);
            Route("GET", Api + "subscribers/{list}/history.json", History);
            Route("GET", Api + "subscribers/{list}.json", r => List(r) == null ? Error(101, "Invalid ListID")
                : Subscriber(r.Values["list"], r.Query["email"]) is JObject subscriber ? Answer(View(subscriber)) : Error(203, NotInList));
            Route("POST", Api + "subscribers/{list}/import.json", Import);
            Route("POST", Api + "subscribers/{list}/unsubscribe.json", r => SetState(r, (string)r.Json()?["EmailAddress"], "Unsubscribed"));
            Route("POST", Api + "subscribers/{list}.json", Add);
            Route("PUT", Api + "subscribers/{list}.json", Update);
            Route("DELETE", Api + "subscribers/{list}.json", r => SetState(r, r.Query["email"], "Deleted"));

            Start(Host);
        }

        #region Seeding

        /// <summary>Empties the account.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
        }

        public JObject AddClient(string name) => Keep("clients", new JObject { ["ClientID"] = NewId(), ["Name"] = name });

        public JObject AddList(JObject client, string name) => Keep("lists", new JObject { ["ListID"] = NewId(), ["ClientID"] = client["ClientID"], ["Name"] = name });

        /// <summary>A custom field of the list; its key is the name in brackets, without spaces.</summary>
        public JObject AddField(JObject list, string name, string dataType) =>
            Keep("customfields", new JObject { ["ListID"] = list["ListID"], ["FieldName"] = name, ["Key"] = "[" + name.Replace(" ", "") + "]", ["DataType"] = dataType });

        public JObject AddSubscriber(JObject list, string email, string name, string state, params string[] fieldsAndValues)
        {
            var fields = new JArray();
            for (var i = 0; i < fieldsAndValues.Length; i += 2)
            {
                fields.Add(new JObject { ["Key"] = fieldsAndValues[i], ["Value"] = fieldsAndValues[i + 1] });
            }
            return Keep("subscribers", new JObject { ["ListID"] = list["ListID"], ["EmailAddress"] = email, ["Name"] = name, ["Date"] = DateTime.Now.ToString(DateFormat), ["State"] = state, ["CustomFields"] = fields, ["ReadsEmailWith"] = "" });
        }

        /// <summary>Something the subscriber did with a campaign (Open, Click, Unsubscribe ...).</summary>
        public JObject AddAction(JObject list, string email, string campaign, string action) =>
            Keep("actions", new JObject { ["ListID"] = list["ListID"], ["EmailAddress"] = email, ["Campaign"] = campaign, ["Event"] = action, ["Date"] = DateTime.Now.ToString(DateFormat) });

        /// <summary>The subscriber of that address in the list, as kept.</summary>
        public JObject Subscriber(string listId, string email) =>
            Store["subscribers"].FirstOrDefault(s => (string)s["ListID"] == listId && string.Equals((string)s["EmailAddress"], email?.Trim(), StringComparison.OrdinalIgnoreCase));

        /// <summary>The values of a subscriber's custom field.</summary>
        public static string[] Values(JObject subscriber, string field) => subscriber["CustomFields"].Where(f => (string)f["Key"] == field).Select(f => (string)f["Value"]).ToArray();

        private JObject Keep(string name, JObject record)
        {
            Store[name].Add(record);
            return record;
        }

        private static string NewId() => Guid.NewGuid().ToString("N");

        #endregion

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            var header = request.Headers["Authorization"] ?? "";
            if (!header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                return Error(50, "Must supply a valid HTTP Basic Authorization header", 401);
            }
            var user = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim())).Split(':')[0];
            return user == ApiKey ? null : Error(100, "Invalid API Key", 401);
        }

        private JObject Client(StandInRequest request) => Store["clients"].FirstOrDefault(c => (string)c["ClientID"] == request.Values["client"]);

        private JObject List(StandInRequest request) => Store["lists"].FirstOrDefault(l => (string)l["ListID"] == request.Values["list"]);

        private IEnumerable<JObject> Fields(string listId) => Store["customfields"].Where(f => (string)f["ListID"] == listId);

        private static JObject View(JObject subscriber) => new JObject
        {
            ["EmailAddress"] = subscriber["EmailAddress"], ["Name"] = subscriber["Name"], ["Date"] = subscriber["Date"], ["State"] = subscriber["State"],
            ["CustomFields"] = subscriber["CustomFields"].DeepClone(), ["ReadsEmailWith"] = subscriber["ReadsEmailWith"]
        };

        private StandInResponse SubscribersPage(StandInRequest request)
        {
            var state = States.FirstOrDefault(s => s.Equals(request.Values["state"], StringComparison.OrdinalIgnoreCase));
            if (List(request) == null || state == null)
            {
                return List(request) == null ? Error(101, "Invalid ListID") : StandInResponse.Json(new JObject { ["Code"] = 404, ["Message"] = "Not Found" }, 404);
            }
            if (!DateTime.TryParseExact(request.Query["date"], new[] { DateFormat, "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var from))
            {
                return Error(1, "Invalid date");
            }
            var page = int.Parse(request.Query["page"] ?? "1");
            var pageSize = int.Parse(request.Query["pagesize"] ?? "1000");
            if (page < 1 || pageSize < 10 || pageSize > 1000)
            {
                return Error(1, "Page size must be between 10 and 1000");
            }
            var orderField = (request.Query["orderfield"] ?? "email").ToLowerInvariant();
            Func<JObject, string> key = s => orderField == "name" ? (string)s["Name"] : orderField == "date" ? (string)s["Date"] : (string)s["EmailAddress"];
            var all = Store["subscribers"].Where(s => (string)s["ListID"] == request.Values["list"] && (string)s["State"] == state
                && DateTime.ParseExact((string)s["Date"], DateFormat, CultureInfo.InvariantCulture) >= from);
            all = request.Query["orderdirection"] == "desc" ? all.OrderByDescending(key, StringComparer.OrdinalIgnoreCase) : all.OrderBy(key, StringComparer.OrdinalIgnoreCase);
            var results = all.ToList();
            var onPage = results.Skip((page - 1) * pageSize).Take(pageSize).Select(View).ToList();
            return Answer(new JObject
            {
                ["Results"] = new JArray(onPage), ["ResultsOrderedBy"] = orderField, ["OrderDirection"] = request.Query["orderdirection"] ?? "asc",
                ["PageNumber"] = page, ["PageSize"] = pageSize, ["RecordsOnThisPage"] = onPage.Count,
                ["TotalNumberOfRecords"] = results.Count, ["NumberOfPages"] = (results.Count + pageSize - 1) / pageSize
            });
        }

        private StandInResponse History(StandInRequest request)
        {
            var listId = request.Values["list"];
            if (Subscriber(listId, request.Query["email"]) == null)
            {
                return Error(203, NotInList);
            }
            var actions = Store["actions"].Where(a => (string)a["ListID"] == listId && string.Equals((string)a["EmailAddress"], request.Query["email"], StringComparison.OrdinalIgnoreCase));
            return Answer(new JArray(actions.GroupBy(a => (string)a["Campaign"]).Select(g => new JObject
            {
                ["Name"] = g.Key, ["Type"] = "Campaign",
                ["Actions"] = new JArray(g.Select(a => new JObject { ["Event"] = a["Event"], ["Date"] = a["Date"] }))
            })));
        }

        private StandInResponse Add(StandInRequest request)
        {
            var listId = request.Values["list"];
            var sent = (JObject)request.Json();
            var email = ((string)sent["EmailAddress"])?.Trim();
            var refused = List(request) == null ? Error(101, "Invalid ListID") : CheckEmail(email) ?? CheckFields(listId, sent["CustomFields"]);
            if (refused != null)
            {
                return refused;
            }
            var subscriber = Subscriber(listId, email);
            if (subscriber == null)
            {
                subscriber = AddSubscriber(List(request), email, (string)sent["Name"], "Active");
            }
            else
            {
                // Adding an address the list holds updates it; one that has left stays out unless resubscribed.
                subscriber["Name"] = sent["Name"];
                if ((bool?)sent["Resubscribe"] == true) Move(subscriber, "Active");
            }
            SetFields(subscriber, sent["CustomFields"]);
            return StandInResponse.Json(subscriber["EmailAddress"], 201);
        }

        private StandInResponse Update(StandInRequest request)
        {
            var listId = request.Values["list"];
            var subscriber = Subscriber(listId, request.Query["email"]);
            if (subscriber == null)
            {
                return List(request) == null ? Error(101, "Invalid ListID") : Error(203, NotInList);
            }
            var sent = (JObject)request.Json();
            var email = ((string)sent["EmailAddress"])?.Trim();
            var other = Subscriber(listId, email);
            var refused = CheckEmail(email) ?? (other != null && other != subscriber ? Error(208, "Subscriber already exists with that email address") : null) ?? CheckFields(listId, sent["CustomFields"]);
            if (refused != null)
            {
                return refused;
            }
            subscriber["EmailAddress"] = email;
            subscriber["Name"] = sent["Name"];
            SetFields(subscriber, sent["CustomFields"]);
            if ((bool?)sent["Resubscribe"] == true) Move(subscriber, "Active");
            return StandInResponse.Json(null);
        }

        /// <summary>Unsubscribes or deletes; a subscriber already deleted is no longer in the list.</summary>
        private StandInResponse SetState(StandInRequest request, string email, string state)
        {
            var subscriber = Subscriber(request.Values["list"], email);
            if (subscriber == null || (string)subscriber["State"] == "Deleted")
            {
                return List(request) == null ? Error(101, "Invalid ListID") : Error(203, NotInList);
            }
            Move(subscriber, state);
            return StandInResponse.Json(null);
        }

        private StandInResponse Import(StandInRequest request)
        {
            if (List(request) == null)
            {
                return Error(101, "Invalid ListID");
            }
            var listId = request.Values["list"];
            var sent = (JObject)request.Json();
            var failures = new JArray();
            int existing = 0, added = 0;
            foreach (JObject record in sent["Subscribers"])
            {
                var email = ((string)record["EmailAddress"])?.Trim();
                var refused = CheckEmail(email) ?? CheckFields(listId, record["CustomFields"]);
                if (refused != null)
                {
                    failures.Add(new JObject { ["EmailAddress"] = email, ["Code"] = refused.Body["Code"], ["Message"] = refused.Body["Message"] });
                    continue;
                }
                var subscriber = Subscriber(listId, email);
                if (subscriber == null)
                {
                    subscriber = AddSubscriber(List(request), email, (string)record["Name"], "Active");
                    added++;
                }
                else
                {
                    existing++;
                    subscriber["Name"] = record["Name"];
                    if ((bool?)sent["Resubscribe"] == true) Move(subscriber, "Active");
                }
                SetFields(subscriber, record["CustomFields"]);
            }
            var results = new JObject { ["FailureDetails"] = failures, ["TotalUniqueEmailsSubmitted"] = sent["Subscribers"].Count(), ["TotalExistingSubscribers"] = existing, ["TotalNewSubscribers"] = added };
            return failures.Count == 0 ? StandInResponse.Json(results, 201)
                : StandInResponse.Json(new JObject { ["Code"] = 210, ["Message"] = "Subscriber Import had some failures", ["ResultData"] = results }, 400);
        }

        private static void Move(JObject subscriber, string state)
        {
            if ((string)subscriber["State"] != state)
            {
                subscriber["State"] = state;
                subscriber["Date"] = DateTime.Now.ToString(DateFormat);
            }
        }

        private static StandInResponse CheckEmail(string email) =>
            email != null && Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$") ? null : Error(1, "Invalid Email Address");

        /// <summary>A custom field named by its field name or key; a number or date field takes only a number or a date.</summary>
        private JObject Field(string listId, string key) =>
            Fields(listId).FirstOrDefault(f => (string)f["FieldName"] == key || ((string)f["Key"]).Trim('[', ']') == key?.Trim('[', ']'));

        private StandInResponse CheckFields(string listId, JToken fields)
        {
            foreach (var sent in fields ?? new JArray())
            {
                var field = Field(listId, (string)sent["Key"]);
                var value = (string)sent["Value"];
                if (field == null || string.IsNullOrEmpty(value)) continue;
                if (((string)field["DataType"] == "Number" && !decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out _))
                    || ((string)field["DataType"] == "Date" && !DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out _)))
                {
                    return Error(1, $"Invalid value '{value}' for the custom field '{field["FieldName"]}'");
                }
            }
            return null;
        }

        /// <summary>Each field sent replaces the values it had; an empty value with Clear empties it. Unknown fields are ignored.</summary>
        private void SetFields(JObject subscriber, JToken fields)
        {
            var kept = (JArray)subscriber["CustomFields"];
            foreach (var group in (fields ?? new JArray()).GroupBy(f => Field((string)subscriber["ListID"], (string)f["Key"])).Where(g => g.Key != null))
            {
                var name = (string)group.Key["FieldName"];
                var values = group.Select(f => (string)f["Value"]).Where(v => !string.IsNullOrEmpty(v)).ToList();
                if (values.Count == 0 && !group.Any(f => (bool?)f["Clear"] == true)) continue;
                foreach (var old in kept.Where(f => (string)f["Key"] == name).ToList()) old.Remove();
                values.ForEach(v => kept.Add(new JObject { ["Key"] = name, ["Value"] = v }));
            }
        }

        private static StandInResponse Answer(JToken body) => StandInResponse.Json(body);

        private static StandInResponse Error(int code, string message, int status = 400) => StandInResponse.Json(new JObject { ["Code"] = code, ["Message"] = message }, status);
    }
}
