using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.Ecommerce.Shopify.Extensions
{
    public static class JTokenExtensions
    {
        /// <summary>
        /// Reads a token that may be one value or a collection into a list either way.
        /// </summary>
        public static List<T> GetSingleOrArray<T>(this JToken token)
        {
            // A JSON array is treated as a collection; any other token, including an object,
            // is read as a single value.
            if (token.Type == JTokenType.Array)
            {
                return token.Select(m => m.ToObject<T>()).ToList();
            }

            // Single value
            return new List<T>() { token.ToObject<T>() };
        }
    }
}
