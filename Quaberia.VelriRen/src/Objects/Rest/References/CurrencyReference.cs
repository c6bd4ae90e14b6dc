/*
 * Currency reference that also carries its symbol and ISO code inline.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class CurrencyReference : BaseFetchableReference<Currency>
    {
        public string symbol { get; set; }

        public string isoCode { get; set; }
    }
}
