/*
 * Defines the sales order tiles, six elements that query SOPOrderReturn rows with DocumentTypeID 0
 * and a DocumentDate between a period start and now. Five of them share one query returning the
 * summed TotalNetValue as Total and the row count as Count. Their ProcessResult keeps either the
 * count or the average of the two. The profit element instead sums EstimatedProfitValue from
 * SOPOrderProfitAnalysis rows joined to those orders.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage200V6.DashboardElements
{
    #region Average Order

    /// <summary>
    /// Average net value per sales order from the month start to now.
    /// </summary>
    [DashboardElementModule("Sales Order")]
    [DashboardElementName("Average MTD")]
    public class SalesOrderAverageMtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // Only rows with DocumentTypeID 0 are included. Dropping that condition would mix
                // every document type in SOPOrderReturn into the average.
                return string.Format(@"SELECT SUM([SOPOrderReturn].[TotalNetValue]) AS Total, Count([SOPOrderReturn].[SOPOrderReturnID]) AS Count
                FROM [SOPOrderReturn]
                WHERE [SOPOrderReturn].[DocumentDate] >= '{0}' AND [SOPOrderReturn].[DocumentDate] <= '{1}' AND [SOPOrderReturn].[DocumentTypeID] = 0", DateHelper.GetMonthStart("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Total and Count are read by name and must match the AS aliases. For example, 2 orders
        /// worth 900 in total hand the helper 900 and 2.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Average
            Value = ValueHelper.CalculateAverage(StringToDouble(result.Attributes["Total"].Value), StringToDouble(result.Attributes["Count"].Value));
        }

        #endregion
    }

    /// <summary>
    /// Same average as the month element, but from the financial year start.
    /// </summary>
    [DashboardElementModule("Sales Order")]
    [DashboardElementName("Average YTD")]
    public class SalesOrderAverageYtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The year start reads Parent.DashboardSettings.YearStartMonth, so a parent with
                // settings must be attached first.
                return string.Format(@"SELECT SUM([SOPOrderReturn].[TotalNetValue]) AS Total, Count([SOPOrderReturn].[SOPOrderReturnID]) AS Count
                FROM [SOPOrderReturn]
                WHERE [SOPOrderReturn].[DocumentDate] >= '{0}' AND [SOPOrderReturn].[DocumentDate] <= '{1}' AND [SOPOrderReturn].[DocumentTypeID] = 0", DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// With no orders in the year, Count is 0 and the helper receives a zero count.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Average
            Value = ValueHelper.CalculateAverage(StringToDouble(result.Attributes["Total"].Value), StringToDouble(result.Attributes["Count"].Value));
        }

        #endregion
    }

    #endregion
    
    #region Count Order

    /// <summary>
    /// Number of sales orders with DocumentTypeID 0 dated from the start of today to now.
    /// </summary>
    [DashboardElementModule("Sales Order")]
    [DashboardElementName("Count DTD")]
    public class SalesOrderCountDtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // Dates are quoted in yyyy-MM-dd HH:mm:ss form. Both bounds are inclusive, and the
                // upper one is DateTime.Now at the moment of the read.
                return string.Format(@"SELECT SUM([SOPOrderReturn].[TotalNetValue]) AS Total, Count([SOPOrderReturn].[SOPOrderReturnID]) AS Count
                FROM [SOPOrderReturn]
                WHERE [SOPOrderReturn].[DocumentDate] >= '{0}' AND [SOPOrderReturn].[DocumentDate] <= '{1}' AND [SOPOrderReturn].[DocumentTypeID] = 0", DateHelper.GetDayStart("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// SQL's COUNT yields 0 for an empty day; the Total column is ignored.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Count
            Value = StringToDouble(result.Attributes["Count"].Value);
        }

        #endregion
    }

    /// <summary>
    /// Number of sales orders with DocumentTypeID 0 dated from the month start to now.
    /// </summary>
    [DashboardElementModule("Sales Order")]
    [DashboardElementName("Count MTD")]
    public class SalesOrderCountMtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The text is rebuilt on every read, so the upper bound advances with each
                // refresh.
                return string.Format(@"SELECT SUM([SOPOrderReturn].[TotalNetValue]) AS Total, Count([SOPOrderReturn].[SOPOrderReturnID]) AS Count
                FROM [SOPOrderReturn]
                WHERE [SOPOrderReturn].[DocumentDate] >= '{0}' AND [SOPOrderReturn].[DocumentDate] <= '{1}' AND [SOPOrderReturn].[DocumentTypeID] = 0", DateHelper.GetMonthStart("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The lookup name must stay equal to the Count alias, or .Value is read from a null
        /// attribute.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Count
            Value = StringToDouble(result.Attributes["Count"].Value);
        }

        #endregion
    }

    /// <summary>
    /// Number of sales orders with DocumentTypeID 0 dated from the financial year start to now.
    /// </summary>
    [DashboardElementModule("Sales Order")]
    [DashboardElementName("Count YTD")]
    public class SalesOrderCountYtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The year start uses YearStartMonth from the parent dashboard's settings.
                return string.Format(@"SELECT SUM([SOPOrderReturn].[TotalNetValue]) AS Total, Count([SOPOrderReturn].[SOPOrderReturnID]) AS Count
                FROM [SOPOrderReturn]
                WHERE [SOPOrderReturn].[DocumentDate] >= '{0}' AND [SOPOrderReturn].[DocumentDate] <= '{1}' AND [SOPOrderReturn].[DocumentTypeID] = 0", DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only Count becomes the value; the summed net value is fetched but not used.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Count
            Value = StringToDouble(result.Attributes["Count"].Value);
        }

        #endregion
    }

   #endregion

   #region Profit Order

    /// <summary>
    /// Summed estimated profit of sales orders with DocumentTypeID 0 dated from the start of today
    /// to now.
    /// </summary>
    [DashboardElementModule("Sales Order")]
    [DashboardElementName("Profit DTD")]
    public class SalesOrderProfitDtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The inner join keeps only profit-analysis rows whose order matches the date and
                // type filter. Orders without such rows add nothing. Each matching profit row is
                // summed once.
                return string.Format(@"SELECT SUM([SOPOrderProfitAnalysis].[EstimatedProfitValue]) AS Total
                FROM [SOPOrderProfitAnalysis] INNER JOIN [SOPOrderReturn] ON [SOPOrderProfitAnalysis].[SOPOrderReturnID] = [SOPOrderReturn].[SOPOrderReturnID]
                WHERE [SOPOrderReturn].[DocumentDate] >= '{0}' AND [SOPOrderReturn].[DocumentDate] <= '{1}' AND [SOPOrderReturn].[DocumentTypeID] = 0", DateHelper.GetDayStart("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// This query returns Total only, with no Count. When no rows match, SUM gives null rather
        /// than 0.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Sum
            Value = StringToDouble(result.Attributes["Total"].Value);
        }

        #endregion
    }

   #endregion
}
