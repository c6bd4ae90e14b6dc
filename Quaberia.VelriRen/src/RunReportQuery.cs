using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using DorteRen;

namespace Quaberia.VelriRen
{
	/// <summary>
	/// Task for querying the VelriRen Reporting API.
	/// </summary>
	[Serializable]
	[Task("Export Report Query", "Workflow")]
	public class RunReportQuery : BaseVelriRenReportingAPITask<ResultRow>
	{
		#region Properties

		/// <summary>
		/// The name of the report to run.
		/// </summary>
		[Category("Velriren Settings")]
		[DisplayName("Report Name")]
		[Description("Specify the name of the report you want to run.")]
		public QuaberiaObject ReportName { get; set; } = new QuaberiaObject(QuaberiaObjectType.StaticValue);

		/// <summary>
		/// The filter to limit the results returned by the report.
		/// </summary>
		[Category("Velriren Settings")]
		[DisplayName("Report Filter")]
		[Description("Optionally specify a filter to limit the results returned by the report.")]
		public QuaberiaObject Conditions { get; set; } = new QuaberiaObject(QuaberiaObjectType.StaticValue);

		/// <summary>
		/// The order by to control the order of the output.
		/// </summary>
		[Category("Velriren Settings")]
		[DisplayName("Report Order")]
		[Description("Optionally specify the fields to control the order of the output of the report.")]
		public QuaberiaObject OrderBy { get; set; } = new QuaberiaObject(QuaberiaObjectType.StaticValue);

		/// <summary>
		/// The Limit of records to return.
		/// </summary>
		[Category("Velriren Settings")]
		[DisplayName("Report Limit")]
		[Description("Optionally specify a limit to control the number of results returned by the report.")]
		public int? Limit { get; set; } = null;

		/// <summary>
		/// The amount of records to skip (paging).
		/// </summary>
		[Category("Velriren Settings")]
		[DisplayName("Report Skip")]
		[Description("Optionally specify an amount of records to skip when generating the report, allows for paging of data.")]
		public int? Skip { get; set; } = null;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="RunReportQuery"/> class.
		/// </summary>
		public RunReportQuery() : base("run_report")
		{
			// Replaces the generic name set by the base constructor.
			Name = "Export Report Query";
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Get the data from the reporitng API.
		/// </summary>
		/// <param name="velriRenReportingAPI">The reporting API call.</param>
		/// <returns>The data returned from the query.</returns>
		protected override List<ResultRow> GetDataFromReportingAPICall(ReportingApi velriRenReportingAPI)
		{
			// Each setting is cast to a string before the call; the optional filter and order are
			// passed on as they convert.
			string reportName = (string)ReportName;
			string conditions = (string)Conditions;
			string orderBy = (string)OrderBy;
			// Limit and Skip stay null unless set, leaving paging to the reporting API defaults.
			return velriRenReportingAPI.RunReportQuery(reportName, conditions, orderBy, Limit, Skip);
		}

		#endregion
	}
}
