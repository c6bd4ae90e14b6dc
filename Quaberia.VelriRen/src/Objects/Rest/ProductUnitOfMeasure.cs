namespace Quaberia.VelriRen.Objects.Rest {
    using Quaberia.VelriRen.Objects.Rest.Attributes;
    using Quaberia.VelriRen.Objects.Rest.Interfaces;

    /// <summary>
    /// Used to get unit of measure
    /// </summary>
    [RestApiResource("/procurement/unitsOfMeasure")]
    public class ProductUnitOfMeasure : BaseVelriRenRestObject, IOrdinal {

        /// <summary>
        /// name
        /// </summary>
        /// <remarks>Represents the description of product unit of measure.</remarks>
        public string name { get; set; }

        /// <summary>
        /// identifier
        /// </summary>
        /// <remarks>Represents the identifier of product unit of measure.</remarks>
        public string identifier { get; set; }

        /// <summary>
        /// description
        /// </summary>
        /// <remarks>Represents the description of product unit of measure.</remarks>
        public string description { get; set; }

        /// <summary>
        /// ordinal
        /// </summary>
        [Column(IsReadOnly = true)]
        public int? ordinal { get; set; }
    }
}
