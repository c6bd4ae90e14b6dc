// Stands in for Zoho CRM's REST API v2 of one organisation (https://www.zohoapis.com/crm/v2/) and
// the OAuth token endpoint of its accounts host (https://accounts.zoho.com/oauth/v2/token), served
// through /etc/hosts names for 127.0.0.1. It answers the calls the Zoho CRM connector makes: the
// field settings of a module, a module's records paged and since a modified time, a search by
// criteria, one record by id, and upserts (by id or the module's duplicate check field), which are
// checked for mandatory fields, e-mail values and lookups to records that do not exist. Access
// tokens are issued for the app's client and the refresh token of the sign-in; a call with an
// unknown or expired token is refused (401).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace ZohoCrmV2Api
{
	public class ZohoCrmV2StandIn : StandInServer
	{
		public const string ApiHost = "www.zohoapis.com";
		public const string AccountsHost = "accounts.zoho.com";

		/// <summary>
		/// The fields of each module: api name, data type, JSON type, length, then m (mandatory),
		/// ro (read only) or the module a lookup points at.
		/// </summary>
		private static readonly Dictionary<string, string[]> Modules = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
		{
			["Contacts"] = new[] { "Owner:ownerlookup:jsonobject::Users", "First_Name:text:string:40", "Last_Name:text:string:80:m", "Email:email:string:100", "Phone:phone:string:30", "Date_of_Birth:date:string", "Email_Opt_Out:boolean:boolean", "Account_Name:lookup:jsonobject::Accounts", "Tag:text:jsonarray", "Created_Time:datetime:string::ro", "Modified_Time:datetime:string::ro" },
			["Accounts"] = new[] { "Owner:ownerlookup:jsonobject::Users", "Account_Name:text:string:200:m", "Phone:phone:string:30", "Website:website:string:255", "Employees:integer:integer", "Annual_Revenue:currency:double", "Created_Time:datetime:string::ro", "Modified_Time:datetime:string::ro" }
		};

		/// <summary>The field whose value finds the record an upsert without an id updates.</summary>
		private static readonly Dictionary<string, string> DuplicateCheckFields = new Dictionary<string, string> { ["Contacts"] = "Email", ["Accounts"] = "Account_Name" };

		private readonly Dictionary<string, DateTime> _tokens = new Dictionary<string, DateTime>();
		private long _lastId = 4150868000000224000;

		public string ClientId { get; }
		public string ClientSecret { get; }
		public string RefreshToken { get; }

		/// <summary>The one user of the organisation, the owner of the records it creates.</summary>
		public JObject User { get; } = new JObject { ["name"] = "Sam Owner", ["id"] = "4150868000000225013", ["email"] = "sam@org.test" };

		public ZohoCrmV2StandIn(string clientId, string clientSecret, string refreshToken)
		{
			ClientId = clientId;
			ClientSecret = clientSecret;
			RefreshToken = refreshToken;

			Route("POST", "/oauth/v2/token", Token);
			Route("GET", "/crm/v2/settings/fields", r => Module(r.Query["module"], m => StandInResponse.Json(new JObject { ["fields"] = new JArray(Modules[m].Select(FieldSettings)) })));
			Route("GET", "/crm/v2/{module}/search", r => Module(r.Values["module"], m => Search(m, r)));
			Route("POST", "/crm/v2/{module}/upsert", r => Module(r.Values["module"], m => Upsert(m, (JObject)r.Json())));
			Route("GET", "/crm/v2/{module}/{id}", r => Module(r.Values["module"], m => Page(Store[m].Where(x => (string)x["id"] == r.Values["id"]), r)));
			Route("GET", "/crm/v2/{module}", r => Module(r.Values["module"], m => Page(Store[m].Where(x => Since(x, r.Headers["If-Modified-Since"])), r)));
			Start(ApiHost, AccountsHost);
		}

		#region Seeding

		/// <summary>Empties the organisation, forgets the requests and the tokens issued.</summary>
		public void Reset()
		{
			Store.Clear();
			lock (Requests) Requests.Clear();
			lock (_tokens) _tokens.Clear();
		}

		/// <summary>Creates a record as Zoho's own screens do, with the given field values.</summary>
		public JObject Add(string module, object fields)
		{
			var sent = JObject.FromObject(fields);
			var record = Write(Modules.Keys.First(m => m.Equals(module, StringComparison.OrdinalIgnoreCase)), null, sent, Now());
			record["Modified_Time"] = sent["Modified_Time"] ?? record["Modified_Time"];
			return record;
		}

		/// <summary>An access token as a sign-in gives it, valid for the seconds given (0: already expired).</summary>
		public string IssueToken(int seconds = 3600)
		{
			var token = "1000." + Guid.NewGuid().ToString("N");
			lock (_tokens) _tokens[token] = DateTime.UtcNow.AddSeconds(seconds);
			return token;
		}

		#endregion

		#region Authentication

		/// <summary>The refresh grant; a refused one is answered with an error and status 200, as Zoho does.</summary>
		private StandInResponse Token(StandInRequest request)
		{
			var form = HttpUtility.ParseQueryString(request.Text);
			if (form["grant_type"] != "refresh_token")
			{
				return StandInResponse.Json(new JObject { ["error"] = "unsupported_grant_type" });
			}
			if (form["client_id"] != ClientId || form["client_secret"] != ClientSecret)
			{
				return StandInResponse.Json(new JObject { ["error"] = "invalid_client" });
			}
			if (form["refresh_token"] != RefreshToken)
			{
				return StandInResponse.Json(new JObject { ["error"] = "invalid_code" });
			}
			return StandInResponse.Json(new JObject { ["access_token"] = IssueToken(), ["api_domain"] = "https://" + ApiHost, ["token_type"] = "Bearer", ["expires_in"] = 3600 });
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
				if (header.StartsWith("Zoho-oauthtoken ") && _tokens.TryGetValue(header.Substring(16), out var expiry) && expiry > DateTime.UtcNow)
				{
					return null;
				}
			}
			return Error("INVALID_TOKEN", "invalid oauth token", new JObject(), 401);
		}

		#endregion

		#region Records

		private StandInResponse Module(string name, Func<string, StandInResponse> handler)
		{
			var module = Modules.Keys.FirstOrDefault(m => m.Equals(name, StringComparison.OrdinalIgnoreCase));
			return module == null ? Error("INVALID_MODULE", "the module name given seems to be invalid", new JObject { ["resource_path_index"] = 0 }, 400) : handler(module);
		}

		/// <summary>A page of records (page and per_page), or no content when there are none.</summary>
		private StandInResponse Page(IEnumerable<JObject> records, StandInRequest request)
		{
			var all = records.ToList();
			int page = int.Parse(request.Query["page"] ?? "1"), perPage = int.Parse(request.Query["per_page"] ?? "200");
			var data = all.Skip((page - 1) * perPage).Take(perPage).ToList();
			if (data.Count == 0)
			{
				return new StandInResponse { Status = 204 };
			}
			return StandInResponse.Json(new JObject
			{
				["data"] = new JArray(data.Select(d => d.DeepClone())),
				["info"] = new JObject { ["per_page"] = perPage, ["count"] = data.Count, ["page"] = page, ["more_records"] = all.Count > page * perPage }
			});
		}

		private StandInResponse Search(string module, StandInRequest request)
		{
			try
			{
				return Page(Store[module].Where(Criteria(request.Query["criteria"])), request);
			}
			catch (QueryException ex)
			{
				return Error("INVALID_QUERY", "Invalid query formed", new JObject { ["reason"] = ex.Message }, 400);
			}
		}

		/// <summary>Whether a record was changed at or after the If-Modified-Since time.</summary>
		private static bool Since(JObject record, string since)
		{
			return since == null || DateTimeOffset.Parse((string)record["Modified_Time"], CultureInfo.InvariantCulture) >= DateTimeOffset.Parse(since, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The test of search criteria: (field:operator:value) conditions, equals or starts_with,
		/// joined by and / or within brackets, e.g. ((Last_Name:equals:Smith) and (Email:starts_with:j)).
		/// </summary>
		private static Func<JObject, bool> Criteria(string criteria)
		{
			var text = (criteria ?? "").Trim();
			if (!text.StartsWith("(") || !text.EndsWith(")"))
			{
				throw new QueryException("criteria must be enclosed in brackets");
			}
			var inner = text.Substring(1, text.Length - 2).Trim();
			// The inner text splits at its top-level and / or; a single condition has none.
			var parts = new List<string>();
			var joins = new List<string>();
			int depth = 0, start = 0;
			for (int i = 0; i < inner.Length; i++)
			{
				depth += inner[i] == '(' ? 1 : inner[i] == ')' ? -1 : 0;
				foreach (var join in new[] { " and ", " or " })
				{
					if (depth == 0 && string.Compare(inner, i, join, 0, join.Length, StringComparison.OrdinalIgnoreCase) == 0)
					{
						parts.Add(inner.Substring(start, i - start));
						joins.Add(join.Trim().ToLowerInvariant());
						start = i + join.Length;
					}
				}
			}
			if (parts.Count == 0 && !inner.StartsWith("("))
			{
				var condition = inner.Split(new[] { ':' }, 3);
				if (condition.Length < 3)
				{
					throw new QueryException("invalid condition: " + inner);
				}
				var field = condition[0];
				var value = condition[2];
				switch (condition[1])
				{
					case "equals":
						return r => string.Equals(Text(r[field]), value, StringComparison.OrdinalIgnoreCase);
					case "starts_with":
						return r => Text(r[field])?.StartsWith(value, StringComparison.OrdinalIgnoreCase) == true;
					default:
						throw new QueryException("invalid operator found: " + condition[1]);
				}
			}
			parts.Add(inner.Substring(start));
			var tests = parts.Select(Criteria).ToList();
			return r =>
			{
				bool result = tests[0](r);
				for (int i = 1; i < tests.Count; i++)
				{
					result = joins[i - 1] == "and" ? result && tests[i](r) : result || tests[i](r);
				}
				return result;
			};
		}

		/// <summary>The text of a value; a lookup's is its name.</summary>
		private static string Text(JToken value) => value is JObject lookup ? (string)lookup["name"] : (string)value;

		private StandInResponse Upsert(string module, JObject body)
		{
			var results = new JArray();
			foreach (JObject sent in body["data"])
			{
				results.Add(UpsertOne(module, sent));
			}
			int failed = results.Count(r => (string)r["status"] != "success");
			return StandInResponse.Json(new JObject { ["data"] = results }, failed == 0 ? 200 : failed == results.Count ? 400 : 207);
		}

		private JObject UpsertOne(string module, JObject sent)
		{
			var fields = Modules[module].Select(f => f.Split(':')).ToDictionary(f => f[0]);
			JObject existing = null;
			string duplicateField = null;
			if (sent["id"] != null)
			{
				existing = Store[module].FirstOrDefault(r => (string)r["id"] == (string)sent["id"]);
				if (existing == null)
				{
					return Result("INVALID_DATA", "the id given seems to be invalid", new JObject { ["api_name"] = "id" });
				}
			}
			else
			{
				duplicateField = DuplicateCheckFields[module];
				var key = (string)sent[duplicateField];
				existing = key == null ? null : Store[module].FirstOrDefault(r => string.Equals((string)r[duplicateField], key, StringComparison.OrdinalIgnoreCase));
			}

			foreach (var field in fields.Values)
			{
				var value = sent[field[0]];
				if (existing == null && field.Length > 4 && field[4] == "m" && (value == null || value.Type == JTokenType.Null || (string)value == ""))
				{
					return Result("MANDATORY_NOT_FOUND", "required field not found", new JObject { ["api_name"] = field[0] });
				}
				if (value == null || value.Type == JTokenType.Null)
				{
					continue;
				}
				if (field[1] == "email" && !((string)value).Contains("@"))
				{
					return Result("INVALID_DATA", "invalid data", new JObject { ["api_name"] = field[0], ["expected_data_type"] = "email" });
				}
				if (field[1] == "lookup" || field[1] == "ownerlookup")
				{
					var id = (string)value["id"];
					var target = field[4] == "Users" ? ((string)User["id"] == id ? User : null) : Store[field[4]].FirstOrDefault(r => (string)r["id"] == id);
					if (target == null)
					{
						return Result("INVALID_DATA", "the related id given seems to be invalid", new JObject { ["api_name"] = "id", ["parent_api_name"] = field[0], ["expected_data_type"] = "bigint" });
					}
				}
			}

			var now = Now();
			var record = Write(module, existing, sent, now);
			var user = new JObject { ["name"] = User["name"], ["id"] = User["id"] };
			var result = Result("SUCCESS", existing == null ? "record added" : "record updated", new JObject { ["Modified_Time"] = now, ["Modified_By"] = user, ["Created_Time"] = record["Created_Time"], ["id"] = record["id"], ["Created_By"] = user });
			result["status"] = "success";
			result["action"] = existing == null ? "insert" : "update";
			result["duplicate_field"] = existing != null && sent["id"] == null ? duplicateField : null;
			return result;
		}

		/// <summary>Writes the fields sent that the module has and that are not read only onto a record (a new one when none is given), lookups named after their records.</summary>
		private JObject Write(string module, JObject record, JObject sent, string now)
		{
			if (record == null)
			{
				record = new JObject { ["id"] = (++_lastId).ToString(), ["Owner"] = User.DeepClone(), ["Created_Time"] = now };
				Store[module].Add(record);
			}
			foreach (var field in Modules[module].Select(f => f.Split(':')).Where(f => sent[f[0]] != null && !(f.Length > 4 && f[4] == "ro")))
			{
				var value = sent[field[0]].DeepClone();
				if (field[1] == "ownerlookup" && value.Type != JTokenType.Null)
				{
					value = User.DeepClone();
				}
				else if (field[1] == "lookup" && value is JObject lookup)
				{
					var target = Store[field[4]].FirstOrDefault(r => (string)r["id"] == (string)lookup["id"]);
					value = new JObject { ["name"] = target?[DuplicateCheckFields[field[4]]], ["id"] = lookup["id"] };
				}
				record[field[0]] = value;
			}
			record["Modified_Time"] = now;
			return record;
		}

		#endregion

		#region Answers

		private static JObject FieldSettings(string definition)
		{
			var d = definition.Split(':');
			var field = new JObject
			{
				["api_name"] = d[0],
				["field_label"] = d[0].Replace('_', ' '),
				["data_type"] = d[1],
				["json_type"] = d[2],
				["length"] = d.Length > 3 && d[3] != "" ? int.Parse(d[3]) : (int?)null,
				["system_mandatory"] = d.Length > 4 && d[4] == "m",
				["read_only"] = d.Length > 4 && d[4] == "ro",
				["custom_field"] = false,
				["visible"] = true
			};
			if (d[1] == "lookup")
			{
				field["lookup"] = new JObject { ["module"] = d[4] };
			}
			return field;
		}

		private static JObject Result(string code, string message, JObject details)
		{
			return new JObject { ["code"] = code, ["details"] = details, ["message"] = message, ["status"] = "error" };
		}

		private static StandInResponse Error(string code, string message, JObject details, int status)
		{
			return StandInResponse.Json(Result(code, message, details), status);
		}

		/// <summary>The time as Zoho writes it, e.g. 2024-03-01T10:15:30+00:00.</summary>
		public static string Now() => DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss+00:00", CultureInfo.InvariantCulture);

		private class QueryException : Exception
		{
			public QueryException(string message) : base(message) { }
		}

		#endregion
	}
}
