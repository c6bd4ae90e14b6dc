/*
 * Data shapes for the report endpoints. They cover created report and schedule ids, the body used
 * to create a report, a page of reports, a document with its URL and optional compression, and
 * schedules.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Reports_2021_06_30
{
	public class CreateReportResponse
	{
		public string ReportId { get; set; }
	}

	public class CreateReportScheduleResponse
	{
		public string ReportScheduleId { get; set; }
	}

	/// <summary>
	/// This is the only class here with JsonProperty names, so its JSON keys are camelCase, for
	/// example reportType and marketplaceIds.
	/// </summary>
	public class CreateReportSpecification
	{
		[JsonProperty("reportOptions")]
		public Dictionary<string, string> ReportOptions { get; set; }

		[JsonProperty("reportType")]
		public string ReportType { get; set; }

		[JsonProperty("dataStartTime")]
		public DateTime? DataStartTime { get; set; }

		[JsonProperty("dataEndTime")]
		public DateTime? DataEndTime { get; set; }

		[JsonProperty("marketplaceIds")]
		public List<string> MarketplaceIds { get; set; }
	}

	public class GetReportsResponse
	{
		public List<Report> Reports { get; set; }

		public string NextToken { get; set; }
	}

	public class ReportDocument
	{
		/// <summary>
		/// Null means no algorithm was given. GZIP is numbered 1, so the enum's default value 0
		/// matches no named member.
		/// </summary>
		public CompressionAlgorithmEnum? CompressionAlgorithm { get; set; }

		public string ReportDocumentId { get; set; }

		public string Url { get; set; }

		public enum CompressionAlgorithmEnum { GZIP = 1 }
	}

	public class ReportSchedule
	{
		public string ReportScheduleId { get; set; }

		public string ReportType { get; set; }

		public List<string> MarketplaceIds { get; set; }

		public Dictionary<string, string> ReportOptions { get; set; }

		public string Period { get; set; }

		public DateTime? NextReportCreationTime { get; set; }
	}

	public class ReportScheduleList
	{
		public List<ReportSchedule> ReportSchedules { get; set; }
	}
}
