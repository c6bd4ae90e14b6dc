/*
 * Country reference with an identifier string and no typed record.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class CountryReference : BaseReference
    {
        public string identifier { get; set; }
    }
}
