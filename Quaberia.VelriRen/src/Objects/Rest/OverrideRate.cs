namespace Quaberia.VelriRen.Objects.Rest {
    using Quaberia.VelriRen.Objects.Rest.Attributes;
    using Quaberia.VelriRen.Objects.Rest.Interfaces;

    /// <summary>
    /// Used to get or set override rates on a company.
    /// </summary>
    [RestApiResource("/company/companies/{companyId}/overrides")]
    public class OverrideRate : BaseVelriRenRestObject, IOrdinal {

        /// <summary>
        /// workType
        /// </summary>
        /// <remarks>Represents the work type for this override rate.</remarks>
        public WorkModel workType { get; set; }

        /// <summary>
        /// workRole
        /// </summary>
        /// <remarks>Represents the work role for this override rate.</remarks>
        public WorkModel workRole { get; set; }

        /// <summary>
        /// wageRate
        /// </summary>
        /// <remarks>Represents the wage rate for this override rate.</remarks>
        public decimal wageRate { get; set; }

        /// <summary>
        /// billRate
        /// </summary>
        /// <remarks>Represents the bill rate for this override rate.</remarks>
        public decimal? billRate { get; set; }

        /// <summary>
        /// ordinal
        /// </summary>
        /// <remarks>Minimum value is 1. It can not be edited or patched and velriren may overwrite it.</remarks>
        [Column(IsReadOnly = true)]
        public int? ordinal { get; set; }

        /// <summary>
        /// wageCost
        /// </summary>
        [ReadOnly]
        public decimal? wageCost { get; set; }
    }
}
