namespace Quaberia.VelriRen.Objects.Rest
{
	using System;
	using Newtonsoft.Json;
	using Quaberia.VelriRen.Objects.Rest.References;

	/// <summary>
	/// This is the agreement work role DTO for use with REST API calls.
	/// </summary>
	[RestApiResource("/finance/agreements/{id}/workroles")]
	public class AgreementWorkRole : BaseVelriRenRestObject
	{
		/// <summary>
		/// Work role
		/// </summary>
		public WorkRoleReference workRole { get; set; }
		/// <summary>
		/// Location
		/// </summary>
		public int? locationId { get; set; }
		/// <summary>
		/// Rate type
		/// </summary>
		public RateTypeEnum rateType { get; set; }
		/// <summary>
		/// Rate
		/// </summary>
		public decimal? rate { get; set; }
		/// <summary>
		/// Limit To
		/// </summary>
		public decimal? limitTo { get; set; }
		/// <summary>
		/// Effective date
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
		/// Parameterless constructor for deserialization. The path needs the parent agreement id in
		/// place of {id}; rateType is not nullable, so it is always sent, while rate, limit and
		/// dates may be left null.
		/// </summary>
		public AgreementWorkRole() { }
	}
}
