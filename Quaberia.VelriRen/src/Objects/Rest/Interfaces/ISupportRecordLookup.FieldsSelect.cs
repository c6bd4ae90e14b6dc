/*
 * Marks records that can return lookup results next to their data.
 */
namespace Quaberia.VelriRen.Objects.Rest.Interfaces {
    using System.Collections.Generic;
    using Quaberia.VelriRen.Objects.Rest.Attributes.Query;

    public interface ISupportRecordLookup {
        /// <summary>
        /// Tagged with the FieldsSelect filter flag. The base object implements it as a JsonIgnore
        /// list written as lookups/lookup in XML.
        /// </summary>
        [RequestFilter(filterType = FilterType.FieldsSelect)]
        List<Lookup> Lookups { get; set; }
    }
}
