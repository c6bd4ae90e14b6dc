using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using RestSharp;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Ecommerce.AmazonSpApi.Model.Tokens_2021_03_01;
using Quaberia.Ecommerce.AmazonSpApi.Objects;

namespace Quaberia.Ecommerce.AmazonSpApi.Api
{
    /// <summary>
    /// Makes the Selling Partner API calls of one region: each request carries the region's access
    /// token (or a restricted data token for a restricted resource), is signed with AWS Signature
    /// Version 4 and is paced by the connection's ThrottlingManager.
    /// </summary>
    public class AmazonSpApiClient : IQuaberiaRestClient
    {
        private const int MaxThrottledRetries = 3;
        private const string SigningService = "execute-api";
        private const string SignedHeaders = Consts.Api.HostHeader + ";" + Consts.Api.AccessTokenHeader + ";" + Consts.Api.DateHeader;

        private readonly AmazonSpApiConnection _connection;
        private readonly RegionEnum _region;
        private readonly RestClient _client;
        private readonly NewtonsoftJsonSerializer _serializer = new NewtonsoftJsonSerializer();
        private readonly RestrictedDataTokenManager _restrictedDataTokenManager;

        public bool SaveAPIDataToFile { get; set; }

        public bool UsingSandbox => _connection.UseSandbox;

        public TokensApi Tokens { get; private set; }

        public AmazonSpApiClient(AmazonSpApiConnection connection, RegionEnum region, List<RestrictedResource> restrictedResources)
        {
            _connection = connection;
            _region = region;

            _client = new RestClient(GetEndpoint());
            _client.UseSerializer(() => _serializer);
            _client.SetupRestClientFromQuaberiaSettings();

            Tokens = new TokensApi(this);
            _restrictedDataTokenManager = new RestrictedDataTokenManager(restrictedResources, Tokens);
        }

        private string GetEndpoint()
        {
            switch (_region)
            {
                case RegionEnum.Europe: return UsingSandbox ? Consts.Api.EuropeSandboxEndpoint : Consts.Api.EuropeEndpoint;
                case RegionEnum.NorthAmerica: return UsingSandbox ? Consts.Api.NorthAmericaSandboxEndpoint : Consts.Api.NorthAmericaEndpoint;
                case RegionEnum.FarEast: return UsingSandbox ? Consts.Api.FarEastSandboxEndpoint : Consts.Api.FarEastEndpoint;
                default: throw new Exception($"There is no endpoint for the {_region} region");
            }
        }

        public T Get<T>(string call, string resource, List<Parameter> queryParams)
        {
            return Execute<T>(call, Method.Get, resource, queryParams, null);
        }

        public T Post<T>(string call, string resource, List<Parameter> queryParams)
        {
            return Execute<T>(call, Method.Post, resource, queryParams, null);
        }

        public TResult Post<TBody, TResult>(string call, string resource, TBody body)
        {
            return Execute<TResult>(call, Method.Post, resource, null, _serializer.Serialize(body));
        }

        /// <summary>
        /// Sets the API class of a call from its class name, so its RateLimit attribute can be
        /// found. A client with more API classes adds their names and hands the rest on to this.
        /// </summary>
        public virtual void SetCallInfoType(CallInfo callInfo)
        {
            switch (callInfo.Class)
            {
                case nameof(TokensApi):
                    callInfo.Type = typeof(TokensApi);
                    break;
                default:
                    throw new Exception($"The call '{callInfo.Call}' does not belong to a known API class");
            }
        }

        private T Execute<T>(string call, Method method, string resource, List<Parameter> queryParams, string body)
        {
            var callInfo = new CallInfo(call);
            SetCallInfoType(callInfo);

            for (var attempt = 0; ; attempt++)
            {
                var request = new RestRequest(resource, method);
                queryParams?.ForEach(p => request.AddParameter(p));
                if (body != null)
                {
                    request.AddStringBody(body, RestSharp.Serializers.ContentType.Json);
                }

                var accessToken = _restrictedDataTokenManager.RestrictedDataTokenRequired(request)
                    ? _restrictedDataTokenManager.GetToken()
                    : _connection.GetAccessToken(_region);
                Sign(request, accessToken, body ?? string.Empty);

                _connection.ThrottlingManager.WaitIfRequired(callInfo);

                request.SaveToFile(this, Consts.SystemName);
                var response = _client.ExecuteAsync(request, new CancellationToken()).Result;
                response.SaveToFile(this, Consts.SystemName);

                if (response.StatusCode == (HttpStatusCode)429 && attempt < MaxThrottledRetries)
                {
                    _connection.ThrottlingManager.CallThrottled(callInfo);
                    continue;
                }

                var rateLimit = response.Headers?.FirstOrDefault(h => string.Equals(h.Name, Consts.Api.RateLimitHeader, StringComparison.OrdinalIgnoreCase))?.Value?.ToString();
                _connection.ThrottlingManager.CallMade(callInfo, DateTime.Now, rateLimit);

                if (!response.IsSuccessful)
                {
                    throw new Exception(GetErrorMessage(response));
                }

                try
                {
                    return _serializer.Deserialize<T>(response);
                }
                catch (Exception ex)
                {
                    throw new Exception(Consts.Error.FailedToParseResponse, ex);
                }
            }
        }

