// The client's own invoice enumerations that the special invoice classes and the mapping helper name.
namespace DorteRen
{
    public enum ApplyToType
    {
        All,
        Agreement,
        Project,
        ProjectPhase,
        SalesOrder,
        Ticket,
    }
}
