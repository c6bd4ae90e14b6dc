/*
 * Points to a tax code, with a TaxCode record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class TaxCodeReference : BaseFetchableReference<TaxCode> { }
}
