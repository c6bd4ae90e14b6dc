/*
 * Data object carrying a region's code and its display text.
 */
namespace WeltaFen.SageOne.Api.Objects.Contact
{
    public class AddressRegion : BaseSageOneObject
    {
        public string code { get; set; }
        public string displayed_as { get; set; }
    }
}
