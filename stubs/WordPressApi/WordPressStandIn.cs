// Stands in for a WordPress site's REST API (wp/v2), for the endpoints the WordPress connector
// calls: discovery (the Link header of the site and the API index), and the posts, pages, users,
// comments, categories and tags that it lists, reads, creates and updates. It keeps what it is sent
// and answers reads from that store, filtered and paged as WordPress does (X-WP-Total headers).
// Its requests must carry the Basic credentials of the user and application password it is started
// with; others are answered 401.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace WordPressApi
{
    public class WordPressStandIn : StandInServer
    {
        private const string Api = "/wp-json/wp/v2/";
        private static readonly string[] Types = { "posts", "pages", "users", "comments", "categories", "tags" };
        private static readonly string[] TextFields = { "title", "content", "excerpt", "guid" };

        public string Username { get; }
        public string ApplicationPassword { get; }

        /// <summary>The site's administrator, the user whose application password is given.</summary>
        public JObject Admin { get; }

        public WordPressStandIn(string username, string applicationPassword)
        {
            Username = username;
            ApplicationPassword = applicationPassword;
            Admin = Write("users", null, new JObject { ["username"] = username, ["email"] = username + "@site.test", ["roles"] = new JArray("administrator") });

            Route("HEAD", "/", r => Link());
            Route("GET", "/wp-json/", r => StandInResponse.Json(new JObject { ["name"] = "Stand-in site", ["url"] = Url.TrimEnd('/'), ["namespaces"] = new JArray("oembed/1.0", "wp/v2") }));
            foreach (var type in Types)
            {
                Route("GET", Api + type, r => List(type, r));
                Route("GET", Api + type + "/{id}", r => Find(type, r) == null ? NotFound(type) : StandInResponse.Json(View(Find(type, r))));
                Route("POST", Api + type, r => Save(type, null, (JObject)r.Json()));
                Route("POST", Api + type + "/{id}", r => Find(type, r) == null ? NotFound(type) : Save(type, Find(type, r), (JObject)r.Json()));
            }
            Start();
        }

        /// <summary>Adds a record as the site's admin screens do, e.g. a category or a published post.</summary>
        public JObject Add(string type, object record) => Write(type, null, JObject.FromObject(record));

        public JObject Find(string type, long id) => Store[type].FirstOrDefault(r => (long)r["id"] == id);

        private JObject Find(string type, StandInRequest request) => long.TryParse(request.Values["id"], out var id) ? Find(type, id) : null;

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (!request.Path.StartsWith(Api))
            {
                return null;
            }
            var header = request.Headers["Authorization"];
            if (header == null)
            {
                return Error("rest_not_logged_in", "You are not currently logged in.", 401);
            }
            if (header != "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(Username + ":" + ApplicationPassword)))
            {
                return Error("incorrect_password", "The provided password is an invalid application password.", 401);
            }
            return null;
        }

        /// <summary>Any page of the site names its REST API in a Link header.</summary>
        private StandInResponse Link()
        {
            var response = new StandInResponse();
            response.Headers["Link"] = $"<{Url}wp-json/>; rel=\"https://api.w.org/\"";
            return response;
        }

        private StandInResponse List(string type, StandInRequest request)
        {
            var query = request.Query;
            IEnumerable<JObject> records = Store[type];
            if (type == "posts" || type == "pages")
            {
                // Published ones unless a status is asked for; "any" takes every status.
                var status = query["status"] ?? "publish";
                records = records.Where(r => status == "any" || status.Split(',').Contains((string)r["status"]));
            }
            if (query["search"] != null)
            {
                records = records.Where(r => Searchable(r).IndexOf(query["search"], StringComparison.OrdinalIgnoreCase) >= 0);
            }
            if (query["slug"] != null)
            {
                records = records.Where(r => query["slug"].Split(',').Contains((string)r["slug"]));
            }
            if (query["include"] != null)
            {
                var ids = query["include"].Split(',').Select(long.Parse).ToList();
                records = records.Where(r => ids.Contains((long)r["id"]));
            }
            if (query["after"] != null)
            {
                var after = DateTime.Parse(query["after"]);
                records = records.Where(r => r["date"] != null && DateTime.Parse((string)r["date"]) > after);
            }
            records = records.Where(r => HasTerm(r, "categories", query["filter[category_name]"]) && HasTerm(r, "tags", query["filter[tag]"]));

            var all = records.ToList();
            var perPage = int.Parse(query["per_page"] ?? "10");
            var page = int.Parse(query["page"] ?? "1");
            var response = StandInResponse.Json(new JArray(all.Skip((page - 1) * perPage).Take(perPage).Select(View)));
            response.Headers["X-WP-Total"] = all.Count.ToString();
            response.Headers["X-WP-TotalPages"] = ((all.Count + perPage - 1) / perPage).ToString();
            return response;
        }

        /// <summary>True when no slug is asked for, or the post has the term of that slug.</summary>
        private bool HasTerm(JObject record, string taxonomy, string slug)
        {
            if (slug == null)
            {
                return true;
            }
            var term = Store[taxonomy].FirstOrDefault(t => (string)t["slug"] == slug);
            return term != null && record[taxonomy] is JArray ids && ids.Any(id => (long)id == (long)term["id"]);
        }

        private static string Searchable(JObject record)
        {
            return string.Join(" ", new[] { "username", "name", "email", "slug", "description" }.Select(f => (string)record[f])
                .Concat(TextFields.Select(f => (string)record[f]?["raw"])));
        }

        /// <summary>Creates a record (201) or updates one (200), as WordPress checks and completes it.</summary>
        private StandInResponse Save(string type, JObject existing, JObject sent)
        {
            if (existing == null && type == "users")
            {
                var missing = new[] { "username", "email", "password" }.Where(f => string.IsNullOrEmpty((string)sent[f])).ToArray();
                if (missing.Length > 0)
                {
                    return Error("rest_missing_callback_param", "Missing parameter(s): " + string.Join(", ", missing), 400, new JArray(missing));
                }
                if (Store["users"].Any(u => (string)u["username"] == (string)sent["username"]))
                {
                    return Error("existing_user_login", "Sorry, that username already exists!", 500);
                }
            }
            if (type == "comments" && sent["post"] != null && Find("posts", (long)sent["post"]) == null && Find("pages", (long)sent["post"]) == null)
            {
                return Error("rest_comment_invalid_post_id", "Sorry, you are not allowed to create this comment without a post.", 403);
            }
            var record = Write(type, existing, sent);
            return StandInResponse.Json(View(record), existing == null ? 201 : 200);
        }

        private JObject Write(string type, JObject existing, JObject sent)
        {
            var record = existing ?? new JObject { ["id"] = Store.NextId() };
            foreach (var property in sent.Properties().Where(p => p.Name != "id"))
            {
                record[property.Name] = property.Value.DeepClone();
            }
            // Rich text is kept raw, and rendered as it was given.
            foreach (var field in TextFields.Where(f => record[f] != null))
            {
                var text = record[field] is JObject given ? given : new JObject { ["raw"] = record[field] };
                text["rendered"] = text["rendered"] ?? text["raw"];
                record[field] = text;
            }
            var now = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss");
            if (existing == null)
            {
                var id = (long)record["id"];
                var name = (string)record["username"] ?? (string)record["name"] ?? (string)record["title"]?["raw"] ?? id.ToString();
                record["slug"] = string.IsNullOrEmpty((string)record["slug"]) ? UniqueSlug(type, name) : record["slug"];
                switch (type)
                {
                    case "users":
                        record["name"] = record["name"] ?? record["username"];
                        record["nickname"] = record["nickname"] ?? record["username"];
                        record["roles"] = record["roles"] ?? new JArray("subscriber");
                        record["registered_date"] = now;
                        record["link"] = $"{Url}author/{record["slug"]}/";
                        break;
                    case "categories":
                    case "tags":
                        record["taxonomy"] = type == "tags" ? "post_tag" : "category";
                        record["count"] = 0;
                        record["link"] = $"{Url}{(type == "tags" ? "tag" : "category")}/{record["slug"]}/";
                        break;
                    default:
                        record["date"] = record["date"] ?? now;
                        record["date_gmt"] = record["date"];
                        record["status"] = record["status"] ?? (type == "comments" ? "approved" : "draft");
                        record["type"] = type == "comments" ? "comment" : type.TrimEnd('s');
                        record["author"] = record["author"] ?? (type == "comments" ? 0 : Admin?["id"]);
                        record["link"] = $"{Url}?p={id}";
                        if (type == "posts")
                        {
                            record["categories"] = record["categories"] ?? new JArray();
                            record["tags"] = record["tags"] ?? new JArray();
                        }
                        else
                        {
                            record["parent"] = record["parent"] ?? 0;
                        }
                        break;
                }
            }
            if (record["date"] != null)
            {
                record["modified"] = record["modified_gmt"] = now;
            }
            if (existing == null)
            {
                Store[type].Add(record);
            }
            return record;
        }

        /// <summary>The slug of a name, made unique within its type as WordPress does (hello, hello-2...).</summary>
        private string UniqueSlug(string type, string name)
        {
            var slug = Regex.Replace(name.ToLowerInvariant(), "[^a-z0-9]+", "-").Trim('-');
            var unique = slug;
            for (var n = 2; Store[type].Any(r => (string)r["slug"] == unique); n++)
            {
                unique = slug + "-" + n;
            }
            return unique;
        }

        /// <summary>A record as the API shows it: a password is never shown.</summary>
        private static JObject View(JObject record)
        {
            var view = (JObject)record.DeepClone();
            view.Remove("password");
            return view;
        }

        private static StandInResponse NotFound(string type)
        {
            var singular = type == "categories" ? "term" : type == "tags" ? "term" : type.TrimEnd('s');
            return Error($"rest_{singular}_invalid_id", $"Invalid {singular} ID.", 404);
        }

        private static StandInResponse Error(string code, string message, int status, JArray parameters = null)
        {
            var data = new JObject { ["status"] = status };
            if (parameters != null)
            {
                data["params"] = parameters;
            }
            return StandInResponse.Json(new JObject { ["code"] = code, ["message"] = message, ["data"] = data }, status);
        }
    }
}
