/*
 * Points to a company status, with a CompanyStatus record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class CompanyStatusReference : BaseFetchableReference<CompanyStatus> { }
}
