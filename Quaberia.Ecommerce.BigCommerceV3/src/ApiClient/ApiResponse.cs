/*
 * Wraps the two response shapes of the BigCommerce API behind IApiResponse, so callers read
 * records as a list either way. A v2 reply is a bare JSON array and is itself the list. A v3 reply
 * keeps its records in a data field, either as an array or as one object, next to pagination
 * metadata.
 */
using System.Collections.Generic;
using Quaberia.Ecommerce.BigCommerceV3.Interfaces;

namespace Quaberia.Ecommerce.BigCommerceV3.ApiClient
{
    public class ApiResponseV2Array<T> : List<T>, IApiResponse<T>
    {
        public List<T> GetRecords()
        {
            return this;
        }
    }

    public class ApiResponseV3Array<T> : ApiResponseV3Base<T>
    {
        public List<T> data { get; set; }
        public override List<T> GetRecords()
        {
            return data;
        }
    }

    public abstract class ApiResponseV3Base<T> : IApiResponse<T>
    {
        public Meta meta { get; set; }
        public abstract List<T> GetRecords();
    }

    public class Meta
    {
        public Pagination pagination { get; set; }
    }
    public class Pagination
    {
        public int? total { get; set; }
        public int? count { get; set; }
        public int? per_page { get; set; }
        public int? current_page { get; set; }
        public int? total_pages { get; set; }
    }

    public class ApiResponseV3Object<T> : ApiResponseV3Base<T>
    {
        public T data { get; set; }
        public override List<T> GetRecords()
        {
            // A single-object reply becomes a one-element list; if data is null, the list holds
            // one null entry instead of being empty.
            return new List<T> { data };
        }
    }
}
