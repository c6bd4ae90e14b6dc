/*
 * Procurement category record with a name, flags, cross-reference strings and the location ids it
 * applies to.
 */
namespace Quaberia.VelriRen.Objects.Rest {
    using Quaberia.VelriRen.Objects.Rest.Attributes;

    [RestApiResource("procurement/categories")]
    public class Category : BaseVelriRenRestObject{

        public string name { get; set; }

        public bool? inactiveFlag { get; set; }

        public string priceLevelXref { get; set; }

        public string integrationXref { get; set; }

        /// <summary>
        /// locationIds is a plain array of ids. The separate addAllLocations and removeAllLocations
        /// flags sit beside it.
        /// </summary>
        public int[] locationIds { get; set; }

        public bool? defaultFlag { get; set; }

        public bool? addAllLocations { get; set; }

        public bool? removeAllLocations { get; set; }
    }
}
