namespace Quaberia.VelriRen.Objects.Rest
{
    using Newtonsoft.Json;
    using System;
    using System.Xml.Serialization;

    #region TimeZone

    /// <summary>
    /// Quaberia.VelriRen.Objects.Rest.TimeZone.
    /// Object which represents VelriRen REST /system/timeZones/ API endpoint.
    /// </summary>
    [RestApiResource("/system/timeZones")]
    public class TimeZone : BaseVelriRenRestObject
    {
        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string name { get; set; }

        /// <summary>
        /// Gets or sets the offset.
        /// </summary>
        /// <value>The offset.</value>
        public decimal? offset { get; set; }

        /// <summary>
        /// Gets or sets the startDate.
        /// </summary>
        /// <value>The startDate.</value>
        public DateTime? startDate { get; set; }

        /// <summary>
        /// Gets or sets the endDate.
        /// </summary>
        /// <value>The endDate.</value>
        public DateTime? endDate { get; set; }

        /// <summary>
        /// Gets or sets the daylightSavingsFlag.
        /// </summary>
        /// <value>The daylightSavingsFlag.</value>
        public bool? daylightSavingsFlag { get; set; }

        #endregion
    }

    #endregion
}
