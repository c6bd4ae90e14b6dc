/*
 * Gives single-object responses one JSON-ignored Value property exposing the object.
 */
using Newtonsoft.Json;
using System.Runtime.Remoting;

namespace  Quaberia.Ecommerce.Shopify.Model
{
    public abstract class BaseObjectResponse<T>
    {
        [JsonIgnore]
        public abstract T Value { get; }
    }
}
