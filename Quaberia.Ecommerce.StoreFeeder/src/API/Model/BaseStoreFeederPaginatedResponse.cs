/*
 * Generic page of API results. The record list is read from and written to JSON as "Data", and the
 * paging details as "PagingInfo". Json.NET finds the ShouldSerialize methods by name and uses them
 * to leave out an empty record list and unset totals.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

namespace Quaberia.Ecommerce.StoreFeeder.API.Model
{
    public class BaseStoreFeederPaginatedResponse<TStoreFeeder>
    {
        [JsonProperty("Data")]
        public List<TStoreFeeder> Records { get; set; } = new List<TStoreFeeder>();

        /// <summary>
        /// Returns false for both a null list and an empty list, so a page with no records has no
        /// "Data" field in its output.
        /// </summary>
        public bool ShouldSerializeRecords()
        {
            return this.Records != null && this.Records.Any();
        }

        public int? TotalItems { get; set; }
        public bool ShouldSerializeTotalItems()
        {
            return this.TotalItems.HasValue;
        }

        public int? TotalPages { get; set; }
        public bool ShouldSerializeTotalPages()
        {
            return this.TotalPages.HasValue;
        }

        [JsonProperty("PagingInfo")]
        public Pagination Pagination { get; set; } = new Pagination();
    }
}
