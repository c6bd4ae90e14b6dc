namespace Quaberia.VelriRen.Objects.Rest
{
    using Newtonsoft.Json;
    using System.Xml.Serialization;
    using Quaberia.VelriRen.Objects.Rest.References;

    #region Warehouse

    /// <summary>
    /// Quaberia.VelriRen.Objects.Rest.Warehouse.
    /// Object which represents VelriRen REST /procurement/warehouses/ API endpoint.
    /// </summary>
    [RestApiResource("/procurement/warehouses")]
    public class Warehouse : BaseVelriRenRestObject
    {
        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string name { get; set; }

        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        /// <value>The company.</value>
        public CompanyReference company { get; set; }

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
        /// Gets or sets the manager.
        /// </summary>
        /// <value>The manager.</value>
        public MemberReference manager { get; set; }

        /// <summary>
        /// Gets or sets the site.
        /// </summary>
        /// <value>The site.</value>
        public SiteReference site { get; set; }

        /// <summary>
        /// Gets or sets the locationXref.
        /// </summary>
        /// <value>The locationXref.</value>
        public string locationXref { get; set; }

        /// <summary>
        /// Gets or sets the locationDefaultFlag.
        /// </summary>
        /// <value>The locationDefaultFlag.</value>
        public bool? locationDefaultFlag { get; set; }

        /// <summary>
        /// Gets or sets the overallDefaultFlag.
        /// </summary>
        /// <value>The overallDefaultFlag.</value>
        public bool? overallDefaultFlag { get; set; }

        /// <summary>
        /// Gets or sets the inactiveFlag.
        /// </summary>
        /// <value>The inactiveFlag.</value>
        public bool? inactiveFlag { get; set; }

        /// <summary>
        /// Gets or sets the currency.
        /// </summary>
        /// <value>The currency.</value>
        public CurrencyReference currency { get; set; }

        #endregion
    }

    #endregion
}
