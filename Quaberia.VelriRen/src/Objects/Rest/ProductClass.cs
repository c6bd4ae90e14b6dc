namespace Quaberia.VelriRen.Objects.Rest {
    using Quaberia.VelriRen.Objects.Rest.Attributes;
    using Quaberia.VelriRen.Objects.Rest.Interfaces;

    /// <summary>
    /// Used to get product class without hierarchies.
    /// </summary>
    [RestApiResource("/procurement/productClasses")]
    public class ProductClass : BaseVelriRenRestObject, IOrdinal {

        /// <summary>
        /// name
        /// </summary>
        /// <remarks>Represents the name of product class without hierarchies.</remarks>
        public string name { get; set; }

        /// <summary>
        /// ordinal
        /// </summary>
        /// <remarks>Minimum value is 1. It can not be edited or patched and velriren may overwrite it.</remarks>
        [Column(IsReadOnly = true)]
        public int? ordinal { get; set; }
    }
}
