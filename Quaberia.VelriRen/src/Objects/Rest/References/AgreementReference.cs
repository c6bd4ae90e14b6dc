/*
 * Points to an agreement; its record property holds an Agreement.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class AgreementReference : BaseFetchableReference<Agreement> { }
}
