/*
 * Currency resource tagged with the finance/currencies path: identifier, name, symbol, ISO code
 * and nullable flags for showing id or symbol.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    [RestApiResource("finance/currencies")]
    public class Currency : BaseVelriRenRestObject
    {
        public string currencyIdentifier { get; set; }
        public string name { get; set; }
        public string symbol { get; set; }
        public bool? displayIdFlag { get; set; }
        public bool? displaySymbolFlag { get; set; }
        public string isoCode { get; set; }
    }
}
