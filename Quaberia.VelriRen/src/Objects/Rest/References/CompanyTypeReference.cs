/*
 * Points to a company type, with a CompanyType record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class CompanyTypeReference : BaseFetchableReference<CompanyType> { }
}
