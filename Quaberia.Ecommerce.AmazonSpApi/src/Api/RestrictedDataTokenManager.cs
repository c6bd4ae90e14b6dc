/*
 * Caches a restricted data token obtained through TokensApi for a fixed list of restricted
 * resources, fetching a new one when none is held or the cached one has expired. It also decides
 * whether a request needs that token by matching its HTTP method and path against the list, where
 * a {placeholder} segment matches any one path segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using RestSharp;

using Quaberia.Ecommerce.AmazonSpApi.Model.Tokens_2021_03_01;

namespace Quaberia.Ecommerce.AmazonSpApi.Api
{
    internal class RestrictedDataTokenManager
    {
        private readonly TokensApi _tokenApi;
        private string _token = null;
        /// <summary>
        /// Holds DateTime.MinValue until the first refresh; afterwards it is set a little before
        /// the expiry Amazon reports.
        /// </summary>
        private DateTime _expiresAt;

        internal List<RestrictedResource> RestrictedResources { get; private set; }

        public RestrictedDataTokenManager(List<RestrictedResource> restrictedResources, TokensApi tokenApi)
        {
            if (restrictedResources == null)
            {
                throw new ArgumentException("restrictedResources must be provided");
            }

            if (tokenApi == null)
            {
                throw new ArgumentException("tokenApi must be provided");
            }

            RestrictedResources = restrictedResources;
            _tokenApi = tokenApi;
        }

        internal string GetToken()
        {
            if (string.IsNullOrEmpty(_token) || DateTime.UtcNow >= _expiresAt)
            {
                RefreshToken();
            }

            return _token;
        }

        private void RefreshToken()
        {
            CreateRestrictedDataTokenResponse response;
            try
            {
                CreateRestrictedDataTokenRequest tokenRequest = new CreateRestrictedDataTokenRequest
                {
                    RestrictedResources = RestrictedResources
                };

                response = _tokenApi.CreateRestrictedDataToken(tokenRequest);
            }
            catch (Exception ex)
            {
                // Any failure from the token call is rethrown with a prefixed message, keeping the
                // original as the inner exception.
                throw new Exception("An error occurred while requesting the restricted data token: " + ex.Message, ex);
            }

            if (!string.IsNullOrEmpty(response?.RestrictedDataToken) && response != null && response.ExpiresIn != null)
            {
                _token = response.RestrictedDataToken;
                // For example, ExpiresIn 3600 gives an expiry 3590 seconds from now, so a new
                // token is requested 10 seconds early.
                _expiresAt = DateTime.UtcNow.AddSeconds(response.ExpiresIn.Value - 10);
            }
            else
            {
                throw new Exception("Amazon did not return a restricted data token");
            }
        }

        public bool RestrictedDataTokenRequired(RestRequest request)
        {
            // Methods are compared by their names, ignoring case, because the model's method type
            // and RestSharp's Method are different types.
            var apiMethod = RestrictedResources.Where(r => r.Method.ToString().Equals(request.Method.ToString(), StringComparison.OrdinalIgnoreCase));

            // Exact match after trimming slashes, so "/tokens/2021-03-01/x/" equals
            // "tokens/2021-03-01/x".
            if (apiMethod.Any(r => r.Path.Trim('/') == request.Resource.Trim('/')))
            {
                return true;
            }

            apiMethod = apiMethod.Where(r => r.Path.Contains('{') && r.Path.Contains('}'));

            foreach (RestrictedResource method in apiMethod)
            {
                // For example, "/orders/v0/orders/{orderId}/address" becomes
                // "orders/v0/orders/[^/]+/address", anchored at both ends, so
                // "orders/v0/orders/123/address" matches but a path with an extra segment does
                // not.
                string regexMethod = Regex.Replace(method.Path.Trim('/'), @"\{[\w]+\}", "[^/]+");
                string exp = "\\A" + regexMethod + "\\z";

                if (Regex.IsMatch(request.Resource.Trim('/'), exp))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
