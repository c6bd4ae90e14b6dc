/*
 * A property bag for a storage location. Parent and types are referenced by name, and nullable
 * AvailableSpaces and Queued keep unset apart from zero or false.
 */
namespace Quaberia.SAAS.Peoplevox.Objects
{
    public class Location
    {
        public string Name { get; set; }
        public int? AvailableSpaces { get; set; }
        public bool? Queued { get; set; }
        public string Sequence { get; set; }
        public string ParentLocation { get; set; }
        public string LocationType { get; set; }
        public string LocationUseType { get; set; }
    }
}
