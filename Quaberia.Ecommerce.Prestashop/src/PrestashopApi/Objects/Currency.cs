/*
 * Currency record fields. The numeric code and the conversion rate are kept as strings, so any
 * arithmetic needs parsing first, while active is an int.
 */
namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects
{
    /// <summary>
    /// Currency object as described here
    /// http://doc.prestashop.com/display/PS15/Listing+the+currencies
    /// </summary>
    
    public class Currency : BaseObject
    {
        public Currency() { }
        public string name { get; set;}
        public string iso_code { get; set;}
        public string iso_code_num { get; set;}
        public string conversion_rate { get; set;}
        public int active { get; set;}
    }
}
