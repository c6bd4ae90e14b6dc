namespace Quaberia.VelriRen.Objects.Rest {
    using System.Xml.Serialization;
    using Quaberia.VelriRen.Objects.Rest.Attributes;
    using Quaberia.VelriRen.Objects.Rest.References;

    /// <summary>
    /// Classes form a hierarchy with level 1 at the top; classes below it name their parent.
    /// </summary>
    [RestApiResource("/finance/glClasses")]
    public class GLClass : BaseVelriRenRestObject {

        /// <summary>
        /// Represents the name for this GL Class.
        /// </summary>
        [XmlElement("name")]
        public string name { get; set; }

        /// <summary>
        /// Represents the inactive status of the GL Class. null / true / false do not use
        /// </summary>
        [XmlElement("inactiveFlag")]
        public bool? inactiveFlag { get; set; }

        /// <summary>
        /// Represents the level of the GL class in the hierarchy. 1 is the top of the hierarchy.
        /// </summary>
        [XmlElement("level")]
        public int? level { get; set; }

        /// <summary>
        /// Represents the parent GL Class if this GL Class is not the top GL Class at Level 1.
        /// </summary>
        [XmlElement("parentClass")]
        public BaseReference parentClass { get; set; }
        /// <summary>
        /// Top-level classes have no parent, so the element is left out.
        /// </summary>
        public bool ShouldSerializeparentClass() {
            return parentClass != null;
        }

        /// <summary>
        /// if false, then all Batches for the sync company will follow the glClass selected (or lack of selection)
        /// on the Gl Classes screen.
        /// </summary>
        [XmlElement("overridableByBatchFlag")]
        public bool? overridableByBatchFlag { get; set; }

    }
}
