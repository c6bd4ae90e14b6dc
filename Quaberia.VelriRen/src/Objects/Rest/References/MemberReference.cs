/*
 * Member reference carrying an identifier string plus a Member record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class MemberReference : BaseFetchableReference<Member>
    {
        public string identifier { get; set; }
    }
}
