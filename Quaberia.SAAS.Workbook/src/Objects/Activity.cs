/*
 * Carries one activity record: the kinds of registration it allows (time, expense, material and
 * mileage), billing and VAT flags, and its phase and post ids. Every value-type member is
 * nullable, so unset values stay null.
 */
using System;

namespace Quaberia.SAAS.Workbook.Objects
{
    public class Activity : BaseWorkbookObject
    {
        public string ActivityShortName { get; set; }
        public int? PhaseId { get; set; }
        public decimal? Materialsale { get; set; }
        public bool? VAT { get; set; }
        public bool? AllowTimeRegistration { get; set; }
        public bool? AllowExpenseRegistration { get; set; }
        public bool? AllowMaterialRegistration { get; set; }
        public bool? AllowMileageRegistration { get; set; }
        public bool? Active { get; set; }
        public int? PostId { get; set; }
        /// <summary>
        /// With UpdateDate and UpdateType, this records who last changed the activity, when, and
        /// how.
        /// </summary>
        public int? LastUpdatedResourceId { get; set; }
        public DateTime? UpdateDate { get; set; }
        public int? UpdateType { get; set; }
        public bool? AllowInvoiceOnAccount { get; set; }
        public int? TimeRegistrationCostMethod { get; set; }
        public bool? TravelTime { get; set; }
        public string ExternalReference { get; set; }
        public bool? TimeRegistrationIsBillable { get; set; }
    }
}
