/*
 * Holds the id, name and code parsed by CountryHelper.
 */
namespace Quaberia.Ecommerce.PlentyMarkets.Objects
{
    public class Country
    {
        public int? id { get; set; }
        public string name { get; set; }
        public string code { get; set; }
    }
}
