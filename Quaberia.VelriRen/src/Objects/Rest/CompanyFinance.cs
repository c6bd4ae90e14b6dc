/*
 * Company finance record for the finance companyFinance resource, holding billing override flags,
 * an email template reference, the owning company reference and custom field values.
 */
namespace Quaberia.VelriRen.Objects.Rest {
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Quaberia.VelriRen.Objects.Rest.Attributes;
    using Quaberia.VelriRen.Objects.Rest.Interfaces;
    using Quaberia.VelriRen.Objects.Rest.References;

    [RestApiResource("/finance/companyFinance")]
    public class CompanyFinance : BaseVelriRenRestObject, IHasCustomFields, IHasIdentifier {
        /// <summary>
        /// Nullable flags, so null means unset rather than false.
        /// </summary>
        public bool? billOverrideFlag { get; set; }
        public bool? billSrFlag { get; set; }
        public bool? billCompleteSrFlag { get; set; }
        public bool? billUnapprovedSrFlag { get; set; }
        public bool? billRestrictPmFlag { get; set; }
        public bool? billCompletePmFlag { get; set; }
        public bool? billUnapprovedPmFlag { get; set; }
        public BaseReference emailTemplate { get; set; }
        /// <summary>
        /// Points back to the Company this finance record belongs to. Company.companyFinance
        /// carries the reverse link, but only outside JSON.
        /// </summary>
        public CompanyReference company { get; set; }

        /// <summary>
        /// XML items are named customField.
        /// </summary>
        [XmlArrayItem("customField")]
        public List<CustomFieldValue> customFields { get; set; }
    }
}
