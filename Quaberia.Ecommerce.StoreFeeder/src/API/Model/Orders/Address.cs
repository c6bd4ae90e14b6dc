using System.Linq;

namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Orders
{
    /// <summary>
    /// A billing or shipping address of an order or warehouse.
    /// </summary>
    public class Address
    {
        public string Name { get; set; }

        public string Company { get; set; }

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string Town { get; set; }

        public string County { get; set; }

        public string Postcode { get; set; }

        public string Country { get; set; }

        /// <summary>
        /// An address is written only when one of its fields holds a value.
        /// </summary>
        public bool ShouldSerialize() => new[] { Name, Company, AddressLine1, AddressLine2, Town, County, Postcode, Country }.Any(v => !string.IsNullOrEmpty(v));
    }
}
