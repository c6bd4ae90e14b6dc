/*
 * Company reference carrying an identifier string beside id, name and record.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class CompanyReference : BaseFetchableReference<Company>
    {
        public string identifier { get; set; }
    }
}