        /// <summary>
        /// The errors of the answer as "code: message" lines, or the transport error or the status and body when it has none.
        /// </summary>
        private static string GetErrorMessage(RestResponse response)
        {
            try
            {
                var errors = JObject.Parse(response.Content)["errors"] as JArray;
                if (errors != null && errors.Count > 0)
                {
                    return string.Join(Environment.NewLine, errors.Select(e => $"{e["code"]}: {e["message"]}" + (string.IsNullOrEmpty((string)e["details"]) ? "" : $" ({e["details"]})")));
                }
            }
            catch (Exception)
            {
                // No body, or not a JSON one: the transport error or the status is reported below.
            }

            return response.StatusCode == 0 && response.ErrorException != null
                ? response.ErrorException.Message
                : $"The Amazon API answered with the status code {(int)response.StatusCode}: {response.Content}";
        }

        /// <summary>
        /// Adds the token and date headers and the AWS Signature Version 4 Authorization header,
        /// signing the host, token and date headers and the body with the app's AWS keys for the
        /// region.
        /// </summary>
        private void Sign(RestRequest request, string accessToken, string body)
        {
            var uri = _client.BuildUri(request);
            var amzDate = DateTime.UtcNow.ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
            var date = amzDate.Substring(0, 8);
            var awsRegion = _region.ToAwsRegion();

            request.AddHeader(Consts.Api.AccessTokenHeader, accessToken ?? string.Empty);
            request.AddHeader(Consts.Api.DateHeader, amzDate);

            var canonicalRequest = string.Join("\n",
                request.Method.ToString().ToUpperInvariant(),
                uri.AbsolutePath,
                CanonicalQueryString(uri.Query),
                $"{Consts.Api.HostHeader}:{uri.Authority}\n{Consts.Api.AccessTokenHeader}:{accessToken}\n{Consts.Api.DateHeader}:{amzDate}\n",
                SignedHeaders,
                Hex(Sha256(body)));

            var scope = $"{date}/{awsRegion}/{SigningService}/aws4_request";
            var stringToSign = $"AWS4-HMAC-SHA256\n{amzDate}\n{scope}\n{Hex(Sha256(canonicalRequest))}";

            var key = Hmac(Encoding.UTF8.GetBytes("AWS4" + Consts.AwsSecretAccessKey), date);
            key = Hmac(key, awsRegion);
            key = Hmac(key, SigningService);
            key = Hmac(key, "aws4_request");

            request.AddHeader("Authorization", $"AWS4-HMAC-SHA256 Credential={Consts.AwsAccessKeyId}/{scope}, SignedHeaders={SignedHeaders}, Signature={Hex(Hmac(key, stringToSign))}");
        }

        /// <summary>
        /// The query's names and values, each decoded and encoded again as RFC 3986 asks, sorted.
        /// </summary>
        private static string CanonicalQueryString(string query)
        {
            return string.Join("&", query.TrimStart('?')
                .Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(pair => pair.Split(new[] { '=' }, 2))
                .Select(pair => Uri.EscapeDataString(Uri.UnescapeDataString(pair[0])) + "=" + Uri.EscapeDataString(pair.Length > 1 ? Uri.UnescapeDataString(pair[1]) : string.Empty))
                .OrderBy(pair => pair, StringComparer.Ordinal));
        }

        private static byte[] Sha256(string text)
        {
            using (var sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(text));
            }
        }

        private static byte[] Hmac(byte[] key, string text)
        {
            using (var hmac = new HMACSHA256(key))
            {
                return hmac.ComputeHash(Encoding.UTF8.GetBytes(text));
            }
        }

        private static string Hex(byte[] bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("x2")));
        }
    }
}
