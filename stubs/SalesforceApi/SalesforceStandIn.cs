// Stands in for one Salesforce organisation, served as https://login.salesforce.com (its OAuth token
// endpoint and SOAP login) and https://<instance host> (/etc/hosts names for 127.0.0.1), and on
// its plain http://127.0.0.1:port/ URL for connections that hold the instance URL. It answers the
// calls the Salesforce connectors make: the OAuth sign-in page (no page to fill in: it sends the
// browser on with a code), the authorization-code grant (a code once) and the refresh-token grant,
// the identity URL (the user and organisation of the session), the SOAP API (login, query,
// queryMore, create, update), the REST API (describe, sobjects create/update/upsert/delete,
// SOQL queries with paging, composite batch and composite sobjects, in XML or JSON), and the Bulk
// API (jobs, XML or CSV batches, batch lists and results). It keeps the records it is sent per
// object and checks them against the object's fields (unknown or read-only fields, types, lengths,
// restricted picklists, references, required fields). Sessions are the access tokens it issues:
// wrong credentials, an unknown refresh token and an expired or unknown session are refused.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace SalesforceApi
{
    public class SalesforceStandIn : StandInServer
    {
        public const string LoginHost = "login.salesforce.com";
        public const string InstanceHost = "quaberia-test.my.salesforce.com";
        public const string ClientId = "YOUR_CLIENT_ID";
        public const string ClientSecret = "YOUR_CLIENT_SECRET";

        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Partner = "urn:partner.soap.sforce.com";
        private static readonly XNamespace SObjectNs = "urn:sobject.partner.soap.sforce.com";
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        private static readonly XNamespace Async = "http://www.force.com/2009/06/asyncapi/dataload";

        private readonly Dictionary<string, DateTime> _sessions = new Dictionary<string, DateTime>();
        private readonly Dictionary<string, (Soql Query, List<JObject> Rows, int Next)> _cursors = new Dictionary<string, (Soql, List<JObject>, int)>();
        private readonly Dictionary<string, JObject> _jobs = new Dictionary<string, JObject>();
        private readonly Dictionary<string, (JObject Info, string Result)> _batches = new Dictionary<string, (JObject, string)>();

        public string Username { get; }
        public string Password { get; }
        public string SecurityToken { get; }
        public string RefreshToken { get; }
        public string OrganizationId { get; }

        public Schema Schema { get; private set; } = new Schema();

        /// <summary>How long a session lasts after it is issued.</summary>
        public TimeSpan SessionLifetime { get; set; } = TimeSpan.FromHours(2);

        /// <summary>Records in one page of a query answer (Salesforce: 2000).</summary>
        public int PageSize { get; set; } = 2000;

        /// <summary>When set, a SOAP login says the user's password has expired.</summary>
        public bool PasswordExpired { get; set; }

        /// <summary>The plain instance URL, without the trailing slash, as a connection holds it.</summary>
        public string InstanceUrl => Url.TrimEnd('/');

        public SalesforceStandIn(string username, string password, string securityToken, string refreshToken)
        {
            Username = username;
            Password = password;
            SecurityToken = securityToken;
            RefreshToken = refreshToken;
            OrganizationId = "00D" + "000000000001" + "AAA";

            SignInPage("/services/oauth2/authorize");
            Route("POST", "/services/oauth2/token", Token);
            Route("GET", "/id/{org}/{user}", Identity);
            Route("POST", "/services/Soap/u/{version}", SoapCall);
            Route("POST", "/services/Soap/u/{version}/{org}", SoapCall);

            Route("GET", "/services/data/v{version}/sobjects", r => Answer(r, DescribeGlobal(), "DescribeGlobal"));
            Route("GET", "/services/data/v{version}/sobjects/{type}/describe", r => Type(r) == null ? UnknownType(r) : Answer(r, Schema.Describe(Type(r)), Type(r).Name));
            Route("POST", "/services/data/v{version}/sobjects/{type}", r => Type(r) == null ? UnknownType(r) : Create(r));
            Route("PATCH", "/services/data/v{version}/sobjects/{type}/{id}", r => Type(r) == null ? UnknownType(r) : Update(r));
            Route("PATCH", "/services/data/v{version}/sobjects/{type}/{field}/{value}", r => Type(r) == null ? UnknownType(r) : Upsert(r));
            Route("DELETE", "/services/data/v{version}/sobjects/{type}/{id}", r => Type(r) == null ? UnknownType(r) : Delete(r));
            Route("GET", "/services/data/v{version}/query.xml", r => Query(r, r.Query["q"]));
            Route("GET", "/services/data/v{version}/query", r => Query(r, r.Query["q"]));
            Route("GET", "/services/data/v{version}/query/{cursor}.xml", r => More(r, r.Values["cursor"]));
            Route("GET", "/services/data/v{version}/query/{cursor}", r => More(r, r.Values["cursor"]));
            Route("POST", "/services/data/v{version}/composite/batch", CompositeBatch);
            Route("POST", "/services/data/v{version}/composite/sobjects", r => Collection(r, true));
            Route("PATCH", "/services/data/v{version}/composite/sobjects", r => Collection(r, false));

            Route("POST", "/services/async/{version}/job", r => CreateJob(r));
            Route("POST", "/services/async/{version}/job/{job}", r => CloseJob(r));
            Route("POST", "/services/async/{version}/job/{job}/batch", r => AddBatch(r));
            Route("GET", "/services/async/{version}/job/{job}/batch", r => ListBatches(r));
            Route("GET", "/services/async/{version}/job/{job}/batch/{batch}/result", r => BatchResult(r));

            Reset();
            Start(LoginHost, InstanceHost);
        }

        #region Seeding

        /// <summary>Empties the organisation (objects back to the standard ones) and forgets the requests and sessions.</summary>
        public void Reset()
        {
            Store.Clear();
            Schema = new Schema();
            lock (_sessions) _sessions.Clear();
            _cursors.Clear();
            _jobs.Clear();
            _batches.Clear();
            lock (Requests) Requests.Clear();
            PasswordExpired = false;
            PageSize = 2000;
            Store["Organization"].Add(new JObject { ["Id"] = OrganizationId, ["Name"] = "Quaberia Test Org", ["IsSandbox"] = false, ["IsDeleted"] = false });
            Store["User"].Add(new JObject { ["Id"] = "005000000000001AAA", ["Username"] = Username, ["LastName"] = "Admin", ["Email"] = Username, ["IsDeleted"] = false });
        }

        /// <summary>Creates a record as Salesforce's own screens would, with any fields (read-only ones too).</summary>
        public JObject Add(string type, object fields)
        {
            var spec = Schema.Find(type) ?? throw new ArgumentException("No object " + type);
            var record = NewRecord(spec);
            foreach (var property in JObject.FromObject(fields).Properties())
            {
                record[spec.Field(property.Name)?.Name ?? property.Name] = property.Value;
            }
            Derive(spec, record);
            Store[spec.Name].Add(record);
            return record;
        }

        public List<JObject> Records(string type) => Store[Schema.Find(type)?.Name ?? type];

        public JObject Find(string id) => Schema.ForId(id) is ObjectSpec spec ? Store[spec.Name].FirstOrDefault(r => SameId((string)r["Id"], id)) : null;

        /// <summary>Ends every session, as if they had all timed out.</summary>
        public void ExpireSessions()
        {
            lock (_sessions)
            {
                foreach (var key in _sessions.Keys.ToList()) _sessions[key] = DateTime.UtcNow.AddSeconds(-1);
            }
        }

        #endregion

        #region Sessions

        private string NewSession()
        {
            var session = OrganizationId.Substring(0, 15) + "!" + Guid.NewGuid().ToString("N");
            lock (_sessions) _sessions[session] = DateTime.UtcNow + SessionLifetime;
            return session;
        }

        private bool ValidSession(string session)
        {
            lock (_sessions) return session != null && _sessions.TryGetValue(session, out var expiry) && expiry > DateTime.UtcNow;
        }

        /// <summary>The authorization-code grant (a code the sign-in page issued, once, for the same redirect address) and the refresh-token grant (the refresh token it was started with), for this client.</summary>
        private StandInResponse Token(StandInRequest request)
        {
            var form = request.Text.Split('&').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2)
                .ToDictionary(p => Uri.UnescapeDataString(p[0].Trim()), p => Uri.UnescapeDataString(p[1].Replace('+', ' ').Trim()));
            form.TryGetValue("grant_type", out var grant);
            form.TryGetValue("client_id", out var clientId);
            form.TryGetValue("client_secret", out var clientSecret);
            form.TryGetValue("refresh_token", out var refreshToken);
            form.TryGetValue("code", out var code);
            form.TryGetValue("redirect_uri", out var redirectUri);
            if (grant != "refresh_token" && grant != "authorization_code")
            {
                return StandInResponse.Json(new JObject { ["error"] = "unsupported_grant_type", ["error_description"] = "grant type not supported" }, 400);
            }
            if (clientId != ClientId || clientSecret != ClientSecret)
            {
                return StandInResponse.Json(new JObject { ["error"] = "invalid_client_id", ["error_description"] = "client identifier invalid" }, 400);
            }
            if (grant == "authorization_code" && !RedeemSignInCode(code, redirectUri))
            {
                return StandInResponse.Json(new JObject { ["error"] = "invalid_grant", ["error_description"] = "invalid authorization code" }, 400);
            }
            if (grant == "refresh_token" && refreshToken != RefreshToken)
            {
                return StandInResponse.Json(new JObject { ["error"] = "invalid_grant", ["error_description"] = "expired access/refresh token" }, 400);
            }
            var answer = new JObject
            {
                ["access_token"] = NewSession(), ["signature"] = System.Convert.ToBase64String(Guid.NewGuid().ToByteArray()), ["scope"] = "refresh_token api",
                ["instance_url"] = "https://" + InstanceHost, ["id"] = $"https://{LoginHost}/id/{OrganizationId}/005000000000001AAA",
                ["token_type"] = "Bearer", ["issued_at"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString()
            };
            // A code gives the refresh token too; a refresh answers a new access token alone.
            if (grant == "authorization_code") answer["refresh_token"] = RefreshToken;
            return StandInResponse.Json(answer);
        }

        /// <summary>The identity URL: the user and organisation that the session belongs to.</summary>
        private StandInResponse Identity(StandInRequest request)
        {
            var user = Store["User"].FirstOrDefault(u => (string)u["Id"] == request.Values["user"]);
            if (request.Values["org"] != OrganizationId || user == null)
            {
                return StandInResponse.Json(new JObject { ["error"] = "Bad_Id", ["error_description"] = "Bad user or organization id" }, 404);
            }
            return StandInResponse.Json(new JObject { ["user_id"] = user["Id"], ["organization_id"] = OrganizationId, ["username"] = user["Username"], ["display_name"] = user["LastName"] });
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (request.Path.StartsWith("/services/data/") || request.Path.StartsWith("/id/"))
            {
                var header = request.Headers["Authorization"] ?? "";
                var session = header.StartsWith("OAuth ") || header.StartsWith("Bearer ") ? header.Substring(header.IndexOf(' ') + 1) : null;
                return ValidSession(session) ? null : Error(request, "INVALID_SESSION_ID", "Session expired or invalid", 401);
            }
            if (request.Path.StartsWith("/services/async/") && !ValidSession(request.Headers["X-SFDC-Session"]))
            {
                return BulkError("InvalidSessionId", "Invalid session id", 400);
            }
            return null;
        }

        #endregion

        #region Records

        private static bool SameId(string a, string b) => a != null && b != null && string.Equals(a.Substring(0, Math.Min(15, a.Length)), b.Substring(0, Math.Min(15, b.Length)), StringComparison.Ordinal);

        private JObject NewRecord(ObjectSpec spec)
        {
            var now = Now();
            return new JObject { ["Id"] = spec.KeyPrefix + Store.NextId().ToString("D12") + "AAA", ["IsDeleted"] = false, ["CreatedDate"] = now, ["LastModifiedDate"] = now, ["SystemModstamp"] = now };
        }

        private static string Now() => DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);

        /// <summary>A write refused by the organisation: its status code, message and fields.</summary>
        public class WriteError : Exception
        {
            public string Code { get; }
            public string[] Fields { get; }

            public WriteError(string code, string message, params string[] fields) : base(message)
            {
                Code = code;
                Fields = fields;
            }
        }

        /// <summary>
        /// Creates (record null) or changes a record with the values given (null clears a field),
        /// after checking them all; throws a WriteError and changes nothing when one is refused.
        /// </summary>
        public JObject Write(ObjectSpec spec, JObject record, IEnumerable<KeyValuePair<string, string>> values)
        {
            var changes = new JObject();
            var unwritable = new List<string>();
            foreach (var value in values)
            {
                var field = spec.Field(value.Key);
                if (field == null)
                {
                    throw new WriteError("INVALID_FIELD", $"No such column '{value.Key}' on sobject of type {spec.Name}", value.Key);
                }
                if (field.Name == "Id")
                {
                    continue;
                }
                if (field.ReadOnly || (record != null && field.CreateOnly))
                {
                    unwritable.Add(field.Name);
                    continue;
                }
                changes[field.Name] = Convert(spec, field, value.Value);
            }
            if (unwritable.Count > 0)
            {
                throw new WriteError("INVALID_FIELD_FOR_INSERT_UPDATE", $"Unable to create/update fields: {string.Join(", ", unwritable)}. Please check the security settings of this field and verify that it is read/write for your profile or permission set.", unwritable.ToArray());
            }
            var target = record == null ? NewRecord(spec) : (JObject)record.DeepClone();
            if (record == null)
            {
                foreach (var field in spec.Fields.Where(f => f.Type == "boolean" && target[f.Name] == null)) target[field.Name] = false;
                foreach (var field in spec.Fields.Where(f => f.Defaulted && f.Type == "picklist")) target[field.Name] = field.Picklist[0];
                if (spec.Field("OwnerId") != null) target["OwnerId"] = "005000000000001AAA";
            }
            foreach (var change in changes.Properties()) target[change.Name] = change.Value;
            var missing = spec.Fields.Where(f => f.Required && !f.ReadOnly && (target[f.Name] == null || target[f.Name].Type == JTokenType.Null || (string)target[f.Name] == "")).Select(f => f.Name).ToArray();
            if (spec.Name == "ContentVersion" && target["VersionData"] == null && target["ContentUrl"] == null) missing = missing.Concat(new[] { "VersionData" }).ToArray();
            if (missing.Length > 0)
            {
                throw new WriteError("REQUIRED_FIELD_MISSING", $"Required fields are missing: [{string.Join(", ", missing)}]", missing);
            }
            target["LastModifiedDate"] = target["SystemModstamp"] = Now();
            Derive(spec, target);
            if (record == null)
            {
                Store[spec.Name].Add(target);
                return target;
            }
            foreach (var property in target.Properties().ToList()) record[property.Name] = property.Value;
            return record;
        }

        /// <summary>The value of a field from its text, as the field's type holds it.</summary>
        private JToken Convert(ObjectSpec spec, FieldSpec field, string text)
        {
            if (text == null || (text == "" && field.Type != "string" && field.Type != "textarea"))
            {
                if (field.Required || field.Type == "boolean")
                {
                    throw new WriteError("REQUIRED_FIELD_MISSING", $"Required fields are missing: [{field.Name}]", field.Name);
                }
                return JValue.CreateNull();
            }
            WriteError wrongType() => new WriteError("INVALID_TYPE_ON_FIELD_IN_RECORD", $"{field.Name}: value not of required type: {text}", field.Name);
            switch (field.Type)
            {
                case "boolean":
                    if (text.Equals("true", StringComparison.OrdinalIgnoreCase) || text == "1") return true;
                    if (text.Equals("false", StringComparison.OrdinalIgnoreCase) || text == "0") return false;
                    throw wrongType();
                case "int":
                    return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var whole) ? (JToken)whole : throw wrongType();
                case "double":
                case "currency":
                case "percent":
                    return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? (JToken)number : throw wrongType();
                case "date":
                    return DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out _) ? (JToken)text : throw wrongType();
                case "datetime":
                    return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var when) ? (JToken)when.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture) : throw wrongType();
                case "picklist":
                    var entry = field.Picklist.FirstOrDefault(p => p == text);
                    return entry ?? throw new WriteError("INVALID_OR_NULL_FOR_RESTRICTED_PICKLIST", $"{field.Name}: bad value for restricted picklist field: {text}", field.Name);
                case "reference":
                    var target = Find(text);
                    if (target == null || !field.ReferenceTo.Contains(Schema.ForId(text).Name))
                    {
                        throw new WriteError(target == null && text.Length != 15 && text.Length != 18 ? "MALFORMED_ID" : "INVALID_CROSS_REFERENCE_KEY", $"{field.Name}: id value of incorrect type: {text}", field.Name);
                    }
                    return (string)target["Id"];
                default:
                    if (field.Type != "base64" && text.Length > field.Length)
                    {
                        throw new WriteError("STRING_TOO_LONG", $"{field.Name}: data value too large: {text} (max length={field.Length})", field.Name);
                    }
                    return text;
            }
        }

        /// <summary>The fields Salesforce works out itself from others.</summary>
        private void Derive(ObjectSpec spec, JObject record)
        {
            switch (spec.Name)
            {
                case "Opportunity":
                    var stage = (string)record["StageName"];
                    record["IsWon"] = stage == "Closed Won";
                    record["IsClosed"] = stage == "Closed Won" || stage == "Closed Lost";
                    break;
                case "PricebookEntry":
                    var product = Find((string)record["Product2Id"]);
                    record["ProductCode"] = product?["ProductCode"];
                    record["Name"] = product?["Name"];
                    break;
                case "ContentVersion":
                    if (record["ContentDocumentId"] == null || record["ContentDocumentId"].Type == JTokenType.Null)
                    {
                        var title = (string)record["Title"] ?? Path.GetFileNameWithoutExtension((string)record["PathOnClient"]);
                        record["Title"] = title;
                        var document = NewRecord(Schema.Find("ContentDocument"));
                        document["Title"] = title;
                        document["FileExtension"] = Path.GetExtension((string)record["PathOnClient"] ?? "").TrimStart('.');
                        Store["ContentDocument"].Add(document);
                        record["ContentDocumentId"] = document["Id"];
                        if (record["FirstPublishLocationId"] is JValue location && location.Type == JTokenType.String)
                        {
                            var link = NewRecord(Schema.Find("ContentDocumentLink"));
                            link["ContentDocumentId"] = document["Id"];
                            link["LinkedEntityId"] = location;
                            link["ShareType"] = "I";
                            link["Visibility"] = "AllUsers";
                            Store["ContentDocumentLink"].Add(link);
                        }
                    }
                    if (Find((string)record["ContentDocumentId"]) is JObject latest)
                    {
                        latest["LatestPublishedVersionId"] = record["Id"];
                    }
                    break;
            }
        }

        /// <summary>A field of a record by its path: Name, Account.Name, Opportunity.Account.Name.</summary>
        private JToken Read(string type, JObject record, string path)
        {
            var spec = Schema.Find(type);
            var parts = path.Split('.');
            if (parts.Length > 1 && string.Equals(parts[0], spec.Name, StringComparison.OrdinalIgnoreCase))
            {
                parts = parts.Skip(1).ToArray();
            }
            var field = spec.Field(parts[0]);
            if (parts.Length == 1)
            {
                if (field == null) throw new FormatException($"No such column '{parts[0]}' on entity '{spec.Name}'. If you are attempting to use a custom field, be sure to append the '__c' after the custom field name.");
                return record.GetValue(field.Name) ?? JValue.CreateNull();
            }
            var reference = spec.Fields.FirstOrDefault(f => string.Equals(f.RelationshipName, parts[0], StringComparison.OrdinalIgnoreCase));
            if (reference == null) throw new FormatException($"Didn't understand relationship '{parts[0]}' in field path. If you are attempting to use a custom relationship, be sure to append the '__r' after the custom relationship name.");
            var parent = Find((string)record[reference.Name]);
            return parent == null ? JValue.CreateNull() : Read(Schema.ForId((string)parent["Id"]).Name, parent, string.Join(".", parts.Skip(1)));
        }

        #endregion

        #region REST

        private ObjectSpec Type(StandInRequest request) => Schema.Find(request.Values["type"]);

        private static bool WantsXml(StandInRequest request) => request.Path.EndsWith(".xml") || (request.Headers["Accept"] ?? "").Contains("xml");

        private StandInResponse UnknownType(StandInRequest request) => Error(request, "NOT_FOUND", "The requested resource does not exist", 404);

        /// <summary>An error in the form the request asked for: a JSON array, or XML Errors/Error.</summary>
        private StandInResponse Error(StandInRequest request, string code, string message, int status, params string[] fields)
        {
            if (WantsXml(request))
            {
                return Xml(new XElement("Errors", new XElement("Error", new XElement("errorCode", code), new XElement("message", message), fields.Select(f => new XElement("fields", f)))), status);
            }
            return StandInResponse.Json(new JArray(new JObject { ["message"] = message, ["errorCode"] = code, ["fields"] = new JArray(fields) }), status);
        }

        private StandInResponse Answer(StandInRequest request, JObject body, string root, int status = 200)
        {
            return WantsXml(request) ? Xml(ToXml(root, body), status) : StandInResponse.Json(body, status);
        }

        private JObject DescribeGlobal()
        {
            return new JObject
            {
                ["encoding"] = "UTF-8", ["maxBatchSize"] = 200,
                ["sobjects"] = new JArray(Schema.Objects.Select(o => new JObject { ["name"] = o.Name, ["label"] = o.Label, ["keyPrefix"] = o.KeyPrefix, ["deprecatedAndHidden"] = false, ["createable"] = true, ["queryable"] = true }))
            };
        }

        /// <summary>The field values of a record sent as XML (any root; fieldsToNull names fields to clear) or JSON.</summary>
        private static List<KeyValuePair<string, string>> Values(StandInRequest request)
        {
            if ((request.ContentType ?? "").Contains("json"))
            {
                return ((JObject)request.Json()).Properties().Where(p => p.Name != "attributes")
                    .Select(p => new KeyValuePair<string, string>(p.Name, p.Value.Type == JTokenType.Null ? null : p.Value.Type == JTokenType.Boolean ? ((bool)p.Value ? "true" : "false") : p.Value.ToString())).ToList();
            }
            return Values(XElement.Parse(request.Text));
        }

        private static List<KeyValuePair<string, string>> Values(XElement record)
        {
            return record.Elements().Select(e => e.Name.LocalName == "fieldsToNull"
                    ? new KeyValuePair<string, string>(e.Value, null)
                    : new KeyValuePair<string, string>(e.Name.LocalName, (string)e.Attribute(Xsi + "nil") == "true" ? null : e.Value)).ToList();
        }

        private StandInResponse Saved(StandInRequest request, JObject record, int status, bool? created = null)
        {
            var body = new JObject { ["id"] = record["Id"], ["success"] = true, ["errors"] = new JArray() };
            if (created.HasValue) body["created"] = created.Value;
            return Answer(request, body, "Result", status);
        }

        private StandInResponse Create(StandInRequest request)
        {
            try
            {
                return Saved(request, Write(Type(request), null, Values(request)), 201);
            }
            catch (WriteError error)
            {
                return Error(request, error.Code, error.Message, 400, error.Fields);
            }
        }

        private StandInResponse Update(StandInRequest request)
        {
            var record = Find(request.Values["id"]);
            if (record == null || Schema.ForId(request.Values["id"]) != Type(request))
            {
                return Error(request, "NOT_FOUND", "Provided external ID field does not exist or is not accessible: " + request.Values["id"], 404);
            }
            try
            {
                Write(Type(request), record, Values(request));
                return new StandInResponse { Status = 204 };
            }
            catch (WriteError error)
            {
                return Error(request, error.Code, error.Message, 400, error.Fields);
            }
        }

        /// <summary>Creates or changes the record whose external id field has the value given.</summary>
        private StandInResponse Upsert(StandInRequest request)
        {
            var spec = Type(request);
            var field = spec.Field(request.Values["field"]);
            if (field == null || !(field.ExternalId || field.Name == "Id"))
            {
                return Error(request, "NOT_FOUND", "Provided external ID field does not exist or is not accessible: " + request.Values["field"], 404);
            }
            var value = request.Values["value"];
            var matches = Store[spec.Name].Where(r => Soql.Compare(r[field.Name], value) == 0).ToList();
            if (matches.Count > 1)
            {
                return StandInResponse.Json(new JArray(matches.Select(m => $"/services/data/v{request.Values["version"]}/sobjects/{spec.Name}/{m["Id"]}")), 300);
            }
            try
            {
                var values = Values(request);
                if (matches.Count == 0)
                {
                    if (field.Name == "Id") return Error(request, "NOT_FOUND", "The requested resource does not exist", 404);
                    values.RemoveAll(v => string.Equals(v.Key, field.Name, StringComparison.OrdinalIgnoreCase));
                    values.Add(new KeyValuePair<string, string>(field.Name, value));
                    return Saved(request, Write(spec, null, values), 201, true);
                }
                return Saved(request, Write(spec, matches[0], values), 200, false);
            }
            catch (WriteError error)
            {
                return Error(request, error.Code, error.Message, 400, error.Fields);
            }
        }

        private StandInResponse Delete(StandInRequest request)
        {
            var record = Find(request.Values["id"]);
            if (record == null || Schema.ForId(request.Values["id"]) != Type(request))
            {
                return Error(request, "NOT_FOUND", "The requested resource does not exist", 404);
            }
            Store[Type(request).Name].Remove(record);
            return new StandInResponse { Status = 204 };
        }

        /// <summary>Runs a SOQL query and answers its first page.</summary>
        private StandInResponse Query(StandInRequest request, string q)
        {
            try
            {
                return Answer(request, RunQuery(q, request.Values["version"]), "QueryResult");
            }
            catch (FormatException error)
            {
                return Error(request, error.Message.StartsWith("No such column") || error.Message.StartsWith("Didn't understand") ? "INVALID_FIELD" : error.Message.StartsWith("sObject type") ? "INVALID_TYPE" : "MALFORMED_QUERY", error.Message, 400);
            }
        }

        public JObject RunQuery(string q, string version)
        {
            if (string.IsNullOrWhiteSpace(q)) throw new FormatException("unexpected end of query");
            var query = new Soql(q);
            var spec = Schema.Find(query.Object) ?? throw new FormatException($"sObject type '{query.Object}' is not supported. If you are attempting to use a custom object, be sure to append the '__c' after the entity name.");
            var rows = query.Run(Store[spec.Name].ToList(), Read);
            if (query.IsCountOnly)
            {
                return new JObject { ["totalSize"] = rows[0][query.Columns[0].Alias], ["done"] = true, ["records"] = new JArray() };
            }
            var cursor = "01g" + Store.NextId().ToString("D12") + "AAA";
            _cursors[cursor] = (query, rows, 0);
            return Page(cursor, version);
        }

        private JObject Page(string cursor, string version)
        {
            var (query, rows, next) = _cursors[cursor];
            var spec = Schema.Find(query.Object);
            var page = rows.Skip(next).Take(PageSize).ToList();
            var body = new JObject { ["totalSize"] = rows.Count, ["done"] = next + page.Count >= rows.Count };
            if (next + page.Count < rows.Count)
            {
                _cursors[cursor] = (query, rows, next + page.Count);
                body["nextRecordsUrl"] = $"/services/data/v{version}/query/{cursor}-{next + page.Count}";
            }
            body["records"] = new JArray(page.Select(r => query.IsAggregate ? View("AggregateResult", r, null, version) : View(spec.Name, r, query.Columns.Select(c => c.Path), version)));
            return body;
        }

        private StandInResponse More(StandInRequest request, string cursor)
        {
            var id = cursor.Split('-')[0];
            if (!_cursors.ContainsKey(id))
            {
                return Error(request, "INVALID_QUERY_LOCATOR", "invalid query locator", 400);
            }
            return Answer(request, Page(id, request.Values["version"]), "QueryResult");
        }

        /// <summary>A record as a query answers it: its type and URL, and the fields selected (nested for Parent.Field).</summary>
        private JObject View(string type, JObject record, IEnumerable<string> paths, string version)
        {
            var view = new JObject { ["attributes"] = new JObject { ["type"] = type } };
            if (paths == null)
            {
                foreach (var property in record.Properties()) view[property.Name] = property.Value;
                return view;
            }
            view["attributes"]["url"] = $"/services/data/v{version}/sobjects/{type}/{record["Id"]}";
            var spec = Schema.Find(type);
            foreach (var path in paths)
            {
                var parts = path.Split('.');
                if (parts.Length > 1 && string.Equals(parts[0], type, StringComparison.OrdinalIgnoreCase)) parts = parts.Skip(1).ToArray();
                if (parts.Length == 1)
                {
                    view[spec.Field(parts[0])?.Name ?? parts[0]] = Read(type, record, parts[0]);
                    continue;
                }
                var reference = spec.Fields.First(f => string.Equals(f.RelationshipName, parts[0], StringComparison.OrdinalIgnoreCase));
                var parent = Find((string)record[reference.Name]);
                if (parent == null)
                {
                    view[reference.RelationshipName] = JValue.CreateNull();
                    continue;
                }
                var parentType = Schema.ForId((string)parent["Id"]).Name;
                var nested = View(parentType, parent, new[] { string.Join(".", parts.Skip(1)) }, version);
                if (view[reference.RelationshipName] is JObject existing)
                {
                    foreach (var property in nested.Properties().Where(p => p.Name != "attributes")) existing[property.Name] = property.Value;
                }
                else
                {
                    view[reference.RelationshipName] = nested;
                }
            }
            return view;
        }

        /// <summary>Runs each sub-request (queries) of a composite batch and answers their results in order.</summary>
        private StandInResponse CompositeBatch(StandInRequest request)
        {
            var results = new JArray();
            foreach (var sub in ((JObject)request.Json())["batchRequests"])
            {
                var url = ((string)sub["url"]).TrimStart('/');
                var query = url.Contains("?") ? System.Web.HttpUtility.ParseQueryString(url.Substring(url.IndexOf('?') + 1))["q"] : null;
                var version = url.Split('/').FirstOrDefault(s => s.StartsWith("v") && s.Contains("."))?.Substring(1);
                if ((string)sub["method"] != "GET" || !url.Split('?')[0].EndsWith("/query") || version == null)
                {
                    results.Add(new JObject { ["statusCode"] = 404, ["result"] = new JArray(new JObject { ["errorCode"] = "NOT_FOUND", ["message"] = "The requested resource does not exist" }) });
                    continue;
                }
                try
                {
                    results.Add(new JObject { ["statusCode"] = 200, ["result"] = RunQuery(query, version) });
                }
                catch (FormatException error)
                {
                    results.Add(new JObject { ["statusCode"] = 400, ["result"] = new JArray(new JObject { ["errorCode"] = "MALFORMED_QUERY", ["message"] = error.Message }) });
                }
            }
            return StandInResponse.Json(new JObject { ["hasErrors"] = results.Any(r => (int)r["statusCode"] != 200), ["results"] = results });
        }

        /// <summary>Creates (POST) or changes (PATCH) up to 200 records, each on its own, and answers a result per record.</summary>
        private StandInResponse Collection(StandInRequest request, bool create)
        {
            var records = (request.ContentType ?? "").Contains("json")
                ? ((JObject)request.Json())["records"].Select(r => ((string)r["attributes"]["type"], ((JObject)r).Properties().Where(p => p.Name != "attributes").Select(p => new KeyValuePair<string, string>(p.Name, p.Value.Type == JTokenType.Null ? null : p.Value.ToString())).ToList())).ToList()
                : XElement.Parse(request.Text).Elements("records").Select(e => ((string)e.Attribute("type"), Values(e))).ToList();
            if (records.Count > 200)
            {
                return Error(request, "EXCEEDED_ID_LIMIT", "record limit reached. cannot submit more than 200 records into this call", 400);
            }
            var results = new JArray();
            foreach (var (type, values) in records)
            {
                results.Add(Save(type, values, create ? "insert" : "update", null));
            }
            if (WantsXml(request))
            {
                return Xml(new XElement("results", results.Select(r => ToXml("result", (JObject)r))));
            }
            return StandInResponse.Json(results);
        }

        /// <summary>One record of a collection or a bulk batch: its result (id, success, created, errors).</summary>
        private JObject Save(string type, List<KeyValuePair<string, string>> values, string operation, string externalIdField)
        {
            var spec = Schema.Find(type);
            try
            {
                if (spec == null) throw new WriteError("INVALID_TYPE", $"sObject type '{type}' is not supported.");
                var id = values.Where(v => v.Key == "Id").Select(v => v.Value).FirstOrDefault();
                JObject record;
                var created = false;
                switch (operation)
                {
                    case "insert":
                        record = Write(spec, null, values);
                        created = true;
                        break;
                    case "upsert":
                        var key = spec.Field(externalIdField) ?? throw new WriteError("INVALID_FIELD", $"No such column '{externalIdField}' on sobject of type {spec.Name}");
                        var keyValue = values.Where(v => string.Equals(v.Key, key.Name, StringComparison.OrdinalIgnoreCase)).Select(v => v.Value).FirstOrDefault();
                        var matches = Store[spec.Name].Where(r => keyValue != null && Soql.Compare(r[key.Name], keyValue) == 0).ToList();
                        if (matches.Count > 1) throw new WriteError("DUPLICATE_EXTERNAL_ID", $"{key.Name}: more than one record found for external id field: [{string.Join(", ", matches.Select(m => m["Id"]))}]", key.Name);
                        created = matches.Count == 0;
                        record = Write(spec, created ? null : matches[0], values);
                        break;
                    case "delete":
                        record = Find(id) ?? throw new WriteError("ENTITY_IS_DELETED", "entity is deleted");
                        Store[spec.Name].Remove(record);
                        break;
                    default:
                        if (string.IsNullOrEmpty(id)) throw new WriteError("MISSING_ARGUMENT", "Id not specified in an update call");
                        record = Find(id);
                        if (record == null || Schema.ForId(id) != spec) throw new WriteError("MALFORMED_ID", $"{spec.Name} ID: id value of incorrect type: {id}", "Id");
                        Write(spec, record, values);
                        break;
                }
                return new JObject { ["id"] = record["Id"], ["success"] = true, ["created"] = created, ["errors"] = new JArray() };
            }
            catch (WriteError error)
            {
                return new JObject { ["success"] = false, ["created"] = false, ["errors"] = new JArray(new JObject { ["statusCode"] = error.Code, ["message"] = error.Message, ["fields"] = new JArray(error.Fields) }) };
            }
        }

        #endregion

        #region SOAP

        private StandInResponse SoapCall(StandInRequest request)
        {
            XElement call;
            XElement header;
            try
            {
                var envelope = XElement.Parse(request.Text);
                header = envelope.Element(Soap + "Header");
                call = envelope.Element(Soap + "Body").Elements().First();
            }
            catch (Exception)
            {
                return Fault("soapenv:Client", "Element {}item invalid at this location");
            }
            var name = call.Name.LocalName;
            if (name == "login")
            {
                var username = (string)call.Element(Partner + "username");
                var password = (string)call.Element(Partner + "password");
                if (username != Username || password != Password + SecurityToken)
                {
                    return Fault("sf:INVALID_LOGIN", "INVALID_LOGIN: Invalid username, password, security token; or user locked out.");
                }
                var version = request.Values["version"];
                return SoapResult(name, new XElement(Partner + "result",
                    new XElement(Partner + "metadataServerUrl", $"https://{InstanceHost}/services/Soap/m/{version}/{OrganizationId}"),
                    new XElement(Partner + "passwordExpired", PasswordExpired ? "true" : "false"),
                    new XElement(Partner + "sandbox", "false"),
                    new XElement(Partner + "serverUrl", $"https://{InstanceHost}/services/Soap/u/{version}/{OrganizationId}"),
                    new XElement(Partner + "sessionId", NewSession()),
                    new XElement(Partner + "userId", "005000000000001AAA")));
            }
            if (!ValidSession((string)header?.Element(Partner + "SessionHeader")?.Element(Partner + "sessionId")))
            {
                return Fault("sf:INVALID_SESSION_ID", "INVALID_SESSION_ID: Invalid Session ID found in SessionHeader: Illegal Session");
            }
            try
            {
                switch (name)
                {
                    case "query":
                        return SoapResult(name, SoapQueryResult(RunQuery((string)call.Element(Partner + "queryString"), "47.0")));
                    case "queryMore":
                        var locator = ((string)call.Element(Partner + "queryLocator")).Split('-')[0];
                        if (!_cursors.ContainsKey(locator)) return Fault("sf:INVALID_QUERY_LOCATOR", "INVALID_QUERY_LOCATOR: invalid query locator");
                        return SoapResult(name, SoapQueryResult(Page(locator, "47.0")));
                    case "create":
                    case "update":
                        var results = call.Elements(Partner + "sObjects").Select(o => Save((string)o.Element(SObjectNs + "type"),
                            o.Elements().Where(e => e.Name.LocalName != "type" && (e.Name.LocalName != "Id" || name == "update")).Select(e => e.Name.LocalName == "fieldsToNull"
                                ? new KeyValuePair<string, string>(e.Value, null) : new KeyValuePair<string, string>(e.Name.LocalName, e.Value)).ToList(),
                            name == "create" ? "insert" : "update", null)).ToList();
                        return SoapResult(name, results.Select(r => new XElement(Partner + "result",
                            r["errors"].Select(e => new XElement(Partner + "errors", new XElement(Partner + "message", (string)e["message"]), new XElement(Partner + "statusCode", (string)e["statusCode"]))),
                            new XElement(Partner + "id", (string)r["id"]), new XElement(Partner + "success", (bool)r["success"] ? "true" : "false"))).ToArray());
                    default:
                        return Fault("soapenv:Client", $"No operation available for request {{urn:partner.soap.sforce.com}}{name}");
                }
            }
            catch (FormatException error)
            {
                return Fault(error.Message.StartsWith("No such column") ? "sf:INVALID_FIELD" : error.Message.StartsWith("sObject type") ? "sf:INVALID_TYPE" : "sf:MALFORMED_QUERY", error.Message);
            }
        }

        /// <summary>A REST query answer in the partner WSDL's form: sf:type, sf:Id, then the fields (Id again when selected).</summary>
        private XElement SoapQueryResult(JObject page)
        {
            XElement record(JObject r)
            {
                var type = (string)r["attributes"]["type"];
                return new XElement(Partner + "records", new XAttribute(Xsi + "type", "sf:sObject"),
                    new XElement(SObjectNs + "type", type),
                    r["Id"] == null ? new XElement(SObjectNs + "Id", new XAttribute(Xsi + "nil", "true")) : new XElement(SObjectNs + "Id", (string)r["Id"]),
                    r.Properties().Where(p => p.Name != "attributes").Select(p => p.Value is JObject parent
                        ? new XElement(SObjectNs + p.Name, record(parent).Attributes(), record(parent).Elements())
                        : p.Value.Type == JTokenType.Null ? new XElement(SObjectNs + p.Name, new XAttribute(Xsi + "nil", "true")) : new XElement(SObjectNs + p.Name, Text(p.Value))));
            }
            var next = (string)page["nextRecordsUrl"];
            return new XElement(Partner + "result", new XAttribute(Xsi + "type", "QueryResult"),
                new XElement(Partner + "done", (bool)page["done"] ? "true" : "false"),
                next == null ? new XElement(Partner + "queryLocator", new XAttribute(Xsi + "nil", "true")) : new XElement(Partner + "queryLocator", next.Substring(next.LastIndexOf('/') + 1)),
                page["records"].Select(r => record((JObject)r)),
                new XElement(Partner + "size", (int)page["totalSize"]));
        }

        private static StandInResponse SoapResult(string operation, params XElement[] results)
        {
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", Soap), new XAttribute("xmlns", Partner), new XAttribute(XNamespace.Xmlns + "sf", SObjectNs), new XAttribute(XNamespace.Xmlns + "xsi", Xsi),
                new XElement(Soap + "Body", new XElement(Partner + (operation + "Response"), results)));
            return Xml(envelope, 200, "text/xml; charset=utf-8");
        }

        private static StandInResponse Fault(string code, string message)
        {
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", Soap), new XAttribute(XNamespace.Xmlns + "sf", "urn:fault.partner.soap.sforce.com"),
                new XElement(Soap + "Body", new XElement(Soap + "Fault", new XElement("faultcode", code), new XElement("faultstring", message))));
            return Xml(envelope, 500, "text/xml; charset=utf-8");
        }

        #endregion

        #region Bulk

        private static StandInResponse BulkError(string code, string message, int status)
        {
            return Xml(new XElement(Async + "error", new XElement(Async + "exceptionCode", code), new XElement(Async + "exceptionMessage", message)), status);
        }

        private static XElement AsyncXml(string root, JObject info) => new XElement(Async + root, info.Properties().Select(p => new XElement(Async + p.Name, Text(p.Value))));

        private StandInResponse CreateJob(StandInRequest request)
        {
            var sent = XElement.Parse(request.Text);
            string value(string name) => (string)sent.Element(Async + name);
            var operation = value("operation");
            if (!new[] { "insert", "update", "upsert", "delete" }.Contains(operation))
            {
                return BulkError("InvalidJob", $"Invalid value for operation: {operation}", 400);
            }
            if (Schema.Find(value("object")) == null)
            {
                return BulkError("InvalidJob", $"Unable to find object: {value("object")}", 400);
            }
            if (operation == "upsert" && Schema.Find(value("object")).Field(value("externalIdFieldName") ?? "") == null)
            {
                return BulkError("InvalidJob", $"The field {value("externalIdFieldName")} is not an external id field on {value("object")}", 400);
            }
            var job = new JObject
            {
                ["id"] = "750" + Store.NextId().ToString("D12") + "AAA", ["operation"] = operation, ["object"] = Schema.Find(value("object")).Name,
                ["createdById"] = "005000000000001AAA", ["createdDate"] = Now(), ["state"] = "Open", ["externalIdFieldName"] = value("externalIdFieldName"),
                ["concurrencyMode"] = value("concurrencyMode") ?? "Parallel", ["contentType"] = value("contentType") ?? "XML",
                ["numberBatchesTotal"] = 0, ["numberRecordsProcessed"] = 0, ["numberRecordsFailed"] = 0
            };
            if (job["externalIdFieldName"].Type == JTokenType.Null) job.Remove("externalIdFieldName");
            _jobs[(string)job["id"]] = job;
            return Xml(AsyncXml("jobInfo", job), 201);
        }

        private StandInResponse CloseJob(StandInRequest request)
        {
            if (!_jobs.TryGetValue(request.Values["job"], out var job)) return BulkError("InvalidJob", "Invalid job id: " + request.Values["job"], 400);
            var state = (string)XElement.Parse(request.Text).Element(Async + "state");
            if (state != "Closed" && state != "Aborted") return BulkError("InvalidJobState", "Invalid job state: " + state, 400);
            job["state"] = state;
            return Xml(AsyncXml("jobInfo", job));
        }

        /// <summary>Runs a batch at once: each record on its own, with a result line per record.</summary>
        private StandInResponse AddBatch(StandInRequest request)
        {
            if (!_jobs.TryGetValue(request.Values["job"], out var job)) return BulkError("InvalidJob", "Invalid job id: " + request.Values["job"], 400);
            if ((string)job["state"] != "Open") return BulkError("InvalidJobState", $"Job {job["id"]} is not open", 400);
            var csv = (string)job["contentType"] == "CSV";
            List<List<KeyValuePair<string, string>>> records;
            try
            {
                records = csv ? ReadCsv(request.Text) : XElement.Parse(request.Text).Elements(Async + "sObject").Select(Values).ToList();
            }
            catch (Exception)
            {
                return BulkError("InvalidBatch", csv ? "Failed to parse CSV" : "Failed to parse XML. Found invalid XML.", 400);
            }
            var results = records.Select(r => Save((string)job["object"], r, (string)job["operation"], (string)job["externalIdFieldName"])).ToList();
            var info = new JObject
            {
                ["id"] = "751" + Store.NextId().ToString("D12") + "AAA", ["jobId"] = job["id"], ["state"] = "Completed", ["createdDate"] = Now(), ["systemModstamp"] = Now(),
                ["numberRecordsProcessed"] = results.Count, ["numberRecordsFailed"] = results.Count(r => !(bool)r["success"])
            };
            job["numberBatchesTotal"] = (int)job["numberBatchesTotal"] + 1;
            job["numberRecordsProcessed"] = (int)job["numberRecordsProcessed"] + results.Count;
            job["numberRecordsFailed"] = (int)job["numberRecordsFailed"] + (int)info["numberRecordsFailed"];
            string result;
            if (csv)
            {
                result = "\"Id\",\"Success\",\"Created\",\"Error\"\n" + string.Concat(results.Select(r => $"\"{r["id"]}\",\"{r["success"].ToString().ToLower()}\",\"{r["created"].ToString().ToLower()}\",\"{string.Join(";", r["errors"].Select(e => $"{e["statusCode"]}:{e["message"]}")).Replace("\"", "\"\"")}\"\n"));
            }
            else
            {
                result = new XElement(Async + "results", results.Select(r => new XElement(Async + "result",
                    r["id"] == null ? null : new XElement(Async + "id", (string)r["id"]),
                    r["errors"].Select(e => new XElement(Async + "errors", ((JArray)e["fields"]).Select(f => new XElement(Async + "fields", (string)f)), new XElement(Async + "message", (string)e["message"]), new XElement(Async + "statusCode", (string)e["statusCode"]))),
                    new XElement(Async + "success", Text(r["success"])), new XElement(Async + "created", Text(r["created"]))))).ToString(SaveOptions.DisableFormatting);
            }
            _batches[(string)info["id"]] = (info, result);
            return Xml(AsyncXml("batchInfo", info), 201);
        }

        private StandInResponse ListBatches(StandInRequest request)
        {
            if (!_jobs.ContainsKey(request.Values["job"])) return BulkError("InvalidJob", "Invalid job id: " + request.Values["job"], 400);
            return Xml(new XElement(Async + "batchInfoList", _batches.Values.Where(b => (string)b.Info["jobId"] == request.Values["job"]).Select(b => AsyncXml("batchInfo", b.Info))));
        }

        private StandInResponse BatchResult(StandInRequest request)
        {
            if (!_batches.TryGetValue(request.Values["batch"], out var batch) || (string)batch.Info["jobId"] != request.Values["job"])
            {
                return BulkError("InvalidBatch", "Invalid batch id: " + request.Values["batch"], 400);
            }
            var csv = (string)_jobs[request.Values["job"]]["contentType"] == "CSV";
            return new StandInResponse { Content = Encoding.UTF8.GetBytes(csv ? batch.Result : "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + batch.Result), ContentType = csv ? "text/csv" : "application/xml" };
        }

        /// <summary>The records of a CSV batch: a header row of field names, then a row per record (#N/A clears a field).</summary>
        private static List<List<KeyValuePair<string, string>>> ReadCsv(string text)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var cell = new StringBuilder();
            var quoted = false;
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else cell.Append(c);
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { row.Add(cell.ToString()); cell.Clear(); }
                else if (c == '\n' || c == '\r')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    row.Add(cell.ToString()); cell.Clear();
                    if (row.Any(v => v != "")) rows.Add(row);
                    row = new List<string>();
                }
                else cell.Append(c);
            }
            row.Add(cell.ToString());
            if (row.Any(v => v != "")) rows.Add(row);
            var header = rows[0];
            return rows.Skip(1).Select(r => header.Select((h, i) => new KeyValuePair<string, string>(h, i < r.Count ? (r[i] == "#N/A" ? null : r[i]) : null)).Where(v => v.Value != "").ToList()).ToList();
        }

        #endregion

        #region XML

        private static string Text(JToken value) => value.Type == JTokenType.Boolean ? ((bool)value ? "true" : "false") : value.Type == JTokenType.Float ? ((double)value).ToString(CultureInfo.InvariantCulture) : value.ToString();

        /// <summary>A JSON answer as the REST API writes it in XML: properties become elements, arrays repeat their element, records carry their type.</summary>
        private static XElement ToXml(string name, JObject body)
        {
            var element = new XElement(name);
            foreach (var property in body.Properties())
            {
                if (property.Name == "attributes")
                {
                    foreach (var attribute in ((JObject)property.Value).Properties()) element.Add(new XAttribute(attribute.Name, (string)attribute.Value));
                    continue;
                }
                element.Add(ToXml(property.Name, property.Value));
            }
            return element;
        }

        private static IEnumerable<XElement> ToXml(string name, JToken value)
        {
            switch (value.Type)
            {
                case JTokenType.Object:
                    return new[] { ToXml(name, (JObject)value) };
                case JTokenType.Array:
                    return value.SelectMany(v => ToXml(name, v)).ToList();
                case JTokenType.Null:
                    return new[] { new XElement(name, new XAttribute(XNamespace.Xmlns + "xsi", Xsi), new XAttribute(Xsi + "nil", "true")) };
                default:
                    return new[] { new XElement(name, Text(value)) };
            }
        }

        private static StandInResponse Xml(XElement body, int status = 200, string contentType = "application/xml; charset=utf-8")
        {
            return new StandInResponse { Status = status, Content = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + body.ToString(SaveOptions.DisableFormatting)), ContentType = contentType };
        }

        #endregion
    }
}
