/*
 * Marks records that have a nullable ordinal.
 */
namespace Quaberia.VelriRen.Objects.Rest.Interfaces {

    public interface IOrdinal {
        /// <summary>
        /// The implementing classes shown tag this property with Column(IsReadOnly = true).
        /// </summary>
        int? ordinal { get; set; }
    }
}
