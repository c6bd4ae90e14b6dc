// Stands in for the webCRM REST API of one account at https://api.webcrm.com, for the endpoints the
// webCRM connector calls: the sign-in with the account's application token, the queries (the
// SQL-like scripts the connector sends, a page at a time), organisations (read, create, update),
// persons (create, update), deliveries (update, their quotation lines) and the field metadata. It
// keeps what it is sent and answers reads and queries from that store. Access tokens expire after
// TokenLifetime; a wrong application token, a wrong or expired access token, an unknown record or
// an invalid one is refused, with the issues in webCRM's XML error form.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace WebCrmApi
{
    public class WebCrmStandIn : StandInServer
    {
        public const string Host = "api.webcrm.com";

        /// <summary>The record types (and query tables) the account keeps.</summary>
        public static readonly string[] Types = { "Organisation", "Person", "Delivery", "QuotationLine" };

        private readonly Dictionary<string, DateTime> _tokens = new Dictionary<string, DateTime>();

        public string ApplicationToken { get; }

        /// <summary>How long an access token is accepted after the sign-in that issued it.</summary>
        public TimeSpan TokenLifetime { get; set; } = TimeSpan.FromHours(1);

        public WebCrmStandIn(string applicationToken)
        {
            ApplicationToken = applicationToken;

            Route("POST", "/Auth/ApiLogin", Login);
            Route("GET", "/Queries", Query);
            Route("GET", "/Fields/Metadata", r => StandInResponse.Json(new JArray(Store["FieldMetadata"])));
            Route("GET", "/Organisations/{id}", r => Read("Organisation", r.Values["id"]));
            Route("POST", "/Organisations", r => Create("Organisation", r));
            Route("PUT", "/Organisations/{id}", r => Update("Organisation", r));
            Route("POST", "/Persons", r => Create("Person", r));
            Route("PUT", "/Persons/{id}", r => Update("Person", r));
            Route("PUT", "/Deliveries/{id}", r => Update("Delivery", r));
            Route("GET", "/Deliveries/{id}/QuotationLines", Lines);
            Start(Host);
        }

        #region Seeding

        /// <summary>Empties the account, forgets the requests and the tokens, and gives tokens their usual lifetime.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
            lock (_tokens) _tokens.Clear();
            TokenLifetime = TimeSpan.FromHours(1);
        }

        /// <summary>Creates a record as webCRM's own screens do, with the given field values (full field names, e.g. OrganisationName).</summary>
        public JObject Add(string type, object fields)
        {
            var record = NewRecord(type);
            Write(type, record, JObject.FromObject(fields));
            Store[type].Add(record);
            return record;
        }

        /// <summary>Defines a field of the account, as the field settings screen does.</summary>
        public JObject AddField(string friendlyName, string label, string displayType, params string[] choices)
        {
            var field = new JObject
            {
                ["FieldMetadataId"] = Store.NextId(),
                ["FieldMetadataDbFieldName"] = friendlyName.ToLowerInvariant(),
                ["FieldMetadataFriendlyFieldName"] = friendlyName,
                ["FieldMetadataLabel"] = label,
                ["FieldMetadataDisplayType"] = displayType,
                ["FieldMetadataSortOrder"] = Store["FieldMetadata"].Count + 1,
                ["FieldMetadataDropdownListData"] = new JArray(choices.Select(c => new JObject { ["Text"] = c, ["Value"] = c }))
            };
            Store["FieldMetadata"].Add(field);
            return field;
        }

        public JObject Find(string type, long id) => Store[type].FirstOrDefault(r => (long)r[type + "Id"] == id);

        /// <summary>Dates a record's last change, as if it was made then.</summary>
        public static JObject Modified(JObject record, string type, string when)
        {
            record[type + "UpdatedAt"] = when;
            return record;
        }

        #endregion

        #region Authentication

        private StandInResponse Login(StandInRequest request)
        {
            if (request.Headers["authCode"] != ApplicationToken)
            {
                return StandInResponse.Json(new JObject { ["IsError"] = true, ["Error"] = "invalid_grant", ["ErrorDescription"] = "The application token is not valid." }, 400);
            }
            var token = Guid.NewGuid().ToString("N");
            lock (_tokens) _tokens[token] = DateTime.UtcNow + TokenLifetime;
            return StandInResponse.Json(new JObject
            {
                ["AccessToken"] = token,
                ["RefreshToken"] = Guid.NewGuid().ToString("N"),
                ["ExpiresIn"] = (long)TokenLifetime.TotalSeconds,
                ["TokenType"] = "Bearer",
                ["IsError"] = false
            });
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (request.Path == "/Auth/ApiLogin")
            {
                return null;
            }
            var header = request.Headers["Authorization"] ?? "";
            lock (_tokens)
            {
                if (!header.StartsWith("Bearer ") || !_tokens.TryGetValue(header.Substring(7), out var expiry))
                {
                    return Error(401, "Unauthorized", "The access token is not valid.");
                }
                if (expiry <= DateTime.UtcNow)
                {
                    return Error(401, "Unauthorized", "The access token has expired.");
                }
            }
            return null;
        }

        #endregion

        #region Records

        private StandInResponse Query(StandInRequest request)
        {
            WebCrmQuery query;
            try
            {
                query = WebCrmQuery.Parse(request.Query["script"] ?? "");
            }
            catch (FormatException ex)
            {
                return Error(400, "ValidationError", ex.Message);
            }
            if (!Types.Contains(query.Table))
            {
                return Error(400, "ValidationError", $"Invalid object name '{query.Table}'.");
            }
            var rows = Store[query.Table].Where(query.Matches).Select(query.Project);
            return Page(rows, request);
        }

        private StandInResponse Read(string type, string id)
        {
            var record = Find(type, id);
            return record == null ? NotFound(type, id) : StandInResponse.Json(record);
        }

        private StandInResponse Create(string type, StandInRequest request)
        {
            var fields = (JObject)request.Json();
            var issues = Invalid(type, fields, true);
            if (issues.Count > 0)
            {
                return Error(400, "ValidationError", issues.ToArray());
            }
            var record = NewRecord(type);
            Write(type, record, fields);
            Store[type].Add(record);
            return StandInResponse.Json(record[type + "Id"]);
        }

        private StandInResponse Update(string type, StandInRequest request)
        {
            var record = Find(type, request.Values["id"]);
            if (record == null)
            {
                return NotFound(type, request.Values["id"]);
            }
            var fields = (JObject)request.Json();
            var issues = Invalid(type, fields, false);
            if (issues.Count > 0)
            {
                return Error(400, "ValidationError", issues.ToArray());
            }
            Write(type, record, fields);
            return StandInResponse.Json(record[type + "Id"]);
        }

        /// <summary>The quotation lines of a delivery (those of its opportunity id).</summary>
        private StandInResponse Lines(StandInRequest request)
        {
            var delivery = Find("Delivery", request.Values["id"]);
            if (delivery == null)
            {
                return NotFound("Delivery", request.Values["id"]);
            }
            return Page(Store["QuotationLine"].Where(l => (string)l["QuotationLineOpportunityId"] == (string)delivery["DeliveryId"]), request);
        }

        private JObject NewRecord(string type)
        {
            var now = JsonStore.Now();
            return new JObject { [type + "Id"] = Store.NextId(), [type + "CreatedAt"] = now, [type + "CreatedBy"] = "API", [type + "UpdatedAt"] = now };
        }

        /// <summary>Sets the fields sent, except those webCRM sets itself, and the updated time.</summary>
        private static void Write(string type, JObject record, JObject fields)
        {
            foreach (var field in fields.Properties().Where(f => !ReadOnly(type, f.Name)))
            {
                record[field.Name] = field.Value.DeepClone();
            }
            record[type + "UpdatedAt"] = JsonStore.Now();
        }

        private static bool ReadOnly(string type, string field) => new[] { "Id", "CreatedAt", "CreatedBy", "UpdatedAt", "UpdatedBy" }.Any(f => field == type + f);

        /// <summary>The issues of the fields sent: unknown fields, a missing name, references to records the account lacks.</summary>
        private List<string> Invalid(string type, JObject fields, bool creating)
        {
            var issues = fields.Properties().Where(f => !f.Name.StartsWith(type)).Select(f => $"'{f.Name}' is not a field of {type}.").ToList();
            if (type == "Organisation" && (creating || fields["OrganisationName"] != null) && string.IsNullOrWhiteSpace((string)fields["OrganisationName"]))
            {
                issues.Add("OrganisationName is required.");
            }
            if (type != "Organisation")
            {
                var organisationId = (string)fields[type + "OrganisationId"];
                if (creating && type == "Person" && organisationId == null)
                {
                    issues.Add("PersonOrganisationId is required.");
                }
                else if (organisationId != null && Find("Organisation", organisationId) == null)
                {
                    issues.Add($"{type}OrganisationId {organisationId} does not refer to an existing organisation.");
                }
            }
            return issues;
        }

        private JObject Find(string type, string id) => long.TryParse(id, out var number) ? Find(type, number) : null;

        /// <summary>The page (numbered from 1) of the Size rows asked for.</summary>
        private static StandInResponse Page(IEnumerable<JObject> rows, StandInRequest request)
        {
            var page = int.TryParse(request.Query["Page"], out var p) && p > 0 ? p : 1;
            var size = int.TryParse(request.Query["Size"], out var s) && s > 0 ? s : 25;
            return StandInResponse.Json(new JArray(rows.Skip((page - 1) * size).Take(size)));
        }

        private static StandInResponse NotFound(string type, string id) => Error(404, "NotFound", $"{type} with id {id} was not found.");

        /// <summary>An error in webCRM's form: a ValidationErrorDto in XML with its issues.</summary>
        private static StandInResponse Error(int status, string type, params string[] issues)
        {
            var xml = new StringBuilder("<ValidationErrorDto><Issues>");
            foreach (var issue in issues)
            {
                xml.Append("<String>").Append(SecurityElement.Escape(issue)).Append("</String>");
            }
            xml.Append("</Issues><Type>").Append(type).Append("</Type></ValidationErrorDto>");
            return new StandInResponse { Status = status, Content = Encoding.UTF8.GetBytes(xml.ToString()), ContentType = "application/xml; charset=utf-8" };
        }

        #endregion
    }
}
