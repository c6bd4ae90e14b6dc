/*
 * Lists the reports available through the VelriRen reporting API. It gives the base class the key
 * "reports_list" and returns whatever ReportingApi.GetReports yields for the IncludeFields flag,
 * which the constructor sets to true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.VelriRen
{
	[TaskAttribute("Export Reports List", "Workflow")]
	[Serializable]
	public class GetReports : BaseVelriRenReportingAPITask<DorteRen.Report>
	{
		#region Parameters

		[DisplayName("Include Report Fields")]
		[Category("Velriren Settings")]
		[Description("Set to true to list all available fields for each report.")]
		public bool IncludeFields { get; set; }
		#endregion

		#region Constructor
	
		public GetReports() : base("reports_list")
		{
			Name = "Export Reports List";
			IncludeFields = true;
		}
		#endregion
		
		/// <summary>
		/// Receives a ready ReportingApi instance as its argument; this override only picks the
		/// call and passes IncludeFields through.
		/// </summary>
		protected override List<DorteRen.Report> GetDataFromReportingAPICall(DorteRen.ReportingApi velriRenReportingAPI)
		{
			return velriRenReportingAPI.GetReports(IncludeFields);
		}
	}
}
