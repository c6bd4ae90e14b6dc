/*
 * Gives list responses one JSON-ignored Values property that exposes their items.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace  Quaberia.Ecommerce.Shopify.Model
{
    public abstract class BaseListResponse<T>
    {
        [JsonIgnore]
        public abstract IEnumerable<T> Values { get; }
    }
}
