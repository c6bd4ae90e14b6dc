// Stands in for the Yooz API v2 (<url>/yooz/v2/api/) of one account and its OpenID Connect token
// endpoint (<url>/auth/realms/yooz/protocol/openid-connect/token), for the calls the Yooz connector
// makes. It keeps organisational units, documents (invoices and other documents, by Yooz number)
// with the feedback posted on them, export configurations and their generated files (downloaded
// and marked as downloaded), and the master data and purchase order files imported. The token
// endpoint grants tokens for the account's user with the password grant and refuses other
// credentials; an API call without a known, unexpired token or with another application id gets
// 401. Unknown organisations, documents and files are answered with a code and a message.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace YoozApi
{
    public class YoozStandIn : StandInServer
    {
        private const string Api = "/yooz/v2/api/";
        private readonly Dictionary<string, DateTime> _tokens = new Dictionary<string, DateTime>();

        public string ApplicationId { get; }
        public string Username { get; }
        public string Password { get; }

        /// <summary>The lifetime of the tokens granted, in seconds.</summary>
        public int TokenLifetime { get; set; } = 3600;

        private class YoozError : Exception
        {
            public int Status { get; }
            public string Code { get; }
            public YoozError(int status, string code, string message) : base(message)
            {
                Status = status;
                Code = code;
            }
        }

        public YoozStandIn(string applicationId, string username, string password)
        {
            ApplicationId = applicationId;
            Username = username;
            Password = password;

            Route("POST", "/auth/realms/yooz/protocol/openid-connect/token", Token);

            Route("GET", Api + "orgUnits", r => StandInResponse.Json(new JObject { ["orgUnits"] = new JArray(Store["orgUnits"]), ["accessAllOrgUnits"] = true }));
            Route("GET", Api + "exports", r => Reply(() => new JArray(Store["exports"].Select(e => new JObject { ["code"] = e["code"] }))));
            Route("GET", Api + "orgUnits/{org}/exports", r => Reply(() => new JArray(Store["exports"].Where(e => (string)e["orgUnit"] == OrgUnit(r)).Select(e => new JObject { ["code"] = e["code"] }))));
            Route("GET", Api + "exportResults", r => Reply(() => Results(f => true)));
            Route("GET", Api + "orgUnits/{org}/exportResults", r => Reply(() => { var org = OrgUnit(r); return Results(f => (string)f["orgUnit"] == org); }));
            Route("GET", Api + "orgUnits/{org}/exports/{code}/results", r => Reply(() => { var org = OrgUnit(r); return Results(f => (string)f["orgUnit"] == org && (string)f["exportCode"] == r.Values["code"]); }));
            Route("GET", Api + "exportResults/{id}", Download);
            Route("POST", Api + "exportResults/{id}/markAsDownloaded", r => Reply(() => { File(r)["alreadyDownloaded"] = true; return null; }));

            Route("POST", Api + "feedbacks", r => Reply(() => { Feedback(r.Json()); return null; }));

            Route("POST", Api + "importMasterData", r => Reply(() => Import(r, "masterData", null)));
            Route("POST", Api + "orgUnits/{org}/importMasterData", r => Reply(() => Import(r, "masterData", OrgUnit(r))));
            Route("POST", Api + "orgUnits/{org}/importPurchaseOrders", r => Reply(() => Import(r, "purchaseOrders", OrgUnit(r))));

            Start();
        }

        #region Seeding

        /// <summary>Empties the account; granted tokens stay valid.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
            TokenLifetime = 3600;
        }

        public JObject AddOrgUnit(string code) => Store.Add("orgUnits", new JObject { ["organizationalUnitId"] = Store.NextId(), ["code"] = code });

        /// <summary>A document as Yooz captured it (e.g. an invoice), with its data items.</summary>
        public JObject AddDocument(string yoozNumber, string orgUnit, JObject fields)
        {
            return Store.Add("documents", new JObject { ["yoozNumber"] = yoozNumber, ["orgUnit"] = orgUnit, ["fields"] = fields, ["messages"] = new JArray(), ["actions"] = new JArray() });
        }

        public JObject Document(string yoozNumber) => Store["documents"].SingleOrDefault(d => (string)d["yoozNumber"] == yoozNumber);

        /// <summary>A file an export configuration generated, with its content.</summary>
        public JObject AddExportFile(string orgUnit, string exportCode, string name, string content, bool alreadyDownloaded = false)
        {
            if (!Store["exports"].Any(e => (string)e["code"] == exportCode && (string)e["orgUnit"] == orgUnit))
            {
                Store.Add("exports", new JObject { ["code"] = exportCode, ["orgUnit"] = orgUnit });
            }
            return Store.Add("exportFiles", new JObject
            {
                ["generatedFileId"] = Store.NextId(), ["name"] = name, ["exportCode"] = exportCode, ["orgUnit"] = orgUnit,
                ["alreadyDownloaded"] = alreadyDownloaded, ["content"] = content
            });
        }

        public JObject ExportFile(string name) => Store["exportFiles"].Single(f => (string)f["name"] == name);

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
            lock (_tokens)
            {
                if (token == null || !_tokens.TryGetValue(token, out var expiry))
                {
                    return Error(new YoozError(401, "UNAUTHORIZED", "The access token is missing or not valid"));
                }
                if (expiry <= DateTime.UtcNow)
                {
                    return Error(new YoozError(401, "TOKEN_EXPIRED", "The access token has expired"));
                }
            }
            if (request.Headers["applicationId"] != ApplicationId)
            {
                return Error(new YoozError(401, "UNKNOWN_APPLICATION", "The application id is not valid"));
            }
            return null;
        }

        private StandInResponse Token(StandInRequest request)
        {
            var form = HttpUtility.ParseQueryString(request.Text);
            if (form["grant_type"] != "password" || form["client_id"] != "yooz-stats")
            {
                return StandInResponse.Json(new JObject { ["error"] = "unauthorized_client", ["error_description"] = "Only password grants of the yooz-stats client are accepted" }, 400);
            }
            if (form["username"] != Username || form["password"] != Password)
            {
                return StandInResponse.Json(new JObject { ["error"] = "invalid_grant", ["error_description"] = "Invalid user credentials" }, 401);
            }
            var token = "yooz-" + Guid.NewGuid().ToString("N");
            lock (_tokens) _tokens[token] = DateTime.UtcNow.AddSeconds(TokenLifetime);
            return StandInResponse.Json(new JObject
            {
                ["access_token"] = token, ["expires_in"] = TokenLifetime, ["token_type"] = "Bearer", ["refresh_token"] = "yooz-rt-" + Guid.NewGuid().ToString("N")
            });
        }

        #endregion

        #region Requests

        private static StandInResponse Error(YoozError error) => StandInResponse.Json(new JObject { ["code"] = error.Code, ["message"] = error.Message }, error.Status);

        /// <summary>Answers the JSON the handler gives (none for null), or its error.</summary>
        private static StandInResponse Reply(Func<JToken> handler)
        {
            try
            {
                var body = handler();
                return body == null ? new StandInResponse { Content = new byte[0] } : StandInResponse.Json(body);
            }
            catch (YoozError error)
            {
                return Error(error);
            }
        }

        private string OrgUnit(StandInRequest request)
        {
            var code = request.Values["org"];
            if (!Store["orgUnits"].Any(o => (string)o["code"] == code))
            {
                throw new YoozError(404, "ORG_UNIT_NOT_FOUND", $"No organisational unit has the code '{code}'");
            }
            return code;
        }

        private JObject File(StandInRequest request)
        {
            return Store["exportFiles"].FirstOrDefault(f => (string)f["generatedFileId"] == request.Values["id"])
                ?? throw new YoozError(404, "FILE_NOT_FOUND", $"No generated file has the id {request.Values["id"]}");
        }

        private JArray Results(Func<JObject, bool> filter)
        {
            return new JArray(Store["exportFiles"].Where(filter).Select(f => new JObject
            {
                ["generatedFileId"] = f["generatedFileId"], ["name"] = f["name"], ["alreadyDownloaded"] = f["alreadyDownloaded"], ["exportCode"] = f["exportCode"]
            }));
        }

        /// <summary>The file's content as it is; the download marks it as downloaded unless asked not to.</summary>
        private StandInResponse Download(StandInRequest request)
        {
            try
            {
                var file = File(request);
                if (request.Query["ignoreMarkAsDownloaded"] != "true")
                {
                    file["alreadyDownloaded"] = true;
                }
                return new StandInResponse { Content = Encoding.UTF8.GetBytes((string)file["content"]), ContentType = "application/octet-stream" };
            }
            catch (YoozError error)
            {
                return Error(error);
            }
        }

        /// <summary>
        /// Applies each document's action, field updates and messages; a batch naming an unknown
        /// document or no document is refused as a whole.
        /// </summary>
        private void Feedback(JToken body)
        {
            var documents = body?["documents"] as JArray;
            if (documents == null || documents.Count == 0)
            {
                throw new YoozError(400, "INVALID_FEEDBACK", "The feedback holds no documents");
            }
            var unknown = documents.Select(d => (string)d["yoozNumber"]).FirstOrDefault(n => Document(n) == null);
            if (unknown != null)
            {
                throw new YoozError(404, "DOCUMENT_NOT_FOUND", $"No document has the Yooz number '{unknown}'");
            }
            foreach (var sent in documents)
            {
                var document = Document((string)sent["yoozNumber"]);
                foreach (var field in sent["fieldsToUpdate"] ?? new JArray())
                {
                    document["fields"][$"{field["dataBlockCode"]}.{field["dataItemCode"]}"] = field["value"];
                }
                foreach (var message in sent["messagesToAdd"] ?? new JArray())
                {
                    ((JArray)document["messages"]).Add(message.DeepClone());
                }
                if (sent["action"] != null)
                {
                    ((JArray)document["actions"]).Add(sent["action"].DeepClone());
                }
            }
        }

        /// <summary>Keeps an imported file (multipart field "file") and answers its task identifier.</summary>
        private JToken Import(StandInRequest request, string kind, string orgUnit)
        {
            var form = request.ContentType?.StartsWith("multipart/form-data") == true ? request.Form() : new Dictionary<string, byte[]>();
            if (!form.TryGetValue("file", out var content) || content.Length == 0)
            {
                throw new YoozError(400, "FILE_REQUIRED", "A non-empty file must be sent");
            }
            var fileName = System.Text.RegularExpressions.Regex.Match(Encoding.GetEncoding("ISO-8859-1").GetString(request.Body), "filename=\"?([^\";\r\n]+)").Groups[1].Value;
            var task = Store.Add(kind, new JObject
            {
                ["taskIdentifier"] = Guid.NewGuid().ToString(), ["orgUnit"] = orgUnit, ["fileName"] = fileName,
                ["importConfigurationCode"] = form.TryGetValue("importConfigurationCode", out var code) ? Encoding.UTF8.GetString(code) : null,
                ["content"] = Encoding.UTF8.GetString(content)
            });
            return new JObject { ["taskIdentifier"] = task["taskIdentifier"] };
        }

        #endregion
    }
}
