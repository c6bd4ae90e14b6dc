// Stands in for the HubSpot API of one portal at https://api.hubapi.com, for the endpoints the
// HubSpot connector calls: the OAuth token renewal, the CRM v3 objects (list, search, create,
// update, batch read/create/update) of contacts, companies and deals with their property
// definitions, the owners and custom object schemas, and the v4 associations (labels, batch read,
// default associations). It keeps what it is sent and answers reads from that store. It issues
// access tokens for the client and refresh token it is started with, and answers 401 to a wrong one.
// Its sign-in page (https://app.hubspot.com/oauth/authorize) sends the browser back with a code,
// which the token endpoint exchanges once for its refresh token and an access token; the token's
// metadata names its own user and portal.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace HubSpotApi
{
    public class HubSpotStandIn : StandInServer
    {
        public const string Host = "api.hubapi.com";
        public const string SignInHost = "app.hubspot.com";

        private static readonly (string Id, string Name, string Singular)[] Types = { ("0-1", "contacts", "contact"), ("0-2", "companies", "company"), ("0-3", "deals", "deal") };

        /// <summary>HubSpot's default association type ids between the object types.</summary>
        private static readonly Dictionary<(string, string), int> AssociationTypes = new Dictionary<(string, string), int>
        {
            [("0-1", "0-2")] = 279, [("0-2", "0-1")] = 280, [("0-1", "0-3")] = 4, [("0-3", "0-1")] = 3, [("0-2", "0-3")] = 342, [("0-3", "0-2")] = 341
        };

        /// <summary>The properties of a new portal: name:type:fieldType:options:ro (read only).</summary>
        private static readonly Dictionary<string, string[]> Definitions = new Dictionary<string, string[]>
        {
            ["0-1"] = new[] { "email:string:text", "firstname:string:text", "lastname:string:text", "phone:string:phonenumber", "lifecyclestage:enumeration:radio:subscriber,lead,customer", "hubspot_owner_id:enumeration:select", "createdate:datetime:date::ro", "lastmodifieddate:datetime:date::ro", "hs_object_id:number:number::ro" },
            ["0-2"] = new[] { "name:string:text", "domain:string:text", "hubspot_owner_id:enumeration:select", "createdate:datetime:date::ro", "hs_lastmodifieddate:datetime:date::ro", "hs_object_id:number:number::ro" },
            ["0-3"] = new[] { "dealname:string:text", "amount:number:number", "dealstage:enumeration:radio:appointmentscheduled,qualifiedtobuy,closedwon,closedlost", "pipeline:enumeration:select:default", "closedate:datetime:date", "hubspot_owner_id:enumeration:select", "createdate:datetime:date::ro", "hs_lastmodifieddate:datetime:date::ro", "hs_object_id:number:number::ro" }
        };

        private readonly Dictionary<string, DateTime> _tokens = new Dictionary<string, DateTime>();

        public string ClientId { get; }
        public string ClientSecret { get; }
        public string RefreshToken { get; }

        /// <summary>The user and portal (hub) that sign in.</summary>
        public string User { get; } = "owner@portal.test";
        public string HubDomain { get; } = "portal.test";
        public int HubId { get; } = 4711;

        public HubSpotStandIn(string clientId, string clientSecret, string refreshToken)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;
            RefreshToken = refreshToken;

            SignInPage("/oauth/authorize");
            Route("POST", "/oauth/v1/token", Token);
            Route("GET", "/oauth/v1/access-tokens/{token}", MetaData);
            Route("GET", "/crm/v3/schemas", r => Results(Store["schemas"]));
            Route("GET", "/crm/v3/owners/", r => Page(Store["owners"], r.Query["limit"], r.Query["after"], o => o));
            Route("GET", "/crm/v3/properties/{type}", r => Type(r) == null ? UnknownType(r) : Results(Definitions[Type(r)].Select(Definition)));
            Route("GET", "/crm/v3/objects/{type}", r => Type(r) == null ? UnknownType(r) : List(Type(r), r));
            Route("POST", "/crm/v3/objects/{type}", r => Type(r) == null ? UnknownType(r) : Create(Type(r), (JObject)r.Json()));
            Route("PATCH", "/crm/v3/objects/{type}/{id}", r => Type(r) == null ? UnknownType(r) : Update(Type(r), r.Values["id"], (JObject)r.Json()));
            Route("POST", "/crm/v3/objects/{type}/search", r => Type(r) == null ? UnknownType(r) : Search(Type(r), (JObject)r.Json()));
            Route("POST", "/crm/v3/objects/{type}/batch/read", r => Type(r) == null ? UnknownType(r) : BatchRead(Type(r), (JObject)r.Json()));
            Route("POST", "/crm/v3/objects/{type}/batch/create", r => Type(r) == null ? UnknownType(r) : BatchCreate(Type(r), (JObject)r.Json()));
            Route("POST", "/crm/v3/objects/{type}/batch/update", r => Type(r) == null ? UnknownType(r) : BatchUpdate(Type(r), (JObject)r.Json()));
            Route("GET", "/crm/v4/associations/{from}/{to}/labels", r => Results(Labels(TypeId(r.Values["from"]), TypeId(r.Values["to"]))));
            Route("POST", "/crm/v4/associations/{from}/{to}/batch/read", r => ReadAssociations(TypeId(r.Values["from"]), TypeId(r.Values["to"]), (JObject)r.Json()));
            Route("POST", "/crm/v4/associations/{from}/{to}/batch/associate/default", r => AssociateDefault(TypeId(r.Values["from"]), TypeId(r.Values["to"]), (JObject)r.Json()));
            Start(Host, SignInHost);
        }

        #region Seeding

        /// <summary>Empties the portal and forgets the requests.</summary>
        public void Reset()
        {
            foreach (var list in Types.Select(t => t.Id).Concat(new[] { "owners", "schemas", "associations" }))
            {
                Store[list].Clear();
            }
            lock (Requests) Requests.Clear();
        }

        /// <summary>Creates a record as HubSpot's own screens do, with the given property values.</summary>
        public JObject Add(string type, object properties) => NewObject(TypeId(type), JObject.FromObject(properties));

        public JObject AddOwner(string email, string firstName, string lastName)
        {
            var id = Store.NextId();
            var owner = new JObject { ["id"] = id.ToString(), ["email"] = email, ["firstName"] = firstName, ["lastName"] = lastName, ["userId"] = id + 5000, ["archived"] = false, ["createdAt"] = Now(), ["updatedAt"] = Now(), ["teams"] = new JArray() };
            Store["owners"].Add(owner);
            return owner;
        }

        /// <summary>Associates two records both ways with the default association type.</summary>
        public void Associate(string fromType, string fromId, string toType, string toId)
        {
            fromType = TypeId(fromType);
            toType = TypeId(toType);
            Store["associations"].Add(new JObject { ["fromType"] = fromType, ["fromId"] = fromId, ["toType"] = toType, ["toId"] = toId, ["typeId"] = AssociationTypes[(fromType, toType)] });
            Store["associations"].Add(new JObject { ["fromType"] = toType, ["fromId"] = toId, ["toType"] = fromType, ["toId"] = fromId, ["typeId"] = AssociationTypes[(toType, fromType)] });
        }

        public JObject Find(string type, string id) => Store[TypeId(type)].FirstOrDefault(o => (string)o["id"] == id);

        /// <summary>The value of a record's property.</summary>
        public static string Value(JObject record, string property) => (string)record["properties"][property];

        #endregion

        #region Authentication

        private StandInResponse Token(StandInRequest request)
        {
            var form = request.Text.Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1].Replace('+', ' ')));
            if (form["grant_type"] == "authorization_code" && (form["client_id"] != ClientId || form["client_secret"] != ClientSecret || !RedeemSignInCode(form["code"], form["redirect_uri"])))
            {
                return StandInResponse.Json(new JObject { ["status"] = "BAD_AUTH_CODE", ["message"] = "missing or unknown auth code", ["correlationId"] = Guid.NewGuid().ToString() }, 400);
            }
            else if (form["grant_type"] != "authorization_code" && (form["grant_type"] != "refresh_token" || form["client_id"] != ClientId || form["client_secret"] != ClientSecret || form["refresh_token"] != RefreshToken))
            {
                return StandInResponse.Json(new JObject { ["status"] = "BAD_REFRESH_TOKEN", ["message"] = "missing or invalid refresh token", ["correlationId"] = Guid.NewGuid().ToString() }, 401);
            }
            var token = "CN" + Guid.NewGuid().ToString("N");
            lock (_tokens) _tokens[token] = DateTime.UtcNow.AddSeconds(1800);
            return StandInResponse.Json(new JObject { ["token_type"] = "bearer", ["refresh_token"] = RefreshToken, ["access_token"] = token, ["expires_in"] = 1800 });
        }

        private StandInResponse MetaData(StandInRequest request)
        {
            var token = request.Values["token"];
            lock (_tokens)
            {
                if (!_tokens.TryGetValue(token, out var expiry) || expiry <= DateTime.UtcNow)
                {
                    return Error("access token not found", "OBJECT_NOT_FOUND", 404);
                }
                return StandInResponse.Json(new JObject { ["token"] = token, ["user"] = User, ["hub_domain"] = HubDomain, ["hub_id"] = HubId, ["user_id"] = HubId + 5000, ["token_type"] = "access", ["expires_in"] = (int)(expiry - DateTime.UtcNow).TotalSeconds });
            }
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (!request.Path.StartsWith("/crm/"))
            {
                return null;
            }
            var header = request.Headers["Authorization"] ?? "";
            lock (_tokens)
            {
                if (header.StartsWith("Bearer ") && _tokens.TryGetValue(header.Substring(7), out var expiry) && expiry > DateTime.UtcNow)
                {
                    return null;
                }
            }
            return Error("Authentication credentials not found. This API supports OAuth 2.0 authentication.", "INVALID_AUTHENTICATION", 401);
        }

        protected override void Answering(StandInRequest request, StandInResponse response)
        {
            response.Headers["X-HubSpot-RateLimit-Interval-Milliseconds"] = "10000";
            response.Headers["X-HubSpot-RateLimit-Max"] = "100";
        }

        #endregion

        #region Objects

        private StandInResponse List(string type, StandInRequest request)
        {
            var properties = request.Query["properties"]?.Split(',');
            var associations = request.Query["associations"]?.Split(',').Select(TypeId).Where(t => t != null).ToList();
            return Page(Store[type], request.Query["limit"], request.Query["after"], o => View(o, properties, associations));
        }

        private StandInResponse Search(string type, JObject search)
        {
            var groups = search["filterGroups"] as JArray ?? new JArray();
            var found = Store[type].Where(o => groups.Count == 0 || groups.Any(g => g["filters"].All(f => Matches(o, (JObject)f)))).ToList();
            var response = Page(found, (string)search["limit"], (string)search["after"], o => View(o, search["properties"]?.Values<string>().ToArray(), null));
            response.Body["total"] = found.Count;
            return response;
        }

        private StandInResponse Create(string type, JObject sent)
        {
            var properties = (JObject)sent["properties"] ?? new JObject();
            return Invalid(type, properties) ?? Conflict(type, properties) ?? StandInResponse.Json(View(NewObject(type, properties), null, null), 201);
        }

        private StandInResponse Update(string type, string id, JObject sent)
        {
            var record = Store[type].FirstOrDefault(o => (string)o["id"] == id);
            if (record == null)
            {
                return Error("Object not found.  objectId are usually numeric.", "OBJECT_NOT_FOUND", 404);
            }
            var properties = (JObject)sent["properties"] ?? new JObject();
            return Invalid(type, properties) ?? StandInResponse.Json(View(Write(type, record, properties), null, null));
        }

        private StandInResponse BatchRead(string type, JObject sent)
        {
            var ids = sent["inputs"].Select(i => (string)i["id"]).ToList();
            var found = Store[type].Where(o => ids.Contains((string)o["id"])).ToList();
            var missing = ids.Where(id => found.All(o => (string)o["id"] != id)).ToList();
            var errors = missing.Count == 0 ? null : new JArray(new JObject { ["status"] = "error", ["category"] = "OBJECT_NOT_FOUND", ["message"] = $"Could not get some {Name(type)} objects, they may be deleted or not exist. Check that ids are valid.", ["context"] = new JObject { ["ids"] = new JArray(missing) } });
            return Batch(found.Select(o => View(o, sent["properties"]?.Values<string>().ToArray(), null)), errors, 200);
        }

        /// <summary>
        /// A batch is checked whole: one invalid input refuses it all, as HubSpot does. HubSpot
        /// writes the inputs of a batch in no set order, so neither the new ids nor the order of the
        /// results follow the inputs (here the last input is written first); each result carries
        /// the objectWriteTraceId its input was sent with.
        /// </summary>
        private StandInResponse BatchCreate(string type, JObject sent)
        {
            var inputs = sent["inputs"].Select(i => (JObject)i["properties"] ?? new JObject()).ToList();
            var traceIds = sent["inputs"].Select(i => i["objectWriteTraceId"]).ToList();
            return inputs.Select(p => Invalid(type, p) ?? Conflict(type, p)).FirstOrDefault(e => e != null)
                ?? Batch(Enumerable.Range(0, inputs.Count).Reverse().Select(i => Traced(View(NewObject(type, inputs[i]), null, null), traceIds[i])).ToList(), null, 201);
        }

        private static JObject Traced(JObject view, JToken traceId)
        {
            if (traceId != null)
            {
                view["objectWriteTraceId"] = traceId;
            }
            return view;
        }

        private StandInResponse BatchUpdate(string type, JObject sent)
        {
            var inputs = sent["inputs"].Select(i => (Id: (string)i["id"], Properties: (JObject)i["properties"] ?? new JObject())).ToList();
            var missing = inputs.Where(i => Store[type].All(o => (string)o["id"] != i.Id)).Select(i => i.Id).ToList();
            if (missing.Count > 0)
            {
                return Error($"Could not get some {Name(type)} objects, they may be deleted or not exist. Check that ids are valid: {string.Join(", ", missing)}", "OBJECT_NOT_FOUND", 404);
            }
            return inputs.Select(i => Invalid(type, i.Properties)).FirstOrDefault(e => e != null)
                ?? Batch(inputs.Select(i => View(Write(type, Store[type].First(o => (string)o["id"] == i.Id), i.Properties), null, null)).ToList(), null, 200);
        }

        private JObject NewObject(string type, JObject properties)
        {
            var id = Store.NextId().ToString();
            var record = new JObject { ["id"] = id, ["properties"] = new JObject { ["createdate"] = Now(), ["hs_object_id"] = id }, ["createdAt"] = Now(), ["archived"] = false };
            Store[type].Add(record);
            return Write(type, record, properties);
        }

        private static JObject Write(string type, JObject record, JObject properties)
        {
            var now = Now();
            foreach (var property in properties.Properties())
            {
                record["properties"][property.Name] = property.Value.Type == JTokenType.Null ? null : (string)property.Value;
            }
            record["properties"][type == "0-1" ? "lastmodifieddate" : "hs_lastmodifieddate"] = now;
            record["updatedAt"] = now;
            return record;
        }

        /// <summary>A record with the properties asked for (all when none are) and its associations to the types asked for.</summary>
        private JObject View(JObject record, string[] properties, List<string> associations)
        {
            var view = (JObject)record.DeepClone();
            if (properties != null)
            {
                view["properties"] = new JObject(properties.Select(p => new JProperty(p, record["properties"][p])));
            }
            var linked = associations?.Select(to => (To: to, Results: Store["associations"].Where(a => (string)a["fromType"] == Type(record) && (string)a["fromId"] == (string)record["id"] && (string)a["toType"] == to).ToList()))
                .Where(a => a.Results.Count > 0).ToList();
            if (linked?.Count > 0)
            {
                view["associations"] = new JObject(linked.Select(a => new JProperty(Name(a.To), new JObject
                {
                    ["results"] = new JArray(a.Results.Select(r => new JObject { ["id"] = r["toId"], ["type"] = $"{Singular(Type(record))}_to_{Singular(a.To)}" }))
                })));
            }
            return view;
        }

        /// <summary>A 400 for properties the object type lacks or that only HubSpot sets.</summary>
        private static StandInResponse Invalid(string type, JObject properties)
        {
            var definitions = Definitions[type].Select(d => d.Split(':')).ToDictionary(d => d[0]);
            var errors = new JArray();
            foreach (var property in properties.Properties())
            {
                if (!definitions.TryGetValue(property.Name, out var definition))
                {
                    errors.Add(new JObject { ["isValid"] = false, ["message"] = $"Property \"{property.Name}\" does not exist", ["error"] = "PROPERTY_DOESNT_EXIST", ["name"] = property.Name });
                }
                else if (definition.Length > 4 && definition[4] == "ro")
                {
                    errors.Add(new JObject { ["isValid"] = false, ["message"] = $"{property.Name} is a read only property; its value cannot be set.", ["error"] = "READ_ONLY_VALUE", ["name"] = property.Name });
                }
            }
            return errors.Count == 0 ? null : Error("Property values were not valid: " + errors.ToString(Newtonsoft.Json.Formatting.None), "VALIDATION_ERROR", 400);
        }

        /// <summary>A 409 for a contact whose email another contact has.</summary>
        private StandInResponse Conflict(string type, JObject properties)
        {
            var email = (string)properties["email"];
            var existing = type == "0-1" && email != null ? Store[type].FirstOrDefault(o => string.Equals((string)o["properties"]["email"], email, StringComparison.OrdinalIgnoreCase)) : null;
            return existing == null ? null : Error($"Contact already exists. Existing ID: {existing["id"]}", "CONFLICT", 409);
        }

        /// <summary>One search filter on a record, as HubSpot compares: numbers, then dates, then text without case.</summary>
        private static bool Matches(JObject record, JObject filter)
        {
            var value = (string)record["properties"][(string)filter["propertyName"]];
            var given = (string)filter["value"];
            var values = filter["values"]?.Values<string>().ToList() ?? new List<string>();
            switch ((string)filter["operator"])
            {
                case "HAS_PROPERTY": return !string.IsNullOrEmpty(value);
                case "NOT_HAS_PROPERTY": return string.IsNullOrEmpty(value);
                case "NEQ": return value == null || Compare(value, given) != 0;
                case "NOT_IN": return value == null || values.All(v => Compare(value, v) != 0);
            }
            if (value == null)
            {
                return false;
            }
            switch ((string)filter["operator"])
            {
                case "EQ": return Compare(value, given) == 0;
                case "LT": return Compare(value, given) < 0;
                case "LTE": return Compare(value, given) <= 0;
                case "GT": return Compare(value, given) > 0;
                case "GTE": return Compare(value, given) >= 0;
                case "BETWEEN": return Compare(value, given) >= 0 && Compare(value, (string)filter["highValue"]) <= 0;
                case "IN": return values.Any(v => Compare(value, v) == 0);
                case "CONTAINS_TOKEN": return value.IndexOf(given.Trim('*'), StringComparison.OrdinalIgnoreCase) >= 0;
                case "NOT_CONTAINS_TOKEN": return value.IndexOf(given.Trim('*'), StringComparison.OrdinalIgnoreCase) < 0;
            }
            throw new ArgumentException("Unsupported filter operator " + filter["operator"]);
        }

        private static int Compare(string a, string b)
        {
            if (double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out var x) && double.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out var y))
            {
                return x.CompareTo(y);
            }
            if (Date(a) is DateTime d && (Date(b) ?? (long.TryParse(b, out var ms) ? DateTimeOffset.FromUnixTimeMilliseconds(ms).UtcDateTime : (DateTime?)null)) is DateTime e)
            {
                return d.CompareTo(e);
            }
            return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
        }

        private static DateTime? Date(string value) => DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var date) ? date : (DateTime?)null;

        #endregion

        #region Associations

        private static IEnumerable<JObject> Labels(string from, string to)
        {
            return AssociationTypes.TryGetValue((from ?? "", to ?? ""), out var typeId)
                ? new[] { new JObject { ["category"] = "HUBSPOT_DEFINED", ["typeId"] = typeId, ["label"] = null } }
                : new JObject[0];
        }

        private StandInResponse ReadAssociations(string from, string to, JObject sent)
        {
            var results = new JArray();
            var errors = new JArray();
            foreach (var id in sent["inputs"].Select(i => (string)i["id"]))
            {
                var linked = Store["associations"].Where(a => (string)a["fromType"] == from && (string)a["fromId"] == id && (string)a["toType"] == to).ToList();
                if (linked.Count > 0)
                {
                    results.Add(new JObject
                    {
                        ["from"] = new JObject { ["id"] = id },
                        ["to"] = new JArray(linked.Select(a => new JObject { ["toObjectId"] = long.Parse((string)a["toId"]), ["associationTypes"] = new JArray(Labels(from, to)) }))
                    });
                }
                else
                {
                    errors.Add(new JObject { ["status"] = "error", ["category"] = "OBJECT_NOT_FOUND", ["subCategory"] = "crm.associations.NO_ASSOCIATIONS_FOUND", ["message"] = $"No {Singular(to)} is associated with {Singular(from)} {id}.", ["context"] = new JObject { ["fromObjectId"] = new JArray(id) } });
                }
            }
            return Batch(results.Cast<JObject>(), errors.Count > 0 ? errors : null, 200);
        }

        private StandInResponse AssociateDefault(string from, string to, JObject sent)
        {
            if (from == null || to == null || !AssociationTypes.ContainsKey((from, to)))
            {
                return Error("Unable to infer object type or association between them.", "VALIDATION_ERROR", 400);
            }
            var pairs = sent["inputs"].Select(i => (From: (string)i["from"]["id"], To: (string)i["to"]["id"])).ToList();
            var missing = pairs.SelectMany(p => new[] { (from, p.From), (to, p.To) }).Where(o => Store[o.Item1].All(r => (string)r["id"] != o.Item2)).ToList();
            if (missing.Count > 0)
            {
                return Error($"No {Singular(missing[0].Item1)} with id {missing[0].Item2}", "OBJECT_NOT_FOUND", 400);
            }
            foreach (var pair in pairs)
            {
                Associate(from, pair.From, to, pair.To);
            }
            return Batch(pairs.Select(p => new JObject
            {
                ["from"] = new JObject { ["id"] = p.From }, ["to"] = new JObject { ["id"] = p.To },
                ["associationSpec"] = new JObject { ["associationCategory"] = "HUBSPOT_DEFINED", ["associationTypeId"] = AssociationTypes[(from, to)] }
            }), null, 200);
        }

        #endregion

        #region Answers

        /// <summary>The type id of a type named by its id or plural name (as in a URL), or null.</summary>
        private static string TypeId(string type) => Types.FirstOrDefault(t => string.Equals(t.Id, type, StringComparison.OrdinalIgnoreCase) || string.Equals(t.Name, type, StringComparison.OrdinalIgnoreCase)).Id;

        private static string Type(StandInRequest request) => TypeId(request.Values["type"]);

        private string Type(JObject record) => Types.Select(t => t.Id).First(t => Store[t].Contains(record));

        private static string Name(string type) => Types.First(t => t.Id == type).Name;

        private static string Singular(string type) => Types.First(t => t.Id == type).Singular;

        private static JObject Definition(string spec)
        {
            var part = spec.Split(':');
            var readOnly = part.Length > 4 && part[4] == "ro";
            var definition = new JObject
            {
                ["name"] = part[0], ["label"] = part[0], ["type"] = part[1], ["fieldType"] = part[2], ["groupName"] = "information",
                ["hidden"] = false, ["archived"] = false, ["hubspotDefined"] = true,
                ["options"] = new JArray((part.Length > 3 && part[3] != "" ? part[3].Split(',') : new string[0]).Select((o, i) => new JObject { ["label"] = o, ["value"] = o, ["displayOrder"] = i, ["hidden"] = false })),
                ["modificationMetadata"] = new JObject { ["readOnlyValue"] = readOnly, ["readOnlyDefinition"] = true, ["archivable"] = !readOnly }
            };
            if (part[0] == "hubspot_owner_id")
            {
                definition["referencedObjectType"] = "OWNER";
            }
            return definition;
        }

        private static string Now() => DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");

        private static StandInResponse Results(IEnumerable<JObject> results) => StandInResponse.Json(new JObject { ["results"] = new JArray(results) });

        /// <summary>One page of records from the offset in "after", with the cursor of the next page when there is one.</summary>
        private static StandInResponse Page(IEnumerable<JObject> records, string limit, string after, Func<JObject, JObject> view)
        {
            var all = records.ToList();
            var start = int.Parse(after ?? "0");
            var size = int.Parse(limit ?? "10");
            var body = new JObject { ["results"] = new JArray(all.Skip(start).Take(size).Select(view)) };
            if (start + size < all.Count)
            {
                body["paging"] = new JObject { ["next"] = new JObject { ["after"] = (start + size).ToString() } };
            }
            return StandInResponse.Json(body);
        }

        private static StandInResponse Batch(IEnumerable<JObject> results, JArray errors, int status)
        {
            var body = new JObject { ["status"] = "COMPLETE", ["results"] = new JArray(results), ["startedAt"] = Now(), ["completedAt"] = Now() };
            if (errors != null)
            {
                body["numErrors"] = errors.Count;
                body["errors"] = errors;
            }
            return StandInResponse.Json(body, errors != null ? 207 : status);
        }

        private static StandInResponse UnknownType(StandInRequest request) => Error($"Unable to infer object type from: {request.Values["type"]}", "VALIDATION_ERROR", 400);

        private static StandInResponse Error(string message, string category, int status)
        {
            return StandInResponse.Json(new JObject { ["status"] = "error", ["message"] = message, ["correlationId"] = Guid.NewGuid().ToString(), ["category"] = category }, status);
        }

        #endregion
    }
}
