/*
 * Invoice reference carrying an identifier string plus an Invoice record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class InvoiceReference : BaseFetchableReference<Invoice>
    {
        public string identifier { get; set; }
    }
}
