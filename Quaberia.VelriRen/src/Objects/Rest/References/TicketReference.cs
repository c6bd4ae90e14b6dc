/*
 * Ticket reference carrying a summary string plus a Ticket record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class TicketReference : BaseFetchableReference<Ticket>
    {
        public string summary { get; set; }
    }
}
