/*
 * Priority reference adding a nullable sort number and a level string.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class PriorityReference :BaseReference
    {
        public int? sort { get; set; }
        public string level { get; set; }
    }
}
