namespace Quaberia.VelriRen.Objects.Rest
{
	using System;
	using Newtonsoft.Json;
	using Quaberia.VelriRen.Objects.Rest.References;

	/// <summary>
	/// This is the agreement work type DTO for use with REST API calls.
	/// </summary>
	[RestApiResource("/finance/agreements/{id}/worktypes")]
	public class AgreementWorkType : BaseVelriRenRestObject
	{
		/// <summary>
		/// Work type
		/// </summary>
		public WorkTypeReference workType { get; set; }
		/// <summary>
		/// Location
		/// </summary>
		public int? locationId { get; set; }
		/// <summary>
		/// Rate type
		/// </summary>
		public RateTypeEnum rateType { get; set; }
		/// <summary>
		/// Billing method used
		/// </summary>
		public BillTimeEnum billTime { get; set; }
		/// <summary>
		/// Rate
		/// </summary>
		public decimal? rate { get; set; }
		/// <summary>
		/// Maximum Hours
		/// </summary>
		public decimal? hoursMax { get; set; }
		/// <summary>
		/// Minimum Hours
		/// </summary>
		public decimal? hoursMin { get; set; }
		/// <summary>
		/// Round Billed Hours To
		/// </summary>
		public decimal? roundBillHours { get; set; }
		/// <summary>
		/// Overage Rate
		/// </summary>
		public decimal? overageRate { get; set; }
		/// <summary>
		/// Overage Rate Type
		/// </summary>
		public OverageRateTypeEnum? overageRateType { get; set; }
		/// <summary>
		/// Agreement Limit
		/// </summary>
		public decimal? agreementLimit { get; set; }
		/// <summary>
		/// Site
		/// </summary>
		public SiteReference site { get; set; }
		/// <summary>
		/// Effective date. If you are adding a new agreement work type, this defaults to the agreement’s start date.
		/// </summary>
		public DateTime? effectiveDate { get; set; }
		/// <summary>
		/// Ending date
		/// </summary>
		public DateTime? endingDate { get; set; }
		/// <summary>
		/// Agreement ID
		/// </summary>
		public int? agreementId { get; set; }
		/// <summary>
		/// Company
		/// </summary>
		public CompanyReference company { get; set; }
		/// <summary>
		/// Parameterless constructor for deserialization. The path needs the agreement id in place
		/// of {id}; rateType and billTime are always sent because they are not nullable, while
		/// overageRateType is nullable and may be left out.
		/// </summary>
		public AgreementWorkType() { }
	}
}
