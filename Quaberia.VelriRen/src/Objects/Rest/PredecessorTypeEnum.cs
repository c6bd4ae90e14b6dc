/*
 * Whether a predecessor is a ticket or a phase.
 */
namespace Quaberia.VelriRen.Objects.Rest
{
    public enum PredecessorTypeEnum
    {
        Ticket,
        Phase
    }
}
