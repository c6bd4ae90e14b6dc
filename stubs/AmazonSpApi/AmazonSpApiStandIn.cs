// Stands in for the Selling Partner API of one seller, served as https://sellingpartnerapi-eu.amazon.com,
// -na and -fe, and for its Login with Amazon token host, https://api.amazon.com, for the calls the Seller
// Central connector makes: refresh-token grants for its app's client id (access tokens that expire);
// restricted data tokens for restricted paths; orders (filtered by marketplace, dates, status, channel
// and id, a page at a time, with buyer info and the full address only under a restricted data token)
// and their items; financial events by posted date or by order; catalog items by ASIN per marketplace;
// feed documents uploaded to it, inventory and price feeds processed against the listings it keeps,
// with a processing report; merchant-listings reports made from those listings. Every API request must
// carry a live token and an AWS Signature Version 4 of the app's keys for the host's region; others are
// refused (403) as are invalid inputs (400) and unknown records (404). Its Seller Central consent
// page (https://sellercentral-europe.amazon.com, sellercentral.amazon.com and .com.au,
// /apps/authorize/consent) sends the browser back to the app's redirect address with the state, the
// seller's id and an spapi_oauth_code, which the token endpoint exchanges once, for that redirect
// address, for a new refresh token.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace AmazonSpApi
{
    public partial class AmazonSpApiStandIn : StandInServer
    {
        public const string TokenHost = "api.amazon.com";

        /// <summary>The Seller Central hosts of the consent page, one for each region.</summary>
        public static readonly string[] SignInHosts = { "sellercentral-europe.amazon.com", "sellercentral.amazon.com", "sellercentral.amazon.com.au" };

        /// <summary>Each API host and the AWS region its requests are signed for.</summary>
        public static readonly Dictionary<string, string> ApiHosts = new Dictionary<string, string>
        {
            { "sellingpartnerapi-eu.amazon.com", "eu-west-1" },
            { "sellingpartnerapi-na.amazon.com", "us-east-1" },
            { "sellingpartnerapi-fe.amazon.com", "us-west-1" }
        };

        /// <summary>The paths that need a restricted data token for their personal data.</summary>
        private static readonly string[] RestrictedPaths =
        {
            "/orders/v0/orders", "/orders/v0/orders/{orderId}", "/orders/v0/orders/{orderId}/orderItems",
            "/orders/v0/orders/{orderId}/buyerInfo", "/orders/v0/orders/{orderId}/address", "/reports/2021-06-30/documents/{reportDocumentId}"
        };

        private static readonly string[] CatalogData = { "attributes", "identifiers", "images", "productTypes", "salesRanks", "summaries", "variations", "vendorDetails" };

        private readonly Dictionary<string, DateTime> _accessTokens = new Dictionary<string, DateTime>();
        private readonly Dictionary<string, JArray> _restrictedTokens = new Dictionary<string, JArray>();
        private readonly HashSet<string> _refreshTokens = new HashSet<string>();
        private readonly Dictionary<string, List<JToken>> _pages = new Dictionary<string, List<JToken>>();

        /// <summary>The redirect address the app is registered with, where the consent page sends the browser back.</summary>
        public string RedirectUri { get; set; } = "https://integrator.example";

        /// <summary>The id of the seller who signs in.</summary>
        public string SellingPartnerId { get; set; } = "A3SELLER4711EU";

        public string ClientId { get; }
        public string AwsAccessKeyId { get; }
        public string AwsSecretAccessKey { get; }

        /// <summary>Records in one page of orders or order items.</summary>
        public int PageSize { get; set; } = 100;

        public TimeSpan TokenLifetime { get; set; } = TimeSpan.FromHours(1);

        public AmazonSpApiStandIn(string clientId, string awsAccessKeyId, string awsSecretAccessKey)
        {
            ClientId = clientId;
            AwsAccessKeyId = awsAccessKeyId;
            AwsSecretAccessKey = awsSecretAccessKey;

            Route("GET", "/apps/authorize/consent", Consent);
            Route("POST", "/auth/o2/token", Token);
            Route("POST", "/tokens/2021-03-01/restrictedDataToken", RestrictedDataToken);
            Route("GET", "/orders/v0/orders", Orders);
            Route("GET", "/orders/v0/orders/{orderId}/orderItems", OrderItems);
            Route("GET", "/finances/v0/financialEvents", r => FinancialEvents(r, null));
            Route("GET", "/finances/v0/orders/{orderId}/financialEvents", r => FinancialEvents(r, r.Values["orderId"]));
            Route("GET", "/catalog/2020-12-01/items/{asin}", CatalogItem);
            Route("POST", "/feeds/2021-06-30/documents", r => NewDocument((string)r.Json()?["contentType"]));
            Route("GET", "/feeds/2021-06-30/documents/{id}", r => DocumentInfo(r, "feedDocumentId"));
            Route("POST", "/feeds/2021-06-30/feeds", CreateFeed);
            Route("GET", "/feeds/2021-06-30/feeds/{id}", r => One("feeds", "feedId", r.Values["id"]));
            Route("POST", "/reports/2021-06-30/reports", CreateReport);
            Route("GET", "/reports/2021-06-30/reports/{id}", r => One("reports", "reportId", r.Values["id"]));
            Route("GET", "/reports/2021-06-30/documents/{id}", r => DocumentInfo(r, "reportDocumentId"));
            Route("PUT", "/documents/{id}", Upload);
            Route("GET", "/documents/{id}", Download);
            AddVendorRoutes();
            Start(new[] { TokenHost }.Concat(ApiHosts.Keys).Concat(SignInHosts).ToArray());
        }

        #region Seeding and reading

        /// <summary>Forgets records and requests; tokens given out stay valid.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
            PageSize = 100;
        }

        /// <summary>A refresh token as a finished sign-in of the seller gives the app.</summary>
        public void AddRefreshToken(string refreshToken) => _refreshTokens.Add(refreshToken);

        /// <summary>An order as the marketplace holds it (Orders API field names), with its items.</summary>
        public JObject AddOrder(object order, params object[] items)
        {
            var record = JObject.FromObject(order);
            Store["orders"].Add(record);
            foreach (var item in items)
            {
                Store["orderItems"].Add(new JObject { ["AmazonOrderId"] = record["AmazonOrderId"], ["Item"] = JObject.FromObject(item) });
            }
            return record;
        }

        /// <summary>A financial event of the named list (e.g. ShipmentEventList, RefundEventList).</summary>
        public void AddFinancialEvent(string list, object financialEvent)
        {
            Store["financialEvents"].Add(new JObject { ["List"] = list, ["Event"] = JObject.FromObject(financialEvent) });
        }

        /// <summary>A catalog item: asin and, per marketplace, its identifiers, productTypes, summaries, ….</summary>
        public void AddCatalogItem(object item) => Store["catalogItems"].Add(JObject.FromObject(item));

        public JObject AddListing(string sku, string name, int quantity, decimal price)
        {
            var listing = new JObject { ["sku"] = sku, ["name"] = name, ["quantity"] = quantity, ["price"] = price };
            Store["listings"].Add(listing);
            return listing;
        }

        public JObject Listing(string sku) => Store["listings"].FirstOrDefault(l => (string)l["sku"] == sku);

        /// <summary>The text of an uploaded or produced document.</summary>
        public string DocumentText(string id)
        {
            var document = Store["documents"].First(d => (string)d["id"] == id);
            var bytes = Convert.FromBase64String((string)document["content"]);
            return Encoding.UTF8.GetString((bool)document["gzip"] ? Gunzip(bytes) : bytes);
        }

        #endregion

        #region Authentication

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (request.Path == "/auth/o2/token" || request.Path == "/apps/authorize/consent" || request.Path.StartsWith("/documents/"))
            {
                return null;
            }
            if (!ApiHosts.TryGetValue(request.Host, out var awsRegion))
            {
                return Error(400, "InvalidInput", $"The host {request.Host} serves no Selling Partner API region");
            }

            var token = request.Headers["x-amz-access-token"] ?? "";
            bool live;
            lock (_accessTokens) live = _accessTokens.TryGetValue(token, out var expiry) && expiry > DateTime.UtcNow;
            if (!live)
            {
                JArray resources;
                lock (_restrictedTokens) _restrictedTokens.TryGetValue(token, out resources);
                var granted = resources?.FirstOrDefault(r => (string)r["method"] == request.Method && PathMatches((string)r["path"], request.Path));
                if (granted == null)
                {
                    return Error(403, "Unauthorized", "Access to requested resource is denied.", "The access token you provided is revoked, malformed or invalid.");
                }
                request.Values["restricted"] = string.Join(",", granted["dataElements"]?.Values<string>() ?? new string[0]);
            }

            var refusal = CheckSignature(request, awsRegion);
            return refusal == null ? null : Error(403, "InvalidSignature", refusal);
        }

        /// <summary>Works out the AWS Signature Version 4 of the request as its sender must have; null when it matches.</summary>
        private string CheckSignature(StandInRequest request, string awsRegion)
        {
            var match = Regex.Match(request.Headers["Authorization"] ?? "", @"^AWS4-HMAC-SHA256 Credential=([^/]+)/(\d{8})/([^/]+)/execute-api/aws4_request, SignedHeaders=([a-z0-9;-]+), Signature=([0-9a-f]{64})$");
            if (!match.Success) return "The request has no valid AWS Signature Version 4 Authorization header.";
            if (match.Groups[1].Value != AwsAccessKeyId) return "The security token included in the request is invalid.";
            if (match.Groups[3].Value != awsRegion) return $"Credential should be scoped to a valid region, not '{match.Groups[3].Value}'.";
            var amzDate = request.Headers["x-amz-date"] ?? "";
            if (!DateTime.TryParseExact(amzDate, "yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var signedAt)
                || Math.Abs((DateTime.UtcNow - signedAt).TotalMinutes) > 5 || !amzDate.StartsWith(match.Groups[2].Value))
            {
                return "Signature expired or its date does not match the credential scope.";
            }

            var signedHeaders = match.Groups[4].Value.Split(';');
            if (!new[] { "host", "x-amz-access-token", "x-amz-date" }.All(signedHeaders.Contains)) return "The host, token and date headers must be signed.";
            var query = request.Query.AllKeys.Where(k => k != null)
                .SelectMany(k => request.Query.GetValues(k).Select(v => Uri.EscapeDataString(k) + "=" + Uri.EscapeDataString(v)))
                .OrderBy(p => p, StringComparer.Ordinal);
            var canonical = string.Join("\n",
                request.Method,
                request.Path,
                string.Join("&", query),
                string.Concat(signedHeaders.Select(h => h + ":" + (request.Headers[h] ?? "").Trim() + "\n")),
                match.Groups[4].Value,
                Hex(Sha256(request.Body)));
            var scope = $"{match.Groups[2].Value}/{awsRegion}/execute-api/aws4_request";
            var toSign = $"AWS4-HMAC-SHA256\n{amzDate}\n{scope}\n{Hex(Sha256(Encoding.UTF8.GetBytes(canonical)))}";
            var key = Encoding.UTF8.GetBytes("AWS4" + AwsSecretAccessKey);
            foreach (var part in new[] { match.Groups[2].Value, awsRegion, "execute-api", "aws4_request" }) key = Hmac(key, part);
            return Hex(Hmac(key, toSign)) == match.Groups[5].Value
                ? null
                : "The request signature we calculated does not match the signature you provided. Check your AWS Secret Access Key and signing method.";
        }

        /// <summary>The seller consents at once: the browser is sent back to the app's redirect address with a new one-time code.</summary>
        private StandInResponse Consent(StandInRequest request)
        {
            if (string.IsNullOrEmpty(request.Query["application_id"])) return StandInResponse.Json(new JObject { ["error"] = "application_id is required" }, 400);
            var code = IssueSignInCode(RedirectUri, null);
            var response = new StandInResponse { Status = 302, ContentType = "text/html" };
            response.Headers["Location"] = RedirectUri + "?state=" + Uri.EscapeDataString(request.Query["state"] ?? "") + "&selling_partner_id=" + SellingPartnerId + "&spapi_oauth_code=" + code;
            return response;
        }

        private StandInResponse Token(StandInRequest request)
        {
            var form = HttpUtility.ParseQueryString(request.Text);
            if (form["client_id"] != ClientId) return OAuthError(401, "invalid_client", "Client authentication failed");
            var refreshToken = form["refresh_token"];
            if (form["grant_type"] == "authorization_code")
            {
                if (!RedeemSignInCode(form["code"], form["redirect_uri"] ?? "")) return OAuthError(400, "invalid_grant", "The request has an invalid grant parameter : code");
                refreshToken = "Atzr|" + Guid.NewGuid().ToString("N");
                _refreshTokens.Add(refreshToken);
            }
            else if (form["grant_type"] != "refresh_token") return OAuthError(400, "unsupported_grant_type", "The grant type is not supported");
            if (refreshToken == null || !_refreshTokens.Contains(refreshToken)) return OAuthError(400, "invalid_grant", "The request has an invalid grant parameter : refresh_token");

            var accessToken = "Atza|" + Guid.NewGuid().ToString("N");
            lock (_accessTokens) _accessTokens[accessToken] = DateTime.UtcNow + TokenLifetime;
            return StandInResponse.Json(new JObject
            {
                ["access_token"] = accessToken, ["refresh_token"] = refreshToken, ["token_type"] = "bearer", ["expires_in"] = (int)TokenLifetime.TotalSeconds
            });
        }

        private StandInResponse RestrictedDataToken(StandInRequest request)
        {
            if (request.Values.ContainsKey("restricted")) return Error(403, "Unauthorized", "A restricted data token cannot create another.");
            var resources = request.Json()?["restrictedResources"] as JArray;
            if (resources == null || resources.Count == 0) return Error(400, "InvalidInput", "restrictedResources is required");
            foreach (var resource in resources)
            {
                var path = (string)resource["path"];
                if (!new[] { "GET", "PUT", "POST", "DELETE" }.Contains((string)resource["method"])) return Error(400, "InvalidInput", $"Invalid method {resource["method"]}");
                if (!RestrictedPaths.Concat(VendorRestrictedPaths).Any(p => p == path || PathMatches(p, path) || PathMatches(path, p))) return Error(400, "InvalidInput", $"{path} is not a restricted resource");
            }
            var token = "Atz.sprdt|" + Guid.NewGuid().ToString("N");
            lock (_restrictedTokens) _restrictedTokens[token] = resources;
            return StandInResponse.Json(new JObject { ["restrictedDataToken"] = token, ["expiresIn"] = 3600 });
        }

        #endregion

        #region Orders and finances

        private StandInResponse Orders(StandInRequest request)
        {
            var q = request.Query;
            var marketplaces = Split(q["MarketplaceIds"]);
            if (marketplaces == null) return Error(400, "InvalidInput", "MarketplaceIds is required");
            if (q["NextToken"] != null) return NextPage(q["NextToken"], page => new JObject { ["Orders"] = page.Items, ["NextToken"] = page.Next });

            var ids = Split(q["AmazonOrderIds"]);
            if (ids == null && q["CreatedAfter"] == null && q["LastUpdatedAfter"] == null) return Error(400, "InvalidInput", "Either CreatedAfter or LastUpdatedAfter must be specified");
            if (q["CreatedAfter"] != null && q["LastUpdatedAfter"] != null) return Error(400, "InvalidInput", "CreatedAfter and LastUpdatedAfter cannot both be specified");
            if (ids != null && ids.Any(id => !Regex.IsMatch(id, @"^\d{3}-\d{7}-\d{7}$"))) return Error(400, "InvalidInput", "Invalid AmazonOrderIds");
            DateTime? createdAfter = null, updatedAfter = null;
            if (q["CreatedAfter"] != null && !TryDate(q["CreatedAfter"], out createdAfter)) return Error(400, "InvalidInput", "Invalid CreatedAfter");
            if (q["LastUpdatedAfter"] != null && !TryDate(q["LastUpdatedAfter"], out updatedAfter)) return Error(400, "InvalidInput", "Invalid LastUpdatedAfter");
            var statuses = Split(q["OrderStatuses"]);
            var channels = Split(q["FulfillmentChannels"]);

            var orders = Store["orders"].Where(o =>
                marketplaces.Contains((string)o["MarketplaceId"])
                && (ids == null || ids.Contains((string)o["AmazonOrderId"]))
                && (createdAfter == null || Date(o["PurchaseDate"]) >= createdAfter)
                && (updatedAfter == null || Date(o["LastUpdateDate"]) >= updatedAfter)
                && (statuses == null || statuses.Contains((string)o["OrderStatus"]))
                && (channels == null || channels.Contains((string)o["FulfillmentChannel"])))
                .Select(o => (JToken)WithoutPersonalData(o, request)).ToList();
            return FirstPage(orders, page => new JObject { ["Orders"] = page.Items, ["NextToken"] = page.Next, ["CreatedBefore"] = DateTime.UtcNow.AddMinutes(-2).ToString("yyyy-MM-ddTHH:mm:ssZ") });
        }

        private StandInResponse OrderItems(StandInRequest request)
        {
            var orderId = request.Values["orderId"];
            if (!Store["orders"].Any(o => (string)o["AmazonOrderId"] == orderId)) return Error(404, "NotFound", "Invalid AmazonOrderId");
            Func<(JArray Items, string Next), JObject> payload = page => new JObject { ["AmazonOrderId"] = orderId, ["OrderItems"] = page.Items, ["NextToken"] = page.Next };
            if (request.Query["NextToken"] != null) return NextPage(request.Query["NextToken"], payload);
            var items = Store["orderItems"].Where(i => (string)i["AmazonOrderId"] == orderId).Select(i => (JToken)WithoutPersonalData((JObject)i["Item"], request)).ToList();
            return FirstPage(items, payload);
        }

        /// <summary>Buyer info and the street address are only handed out under a restricted data token that asks for them.</summary>
        private static JObject WithoutPersonalData(JObject record, StandInRequest request)
        {
            var copy = (JObject)record.DeepClone();
            request.Values.TryGetValue("restricted", out var granted);
            var elements = (granted ?? "").Split(',');
            if (!elements.Contains("buyerInfo")) copy.Remove("BuyerInfo");
            if (!elements.Contains("shippingAddress") && copy["ShippingAddress"] is JObject address)
            {
                copy["ShippingAddress"] = new JObject(address.Properties().Where(p => new[] { "City", "StateOrRegion", "PostalCode", "CountryCode" }.Contains(p.Name)));
            }
            return copy;
        }

        private StandInResponse FinancialEvents(StandInRequest request, string orderId)
        {
            var q = request.Query;
            var max = 100;
            if (q["MaxResultsPerPage"] != null && (!int.TryParse(q["MaxResultsPerPage"], out max) || max < 1 || max > 100)) return Error(400, "InvalidInput", "MaxResultsPerPage must be between 1 and 100");

            List<JToken> events;
            if (q["NextToken"] != null)
            {
                lock (_pages)
                {
                    if (!_pages.TryGetValue(q["NextToken"], out events)) return Error(400, "InvalidInput", "Invalid NextToken");
                    _pages.Remove(q["NextToken"]);
                }
            }
            else
            {
                DateTime? after = null, before = null;
                if (q["PostedAfter"] != null && !TryDate(q["PostedAfter"], out after)) return Error(400, "InvalidInput", "Invalid PostedAfter");
                if (q["PostedBefore"] != null && !TryDate(q["PostedBefore"], out before)) return Error(400, "InvalidInput", "Invalid PostedBefore");
                if (before != null && (before <= after || before > DateTime.UtcNow.AddMinutes(-2))) return Error(400, "InvalidInput", "Date range is invalid. PostedBefore must be later than PostedAfter and at least two minutes earlier than the time of the request.");
                events = Store["financialEvents"].Where(e =>
                {
                    var posted = Date(e["Event"]["PostedDate"] ?? e["Event"]["TransactionPostedDate"]);
                    return orderId == null
                        ? (after == null || posted >= after) && (before == null || posted < before)
                        : (string)e["Event"]["AmazonOrderId"] == orderId;
                }).Cast<JToken>().ToList();
            }

            var page = new JObject();
            foreach (var e in events.Take(max))
            {
                var list = (string)e["List"];
                if (page[list] == null) page[list] = new JArray();
                ((JArray)page[list]).Add(e["Event"].DeepClone());
            }
            var payload = new JObject { ["FinancialEvents"] = page };
            if (events.Count > max)
            {
                var next = Guid.NewGuid().ToString("N");
                lock (_pages) _pages[next] = events.Skip(max).ToList();
                payload["NextToken"] = next;
            }
            return StandInResponse.Json(new JObject { ["payload"] = payload });
        }

        #endregion

        #region Catalog

        private StandInResponse CatalogItem(StandInRequest request)
        {
            var marketplaces = Split(request.Query["marketplaceIds"]);
            if (marketplaces == null) return Error(400, "InvalidInput", "marketplaceIds is required");
            var included = Split(request.Query["includedData"]) ?? new List<string> { "summaries" };
            var unknown = included.FirstOrDefault(d => !CatalogData.Contains(d));
            if (unknown != null) return Error(400, "InvalidInput", $"'{unknown}' is not a valid includedData value");

            var asin = request.Values["asin"];
            var item = Store["catalogItems"].FirstOrDefault(i => (string)i["asin"] == asin
                && (i["summaries"] as JArray)?.Any(s => marketplaces.Contains((string)s["marketplaceId"])) == true);
            if (item == null) return Error(404, "NotFound", $"Requested item '{asin}' not found in marketplace(s) {string.Join(",", marketplaces)}");

            var result = new JObject { ["asin"] = asin };
            foreach (var data in included)
            {
                result[data] = new JArray((item[data] as JArray ?? new JArray()).Where(d => marketplaces.Contains((string)d["marketplaceId"])).Select(d => d.DeepClone()));
            }
            return StandInResponse.Json(result);
        }

        #endregion

        #region Documents, feeds and reports

        private StandInResponse NewDocument(string contentType)
        {
            if (string.IsNullOrEmpty(contentType)) return Error(400, "InvalidInput", "contentType is required");
            var id = "amzn1.tortuga.4." + Guid.NewGuid().ToString("N");
            Store["documents"].Add(new JObject { ["id"] = id, ["contentType"] = contentType, ["content"] = null, ["gzip"] = false });
            return StandInResponse.Json(new JObject { ["feedDocumentId"] = id, ["url"] = $"{Url}documents/{Uri.EscapeDataString(id)}" }, 201);
        }

        private JObject Document(string id) => Store["documents"].FirstOrDefault(d => (string)d["id"] == id);

        private StandInResponse DocumentInfo(StandInRequest request, string idName)
        {
            var document = Document(request.Values["id"]);
            if (document == null || document["content"].Type == JTokenType.Null) return Error(404, "NotFound", "The document does not exist");
            var info = new JObject { [idName] = document["id"], ["url"] = $"{Url}documents/{Uri.EscapeDataString((string)document["id"])}" };
            if ((bool)document["gzip"]) info["compressionAlgorithm"] = "GZIP";
            return StandInResponse.Json(info);
        }

        /// <summary>The upload to a document's URL, which takes only the content type the document was created for.</summary>
        private StandInResponse Upload(StandInRequest request)
        {
            var document = Document(request.Values["id"]);
            if (document == null) return new StandInResponse { Status = 404, Content = Encoding.UTF8.GetBytes("<Error><Code>NoSuchKey</Code></Error>"), ContentType = "application/xml" };
            if (!string.Equals(Regex.Replace(request.ContentType ?? "", @"\s", ""), Regex.Replace((string)document["contentType"], @"\s", ""), StringComparison.OrdinalIgnoreCase))
            {
                return new StandInResponse { Status = 403, Content = Encoding.UTF8.GetBytes("<Error><Code>SignatureDoesNotMatch</Code><Message>The content type differs from the one the document was created for.</Message></Error>"), ContentType = "application/xml" };
            }
            document["content"] = Convert.ToBase64String(request.Body);
            return new StandInResponse { Content = new byte[0] };
        }

        private StandInResponse Download(StandInRequest request)
        {
            var document = Document(request.Values["id"]);
            if (document == null || document["content"].Type == JTokenType.Null) return new StandInResponse { Status = 404, Content = Encoding.UTF8.GetBytes("<Error><Code>NoSuchKey</Code></Error>"), ContentType = "application/xml" };
            return new StandInResponse { Content = Convert.FromBase64String((string)document["content"]), ContentType = (string)document["contentType"] };
        }

        private JObject Produce(string contentType, string text, bool gzip)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            var document = new JObject { ["id"] = "amzn1.tortuga.4." + Guid.NewGuid().ToString("N"), ["contentType"] = contentType, ["gzip"] = gzip, ["content"] = Convert.ToBase64String(gzip ? Gzip(bytes) : bytes) };
            Store["documents"].Add(document);
            return document;
        }

        private StandInResponse One(string list, string idName, string id)
        {
            var record = Store[list].FirstOrDefault(r => (string)r[idName] == id);
            return record == null ? Error(404, "NotFound", $"No {list.TrimEnd('s')} with the id {id}") : StandInResponse.Json(record);
        }

        /// <summary>Takes the feed and processes it at once: the inventory or price of each message's SKU, each refusal a Result of the processing report.</summary>
        private StandInResponse CreateFeed(StandInRequest request)
        {
            var body = (JObject)request.Json();
            var feedType = (string)body?["feedType"];
            if (feedType != "POST_INVENTORY_AVAILABILITY_DATA" && feedType != "POST_PRODUCT_PRICING_DATA") return Error(400, "InvalidInput", $"The feed type '{feedType}' is not supported");
            var marketplaces = body["marketplaceIds"]?.Values<string>().ToList();
            if (marketplaces == null || marketplaces.Count == 0) return Error(400, "InvalidInput", "marketplaceIds is required");
            var document = Document((string)body["inputFeedDocumentId"]);
            if (document == null || document["content"].Type == JTokenType.Null) return Error(400, "InvalidInput", "The input feed document has not been uploaded");

            var feed = new JObject
            {
                ["feedId"] = Store.NextId().ToString(), ["feedType"] = feedType, ["marketplaceIds"] = new JArray(marketplaces),
                ["createdTime"] = JsonStore.Now(), ["processingStartTime"] = JsonStore.Now()
            };
            XDocument xml = null;
            try { xml = XDocument.Parse(Encoding.UTF8.GetString(Convert.FromBase64String((string)document["content"]))); } catch (Exception) { }
            if (xml?.Root?.Name != "AmazonEnvelope")
            {
                feed["processingStatus"] = "FATAL";
            }
            else
            {
                var results = new List<XElement>();
                var messages = xml.Root.Elements("Message").ToList();
                foreach (var message in messages)
                {
                    var error = Apply(feedType, message);
                    if (error != null)
                    {
                        results.Add(new XElement("Result", new XElement("MessageID", (string)message.Element("MessageID")), new XElement("ResultCode", "Error"),
                            new XElement("ResultMessageCode", error.Item1), new XElement("ResultDescription", error.Item2)));
                    }
                }
                var report = new XElement("AmazonEnvelope",
                    new XElement("Header", new XElement("DocumentVersion", "1.02")),
                    new XElement("MessageType", "ProcessingReport"),
                    new XElement("Message", new XElement("MessageID", 1), new XElement("ProcessingReport",
                        new XElement("DocumentTransactionID", feed["feedId"]), new XElement("StatusCode", "Complete"),
                        new XElement("ProcessingSummary", new XElement("MessagesProcessed", messages.Count), new XElement("MessagesSuccessful", messages.Count - results.Count),
                            new XElement("MessagesWithError", results.Count), new XElement("MessagesWithWarning", 0)),
                        results)));
                feed["processingStatus"] = "DONE";
                feed["resultFeedDocumentId"] = Produce("text/xml; charset=UTF-8", new XDocument(report).ToString(), false)["id"];
            }
            feed["processingEndTime"] = JsonStore.Now();
            Store["feeds"].Add(feed);
            return StandInResponse.Json(new JObject { ["feedId"] = feed["feedId"] }, 202);
        }

        /// <summary>Sets the listing's quantity or price from one message; the code and text of the refusal otherwise.</summary>
        private Tuple<int, string> Apply(string feedType, XElement message)
        {
            var data = message.Element(feedType == "POST_INVENTORY_AVAILABILITY_DATA" ? "Inventory" : "Price");
            var sku = (string)data?.Element("SKU");
            if (string.IsNullOrEmpty(sku)) return Tuple.Create(5000, "The message has no SKU.");
            var listing = Listing(sku);
            if (listing == null) return Tuple.Create(13013, $"The SKU '{sku}' does not match any SKU in our records.");
            if (feedType == "POST_INVENTORY_AVAILABILITY_DATA")
            {
                if (!int.TryParse((string)data.Element("Quantity"), out var quantity) || quantity < 0) return Tuple.Create(5001, $"The Quantity of '{sku}' must be a whole number of 0 or more.");
                listing["quantity"] = quantity;
            }
            else
            {
                if (!decimal.TryParse((string)data.Element("StandardPrice"), NumberStyles.Number, CultureInfo.InvariantCulture, out var price) || price <= 0) return Tuple.Create(5001, $"The StandardPrice of '{sku}' must be a positive amount.");
                listing["price"] = price;
            }
            return null;
        }

        /// <summary>Makes a merchant-listings report of the listings it keeps (tab-separated, gzipped); with none, the report is CANCELLED.</summary>
        private StandInResponse CreateReport(StandInRequest request)
        {
            var body = (JObject)request.Json();
            var reportType = (string)body?["reportType"];
            if (reportType != "GET_MERCHANT_LISTINGS_ALL_DATA") return Error(400, "InvalidInput", $"The report type '{reportType}' is not supported");
            var marketplaces = body["marketplaceIds"]?.Values<string>().ToList();
            if (marketplaces == null || marketplaces.Count == 0) return Error(400, "InvalidInput", "marketplaceIds is required");
            DateTime? start = null, end = null;
            if (body["dataStartTime"] != null && !TryDate((string)body["dataStartTime"], out start)) return Error(400, "InvalidInput", "Invalid dataStartTime");
            if (body["dataEndTime"] != null && !TryDate((string)body["dataEndTime"], out end)) return Error(400, "InvalidInput", "Invalid dataEndTime");
            if (start != null && end != null && end < start) return Error(400, "InvalidInput", "dataEndTime must be later than dataStartTime");

            var report = new JObject
            {
                ["reportId"] = Store.NextId().ToString(), ["reportType"] = reportType, ["marketplaceIds"] = new JArray(marketplaces), ["createdTime"] = JsonStore.Now()
            };
            var listings = Store["listings"];
            if (listings.Count == 0)
            {
                report["processingStatus"] = "CANCELLED";
            }
            else
            {
                var text = new StringBuilder("item-name\tseller-sku\tprice\tquantity\n");
                foreach (var l in listings) text.Append($"{l["name"]}\t{l["sku"]}\t{((decimal)l["price"]).ToString(CultureInfo.InvariantCulture)}\t{l["quantity"]}\n");
                report["processingStatus"] = "DONE";
                report["reportDocumentId"] = Produce("text/tab-separated-values; charset=UTF-8", text.ToString(), true)["id"];
            }
            Store["reports"].Add(report);
            return StandInResponse.Json(new JObject { ["reportId"] = report["reportId"] }, 202);
        }

        #endregion

        #region Helpers

        private StandInResponse FirstPage(List<JToken> records, Func<(JArray Items, string Next), JObject> payload)
        {
            var page = new JArray(records.Take(PageSize));
            string next = null;
            if (records.Count > PageSize)
            {
                next = Guid.NewGuid().ToString("N");
                lock (_pages) _pages[next] = records.Skip(PageSize).ToList();
            }
            return StandInResponse.Json(new JObject { ["payload"] = payload((page, next)) });
        }

        private StandInResponse NextPage(string token, Func<(JArray Items, string Next), JObject> payload)
        {
            List<JToken> rest;
            lock (_pages)
            {
                if (!_pages.TryGetValue(token, out rest)) return Error(400, "InvalidInput", "Invalid NextToken");
                _pages.Remove(token);
            }
            return FirstPage(rest, payload);
        }

        private static bool PathMatches(string pattern, string path)
        {
            return Regex.IsMatch(path ?? "", "^" + Regex.Replace(Regex.Escape(pattern ?? ""), @"\\\{\w+}", "[^/]+") + "$");
        }

        private static List<string> Split(string value) => string.IsNullOrEmpty(value) ? null : value.Split(',').Select(v => v.Trim()).ToList();

        private static bool TryDate(string text, out DateTime? date)
        {
            var ok = DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var value);
            date = ok ? value : (DateTime?)null;
            return ok;
        }

        private static DateTime? Date(JToken token) => token == null ? null : TryDate((string)token, out var date) ? date : null;

        private static StandInResponse Error(int status, string code, string message, string details = "")
        {
            return StandInResponse.Json(new JObject { ["errors"] = new JArray(new JObject { ["code"] = code, ["message"] = message, ["details"] = details }) }, status);
        }

        private static StandInResponse OAuthError(int status, string error, string description)
        {
            return StandInResponse.Json(new JObject { ["error"] = error, ["error_description"] = description }, status);
        }

        private static byte[] Sha256(byte[] bytes) { using (var sha = SHA256.Create()) return sha.ComputeHash(bytes); }

        private static byte[] Hmac(byte[] key, string text) { using (var hmac = new HMACSHA256(key)) return hmac.ComputeHash(Encoding.UTF8.GetBytes(text)); }

        private static string Hex(byte[] bytes) => string.Concat(bytes.Select(b => b.ToString("x2")));

        private static byte[] Gzip(byte[] bytes)
        {
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress)) gzip.Write(bytes, 0, bytes.Length);
                return output.ToArray();
            }
        }

        private static byte[] Gunzip(byte[] bytes)
        {
            using (var output = new MemoryStream())
            using (var gzip = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress))
            {
                gzip.CopyTo(output);
                return output.ToArray();
            }
        }

        #endregion
    }
}
