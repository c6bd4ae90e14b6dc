namespace Quaberia.VelriRen.Objects.Rest
{
    using Newtonsoft.Json;
    using System.Xml.Serialization;
    using Quaberia.VelriRen.Objects.Rest.References;

    #region WarehouseBin

    /// <summary>
    /// Quaberia.VelriRen.Objects.Rest.WarehouseBin.
    /// Object which represents VelriRen REST /procurement/warehouseBins/ API endpoint.
    /// </summary>
    [RestApiResource("/procurement/warehouseBins")]
    public class WarehouseBin : BaseVelriRenRestObject
    {
        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string name { get; set; }

        /// <summary>
        /// Gets or sets the warehouse.
        /// </summary>
        /// <value>The warehouse.</value>
        public WarehouseReference warehouse { get; set; }

        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        /// <value>The location.</value>
        public BaseReference location { get; set; }

        /// <summary>
        /// Gets or sets the department.
        /// </summary>
        /// <value>The department.</value>
        public BaseReference department { get; set; }

        /// <summary>
        /// Gets or sets the minQuantity.
        /// </summary>
        /// <value>The minQuantity.</value>
        public decimal? minQuantity { get; set; }

        /// <summary>
        /// Gets or sets the maxQuantity.
        /// </summary>
        /// <value>The maxQuantity.</value>
        public decimal? maxQuantity { get; set; }

        /// <summary>
        /// Gets or sets the overflowBin.
        /// </summary>
        /// <value>The overflowBin.</value>
        public WarehouseBinReference overflowBin { get; set; }

        /// <summary>
        /// Gets or sets the manager.
        /// </summary>
        /// <value>The manager.</value>
        public MemberReference manager { get; set; }

        /// <summary>
        /// Gets or sets the length.
        /// </summary>
        /// <value>The length.</value>
        public decimal? length { get; set; }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        public decimal? width { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        public decimal? height { get; set; }

        /// <summary>
        /// Gets or sets the weight.
        /// </summary>
        /// <value>The weight.</value>
        public decimal? weight { get; set; }

        /// <summary>
        /// Gets or sets the defaultFlag.
        /// </summary>
        /// <value>The defaultFlag.</value>
        public bool? defaultFlag { get; set; }

        /// <summary>
        /// Gets or sets the inactiveFlag.
        /// </summary>
        /// <value>The inactiveFlag.</value>
        public bool? inactiveFlag { get; set; }

        /// <summary>
        /// Gets or sets the quantityOnHand.
        /// </summary>
        /// <value>The quantityOnHand.</value>
        public int? quantityOnHand { get; set; }

        /// <summary>
        /// Gets or sets the transferBin.
        /// </summary>
        /// <value>The transferBin.</value>
        public WarehouseBinReference transferBin { get; set; }

        #endregion
    }

    #endregion
}
