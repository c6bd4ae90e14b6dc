/*
 * Defines the purchase order tiles: eight elements that each send one query over POPOrderReturn
 * rows whose DocumentDate lies between a period start and now. Each query returns the summed
 * TotalNetValue as Total and the row count as Count. The period start comes from DateHelper for
 * the day, the month, or the year, and the year uses the dashboard's YearStartMonth. ProcessResult
 * keeps Total, or Count, or hands both to the average helper. No document type filter is applied,
 * so every row dated within the bounds is included.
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
    /// Average net value per purchase order from the month start to now.
    /// </summary>
    [DashboardElementModule("Purchase Order")]
    [DashboardElementName("Average MTD")]
    public class PurchaseOrderAverageMtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The AS names Total and Count are the attribute names ProcessResult looks up.
                // Renaming a column means changing the lookup too, or .Value is read from a null
                // attribute.
                return string.Format(@"SELECT SUM([POPOrderReturn].[TotalNetValue]) AS Total, Count([POPOrderReturn].[POPOrderReturnID]) AS Count
                FROM [POPOrderReturn]
                WHERE [POPOrderReturn].[DocumentDate] >= '{0}' AND [POPOrderReturn].[DocumentDate] <= '{1}'", DateHelper.GetMonthStart("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// For example, orders of 1200 and 800 this month give Total 2000 and Count 2, and the
        /// helper is handed 2000 and 2. With no orders, Count is 0.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Average
            Value = ValueHelper.CalculateAverage(StringToDouble(result.Attributes["Total"].Value), StringToDouble(result.Attributes["Count"].Value));
        }

        #endregion
    }

    /// <summary>
    /// Same average as the month element, but it starts from the financial year start.
    /// </summary>
    [DashboardElementModule("Purchase Order")]
    [DashboardElementName("Average YTD")]
    public class PurchaseOrderAverageYtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // Parent.DashboardSettings is read while the text is formatted, so a parent with
                // settings must be attached before Query is requested.
                return string.Format(@"SELECT SUM([POPOrderReturn].[TotalNetValue]) AS Total, Count([POPOrderReturn].[POPOrderReturnID]) AS Count
                FROM [POPOrderReturn]
                WHERE [POPOrderReturn].[DocumentDate] >= '{0}' AND [POPOrderReturn].[DocumentDate] <= '{1}'", DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Total and Count come from the same rows, so they always describe one set of orders
        /// within one query.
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
    /// Number of purchase orders dated from the start of today to now.
    /// </summary>
    [DashboardElementModule("Purchase Order")]
    [DashboardElementName("Count DTD")]
    public class PurchaseOrderCountDtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // Both dates are quoted in yyyy-MM-dd HH:mm:ss form, and both comparisons are
                // inclusive.
                return string.Format(@"SELECT SUM([POPOrderReturn].[TotalNetValue]) AS Total, Count([POPOrderReturn].[POPOrderReturnID]) AS Count
                FROM [POPOrderReturn]
                WHERE [POPOrderReturn].[DocumentDate] >= '{0}' AND [POPOrderReturn].[DocumentDate] <= '{1}'", DateHelper.GetDayStart("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// SQL's COUNT gives 0 for an empty day, so this value is 0 rather than missing when no
        /// orders exist.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Count
            Value = StringToDouble(result.Attributes["Count"].Value);
        }

        #endregion
    }

    /// <summary>
    /// Number of purchase orders dated from the month start to now.
    /// </summary>
    [DashboardElementModule("Purchase Order")]
    [DashboardElementName("Count MTD")]
    public class PurchaseOrderCountMtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // DateTime.Now is evaluated on each read of Query, so every refresh extends the
                // upper bound to the current second.
                return string.Format(@"SELECT SUM([POPOrderReturn].[TotalNetValue]) AS Total, Count([POPOrderReturn].[POPOrderReturnID]) AS Count
                FROM [POPOrderReturn]
                WHERE [POPOrderReturn].[DocumentDate] >= '{0}' AND [POPOrderReturn].[DocumentDate] <= '{1}'", DateHelper.GetMonthStart("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The Total column is computed by the database but not read here.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Count
            Value = StringToDouble(result.Attributes["Count"].Value);
        }

        #endregion
    }

    /// <summary>
    /// Number of purchase orders dated from the financial year start to now.
    /// </summary>
    [DashboardElementModule("Purchase Order")]
    [DashboardElementName("Count YTD")]
    public class PurchaseOrderCountYtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The year start depends on YearStartMonth from the parent dashboard's settings.
                return string.Format(@"SELECT SUM([POPOrderReturn].[TotalNetValue]) AS Total, Count([POPOrderReturn].[POPOrderReturnID]) AS Count
                FROM [POPOrderReturn]
                WHERE [POPOrderReturn].[DocumentDate] >= '{0}' AND [POPOrderReturn].[DocumentDate] <= '{1}'", DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only Count is read; its name must match the alias in the query.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Count
            Value = StringToDouble(result.Attributes["Count"].Value);
        }

        #endregion
    }

    #endregion

    #region Order Total

    /// <summary>
    /// Summed net value of purchase orders dated from the start of today to now.
    /// </summary>
    [DashboardElementModule("Purchase Order")]
    [DashboardElementName("Total DTD")]
    public class PurchaseOrderTotalDtdDashboarElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get 
            {
                // Same sum-and-count query as the other day elements, bounded by DateHelper's day
                // start and DateTime.Now.
                return string.Format(@"SELECT SUM([POPOrderReturn].[TotalNetValue]) AS Total, Count([POPOrderReturn].[POPOrderReturnID]) AS Count
                FROM [POPOrderReturn]
                WHERE [POPOrderReturn].[DocumentDate] >= '{0}' AND [POPOrderReturn].[DocumentDate] <= '{1}'", DateHelper.GetDayStart("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// SQL's SUM returns null, not 0, when no order falls in the day. What StringToDouble
        /// receives then depends on how the result node carries that null.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Sum
            Value = StringToDouble(result.Attributes["Total"].Value);
        }

        #endregion
    }

    /// <summary>
    /// Summed net value of purchase orders dated from the month start to now.
    /// </summary>
    [DashboardElementModule("Purchase Order")]
    [DashboardElementName("Total MTD")]
    public class PurchaseOrderTotalMtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The Count column is returned but unused by this element.
                return string.Format(@"SELECT SUM([POPOrderReturn].[TotalNetValue]) AS Total, Count([POPOrderReturn].[POPOrderReturnID]) AS Count
                FROM [POPOrderReturn]
                WHERE [POPOrderReturn].[DocumentDate] >= '{0}' AND [POPOrderReturn].[DocumentDate] <= '{1}'", DateHelper.GetMonthStart("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// For example, orders of 300, 450 and 250 this month give a Total of 1000, which becomes
        /// the value.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Sum
            Value = StringToDouble(result.Attributes["Total"].Value);
        }

        #endregion
    }

    /// <summary>
    /// Summed net value of purchase orders dated from the financial year start to now.
    /// </summary>
    [DashboardElementModule("Purchase Order")]
    [DashboardElementName("Total YTD")]
    public class PurchaseOrderTotalYtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // Parent must be set before this text is built, because the year start reads the
                // parent's YearStartMonth.
                return string.Format(@"SELECT SUM([POPOrderReturn].[TotalNetValue]) AS Total, Count([POPOrderReturn].[POPOrderReturnID]) AS Count
                FROM [POPOrderReturn]
                WHERE [POPOrderReturn].[DocumentDate] >= '{0}' AND [POPOrderReturn].[DocumentDate] <= '{1}'", DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only Total feeds the value; an empty year makes SUM return null rather than zero.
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
