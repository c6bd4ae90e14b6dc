/*
 * Builds SOQL aggregate queries over Opportunity records and turns each result into a single
 * dashboard value, with one class per record state and period. Each class supplies a Query string
 * and a ProcessResult. Query's date bounds are computed each time the property is read.
 * ProcessResult takes one aliased column from the returned XML and stores it in Value. Every query
 * selects both recordCount and recordTotal, so the classes differ only in their WHERE clause and
 * in the alias they read.
 */
using System.Xml;
using System.Xml.Serialization;

using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	/// <summary>
	/// Counts opportunities that are still open (neither won nor closed) and were created within
	/// the current year. The year starts at the month set in
	/// Parent.DashboardSettings.YearStartMonth.
	/// </summary>
	[DashboardElementModule("Opportunity Pipeline")]
	[DashboardElementName("Count YTD")]
	public class OpportunityPipelineCountYtdDashboardElement : BaseSoqlDashboardElement
	{
		/// <summary>
		/// Parent and its DashboardSettings must be set before Query is read. The bounds form a
		/// half-open window, so a record created exactly at the GetYearEnd instant is left out.
		/// CreatedDate is a datetime, so the bounds carry time, milliseconds and the zzz offset
		/// (such as +02:00), which SOQL needs on datetime literals.
		/// </summary>
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = false AND IsClosed = false AND CreatedDate >= {DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-ddTHH:mm:ss.fffzzz")} AND CreatedDate < {DateHelper.GetYearEnd(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-ddTHH:mm:ss.fffzzz")}";

		/// <summary>
		/// The alias passed here must match one in the SELECT. Reading recordCount makes this a
		/// count, even though the sum is also fetched.
		/// </summary>
		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) =>
			Value = GetElementValue(result, "recordCount", nsMgr);
	}

	/// <summary>
	/// Counts won opportunities by CloseDate rather than CreatedDate, so a deal created in an
	/// earlier year but won in this one is counted here.
	/// </summary>
	[DashboardElementModule("Won Opportunity")]
	[DashboardElementName("Count YTD")]
	public class WonOpportunityCountYtdDashboardElement : BaseSoqlDashboardElement
	{
		/// <summary>
		/// CloseDate is a date field, so the bounds are plain yyyy-MM-dd values with no time or
		/// offset, matching the field's type.
		/// </summary>
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = true AND IsClosed = true AND CloseDate >= {DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd")} AND CloseDate < {DateHelper.GetYearEnd(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd")}";

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) =>
			Value = GetElementValue(result, "recordCount", nsMgr);
	}

	/// <summary>
	/// Total of Amount for every opportunity created today, won, lost or open. CreatedDate is a
	/// datetime, so bounds carry time and the local offset.
	/// </summary>
	[DashboardElementModule("New Opportunity")]
	[DashboardElementName("Total DTD")]
	public class NewOpportunityTotalDtdDashboardElement : BaseSoqlDashboardElement
	{
		/// <summary>
		/// Uses the same day window as the pipeline DTD element below, but without the IsWon and
		/// IsClosed filters.
		/// </summary>
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE CreatedDate >= {DateHelper.GetDayStart("yyyy-MM-ddTHH:mm:ss.fffzzz")} AND CreatedDate < {DateHelper.GetDayEnd("yyyy-MM-ddTHH:mm:ss.fffzzz")}";

		/// <summary>
		/// Reads recordTotal, the SUM(Amount) alias; the count column is fetched but ignored.
		/// </summary>
		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) =>
			Value = GetElementValue(result, "recordTotal", nsMgr);
	}

	/// <summary>
	/// Sums Amount over open opportunities created today. The day bounds come from DateHelper with
	/// no settings, so this query does not read Parent.
	/// </summary>
	[DashboardElementModule("Opportunity Pipeline")]
	[DashboardElementName("Total DTD")]
	public class OpportunityPipelineTotalDtdDashboardElement : BaseSoqlDashboardElement
	{
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = false AND IsClosed = false AND CreatedDate >= {DateHelper.GetDayStart("yyyy-MM-ddTHH:mm:ss.fffzzz")} AND CreatedDate < {DateHelper.GetDayEnd("yyyy-MM-ddTHH:mm:ss.fffzzz")}";

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) =>
			Value = GetElementValue(result, "recordTotal", nsMgr);
	}

	/// <summary>
	/// Won total for the current week, bounded on CloseDate in date-only form. Where the week
	/// starts is decided inside GetWeekStart.
	/// </summary>
	[DashboardElementModule("Won Opportunity")]
	[DashboardElementName("Total WTD")]
	public class WonOpportunityTotalWtdDashboardElement : BaseSoqlDashboardElement
	{
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = true AND IsClosed = true AND CloseDate >= {DateHelper.GetWeekStart("yyyy-MM-dd")} AND CloseDate < {DateHelper.GetWeekEnd("yyyy-MM-dd")}";

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) =>
			Value = GetElementValue(result, "recordTotal", nsMgr);
	}

	/// <summary>
	/// Won total for today, filtered by CloseDate, so it reflects deals closed today rather than
	/// deals created today.
	/// </summary>
	[DashboardElementModule("Won Opportunity")]
	[DashboardElementName("Total DTD")]
	public class WonOpportunityTotalDtdDashboardElement : BaseSoqlDashboardElement
	{
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = true AND IsClosed = true AND CloseDate >= {DateHelper.GetDayStart("yyyy-MM-dd")} AND CloseDate < {DateHelper.GetDayEnd("yyyy-MM-dd")}";

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) =>
			Value = GetElementValue(result, "recordTotal", nsMgr);
	}

	/// <summary>
	/// Total Amount of every opportunity created in the current month, with no status filter.
	/// </summary>
	[DashboardElementModule("New Opportunity")]
	[DashboardElementName("Total MTD")]
	public class NewOpportunityTotalMtdDasboardElement : BaseSoqlDashboardElement
	{
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE CreatedDate >= {DateHelper.GetMonthStart("yyyy-MM-ddTHH:mm:ss.fffzzz")} AND CreatedDate < {DateHelper.GetMonthEnd("yyyy-MM-ddTHH:mm:ss.fffzzz")}";

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) =>
			Value = GetElementValue(result, "recordTotal", nsMgr);
	}

	/// <summary>
	/// Month-to-date sum for open opportunities. It uses the same window as the New Opportunity
	/// total, narrowed by IsWon = false and IsClosed = false.
	/// </summary>
	[DashboardElementModule("Opportunity Pipeline")]
	[DashboardElementName("Total MTD")]
	public class OpportunityPipelineTotalMtdDasboardElement : BaseSoqlDashboardElement
	{
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = false AND IsClosed = false AND CreatedDate >= {DateHelper.GetMonthStart("yyyy-MM-ddTHH:mm:ss.fffzzz")} AND CreatedDate < {DateHelper.GetMonthEnd("yyyy-MM-ddTHH:mm:ss.fffzzz")}";

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) =>
			Value = GetElementValue(result, "recordTotal", nsMgr);
	}

	/// <summary>
	/// Month-to-date won total; the month window is applied to CloseDate in date-only format.
	/// </summary>
	[DashboardElementModule("Won Opportunity")]
	[DashboardElementName("Total MTD")]
	public class WonOpportunityTotalMtdDasboardElement : BaseSoqlDashboardElement
	{
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = true AND IsClosed = true AND CloseDate >= {DateHelper.GetMonthStart("yyyy-MM-dd")} AND CloseDate < {DateHelper.GetMonthEnd("yyyy-MM-dd")}";

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) =>
			Value = GetElementValue(result, "recordTotal", nsMgr);
	}

	/// <summary>
	/// Year-to-date total for all new opportunities, using the configured year start month, so
	/// Parent must be set, as for the other YTD elements.
	/// </summary>
	[DashboardElementModule("New Opportunity")]
	[DashboardElementName("Total YTD")]
	public class NewOpportunityTotalYtdDashboardElement : BaseSoqlDashboardElement
	{
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE CreatedDate >= {DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-ddTHH:mm:ss.fffzzz")} AND CreatedDate < {DateHelper.GetYearEnd(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-ddTHH:mm:ss.fffzzz")}";

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) =>
			Value = GetElementValue(result, "recordTotal", nsMgr);
	}

	/// <summary>
	/// Year-to-date sum of Amount over open opportunities; it is the recordTotal counterpart of the
	/// pipeline Count YTD element at the top.
	/// </summary>
	[DashboardElementModule("Opportunity Pipeline")]
	[DashboardElementName("Total YTD")]
	public class OpportunityPipelineTotalYtdDashboardElement : BaseSoqlDashboardElement
	{
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = false AND IsClosed = false AND CreatedDate >= {DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-ddTHH:mm:ss.fffzzz")} AND CreatedDate < {DateHelper.GetYearEnd(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-ddTHH:mm:ss.fffzzz")}";

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) =>
			Value = GetElementValue(result, "recordTotal", nsMgr);
	}

	/// <summary>
	/// Year-to-date won total, bounded on CloseDate with date-only values taken from the same
	/// YearStartMonth setting.
	/// </summary>
	[DashboardElementModule("Won Opportunity")]
	[DashboardElementName("Total YTD")]
	public class WonOpportunityTotalYtdDashboardElement : BaseSoqlDashboardElement
	{
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = true AND IsClosed = true AND CloseDate >= {DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd")} AND CloseDate < {DateHelper.GetYearEnd(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd")}";

		/// <summary>
		/// Nothing here checks for an empty result; Value is whatever GetElementValue returns for
		/// recordTotal.
		/// </summary>
		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) =>
			Value = GetElementValue(result, "recordTotal", nsMgr);
	}
}
