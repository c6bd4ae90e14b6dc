/*
 * Marks records identified by a nullable integer id.
 */
namespace Quaberia.VelriRen.Objects.Rest.Interfaces {

    public interface IHasIdentifier {
        /// <summary>
        /// Nullable, so a record not yet saved can have no id.
        /// </summary>
        int? id { get; set; }
    }
}
