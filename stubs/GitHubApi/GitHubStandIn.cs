// Stands in for the GitHub REST API (https://api.github.com) for the calls the GitHub connector
// makes: the signed-in user, a repository, and a file's contents, read and created or updated
// (a commit per write). Users sign in with basic authentication (login and personal access
// token); an unknown login, a wrong token or an expired one gets 401 "Bad credentials". Files are
// kept base64 with their git blob SHA; an update must send the SHA of the file as it is now.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace GitHubApi
{
    public class GitHubStandIn : StandInServer
    {
        public const string Host = "api.github.com";

        private readonly Dictionary<string, Tuple<string, DateTime>> _tokens = new Dictionary<string, Tuple<string, DateTime>>();

        public GitHubStandIn()
        {
            Route("GET", "/user", r => StandInResponse.Json(User(r)));
            Route("GET", "/repos/{owner}/{repo}", r => Repository(r) is JObject repository ? StandInResponse.Json(repository) : NotFound());
            // A path in the repository has one or more segments.
            for (var depth = 1; depth <= 6; depth++)
            {
                var pattern = "/repos/{owner}/{repo}/contents" + string.Concat(Enumerable.Range(1, depth).Select(i => "/{p" + i + "}"));
                Route("GET", pattern, GetContent);
                Route("PUT", pattern, PutContent);
            }
            Start(Host);
        }

        /// <summary>Empties every repository and forgets every user.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
            lock (_tokens) _tokens.Clear();
        }

        /// <summary>A user with a personal access token valid for the time given (negative: already expired).</summary>
        public void AddUser(string login, string token, TimeSpan validFor)
        {
            lock (_tokens) _tokens[login] = Tuple.Create(token, DateTime.UtcNow + validFor);
            Store.Add("users", new JObject { ["login"] = login, ["name"] = login });
        }

        public JObject AddRepository(string owner, string name, bool archived = false)
        {
            return Store.Add("repositories", new JObject { ["name"] = name, ["full_name"] = owner + "/" + name, ["archived"] = archived });
        }

        /// <summary>A file as it stands in a repository, with its content as bytes.</summary>
        public JObject AddFile(string fullName, string path, byte[] content)
        {
            return Store.Add("files", new JObject { ["repository"] = fullName, ["path"] = path, ["name"] = path.Split('/').Last(), ["content"] = Convert.ToBase64String(content), ["encoding"] = "base64", ["sha"] = Sha(content) });
        }

        public JObject File(string fullName, string path) => Store["files"].FirstOrDefault(f => (string)f["repository"] == fullName && (string)f["path"] == path);

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            var header = request.Headers["Authorization"] ?? "";
            if (header.StartsWith("Basic "))
            {
                var pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(new[] { ':' }, 2);
                lock (_tokens)
                {
                    if (pair.Length == 2 && _tokens.TryGetValue(pair[0], out var token) && token.Item1 == pair[1] && token.Item2 > DateTime.UtcNow)
                    {
                        return null;
                    }
                }
            }
            return Message(401, "Bad credentials");
        }

        private JObject User(StandInRequest request)
        {
            var login = Encoding.UTF8.GetString(Convert.FromBase64String(request.Headers["Authorization"].Substring(6))).Split(':')[0];
            return Store["users"].First(u => (string)u["login"] == login);
        }

        private JObject Repository(StandInRequest request)
        {
            var fullName = request.Values["owner"] + "/" + request.Values["repo"];
            return Store["repositories"].FirstOrDefault(r => string.Equals((string)r["full_name"], fullName, StringComparison.OrdinalIgnoreCase));
        }

        private static string PathOf(StandInRequest request)
        {
            return Uri.UnescapeDataString(request.Path.Substring(request.Path.IndexOf("/contents/", StringComparison.Ordinal) + "/contents/".Length));
        }

        private StandInResponse GetContent(StandInRequest request)
        {
            var repository = Repository(request);
            var file = repository == null ? null : File((string)repository["full_name"], PathOf(request));
            return file == null ? NotFound() : StandInResponse.Json(file);
        }

        private StandInResponse PutContent(StandInRequest request)
        {
            var repository = Repository(request);
            if (repository == null) return NotFound();
            if ((bool)repository["archived"]) return Message(403, "Repository was archived so is read-only.");
            var sent = (JObject)request.Json();
            if (string.IsNullOrEmpty((string)sent["message"])) return Message(422, "Invalid request.\n\n\"message\" wasn't supplied.");
            byte[] content;
            try
            {
                content = Convert.FromBase64String((string)sent["content"] ?? "");
            }
            catch (FormatException)
            {
                return Message(422, "content is not valid Base64");
            }
            var path = PathOf(request);
            var sha = (string)sent["sha"];
            var file = File((string)repository["full_name"], path);
            if (file != null && sha != (string)file["sha"])
            {
                return Message(string.IsNullOrEmpty(sha) ? 422 : 409, string.IsNullOrEmpty(sha) ? "Invalid request.\n\n\"sha\" wasn't supplied." : $"{path} does not match {sha}");
            }
            var created = file == null;
            if (created)
            {
                file = AddFile((string)repository["full_name"], path, content);
            }
            else
            {
                Store.Update(file, new JObject { ["content"] = Convert.ToBase64String(content), ["sha"] = Sha(content) });
            }
            var commit = Store.Add("commits", new JObject { ["repository"] = repository["full_name"], ["path"] = path, ["message"] = sent["message"], ["sha"] = Sha(Encoding.UTF8.GetBytes((string)sent["message"] + DateTime.UtcNow.Ticks)) });
            return StandInResponse.Json(new JObject { ["content"] = file, ["commit"] = commit }, created ? 201 : 200);
        }

        /// <summary>The SHA-1 that git gives the content as a blob.</summary>
        private static string Sha(byte[] content)
        {
            using (var sha1 = SHA1.Create())
            {
                var blob = Encoding.ASCII.GetBytes("blob " + content.Length + "\0").Concat(content).ToArray();
                return string.Concat(sha1.ComputeHash(blob).Select(b => b.ToString("x2")));
            }
        }

        private static StandInResponse NotFound() => Message(404, "Not Found");

        private static StandInResponse Message(int status, string message) => StandInResponse.Json(new JObject { ["message"] = message, ["documentation_url"] = "https://docs.github.com/rest" }, status);
    }
}
