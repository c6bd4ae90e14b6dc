/*
 * Builds SOQL aggregate queries over non-deleted Quote records created in the current day, week,
 * month or year, and reduces each result to one dashboard value. Every class selects COUNT(Id) as
 * recordCount and SUM(TotalPrice) as recordTotal over a CreatedDate window. Its ProcessResult then
 * reads the count, the total, or both to form an average. The Query text is rebuilt each time it
 * is read, so the window follows the clock at that moment rather than when the element was
 * created. The year windows depend on Parent.DashboardSettings.YearStartMonth.
 */
using System.Xml;
using System.Xml.Serialization;

using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	/// <summary>
	/// Average quote value for quotes created today; IsDeleted = false keeps deleted quotes out of
	/// both the count and the sum.
	/// </summary>
	[DashboardElementModule("New Quote")]
	[DashboardElementName("Average DTD")]
	public class NewQuoteAverageDtdDashboardElement : BaseSoqlDashboardElement
	{
		/// <summary>
		/// The bounds use the datetime format with the zzz offset because CreatedDate is a
		/// datetime; the upper bound is exclusive, since the comparison is &lt; rather than &lt;=.
		/// </summary>
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(TotalPrice) recordTotal FROM Quote WHERE IsDeleted = false AND CreatedDate >= {DateHelper.GetDayStart("yyyy-MM-ddTHH:mm:ss.fffzzz")} AND CreatedDate < {DateHelper.GetDayEnd("yyyy-MM-ddTHH:mm:ss.fffzzz")}";

		/// <summary>
		/// Passes the total first and the count second to ValueHelper.CalculateAverage, and that
		/// order must match its parameters. Both values come from the same result row, so they
		/// describe the same set of quotes.
		/// </summary>
		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) => Value = ValueHelper.CalculateAverage(GetElementValue(result, "recordTotal", nsMgr), GetElementValue(result, "recordCount", nsMgr));
	}

	/// <summary>
	/// Month-to-date average, built like the daily one but with a month window.
	/// </summary>
	[DashboardElementModule("New Quote")]
	[DashboardElementName("Average MTD")]
	public class NewQuoteAverageMtdDashboardElement : BaseSoqlDashboardElement
	{
		/// <summary>
		/// GetMonthStart and GetMonthEnd take no year-start setting, so this query does not read
		/// Parent.
		/// </summary>
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(TotalPrice) recordTotal FROM Quote WHERE IsDeleted = false AND CreatedDate >= {DateHelper.GetMonthStart("yyyy-MM-ddTHH:mm:ss.fffzzz")} AND CreatedDate < {DateHelper.GetMonthEnd("yyyy-MM-ddTHH:mm:ss.fffzzz")}";

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) => Value = ValueHelper.CalculateAverage(GetElementValue(result, "recordTotal", nsMgr), GetElementValue(result, "recordCount", nsMgr));
	}

	/// <summary>
	/// Week-to-date average. Unlike the won-opportunity WTD element, the week bounds here use the
	/// datetime format, because CreatedDate carries a time.
	/// </summary>
	[DashboardElementModule("New Quote")]
	[DashboardElementName("Average WTD")]
	public class NewQuoteAverageWtdDashboardElement : BaseSoqlDashboardElement
	{
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(TotalPrice) recordTotal FROM Quote WHERE IsDeleted = false AND CreatedDate >= {DateHelper.GetWeekStart("yyyy-MM-ddTHH:mm:ss.fffzzz")} AND CreatedDate < {DateHelper.GetWeekEnd("yyyy-MM-ddTHH:mm:ss.fffzzz")}";

		/// <summary>
		/// Both GetElementValue calls read from the same result node with the same namespace
		/// manager.
		/// </summary>
		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) => Value = ValueHelper.CalculateAverage(GetElementValue(result, "recordTotal", nsMgr), GetElementValue(result, "recordCount", nsMgr));
	}

	/// <summary>
	/// Year-to-date average, with the year starting at the configured month.
	/// </summary>
	[DashboardElementModule("New Quote")]
	[DashboardElementName("Average YTD")]
	public class NewQuoteAverageYtdDashboardElement : BaseSoqlDashboardElement
	{
		/// <summary>
		/// Reading Parent.DashboardSettings here means Parent must be assigned before the query is
		/// built.
		/// </summary>
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(TotalPrice) recordTotal FROM Quote WHERE IsDeleted = false AND CreatedDate >= {DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-ddTHH:mm:ss.fffzzz")} AND CreatedDate < {DateHelper.GetYearEnd(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-ddTHH:mm:ss.fffzzz")}";

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) => Value = ValueHelper.CalculateAverage(GetElementValue(result, "recordTotal", nsMgr), GetElementValue(result, "recordCount", nsMgr));
	}

	/// <summary>
	/// Count of non-deleted quotes created today.
	/// </summary>
	[DashboardElementModule("New Quote")]
	[DashboardElementName("Count DTD")]
	public class NewQuoteCountDtdDashboardElement : BaseSoqlDashboardElement
	{
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(TotalPrice) recordTotal FROM Quote WHERE IsDeleted = false AND CreatedDate >= {DateHelper.GetDayStart("yyyy-MM-ddTHH:mm:ss.fffzzz")} AND CreatedDate < {DateHelper.GetDayEnd("yyyy-MM-ddTHH:mm:ss.fffzzz")}";

		/// <summary>
		/// Reads recordCount; the query also computes the SUM column, but it is not used here.
		/// </summary>
		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) => Value = GetElementValue(result, "recordCount", nsMgr);
	}

	/// <summary>
	/// Month-to-date quote count over the same window as the month average and total.
	/// </summary>
	[DashboardElementModule("New Quote")]
	[DashboardElementName("Count MTD")]
	public class NewQuoteCountMtdDashboardElement : BaseSoqlDashboardElement
	{
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(TotalPrice) recordTotal FROM Quote WHERE IsDeleted = false AND CreatedDate >= {DateHelper.GetMonthStart("yyyy-MM-ddTHH:mm:ss.fffzzz")} AND CreatedDate < {DateHelper.GetMonthEnd("yyyy-MM-ddTHH:mm:ss.fffzzz")}";

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) => Value = GetElementValue(result, "recordCount", nsMgr);
	}

	/// <summary>
	/// Week-to-date quote count; where the week begins is decided by GetWeekStart.
	/// </summary>
	[DashboardElementModule("New Quote")]
	[DashboardElementName("Count WTD")]
	public class NewQuoteCountWtdDashboardElement : BaseSoqlDashboardElement
	{
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(TotalPrice) recordTotal FROM Quote WHERE IsDeleted = false AND CreatedDate >= {DateHelper.GetWeekStart("yyyy-MM-ddTHH:mm:ss.fffzzz")} AND CreatedDate < {DateHelper.GetWeekEnd("yyyy-MM-ddTHH:mm:ss.fffzzz")}";

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) => Value = GetElementValue(result, "recordCount", nsMgr);
	}

	/// <summary>
	/// Year-to-date quote count over the configured year window.
	/// </summary>
	[DashboardElementModule("New Quote")]
	[DashboardElementName("Count YTD")]
	public class NewQuoteCountYtdDashboardElement : BaseSoqlDashboardElement
	{
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(TotalPrice) recordTotal FROM Quote WHERE IsDeleted = false AND CreatedDate >= {DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-ddTHH:mm:ss.fffzzz")} AND CreatedDate < {DateHelper.GetYearEnd(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-ddTHH:mm:ss.fffzzz")}";

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) => Value = GetElementValue(result, "recordCount", nsMgr);
	}

	/// <summary>
	/// Sum of TotalPrice for non-deleted quotes created today.
	/// </summary>
	[DashboardElementModule("New Quote")]
	[DashboardElementName("Total DTD")]
	public class NewQuoteTotalDtdDashboardElement : BaseSoqlDashboardElement
	{
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(TotalPrice) recordTotal FROM Quote WHERE IsDeleted = false AND CreatedDate >= {DateHelper.GetDayStart("yyyy-MM-ddTHH:mm:ss.fffzzz")} AND CreatedDate < {DateHelper.GetDayEnd("yyyy-MM-ddTHH:mm:ss.fffzzz")}";

		/// <summary>
		/// Reads recordTotal, the SUM(TotalPrice) alias; this name must stay in step with the alias
		/// in the SELECT.
		/// </summary>
		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) => Value = GetElementValue(result, "recordTotal", nsMgr);
	}

	/// <summary>
	/// Month-to-date TotalPrice sum.
	/// </summary>
	[DashboardElementModule("New Quote")]
	[DashboardElementName("Total MTD")]
	public class NewQuoteTotalMtdDasboardElement : BaseSoqlDashboardElement
	{
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(TotalPrice) recordTotal FROM Quote WHERE IsDeleted = false AND CreatedDate >= {DateHelper.GetMonthStart("yyyy-MM-ddTHH:mm:ss.fffzzz")} AND CreatedDate < {DateHelper.GetMonthEnd("yyyy-MM-ddTHH:mm:ss.fffzzz")}";

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) => Value = GetElementValue(result, "recordTotal", nsMgr);
	}

	/// <summary>
	/// Week-to-date TotalPrice sum, with datetime bounds on CreatedDate.
	/// </summary>
	[DashboardElementModule("New Quote")]
	[DashboardElementName("Total WTD")]
	public class NewQuoteTotalWtdDashboardElement : BaseSoqlDashboardElement
	{
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(TotalPrice) recordTotal FROM Quote WHERE IsDeleted = false AND CreatedDate >= {DateHelper.GetWeekStart("yyyy-MM-ddTHH:mm:ss.fffzzz")} AND CreatedDate < {DateHelper.GetWeekEnd("yyyy-MM-ddTHH:mm:ss.fffzzz")}";

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) => Value = GetElementValue(result, "recordTotal", nsMgr);
	}

	/// <summary>
	/// Year-to-date TotalPrice sum.
	/// </summary>
	[DashboardElementModule("New Quote")]
	[DashboardElementName("Total YTD")]
	public class NewQuoteTotalYtdDashboardElement : BaseSoqlDashboardElement
	{
		/// <summary>
		/// Uses the same year bounds and format as the Count and Average YTD quote elements, so the
		/// three figures cover the same quotes.
		/// </summary>
		[XmlIgnore]
		protected override string Query =>
			$"SELECT COUNT(Id) recordCount, SUM(TotalPrice) recordTotal FROM Quote WHERE IsDeleted = false AND CreatedDate >= {DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-ddTHH:mm:ss.fffzzz")} AND CreatedDate < {DateHelper.GetYearEnd(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-ddTHH:mm:ss.fffzzz")}";

		/// <summary>
		/// Assigns the raw total; Value is whatever GetElementValue returns.
		/// </summary>
		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr) => Value = GetElementValue(result, "recordTotal", nsMgr);
	}
}
