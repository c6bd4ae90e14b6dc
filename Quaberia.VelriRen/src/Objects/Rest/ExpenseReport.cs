namespace Quaberia.VelriRen.Objects.Rest {
    using Newtonsoft.Json;
    using System;
    using System.Xml.Serialization;
    using Quaberia.VelriRen.Objects.Rest.Attributes;
    using Quaberia.VelriRen.Objects.Rest.References;

    /// <summary>
    /// The date fields are DateTime values, while other classes here keep dates as strings.
    /// </summary>
    [RestApiResource("/expense/reports")]
    public class ExpenseReport : BaseVelriRenRestObject {

        /// <summary>
        /// MemberReference
        /// </summary>
        /// <remarks>Gets or sets the value of the MemberReference property. Reference to expense report member.</remarks>
        [JsonProperty("member")]
        [XmlElement("member")]
        public MemberReference MemberReference { get; set; }

        /// <summary>
        /// Year
        /// </summary>
        /// <remarks>Gets or sets the value of the Year property. Expense report year.</remarks>
        [JsonProperty("year")]
        [XmlElement("year")]
        public int? Year { get; set; }

        /// <summary>
        /// DateStart
        /// </summary>
        /// <remarks>Gets or sets the value of the DateStart property. Expense report start date.</remarks>
        [JsonProperty("dateStart")]
        [XmlElement("dateStart")]
        public DateTime? DateStart { get; set; }

        /// <summary>
        /// DateEnd
        /// </summary>
        /// <remarks>Gets or sets the value of the DateEnd property. Expense report end date.</remarks>
        [JsonProperty("dateEnd")]
        [XmlElement("dateEnd")]
        public DateTime? DateEnd { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        /// <remarks>Gets or sets the value of the Status property. Expense report status.</remarks>
        [JsonProperty("status")]
        [XmlElement("status")]
        public string Status { get; set; }

        /// <summary>
        /// Total
        /// </summary>
        /// <remarks>Gets or sets the value of the Total property. Expense report total.</remarks>
        [JsonProperty("total")]
        [XmlElement("total")]
        public decimal? Total { get; set; }

        /// <summary>
        /// DueDate
        /// </summary>
        /// <remarks>Gets or sets the value of the DueDate property. Expense report due date.</remarks>
        [JsonProperty("dueDate")]
        [XmlElement("dueDate")]
        public DateTime? DueDate { get; set; }

    }
}
