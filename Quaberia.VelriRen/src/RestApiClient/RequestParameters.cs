/*
 * Holds request options: condition lists, ordering, search fields and columns, and paging. The
 * constructor sets every list empty, OrderBy to "", the direction to Ascending and both paging
 * values to null, so an option that isn't set reads as empty or null.
 */
using System.Collections.Generic;
using Quaberia.VelriRen.Objects.Rest;

namespace Quaberia.VelriRen.RestApiClient
{
    public class RequestParameters
    {
        // queryParams
        public List<Condition> Conditions { get; set; }
        public List<Condition> ChildConditions { get; set; }
        public List<Condition> CustomFieldConditions { get; set; }
        public string OrderBy { get; set; }
        public OrderByDirectionEnum OrderByDirection { get; set; }
        public List<string> Fields { get; set; } //Search
        public List<string> Columns { get; set; } //Search
        /// <summary>
        /// Page and PageSize stay null until set, which is distinct from 0.
        /// </summary>
        public int? Page { get; set; } //Search
        public int? PageSize { get; set; } //Search

        public RequestParameters()
        {
            Conditions = new List<Condition>();
            ChildConditions = new List<Condition>();
            CustomFieldConditions = new List<Condition>();
            OrderBy = string.Empty;
            OrderByDirection = OrderByDirectionEnum.Ascending;
            Fields = new List<string>();
            Columns = new List<string>();
            Page = null;
            PageSize = null;
        }
    }
}
