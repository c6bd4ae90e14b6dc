/*
 * Ticket record kinds: project issue, project ticket or service ticket.
 */
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    public enum TicketRecordTypeEnum
    {
        ProjectIssue,
        ProjectTicket,
        ServiceTicket
    }
}
